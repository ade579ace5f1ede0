/*
 * Part of a WinForms form that provides shared helpers. It maps a category label to an identifier
 * string, checks a key on the UI thread and starts the error-exit path when that check fails, and
 * forwards log messages tagged with the tool name. It also copies localized text from the current
 * TranslationStrings settings onto the form's controls and releases the form's component container
 * on dispose.
 */
using AngleSharp;
using AngleSharp.Dom;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using Newtonsoft.Json;
using Sunny.UI;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Net.Http;
using System.Windows.Forms;
using WebView2.DevTools.Dom;

namespace Obsalin
{
    public partial class FrmBuysellzambiaCom : FrmWithCallBack
    {
        #region Commons
        /// <summary>
        /// A category that matches no case keeps the initial value set below, so callers get the
        /// same result as for the cases that assign it.
        /// </summary>
        string GetCategoryId(string category)
        {
            string categoryId = "";
            switch (category)
            {
                case "鈣鈆鈋鈚": categoryId = ""; break;
                case MLC.Computer: categoryId = "⃤⃚⃦⃡⃤\u20F1⃠⃢⃪\u20F7\u20FC₪⃪⃨⃬⃧⃩⃠₨\u20F5⃪⃫⃭⃠\u20F6₨\u20F1⃤⃧⃩⃠\u20F1\u20F6₪"; break;
                case MLC.EquipmentTools: categoryId = "㌠㌥㌞㌢㌠㌵㌤㌦㌮㌳㌸㍮㌥㌤㌲㌪㌵㌮㌱㌲㍬㌭㌠㌱㌵㌮㌱㌲㍮"; break;
                case MLC.Vehicle: categoryId = ""; break;
                case MLC.Movers: categoryId = ""; break;
                case MLC.Others: categoryId = ""; break;
                case MLC.RealEstate: categoryId = ""; break;
                case MLC.Services: categoryId = ""; break;
                default: break;
            }
            return categoryId;
        }
        #endregion
        #region Thread delegated
        public void ShowWaiting(int inSecond)
        {
            // Invoke runs the check on the UI thread and blocks the caller until it finishes.
            // WaitTimeOutClose and showWaiting are set before ShowErrorFormExit is called.
            this.Invoke(new Action(() => { if (!ReleaseKey()) { Log.AddError("Key Expired, this tool will shutdown in "+ inSecond); WaitTimeOutClose =inSecond; showWaiting = true; ShowErrorFormExit(); } }));
        }
        public void AddLog(string Message, string Category = "Info", bool AddToDebug = true)
        {
            // Messages sent while Log is null are dropped.
            if (Log != null) Log.AddData(this.ToolName, Message, Category, AddToDebug);
        }
        #endregion
        public void TranslateForm()
        {
            // Reads the shared current settings instance rather than loading a new copy.
            TranslationStrings l = Sunny.UI.BaseConfig<TranslationStrings>.Current;
            LblCategory.Text = l.Category;
            LblLimitResults.Text = l.LimitResults;
            LblData.Text = l.Data;
            LblSaveToList.Text = l.SaveToList;
            LblOptions.Text = l.Options;
            IsDebug.Text = l.IsDebug;
            IsLoadImages.Text = l.IsLoadImages;
            BtnProses.Text = l.Start;
            BtnContinue.Text = l.Continue;
            BtnExportToExcel.Text = l.ExportToExcel;
            BtnOtherOptions.Text = l.OtherOptions;
            BtnActions.Text = l.Actions;

            MnClearCache.Text = l.ClearCache;
            MnTest.Text = l.Test;
            TabProcess.Text = l.Process;
            TabResult.Text = l.Results;
            TabLogs.Text = l.Logs;

            // The null-conditional calls let this run before the log and result views exist.
            Log?.Translate();
            this.Result?.Translate();
        }
        public async void ScrollAndNextPage()
        {
        }

        protected override void Dispose(bool disposing)
        {
            // The container is released only on an explicit dispose, not from a finalizer.
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }
    }
}
