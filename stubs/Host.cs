// Stand-in for the host program's framework (its Obsalin namespaces), which is the maker's and can't
// be had: the members that the plug-in calls, each doing its work. The licence server is not
// rebuilt: ReleaseKey always refuses.
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Obsalin
{
	/// <summary>What the host calls on a plug-in that it loads.</summary>
	public interface IPlugin2
	{
		string Name();
		FrmTemplate PluginForm();
		Task Start();
		void Stop();
		void ResetCount();
	}

	public class Account
	{
		public string Code { get; set; }
		public string Id { get; set; }
	}

	/// <summary>The host's window around a plug-in's form; it closes when that form closes.</summary>
	public class FrmTemplate : Form
	{
		public FrmTemplate(Account account, object frmMenu, Form plugin)
		{
			Text = account.Code;
			Size = new Size(1100, 720);
			plugin.TopLevel = false;
			plugin.FormBorderStyle = FormBorderStyle.None;
			plugin.Dock = DockStyle.Fill;
			Controls.Add(plugin);
			plugin.Show();
			plugin.FormClosed += (s, e) => Close();
		}
	}

	/// <summary>The host's menu. The plug-in calls it through dynamic; each call is recorded.</summary>
	public class FrmMenu : DynamicObject
	{
		public readonly List<string> Calls = new List<string>();

		public override bool TryInvokeMember(InvokeMemberBinder binder, object[] args, out object result)
		{
			lock (Calls)
				Calls.Add(binder.Name + "(" + string.Join(", ", args) + ")");
			result = null;
			return true;
		}
	}

	public class FrmWithCallBack : Sunny.UI.UIForm
	{
		public int WaitTimeOutClose;
		protected bool showWaiting;

		/// <summary>Asks the licence server for the key. The server is not here: the answer is always no.</summary>
		public bool ReleaseKey() => false;

		/// <summary>Shows the error and closes the form after WaitTimeOutClose seconds.</summary>
		public void ShowErrorFormExit()
		{
			if (showWaiting)
			{
				var label = new Label { Dock = DockStyle.Top, ForeColor = Color.Red, Text = "The licence was refused: this tool closes in " + WaitTimeOutClose + " s." };
				Controls.Add(label);
				label.SendToBack();
			}
			var timer = new Timer { Interval = Math.Max(1, WaitTimeOutClose) * 1000 };
			timer.Tick += (s, e) => { timer.Dispose(); Close(); };
			timer.Start();
		}
	}

	public static class App
	{
		/// <summary>The folder of the sessions, the lists and the exports; it ends with a separator.</summary>
		public static string PathSessions = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Obsalin", "Sessions") + Path.DirectorySeparatorChar;

		public static readonly List<Form> TranslateForms = new List<Form>();

		public static void Debug(string message, string source) => System.Diagnostics.Debug.WriteLine(source + ": " + message);
	}

	public static class StringHelper
	{
		public static bool IsNumber(string value) => value.All(char.IsDigit);

		/// <summary>The text between start and the next end after it, or "" when either is missing.</summary>
		public static string GetBetween(string value, string start, string end)
		{
			int from = value.IndexOf(start, StringComparison.Ordinal);
			if (from < 0)
				return "";
			from += start.Length;
			int to = value.IndexOf(end, from, StringComparison.Ordinal);
			return to < 0 ? "" : value.Substring(from, to - from);
		}

		public static string Left(string value, int length) => value.Substring(0, Math.Max(0, Math.Min(length, value.Length)));

		public static string Right(string value, int length) => value.Substring(value.Length - Math.Max(0, Math.Min(length, value.Length)));
	}

	public class Lead
	{
		public string Id { get; set; }
		public string ExtId { get; set; }
		public string Name { get; set; }
		public string Phone { get; set; }
		public string Url { get; set; }
		public int Progres { get; set; }
	}

	public class LeadTarget
	{
		public LeadTarget(string extId, string name, string url, string code, string keyword)
		{
			ExtId = extId;
			Name = name;
			Url = url;
			Code = code;
			Keyword = keyword;
		}

		public string Id { get; set; } = Guid.NewGuid().ToString("N");
		public string ExtId { get; set; }
		public string Name { get; set; }
		public string Url { get; set; }
		public string Code { get; set; }
		public string Keyword { get; set; }
	}

	public class Log
	{
		public DateTime Time { get; set; } = DateTime.Now;
		public string Tool { get; set; }
		public string Category { get; set; }
		public string Message { get; set; }
	}

	public class Pluginsetting
	{
		public string Kd { get; set; }
	}

	public class ObsalinEventArgs : EventArgs { }

	public static class TreeNodeExtensions
	{
		public static IEnumerable<TreeNode> Descendants(this TreeNodeCollection nodes) =>
			nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(n.Nodes.Descendants()));
	}
}

namespace Obsalin.Shared.Tools
{
	public static class JsonExtensions
	{
		public static string ToJson(this object value) => JsonConvert.SerializeObject(value);

		public static Dictionary<string, object> ToJsonObject(this string json) => JsonConvert.DeserializeObject<Dictionary<string, object>>(json);
	}
}
