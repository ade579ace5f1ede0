/*
 * Runs a scrape of listing pages in an embedded WebView2 browser, keeps per-account run state in a
 * JSON session file, and copies collected rows into the user's saved lists. The constructor loads
 * the session file, or builds a new session, and adds the log and result views. StartScrape copies
 * the category and limit into the Session, and SetupBrowser then builds the browser. When the
 * browser reports ready, a ScrapeRunner starts if the session is still marked as processing.
 * SaveSession and the save timer both go through SaveToMyObsaLin, which writes matching rows to
 * every selected list and then writes the session file.
 */
using AngleSharp.Html.Parser;
using Newtonsoft.Json;
using Obsalin.Shared.Tools;
using Sunny.UI;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using WebView2.DevTools.Dom;
using Z.ExtensionMethods;

namespace Obsalin
{
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
	public partial class FrmBuysellzambiaCom : FrmWithCallBack
	{
		public Account Account;
		public dynamic FrmMenu;

		public int ToolId = 782;
		public string ToolCode = "";
		public string ToolName = "";
		public string UrlUtama = "";
		public int CountNewMessage = 0;
		/// <summary>
		/// Copied from the loaded session's IsProcessing flag, so it is true when the last saved
		/// run was still marked as running.
		/// </summary>
		private bool IsLastSessionNotCompleted = false;
		private DateTime LastUpdateSession = DateTime.Now;
		private List<string> ItemHtmls = new();

		private AxLog Log;
		private AxScrape Result;
		private AxBrowser Browser;
		private AppSession Session;
		private WebView2DevToolsContext Driver;

		private readonly HtmlParser Parser = new();
		/// <summary>
		/// Created disabled; once enabled, it calls SaveSession every 30 seconds on a thread-pool
		/// thread.
		/// </summary>
		private readonly System.Timers.Timer timerSaveSetting = new() { Enabled = false, Interval = 30000 };
		/// <summary>
		/// Created disabled; once enabled, it calls SaveToMyObsaLin about every 3 seconds through
		/// OnTimerSaveToDb.
		/// </summary>
		private readonly System.Timers.Timer timerSaveToDb = new() { Enabled = false, Interval = 3000 };

		private System.ComponentModel.IContainer components = null;
		private UISplitContainer MainContainer;
		private UITabControl Tab1;
		private TabPage TabProcess;
		private TabPage TabResult;
		private TabPage TabLogs;
		private UIButton BtnProses;
		private UICheckBox IsLoadImages;
		private UIButton BtnExportToExcel;
		private UILabel LblOptions;
		private UILabel LblLimitResults;
		private UITextBox LimitResults;
		private UILabel LblData;
		private UICheckBox IsDebug;
		private UIButton BtnActions;
		private UIProcessBar Progres;
		private UIButton BtnOtherOptions;
		private UIProgressIndicator Waiting;
		private System.Windows.Forms.Timer TimerWaiting;
		private UIComboBox Category;
		private UILabel LblCategory;
		private UIButton BtnContinue;
		private UILabel LblSaveToList;
		private UIComboTreeView SaveToList;
		private UISymbolButton BtnAddList;
		private UISymbolButton BtnRefreshList;
		private UIContextMenuStrip MnActions;
		private ToolStripMenuItem MnClearCache;
		private ToolStripMenuItem MnTest;


		public FrmBuysellzambiaCom(Account account, object frmMenu)
		{
			InitializeComponent();
			
			this.Account = account;
			this.FrmMenu = frmMenu;
			// SessionFile is built from Account, so Account must be assigned before this check.
			if (File.Exists(SessionFile))
			{
				Session = JsonConvert.DeserializeObject<AppSession>(File.ReadAllText(SessionFile));
				IsLastSessionNotCompleted = Session.IsProcessing;
			}
			else
				Session = new AppSession(ToolCode, ToolName, new AppSettings());

			Log = new AxLog();
			Result = new AxScrape();
			TabLogs.Controls.Add(Log);
			TabResult.Controls.Add(Result);
			Result.OpenUrl += OnResultOpenUrl;
			TranslateForm();

			// Both timers are only wired here; they stay disabled until something starts them.
			timerSaveToDb.Elapsed += OnTimerSaveToDb;
			timerSaveSetting.Elapsed += (source, e) => SaveSession();
		}

		/// <summary>
		/// The account's session, kept between starts.
		/// </summary>
		private string SessionFile => Path.Combine(App.PathSessions, Account.Code + "_" + Account.Id + ".json");

		/// <summary>
		/// Toggles the run: an idle session hands off to StartProcess, and a running one is stopped
		/// and a log entry is written.
		/// </summary>
		private void BtnProses_Click(object sender, EventArgs e)
		{
			if (!Session.IsProcessing)
				StartProcess(sender, e);
			else
			{
				StopScrape();
				AddLog(BaseConfig<TranslationStrings>.Current.StopByUser, Module1.SERT("\uE07E\uE059\uE051\uE058", 42328119), true);
			}
		}

		/// <summary>
		/// Invoke runs ApplyControlState on the UI thread.
		/// </summary>
		private void BtnContinue_Click(object sender, EventArgs e) 
            => Invoke(new Action(ApplyControlState));

		private async void BtnAddList_Click(object sender, EventArgs e)
		{
			// The dialog is shown on a thread-pool thread. It receives the result rows as JSON
			// objects and the list id held in the selected node's Tag.
			var dialogResult = await Task.Run(() =>
			{
				using FrmSavedList frmSavedList = new() { Result = Result.LstData.Select(m => m.ToJson().ToJsonObject()).ToList(), CurrentList = SaveToList.SelectedNode.Tag.ToString() };
				return frmSavedList.ShowDialog();
			});

			// Only an OK result reloads the list tree, and the checked lists are kept.
			if (dialogResult == DialogResult.OK)
				await SetDataList(true);
		}

		private async void BtnRefreshList_Click(object sender, EventArgs e)
		{
			await Task.Run(() =>
			{
				using FrmSavedList frmSavedList = new();
				return frmSavedList.ShowDialog();
			});

			// Reloads the tree whatever the dialog returned.
			await SetDataList(true);
		}

		private void BtnExportToExcel_Click(object sender, EventArgs e) => 
			Result.ExportData(new string(new char[] { '\uE0B0', '盰', '直', '監', '盺' }));

		private void BtnActions_Click(object sender, EventArgs e) => BtnActions.ShowContextMenuStrip(MnActions, 0, BtnActions.Height);

		[AsyncStateMachine(typeof(SettingsDialogStateMachine))]
		private void BtnOtherOptions_Click(object sender, EventArgs e)
		{
			// Starts SettingsDialogStateMachine as an async void operation owned by this form and
			// passes the click arguments through. The state is set to -1 before Start runs it.
			SettingsDialogStateMachine stateMachine = new SettingsDialogStateMachine();
			stateMachine.Builder = AsyncVoidMethodBuilder.Create();
			stateMachine.Owner = this;
			stateMachine.sender = sender;
			stateMachine.e = e;
			stateMachine.State = -1;
			stateMachine.Builder.Start(ref stateMachine);
		}


		private async void MnClearCache_Click(object sender, EventArgs e)
		{
			// Clears the WebView2 profile's browsing data before the success message is shown.
			await Browser.WebView.CoreWebView2.Profile.ClearBrowsingDataAsync();
			string logSuccess = Obsalin.Properties.Settings.Default.Success;
			await Task.Run(delegate
			{
				MessageBox.Show(logSuccess, "", MessageBoxButtons.OK);
			});
		}

		private void MnTest_Click(object sender, EventArgs e)
		{
		}

		private async void Category_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Any change of category stops the current run. StopScrape marshals to the UI thread
			// itself.
			await Task.Run(() => 
				StopScrape()
			);
		}

		private void LimitResults_KeyDown(object sender, KeyEventArgs e) { 
            if (e.KeyCode == Keys.Enter)
			{
				e.Handled = true;
				// Enter behaves like the process button, so pressing it during a run stops the
				// run.
				BtnProses_Click(this, e);
			}
		}

		private void LimitResults_TextChanged(object sender, EventArgs e)
		{
			// TargetLimit changes only for non-empty numeric text. For example, "25" sets 25,
			// while "" or "abc" leaves the previous value.
			if (!string.IsNullOrEmpty(LimitResults.Text))
			{
				if (StringHelper.IsNumber(LimitResults.Text))
				{
					Session.TargetLimit = Convert.ToInt32(LimitResults.Text);
				}
			}
		}

		private void IsDebug_CheckedChanged(object sender, EventArgs e)
		{
			// The flag is stored in the session and also pushed to a browser that already exists.
			Session.IsDebug = IsDebug.Checked;
			if (Browser != null)
				Browser.Cfg.IsDebug = IsDebug.Checked;
		}

		private void IsLoadImages_CheckedChanged(object sender, EventArgs e)
		{
			// Changes only a browser that already exists; a browser built later reads the checkbox
			// in SetupBrowser.
			if (Browser != null)
				Browser.Cfg.IsAllowImages = IsLoadImages.Checked;
		}

		private void TimerWaiting_Tick(object sender, EventArgs e) => 
			Invoke(new Action(HideWaitingIndicator));

		#region Browser

		private void OnBrowserInitiated()
		{
			try
			{
				// Errors are swallowed, for example when the form is already disposed and Invoke
				// throws.
				Invoke(new Action(ApplyFilterUrls));
			}
			catch { }
		}

		private async void OnBrowserReady()
		{
			await Task.Run(delegate
			{
				Driver = Browser.Driver;
			});
			// A scrape starts by itself only when the session is marked as processing and
			// LastProcess is empty.
			if (Session.IsProcessing && Session.LastProcess == "")
				new ScrapeRunner { Owner = this }.RunScrape();
		}

		private void OnDriverInitiated()
		{
		}

		private void OnResponseFiltered(object sender, ObsalinEventArgs e)
		{
		}

		private void OnResultOpenUrl(object sender, string e) => 
			Browser.WebView.Source = new Uri(e);

		private void OnTimerSaveToDb(object source, EventArgs e)
		{
            try
            {
                // The timer is stopped during the save so that 3-second ticks cannot overlap a
                // slow save. The finally block restarts it even after a failure.
                timerSaveToDb.Stop();
                SaveToMyObsaLin();
            }
            catch { }
            finally
            {
                timerSaveToDb.Start();
            }
		}

		#endregion

		private void SetupBrowser()
		{
			// aStage records the step reached, so the error log shows where setup failed: 1 is the
			// config, 2 is event wiring, 3 is placing the WebView in the panel.
			int aStage = 0;
			try
			{
				aStage = 1;
				// init browser control for global browser settings
				string sessionFolder = string.Concat(new string[] { App.PathSessions, Account.Code, Module1.SERT("憎", 245561874), Account.Id, Module1.SERT("Թ", 1757676901) });
				string categoryId = GetCategoryId(Session.Category);
				// The start URL is UrlUtama, a fixed separator, and the id looked up for the
				// session's category.
				string openingUrl = string.Concat(UrlUtama, Module1.SERT("\uE1A7", 166125960), categoryId);
				ObsalinBrowserConfig browserConfig = new ObsalinBrowserConfig
				{
					IsDefaultImageDetection = true,
					SessionFolder = sessionFolder,
					OpeningUrl = openingUrl,
					AutoInitBrowser = false,
					AutoInitDriver = false,
					AutoOpenDevTools = false,
					IsAllowImages = IsLoadImages.Checked,
					DeleteFolderBeforeStart = false,
					IsDebug = IsDebug.Checked
				};

				// init browser
				Browser = new AxBrowser(browserConfig);

				aStage = 2;
				//Browser componenet events
				Browser.BrowserInitiated += OnBrowserInitiated;
				Browser.BrowserReady += OnBrowserReady;
				Browser.DriverInitiated += OnDriverInitiated;
				Browser.ResponseFiltered += OnResponseFiltered;

				aStage = 3;
				//Move the browser into the UI
				MainContainer.Panel1.Controls.Add(Browser.WebView);
			}
			catch (Exception ex)
			{
				var logDesc = string.Format(Obsalin.Properties.Settings.Default.RedacPageRuEn, aStage, ex.Message);
				var logCategory = Module1.SERT("謀謷謷謪謷", 161450821);
				AddLog(logDesc, logCategory, true);
			}
		}

		private async void StartScrape()
		{
			// Returns early during a run, so a second click cannot build a second browser.
			if (Session.IsProcessing)
				return;

			// The control text is read on the UI thread before the background work starts.
			string category = Category.Text;
			string limit = LimitResults.Text;
			await Task.Run(delegate
			{
				Session.Category = category;
				// A non-numeric limit becomes 0. For example, "abc" gives 0 and "50" gives 50.
				Session.TargetLimit = int.TryParse(limit, out int res) ? res : 0;
			});
			SetupBrowser();
		}

		private void StopScrape() => 
			Invoke(new Action(ApplyRunningState));

		public async void SaveSession(bool SaveData = false)
		{
			await Task.Run(delegate
			{
				// Copies the current result and log data into the session before it is written
				// out.
				Session.SetData(Result.Datas, Log.Datas);
			});
			SaveToMyObsaLin();
		}

		public void SaveToMyObsaLin()
		{
			int i = 0;
			try
			{
				i = 1;
				// Rows that pass the LeadProgressMatches predicate are appended to each list in
				// Session.ListIds.
				var leads = Result.Datas.Where(LambdaCache.Instance.LeadProgressMatches).ToList();
				if (leads.Count > 0)
				{
					foreach (var listId in Session.ListIds)
						ListStore.AddRows(listId, leads.Select(m => m.ToJson().ToJsonObject()));
					// Progres is set to 1 only after every list write succeeds; if there are no
					// list ids, the rows are still marked. If a write throws, the rows stay
					// unmarked and the session file is not written in that call.
					leads.ForEach(m => m.Progres = 1);
				}

				i = 2;
				Directory.CreateDirectory(App.PathSessions);
				File.WriteAllText(SessionFile, JsonConvert.SerializeObject(Session));
			}
			catch (Exception ex)
			{
				AddLog(string.Format("{0}: {1}", i, ex.Message), "Error", true);
			}
		}

		public async Task SetDataList(bool CallFromRefresh = false)
		{
			int i = 0;
			try
			{
				i = 1;
				// On refresh, the ids of checked nodes are collected so the rebuilt tree can
				// restore their check marks; otherwise every node starts unchecked.
				var keys = CallFromRefresh
					? SaveToList.Nodes.Descendants().Where(LambdaCache.Instance.IsNodeChecked).Select(LambdaCache.Instance.GetNodeName).ToList()
					: new List<string>();

				i = 2;
				var rs = await ListStore.GetLists();

				i = 3;
				// The tree is cleared only after GetLists succeeds, so a failed fetch leaves the
				// old nodes in place.
				SaveToList.Nodes.Clear();
				foreach (var list in rs.Data)
					SaveToList.Nodes.Add(new TreeNode(list.Name) { Name = list.Id, Tag = list.Id, Checked = keys.Contains(list.Id) });
			}
			catch (Exception ex)
			{
				AddLog(string.Format("{0}: {1}", i, ex.Message), "Error", true);
			}
		}

		public void Start()
		{
			LastUpdateSession = DateTime.Now;
			// Builds the browser from the session's stored category without reading the form
			// controls.
			SetupBrowser();
		}

		public void Stop()
		{
			// Null-conditional calls let Stop run even when no browser or driver was created.
			// DisposeAsync is not awaited.
			Session.IsProcessing = false;
			Log?.Stop();
			Result?.Stop();
			Driver?.DisposeAsync();
			Browser?.DisposeBrowser();
		}

		public void ResetCount() => CountNewMessage = 0;
	}
}
