using System;
using System.Windows.Forms;

namespace Obsalin
{
	/// <summary>
	/// The host's part: it loads the plug-in for an account and shows it. The first argument is the
	/// site's address; a second one, a number of seconds, has the host run the licence check once
	/// the tool shows.
	/// </summary>
	internal static class Program
	{
		[STAThread]
		private static void Main(string[] args)
		{
			var plugin = new AppPlugin(new Account { Code = "Example", Id = "1" }, new FrmMenu());
			plugin.FrmPlugin.UrlUtama = args.Length > 0 ? args[0] : "";
			plugin.Start();
			var template = plugin.PluginForm();
			if (args.Length > 1)
				template.Shown += (s, e) => plugin.FrmPlugin.ShowWaiting(int.Parse(args[1]));
			Application.Run(template);
		}
	}
}
