// Stand-in for the host's grids (AxLog, AxScrape): each shows its Datas and redraws when told.
using Obsalin.Shared.Tools;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Obsalin
{
	public class AxGrid<T> : DataGridView
	{
		public List<T> Datas = new List<T>();

		public AxGrid()
		{
			Dock = DockStyle.Fill;
			ReadOnly = true;
			AllowUserToAddRows = false;
			AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
		}

		/// <summary>Set to true when Datas changed: the grid redraws from it.</summary>
		public bool AdaPerubahan
		{
			get => false;
			set { if (value) Redraw(); }
		}

		private void Redraw()
		{
			if (InvokeRequired)
				BeginInvoke(new Action(Redraw));
			else
				DataSource = Datas.ToList();
		}

		public void ClearData()
		{
			Datas.Clear();
			Redraw();
		}

		/// <summary>The host's languages are not here: the headers stay as they are.</summary>
		public void Translate() { }

		/// <summary>Nothing runs in the background of this grid, so there is nothing to stop.</summary>
		public void Stop() { }
	}

	public class AxLog : AxGrid<Log>
	{
		public void AddData(string tool, string message, string category, bool addToDebug)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new Action(() => AddData(tool, message, category, addToDebug)));
				return;
			}
			Datas.Add(new Log { Tool = tool, Message = message, Category = category });
			AdaPerubahan = true;
			if (addToDebug)
				App.Debug(message, tool);
		}

		public void AddError(string message) => AddData("", message, "Error", true);
	}

	public class AxScrape : AxGrid<Lead>
	{
		/// <summary>Raised with a row's link when the row is double-clicked.</summary>
		public event EventHandler<string> OpenUrl;

		public AxScrape() => CellDoubleClick += (s, e) =>
		{
			if (e.RowIndex >= 0)
				OpenUrl?.Invoke(this, ((Lead)Rows[e.RowIndex].DataBoundItem).Url);
		};

		public List<Dictionary<string, object>> LstData => Datas.Select(d => d.ToJson().ToJsonObject()).ToList();

		/// <summary>Writes the rows to the CSV file of that name in the exports folder.</summary>
		public void ExportData(string name)
		{
			var folder = Path.Combine(App.PathSessions, "Exports");
			Directory.CreateDirectory(folder);
			var path = Path.Combine(folder, name + ".csv");
			var props = typeof(Lead).GetProperties();
			Func<object, string> csv = v => "\"" + Convert.ToString(v).Replace("\"", "\"\"") + "\"";
			File.WriteAllLines(path, new[] { string.Join(",", props.Select(p => csv(p.Name))) }
				.Concat(Datas.Select(d => string.Join(",", props.Select(p => csv(p.GetValue(d)))))));
		}
	}
}
