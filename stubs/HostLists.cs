// Stand-in for the host's lists: the maker's online service that keeps the user's lists is not here,
// so ListStore keeps each list, with its rows, as a JSON file in a folder; FrmSavedList is the
// lists dialog on it.
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Obsalin
{
	public class RsApi<T>
	{
		public List<T> Data { get; set; } = new List<T>();
	}

	/// <summary>A saved list of the user's.</summary>
	public class List
	{
		public string Id { get; set; }
		public string Name { get; set; }
		public List<Dictionary<string, object>> Rows { get; set; } = new List<Dictionary<string, object>>();
	}

	public static class ListStore
	{
		private static readonly object Sync = new object();

		private static string Folder => Path.Combine(App.PathSessions, "Lists");

		private static string PathOf(string id) => Path.Combine(Folder, id + ".json");

		public static Task<RsApi<List>> GetLists() => Task.Run(() =>
		{
			lock (Sync)
				return new RsApi<List> { Data = Directory.Exists(Folder) ? Directory.GetFiles(Folder, "*.json").Select(f => JsonConvert.DeserializeObject<List>(File.ReadAllText(f))).OrderBy(l => l.Name).ToList() : new List<List>() };
		});

		public static List AddList(string name)
		{
			var list = new List { Id = Guid.NewGuid().ToString("N"), Name = name };
			Write(list);
			return list;
		}

		public static void AddRows(string listId, IEnumerable<Dictionary<string, object>> rows)
		{
			lock (Sync)
			{
				var list = JsonConvert.DeserializeObject<List>(File.ReadAllText(PathOf(listId)));
				list.Rows.AddRange(rows);
				Write(list);
			}
		}

		private static void Write(List list)
		{
			lock (Sync)
			{
				Directory.CreateDirectory(Folder);
				File.WriteAllText(PathOf(list.Id), JsonConvert.SerializeObject(list));
			}
		}
	}

	/// <summary>The lists dialog: it adds a list; when Result rows are given, OK saves them into CurrentList.</summary>
	public class FrmSavedList : Form
	{
		public List<Dictionary<string, object>> Result;
		public string CurrentList;

		private readonly ListBox Lists = new ListBox { Dock = DockStyle.Fill, DisplayMember = "Name" };
		private readonly TextBox NewName = new TextBox { Dock = DockStyle.Fill };

		public FrmSavedList()
		{
			Text = "Lists";
			Size = new Size(400, 320);
			StartPosition = FormStartPosition.CenterScreen;
			var add = new Button { Text = "Add list", Dock = DockStyle.Right };
			add.Click += (s, e) =>
			{
				if (NewName.Text.Trim() == "")
					return;
				ListStore.AddList(NewName.Text.Trim());
				NewName.Clear();
				Lists.DataSource = ListStore.GetLists().Result.Data;
			};
			var top = new Panel { Dock = DockStyle.Top, Height = 28 };
			top.Controls.AddRange(new Control[] { NewName, add });
			var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
			var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
			var foot = new Panel { Dock = DockStyle.Bottom, Height = 32 };
			foot.Controls.AddRange(new Control[] { ok, cancel });
			Controls.AddRange(new Control[] { Lists, top, foot });
			CancelButton = cancel;
			Lists.DataSource = ListStore.GetLists().Result.Data;
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			if (DialogResult == DialogResult.OK && Result != null)
				ListStore.AddRows(CurrentList, Result);
			base.OnFormClosed(e);
		}
	}
}
