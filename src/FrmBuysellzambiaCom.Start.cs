/*
 * Loads the form's list data, waits for the browser control and starts a run, and lets the user
 * start a scraping session from the form's settings. The load handler waits for Browser to be
 * assigned, polling up to about ten seconds, before initializing it and calling RunAsync.
 * StartProcess checks that a list is selected, copies the form inputs into the shared Session,
 * clears the log and results, resets the counters, locks the controls, enables the save timers,
 * saves the session and finally initializes the browser driver. Both handlers move a step counter
 * forward as they go and write it into the log entry when an exception stops them.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Forms;
using Mapster;
using Microsoft.Web.WebView2.WinForms;
using Obsalin.Shared;
using Newtonsoft.Json;
using Sunny.UI;
using Z.ExtensionMethods;

namespace Obsalin
{
    public partial class FrmBuysellzambiaCom : FrmWithCallBack
    {
        private async void FrmBuysellzambiaCom_Load(object sender, EventArgs e)
        {
            // The catch puts this step number before the exception message, so a logged "3: ..."
            // means the failure came after the wait for Browser.
            var i = 0;
            try
            {
                i = 1;
                await SetDataList(false);
                i = 2;
                var waitLimit = 10000;
                for (var waited = 0; waited < waitLimit / 100; waited++)
                {
                    if (Browser != null) break;
                    await Task.Delay(100);
                }

                i = 3;
                await Browser.InitBrowser();
                i = 4;
                await RunAsync();
            }
            catch (Exception ex)
            {
                AddLog(string.Format("{0}: {1}", i, ex.Message), "硺硝硕硜", true);
            }
        }

        public async void StartProcess(object sender, EventArgs e)
        {
            var i = 0;
            try
            {
                i = 1;
                if (string.IsNullOrEmpty(SaveToList.Text))
                {
                    ShowWarningDialog(Sunny.UI.BaseConfig<TranslationStrings>.Current.SelectListBeforeStart);
                    // Returning here leaves every control enabled and Session untouched.
                    return;
                }

                i = 2;
                BtnProses.Enabled = false;

                i = 3;
                Session.Category = Category.Text;
                // Convert.ToInt32 throws on non-numeric text, which is logged as step 3.
                Session.TargetLimit = Convert.ToInt32(LimitResults.Text);
                Session.IsDebug = IsDebug.Checked;
                Session.IsLoadImage = IsLoadImages.Checked;
                i = 4;
                Session.LastProcess = "";

                FrmMenu.RegisterMe(Account, "饘");

                Log.ClearData();
                Result.ClearData();
                AddLog(Sunny.UI.BaseConfig<TranslationStrings>.Current.Starting, "雮雉雁雈", true);
                Session.Targets.Clear();
                if (LimitResults.Text == "ﱀ")
                {
                    LimitResults.Text = "㽭㽬";
                }

                Session.SearchKeyword = "";
                Session.Category = Category.Text;
                // The limit is parsed again here so that it picks up any replacement made just
                // above.
                Session.TargetLimit = Convert.ToInt32(LimitResults.Text);

                // Both lists use the same checked-node filter over all descendants, so ListIds and
                // ListIdsStr line up entry by entry.
                Session.ListIds = SaveToList.Nodes.Descendants().Where(n => n.Checked).Select(n => n.Name).ToList();
                Session.ListIdsStr = SaveToList.Nodes.Descendants().Where(n => n.Checked).Select(n => n.Text).ToList();

                Session.IsDebug = IsDebug.Checked;

                Category.Enabled = false;
                LimitResults.Enabled = false;
                SaveToList.Enabled = false;
                BtnAddList.Enabled = false;
                BtnRefreshList.Enabled = false;
                BtnOtherOptions.Enabled = false;
                BtnActions.Enabled = false;
                Progres.Visible = false;
                BtnExportToExcel.Visible = Result.Datas.Count > 0;
                // Each run starts again at page 1 and scroll 1, with the insert, update and
                // ignored counts set to zero.
                Session.Page = 1;
                Session.ScrollKe = 1;
                Session.IsProcessing = true;
                Session.IsStopScroll = false;
                BtnProses.Text = Sunny.UI.BaseConfig<TranslationStrings>.Current.Stop;
                Session.JmlInsert = 0;
                Session.JmlUpdate = 0;
                Session.JmlIgnored = 0;
                i = 5;

                timerSaveSetting.Enabled = true;
                timerSaveToDb.Enabled = true;
                Session.LastUpdate = DateTime.UtcNow;
                SaveSession(false);
                i = 6;
                await Browser.InitDriver("");
            }
            catch (Exception ex)
            {
                AddLog(string.Format("{0}: {1}", i, ex.Message), "鐋鐼鐼鐡鐼", true);
                // Only this failure path calls ApplyRunningState; the load handler just logs.
                ApplyRunningState();
            }
        }
    }
}
