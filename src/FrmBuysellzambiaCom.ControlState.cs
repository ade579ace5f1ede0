/*
 * Switches the form between a busy state that resumes detail collection and an idle state, and
 * sets up URL filtering in the embedded browser. ApplyControlState acts only when the session's
 * last process was "Links": it locks the inputs, shows progress, starts both save timers and calls
 * GetDetail. ApplyRunningState undoes this, clearing the processing flag, stopping the timers,
 * stamping the session time and saving the session.
 */
using AngleSharp.Dom;
using Mapster;
using Microsoft.Web.WebView2.Core;
using Newtonsoft.Json;
using Sunny.UI;
using System;
using System.ComponentModel;
using System.Linq;
using System.Timers;
using System.Windows.Forms;

namespace Obsalin
{
    public partial class FrmBuysellzambiaCom
    {
        void ApplyControlState()
        {
            BtnContinue.Visible = false;

            // For any other last process, the only change is hiding the continue button.
            if (Session.LastProcess == "Links")
            {
                Category.Enabled = false;
                LimitResults.Enabled = false;

                SaveToList.Enabled = false;

                BtnOtherOptions.Enabled = false;
                BtnActions.Enabled = false;
                Progres.Visible = true;
                BtnExportToExcel.Visible = false;
                // The flags and timers are set before GetDetail runs, so they are already in place
                // when detail collection starts.
                Session.IsProcessing = true;
                Session.IsStopScroll = true;

                BtnProses.Text = BaseConfig<TranslationStrings>.Current.Stop;
                BtnProses.Enabled = true;
                timerSaveSetting.Enabled = true;
                timerSaveToDb.Enabled = true;

                GetDetail();
            }
        }

        void HideWaitingIndicator()
        {
            TimerWaiting.Stop();
            Waiting.Visible = false;
        }

        void ApplyFilterUrls()
        {
            if (!String.IsNullOrEmpty(Session.Config.FilterUrls))
            {
                // Entries are split only on a comma followed by a line break; for example
                // "a,\r\nb" on Windows yields "a" and "b", while "a,b" stays one entry.
                var f = Session.Config.FilterUrls.Split("," + Environment.NewLine, StringSplitOptions.None);
                Browser.InitFilterUrl(f, CoreWebView2WebResourceContext.All);
            }
        }

        void ApplyRunningState()
        {
            Session.IsStopScroll = true;
            Session.IsProcessing = false;

            Category.Enabled = true;
            LimitResults.Enabled = true;

            SaveToList.Enabled = true;
            BtnAddList.Enabled = true;
            BtnRefreshList.Enabled = true;

            BtnOtherOptions.Enabled = true;
            BtnActions.Enabled = true;

            BtnProses.Text = BaseConfig<TranslationStrings>.Current.Start;
            BtnProses.Enabled = true;
            Progres.Visible = false;
            // Export is offered only when at least one result was collected.
            BtnExportToExcel.Visible = Result.Datas.Count > 0;
            timerSaveSetting.Enabled = false;
            timerSaveToDb.Enabled = false;

            // The UTC timestamp is set first so that the session saved next includes it.
            Session.LastUpdate = DateTime.UtcNow;
            SaveSession(false);
        }

        void AdvanceProgressBar()
        {
            Progres.Value ++;
        }
    }
}
