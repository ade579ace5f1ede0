using Sunny.UI;
using System.Drawing;
using System.Windows.Forms;

namespace Obsalin
{
    partial class FrmBuysellzambiaComSetting
    {
        private void InitializeComponent()
        {
            this.Tab1 = new UITabControl { Dock = DockStyle.Fill };
            this.TabOptions = new TabPage();
            this.TabFilters = new TabPage();
            this.LblLogin = new UILabel { Location = new Point(10, 10), Size = new Size(200, 23) };
            this.LblUsername = new UILabel { Location = new Point(20, 40), Size = new Size(110, 23) };
            this.Username = new UITextBox { Location = new Point(140, 37), Size = new Size(220, 25) };
            this.LblPassword = new UILabel { Location = new Point(20, 70), Size = new Size(110, 23) };
            this.Password = new UITextBox { Location = new Point(140, 67), Size = new Size(220, 25), UseSystemPasswordChar = true };
            this.LblOptions = new UILabel { Location = new Point(10, 105), Size = new Size(200, 23) };
            this.IsSaveOnlyHasPhone = new UICheckBox { Location = new Point(20, 130), Size = new Size(340, 24) };
            this.LblPhoneFormat = new UILabel { Location = new Point(20, 162), Size = new Size(110, 23), Text = "Phone format" };
            this.PhoneFormat = new UIComboBox { Location = new Point(140, 159), Size = new Size(220, 25), DropDownStyle = ComboBoxStyle.DropDownList };
            this.LblFilterPhoneInitial = new UILabel { Location = new Point(20, 192), Size = new Size(110, 23), Text = "Phone initials" };
            this.FilterPhoneInitial = new UITextBox { Location = new Point(140, 189), Size = new Size(220, 25) };
            this.FilterPhoneInitialInfo = new UILabel { Location = new Point(370, 159), Size = new Size(200, 120) };
            this.LblInterval = new UILabel { Location = new Point(10, 285), Size = new Size(200, 23) };
            this.LblIntervalList = new UILabel { Location = new Point(20, 315), Size = new Size(110, 23) };
            this.IntervalListMin = new UITextBox { Location = new Point(140, 312), Size = new Size(50, 25) };
            this.uiLabel11 = new UILabel { Location = new Point(195, 315), Size = new Size(15, 23), Text = "-" };
            this.IntervalListMax = new UITextBox { Location = new Point(215, 312), Size = new Size(50, 25) };
            this.LblSecond1 = new UILabel { Location = new Point(275, 315), Size = new Size(80, 23) };
            this.LblIntervalNextPage = new UILabel { Location = new Point(20, 345), Size = new Size(110, 23) };
            this.IntervalNextPageMin = new UITextBox { Location = new Point(140, 342), Size = new Size(50, 25) };
            this.uiLabel7 = new UILabel { Location = new Point(195, 345), Size = new Size(15, 23), Text = "-" };
            this.IntervalNextPageMax = new UITextBox { Location = new Point(215, 342), Size = new Size(50, 25) };
            this.LblSecond2 = new UILabel { Location = new Point(275, 345), Size = new Size(80, 23) };
            this.LblIntervalDetail = new UILabel { Location = new Point(20, 375), Size = new Size(110, 23) };
            this.IntervalDetailMin = new UITextBox { Location = new Point(140, 372), Size = new Size(50, 25) };
            this.uiLabel1 = new UILabel { Location = new Point(195, 375), Size = new Size(15, 23), Text = "-" };
            this.IntervalDetailMax = new UITextBox { Location = new Point(215, 372), Size = new Size(50, 25) };
            this.LblSecond3 = new UILabel { Location = new Point(275, 375), Size = new Size(80, 23) };
            this.BtnReset = new UISymbolButton { Location = new Point(20, 410), Size = new Size(140, 30) };
            this.LblFilterUrls = new UILabel { Dock = DockStyle.Top, Height = 26 };
            this.FilterUrls = new UITextBox { Dock = DockStyle.Fill, Multiline = true, AcceptsReturn = true, ScrollBars = ScrollBars.Vertical };

            this.PhoneFormat.Items.AddRange(new object[] { "0971234567 (0+)", "260971234567 (260+)" });
            this.TabOptions.Controls.AddRange(new Control[] {
                this.LblLogin, this.LblUsername, this.Username, this.LblPassword, this.Password, this.LblOptions,
                this.IsSaveOnlyHasPhone, this.LblPhoneFormat, this.PhoneFormat, this.LblFilterPhoneInitial, this.FilterPhoneInitial,
                this.FilterPhoneInitialInfo, this.LblInterval, this.LblIntervalList, this.IntervalListMin, this.uiLabel11,
                this.IntervalListMax, this.LblSecond1, this.LblIntervalNextPage, this.IntervalNextPageMin, this.uiLabel7,
                this.IntervalNextPageMax, this.LblSecond2, this.LblIntervalDetail, this.IntervalDetailMin, this.uiLabel1,
                this.IntervalDetailMax, this.LblSecond3, this.BtnReset });
            this.TabFilters.Controls.AddRange(new Control[] { this.FilterUrls, this.LblFilterUrls });
            this.Tab1.TabPages.AddRange(new TabPage[] { this.TabOptions, this.TabFilters });
            this.Controls.Add(this.Tab1);
            this.Tab1.BringToFront();
            this.ClientSize = new Size(600, 520);

            this.Load += new System.EventHandler(this.FrmBuysellzambiaComSetting_Load);
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.BtnReset.Click += new System.EventHandler(this.BtnReset_Click);
            this.PhoneFormat.SelectedIndexChanged += new System.EventHandler(this.PhoneFormat_SelectedIndexChanged);
            this.IsSaveOnlyHasPhone.CheckedChanged += new System.EventHandler(this.IsSaveOnlyHasPhone_CheckedChanged);
            this.FilterPhoneInitial.TextChanged += new System.EventHandler(this.FilterPhoneInitial_TextChanged);
        }
    }
}
