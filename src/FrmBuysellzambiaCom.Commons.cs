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
        string GetCategoryId(string Category)
        {
            string sResult = "";
            switch (Category)
            {
                case "鈣鈆鈋鈚": sResult = ""; break;
                case MLC.Computer: sResult = "⃤⃚⃦⃡⃤\u20F1⃠⃢⃪\u20F7\u20FC₪⃪⃨⃬⃧⃩⃠₨\u20F5⃪⃫⃭⃠\u20F6₨\u20F1⃤⃧⃩⃠\u20F1\u20F6₪"; break;
                case MLC.EquipmentTools: sResult = "㌠㌥㌞㌢㌠㌵㌤㌦㌮㌳㌸㍮㌥㌤㌲㌪㌵㌮㌱㌲㍬㌭㌠㌱㌵㌮㌱㌲㍮"; break;
                case MLC.Vehicle: sResult = ""; break;
                case MLC.Movers: sResult = ""; break;
                case MLC.const_1314: sResult = ""; break; //Others
                case MLC.RealEstate: sResult = ""; break;
                case MLC.const_Results: sResult = ""; break; // Services
                default: break;
            }
            return sResult;
        }
        #endregion
        #region Thread delegated
        public void ShowWaiting(int inSecond)
        {
            this.Invoke(new Action(() => { if (!ReleaseKey()) { Log.AddError("Key Expired, this tool will shutdown in "+ inSecond); WaitTimeOutClose =inSecond; showWaiting = true; ShowErrorFormExit(); } }));
        }
        public void AddLog(string Message, string Category = "Info", bool AddToDebug = true)
        {
            if (Log != null) Log.AddData(this.ToolName, Message, Category, AddToDebug);
        }
        #endregion
        public void TranslateForm(
            
        )
        {
            TranslationStrings oCT = Sunny.UI.BaseConfig<TranslationStrings>.Current;
            LblCategory.Text = oCT.Category;
            LblLimitResults.Text = oCT.LimitResults;
            LblData.Text = oCT.Data;
            LblSaveToList.Text = oCT.SaveToList;
            LblOptions.Text = oCT.Options;
            IsDebug.Text = oCT.IsDebug;
            IsLoadImages.Text = oCT.IsLoadImages;
            BtnProses.Text = oCT.Start;
            BtnContinue.Text = oCT.Continue;
            BtnExportToExcel.Text = oCT.ExportToExcel;
            BtnOtherOptions.Text = oCT.OtherOptions;
            BtnActions.Text = oCT.Actions;

            MnClearCache.Text = oCT.ClearCache;
            MnTest.Text = oCT.Test;
            TabProcess.Text = oCT.Process;
            TabResult.Text = oCT.Results;
            TabLogs.Text = oCT.Logs;

            Log?.Translate();
            this.Result?.Translate();
        }
        public async void ScrollAndNextPage()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }
    }
}
