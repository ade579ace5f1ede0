using Sunny.UI;
using System.Drawing;
using System.Windows.Forms;

namespace Obsalin
{
	partial class FrmBuysellzambiaCom
	{
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.MainContainer = new UISplitContainer { Dock = DockStyle.Fill, FixedPanel = FixedPanel.Panel2 };
			this.Tab1 = new UITabControl { Dock = DockStyle.Fill };
			this.TabProcess = new TabPage();
			this.TabResult = new TabPage();
			this.TabLogs = new TabPage();
			this.LblCategory = new UILabel { Location = new Point(10, 15), Size = new Size(120, 23) };
			this.Category = new UIComboBox { Location = new Point(140, 12), Size = new Size(250, 25), DropDownStyle = ComboBoxStyle.DropDownList };
			this.LblLimitResults = new UILabel { Location = new Point(10, 50), Size = new Size(120, 23) };
			this.LimitResults = new UITextBox { Location = new Point(140, 47), Size = new Size(100, 25), Text = "10" };
			this.LblSaveToList = new UILabel { Location = new Point(10, 85), Size = new Size(120, 23) };
			this.SaveToList = new UIComboTreeView { Location = new Point(140, 82), Size = new Size(250, 90) };
			this.BtnAddList = new UISymbolButton { Location = new Point(400, 82), Size = new Size(32, 30), Text = "+" };
			this.BtnRefreshList = new UISymbolButton { Location = new Point(400, 117), Size = new Size(32, 30), Text = "↻" };
			this.LblOptions = new UILabel { Location = new Point(10, 185), Size = new Size(120, 23) };
			this.IsDebug = new UICheckBox { Location = new Point(140, 182), Size = new Size(150, 24) };
			this.IsLoadImages = new UICheckBox { Location = new Point(140, 208), Size = new Size(150, 24) };
			this.BtnOtherOptions = new UIButton { Location = new Point(140, 240), Size = new Size(150, 32) };
			this.BtnActions = new UIButton { Location = new Point(300, 240), Size = new Size(100, 32), Enabled = false };
			this.LblData = new UILabel { Location = new Point(10, 290), Size = new Size(120, 23) };
			this.Progres = new UIProcessBar { Location = new Point(140, 290), Size = new Size(250, 20), Visible = false };
			this.Waiting = new UIProgressIndicator { Location = new Point(400, 290), Size = new Size(32, 20), Visible = false };
			this.BtnProses = new UIButton { Location = new Point(140, 325), Size = new Size(120, 36), Enabled = false };
			this.BtnContinue = new UIButton { Location = new Point(270, 325), Size = new Size(120, 36), Visible = false };
			this.BtnExportToExcel = new UIButton { Location = new Point(140, 370), Size = new Size(150, 32) };
			this.MnActions = new UIContextMenuStrip();
			this.MnClearCache = new ToolStripMenuItem();
			this.MnTest = new ToolStripMenuItem();
			this.TimerWaiting = new System.Windows.Forms.Timer(this.components);

			this.Category.Items.AddRange(new object[] { MLC.Computer, MLC.EquipmentTools, MLC.Vehicle, MLC.Movers, MLC.Others, MLC.RealEstate, MLC.Services });
			this.MnActions.Items.AddRange(new ToolStripItem[] { this.MnClearCache, this.MnTest });
			this.TabProcess.Controls.AddRange(new Control[] {
				this.LblCategory, this.Category, this.LblLimitResults, this.LimitResults, this.LblSaveToList, this.SaveToList,
				this.BtnAddList, this.BtnRefreshList, this.LblOptions, this.IsDebug, this.IsLoadImages, this.BtnOtherOptions,
				this.BtnActions, this.LblData, this.Progres, this.Waiting, this.BtnProses, this.BtnContinue, this.BtnExportToExcel });
			this.Tab1.TabPages.AddRange(new TabPage[] { this.TabProcess, this.TabResult, this.TabLogs });
			this.MainContainer.Panel2.Controls.Add(this.Tab1);
			this.ClientSize = new Size(1080, 680);
			this.Controls.Add(this.MainContainer);
			this.MainContainer.SplitterDistance = 560;

			this.Load += new System.EventHandler(this.FrmBuysellzambiaCom_Load);
			this.BtnProses.Click += new System.EventHandler(this.BtnProses_Click);
			this.BtnContinue.Click += new System.EventHandler(this.BtnContinue_Click);
			this.BtnAddList.Click += new System.EventHandler(this.BtnAddList_Click);
			this.BtnRefreshList.Click += new System.EventHandler(this.BtnRefreshList_Click);
			this.BtnExportToExcel.Click += new System.EventHandler(this.BtnExportToExcel_Click);
			this.BtnActions.Click += new System.EventHandler(this.BtnActions_Click);
			this.BtnOtherOptions.Click += new System.EventHandler(this.BtnOtherOptions_Click);
			this.MnClearCache.Click += new System.EventHandler(this.MnClearCache_Click);
			this.MnTest.Click += new System.EventHandler(this.MnTest_Click);
			this.Category.SelectedIndexChanged += new System.EventHandler(this.Category_SelectedIndexChanged);
			this.LimitResults.KeyDown += new KeyEventHandler(this.LimitResults_KeyDown);
			this.LimitResults.TextChanged += new System.EventHandler(this.LimitResults_TextChanged);
			this.IsDebug.CheckedChanged += new System.EventHandler(this.IsDebug_CheckedChanged);
			this.IsLoadImages.CheckedChanged += new System.EventHandler(this.IsLoadImages_CheckedChanged);
			this.TimerWaiting.Tick += new System.EventHandler(this.TimerWaiting_Tick);
		}
	}
}
