using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Obsalin.Tests
{
	/// <summary>
	/// Loads the plug-in as the example host does, against a site served on this machine: its
	/// listing page at /, and a seller's JSON at /u/N (seller 2 has no phone).
	/// </summary>
	public abstract class Host : IDisposable
	{
		protected static readonly string Site = Serve();
		protected readonly FrmMenu Menu = new FrmMenu();
		protected AppPlugin Plugin;

		protected Host()
		{
			App.PathSessions = Path.Combine(Path.GetTempPath(), "obsalin-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
		}

		protected FrmBuysellzambiaCom Form => Plugin.FrmPlugin;

		/// <summary>Loads and shows the plug-in, and waits for it to be ready to start (a kept run's question answered).</summary>
		protected void Load()
		{
			SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
			Plugin = new AppPlugin(new Account { Code = "T", Id = "1" }, Menu);
			Form.UrlUtama = Site;
			Plugin.Start();
			Plugin.PluginForm().Show();
			Pump(() => Get<Button>("BtnProses").Enabled);
		}

		public void Dispose() => Plugin?.PluginForm().Dispose();

		/// <summary>Keeps a session of a run that did not finish: its targets are sellers n, and its results go to a list.</summary>
		protected List Unfinished(int interval, params string[] sellers)
		{
			var list = ListStore.AddList("Leads");
			var session = new AppSession("", "", new AppSettings { IntervalDetailMin = interval, IntervalDetailMax = interval, IsSaveOnlyHasPhone = true })
			{ IsProcessing = true, LastProcess = "Links", ListIds = { list.Id } };
			foreach (var n in sellers)
				session.Targets.Add(new LeadTarget(n, "Seller " + n, Site + "u/" + n, "", ""));
			File.WriteAllText(App.PathSessions + "T_1.json", JsonConvert.SerializeObject(session));
			return list;
		}

		protected static List<Dictionary<string, object>> Rows(List list) => ListStore.GetLists().Result.Data.Single(l => l.Id == list.Id).Rows;

		protected T Get<T>(string name, object owner = null) =>
			(T)(owner ?? Form).GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner ?? Form);

		protected AppSession Session => Get<AppSession>("Session");

		protected bool Logged(string text) => Get<AxLog>("Log").Datas.ToList().Any(l => l.Message.Contains(text));

		protected static void Pump(Func<bool> until, int ms = 20000)
		{
			for (var watch = Stopwatch.StartNew(); !until(); Thread.Sleep(10))
			{
				Assert.True(watch.ElapsedMilliseconds < ms, "timed out");
				Application.DoEvents();
			}
		}

		/// <summary>Once a modal dialog opens, on any thread, runs act on it on the dialog's thread.</summary>
		protected static void WhenDialog(Action<Form> act)
		{
			var timer = new System.Windows.Forms.Timer { Interval = 100 };
			timer.Tick += (s, e) =>
			{
				var dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
				if (dialog == null)
					return;
				timer.Dispose();
				dialog.BeginInvoke(new Action(() => act(dialog)));
			};
			timer.Start();
		}

		private static string Serve()
		{
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			new Thread(() =>
			{
				while (true)
				{
					using var client = listener.AcceptTcpClient();
					var stream = client.GetStream();
					var path = new StreamReader(stream).ReadLine().Split(' ')[1];
					var n = path.Split('/').Last();
					var body = path.StartsWith("/u/")
						? "{\"data\":{\"id\":" + n + ",\"name\":\"Seller " + n + "\",\"phone\":" + (n == "2" ? "null" : "\"09700000" + n + "\"") + "}}"
						: "<div id='hometab'><ul class='ulCompany'><li data-sname='a'><a href='/u/1'>Seller 1</a></li></ul></div>";
					var bytes = Encoding.UTF8.GetBytes($"HTTP/1.1 200 OK\r\nContent-Length: {Encoding.UTF8.GetByteCount(body)}\r\nConnection: close\r\n\r\n{body}");
					stream.Write(bytes, 0, bytes.Length);
				}
			}) { IsBackground = true }.Start();
			return $"http://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}/";
		}
	}
}
