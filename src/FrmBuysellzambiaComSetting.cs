/*
 * Settings dialog that copies the scraping options held in Session.Config into its controls, lets
 * the user edit them, and writes them back when OK is pressed. The constructor builds and
 * translates the form, the Load handler fills the controls through SetCfg, and only then raises
 * SdhInit so that change handlers start rebuilding the phone-prefix preview. The phone format, the
 * phone-initial filter and the save-only-with-phone flag are written into Session.Config as soon
 * as they change, while the remaining values are parsed and stored only in the OK handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mapster;
using System.Windows.Forms;

namespace Obsalin
{
    public partial class FrmBuysellzambiaComSetting : Sunny.UI.UIEditForm
    {
        /// <summary>
        /// Shared session whose Config is both the source of the displayed values and the target of
        /// every write; its LastUpdate is stamped on a successful OK.
        /// </summary>
        private AppSession Session;
        /// <summary>
        /// Stays false until Load has filled the controls, so text and selection changes made while
        /// loading do not rebuild the preview from half-filled fields.
        /// </summary>
        private bool SdhInit = false;
        private System.ComponentModel.IContainer components = null;
        private Sunny.UI.UITabControl Tab1;
        private TabPage TabOptions;
        private TabPage TabFilters;
        private Sunny.UI.UITextBox FilterUrls;
        private Sunny.UI.UILabel LblFilterUrls;
        private Sunny.UI.UILabel LblSecond1;
        private Sunny.UI.UITextBox IntervalListMin;
        private Sunny.UI.UILabel LblIntervalList;
        private Sunny.UI.UILabel uiLabel11;
        private Sunny.UI.UITextBox IntervalListMax;
        private Sunny.UI.UILabel uiLabel7;
        private Sunny.UI.UITextBox IntervalNextPageMax;
        private Sunny.UI.UILabel LblSecond2;
        private Sunny.UI.UITextBox IntervalNextPageMin;
        private Sunny.UI.UILabel LblIntervalNextPage;
        private Sunny.UI.UILabel uiLabel1;
        private Sunny.UI.UITextBox IntervalDetailMax;
        private Sunny.UI.UILabel LblSecond3;
        private Sunny.UI.UITextBox IntervalDetailMin;
        private Sunny.UI.UILabel LblIntervalDetail;
        private Sunny.UI.UISymbolButton BtnReset;
        private Sunny.UI.UITextBox Password;
        private Sunny.UI.UILabel LblPassword;
        private Sunny.UI.UITextBox Username;
        private Sunny.UI.UILabel LblUsername;
        private Sunny.UI.UILabel LblLogin;
        private Sunny.UI.UILabel LblInterval;
        private Sunny.UI.UILabel LblOptions;
        private Sunny.UI.UICheckBox IsSaveOnlyHasPhone;
        private Sunny.UI.UILabel FilterPhoneInitialInfo;
        private Sunny.UI.UITextBox FilterPhoneInitial;
        private Sunny.UI.UILabel LblPhoneFormat;
        private Sunny.UI.UILabel LblFilterPhoneInitial;
        private Sunny.UI.UIComboBox PhoneFormat;

        public FrmBuysellzambiaComSetting(AppSession session)
        {
            InitializeComponent();
            this.Session = session;
            TabOptions.BackColor = this.BackColor;
            TabFilters.BackColor = this.BackColor;
            // Registering the form in App.TranslateForms and translating it at once means the
            // captions are already localized before Load runs.
            App.TranslateForms.Add(this);
            this.TranslateForm();
        }

        /// <summary>
        /// Stores the format right away rather than waiting for OK, then rebuilds the preview once
        /// loading has finished.
        /// </summary>
        private void PhoneFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            Session.Config.PhoneFormat = this.PhoneFormat.Text;
            if (this.SdhInit)
                this.SetFilterPhoneInitial();
        }

        private void FrmBuysellzambiaComSetting_Load(object sender, EventArgs e)
        {
            // SetCfg must run before SdhInit is raised, and the preview is built once explicitly
            // afterwards because the guarded handlers skipped it during filling.
            this.SetCfg(Session.Config);
            this.SdhInit = true;
            this.SetFilterPhoneInitial();
        }

        private void BtnReset_Click(object sender, EventArgs e)
        {
            // A fresh AppSettings supplies the default values, which are shown in the controls
            // only; the interval and URL values reach Session.Config when OK is pressed.
            var cfg = new AppSettings();
            SetCfg(cfg);
        }

        private void IsSaveOnlyHasPhone_CheckedChanged(object sender, EventArgs e)
        {
            Session.Config.IsSaveOnlyHasPhone = IsSaveOnlyHasPhone.Checked;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Records how far the save got (0 for phone settings, 2 for text normalization, 3 for
            // copying and parsing), and the catch block logs that number as EV_n.
            var i = 0;
            try
            {
                Session.Config.PhoneFormat = this.PhoneFormat.Text;
                Session.Config.FilterPhoneInitial = this.FilterPhoneInitial.Text;

                i = 2;
                if (IntervalListMin.Text == "잘못됨")
                    IntervalListMin.Text = "잘못됩니다";
                if (IntervalListMax.Text == "쌢삦")
                    IntervalListMax.Text = "쌢삭쌢삦";
                if (IntervalNextPageMin.Text == "畢삗")
                    IntervalNextPageMin.Text = "罚삗";
                if (IntervalNextPageMax.Text == "碣還碣닋")
                    IntervalNextPageMax.Text = "碣還碣닁";
                if (IntervalDetailMin.Text == "䉄삗")
                    IntervalDetailMin.Text = "䉄삗䉄삗";
                if (IntervalDetailMax.Text == "尰딾")
                    IntervalDetailMax.Text = "尰딾尰딾";

                if (StringHelper.Right(FilterUrls.Text, 1) == "")
                    FilterUrls.Text = StringHelper.Left(FilterUrls.Text, FilterUrls.Text.Length - 1);

                i = 3;
                Session.Config.Username = this.Username.Text;
                // The stored password is encrypted with EncryptRSA, and SetCfg reverses it with
                // DecryptRSA, so both calls must use the same key argument.
                Session.Config.Password = this.Password.Text.EncryptRSA("zambbuysellcom");
                Session.Config.IsSaveOnlyHasPhone = IsSaveOnlyHasPhone.Checked;
                // Convert.ToInt32 throws on non-numeric or out-of-range text, which jumps to the
                // catch block with stage 3 after the earlier fields may already have been written.
                Session.Config.IntervalListMin = Convert.ToInt32(this.IntervalListMin.Text);
                Session.Config.IntervalListMax = Convert.ToInt32(this.IntervalListMax.Text);
                Session.Config.IntervalNextPageMin = Convert.ToInt32(this.IntervalNextPageMin.Text);
                Session.Config.IntervalNextPageMax = Convert.ToInt32(this.IntervalNextPageMax.Text);
                Session.Config.IntervalDetailMin = Convert.ToInt32(this.IntervalDetailMin.Text);
                Session.Config.IntervalDetailMax = Convert.ToInt32(this.IntervalDetailMax.Text);
                Session.Config.FilterUrls = this.FilterUrls.Text;
                // The timestamp is set only when every field has been copied without an exception.
                Session.LastUpdate = DateTime.UtcNow;
            }
            catch (Exception ex)
            {
                App.Debug($"EV_{i} " + ex.Message, "FrmInstagramPostSetting");
                // Resetting DialogResult to None keeps the dialog open so the user can correct the
                // value named in the warning.
                this.DialogResult = DialogResult.None;
                this.ShowWarningDialog(ex.Message);
            }
        }

        private void FilterPhoneInitial_TextChanged(object sender, EventArgs e)
        {
            if (SdhInit)
                SetFilterPhoneInitial();
        }

        public void SetCfg(AppSettings cfg)
        {
            this.Username.Text = cfg.Username;
            // The password box is cleared first so that an empty stored password shows as blank
            // instead of keeping text from an earlier load.
            this.Password.Text = "";
            this.FilterPhoneInitial.Text = cfg.FilterPhoneInitial;
            // The format combo is matched by exact item text, so a stored format that is not among
            // the items does not select one.
            this.PhoneFormat.SelectedIndex = this.PhoneFormat.FindStringExact(cfg.PhoneFormat);

            if (string.IsNullOrEmpty(cfg.Password) == false)
                this.Password.Text = cfg.Password.DecryptRSA("zambbuysellcom");
            IsSaveOnlyHasPhone.Checked = cfg.IsSaveOnlyHasPhone;
            this.IntervalListMin.Text = cfg.IntervalListMin.ToString();
            this.IntervalListMax.Text = cfg.IntervalListMax.ToString();
            this.IntervalNextPageMin.Text = cfg.IntervalNextPageMin.ToString();
            this.IntervalNextPageMax.Text = cfg.IntervalNextPageMax.ToString();
            this.IntervalDetailMin.Text = cfg.IntervalDetailMin.ToString();
            this.IntervalDetailMax.Text = cfg.IntervalDetailMax.ToString();
            this.FilterUrls.Text = cfg.FilterUrls;
        }

        public void TranslateForm()
        {
            TranslationStrings l = Sunny.UI.BaseConfig<TranslationStrings>.Current;
            this.Text = l.Options;
            TabOptions.Text = l.Options;
            TabFilters.Text = l.Filters;

            LblLogin.Text = l.Login;
            LblUsername.Text = l.Username;
            LblPassword.Text = l.Password;

            LblOptions.Text = l.Options;
            IsSaveOnlyHasPhone.Text = l.IsSaveOnlyHasPhone;
            LblInterval.Text = l.Interval;
            LblIntervalList.Text = l.GetList;
            LblIntervalNextPage.Text = l.NextPage;
            LblIntervalDetail.Text = l.GetDetail;
            LblSecond1.Text = l.Seconds;
            LblSecond2.Text = l.Seconds;
            LblSecond3.Text = l.Seconds;

            LblFilterUrls.Text = l.FilterBlockedUrls;

            BtnReset.Text = l.ResetDefault;
        }

        /// <summary>
        /// Builds a preview listing each allowed phone start, with the country part of the format
        /// in front. For example, if GetBetween yields "260" from the format and the filter is "97,
        /// 96", the spaces are stripped to "97,96" and the label shows "26097 " and "26096 " on
        /// separate lines, followed by the PhoneInitial caption.
        /// </summary>
        public void SetFilterPhoneInitial()
        {
            string s = "";
            try
            {
                // Spaces are removed from the filter before it is saved, so "97, 96" is stored as
                // "97,96".
                this.FilterPhoneInitial.Text = this.FilterPhoneInitial.Text.Replace(" ", "");
                Session.Config.FilterPhoneInitial = this.FilterPhoneInitial.Text;
                if (string.IsNullOrEmpty(this.PhoneFormat.Text) == false && string.IsNullOrEmpty(this.FilterPhoneInitial.Text) == false)
                {
                    string prefix = StringHelper.GetBetween(this.PhoneFormat.Text, "(", "+");
                    if (string.IsNullOrEmpty(this.FilterPhoneInitial.Text) == false)
                    {
                        // StringSplitOptions.None keeps empty entries, so a trailing comma adds a
                        // line containing only the prefix.
                        string[] initials = this.FilterPhoneInitial.Text.Split(new string[] { "," }, StringSplitOptions.None);
                        var prefixedInitials = new List<string>();
                        for (int i = 0; i < initials.Length; i += 1)
                        {
                            prefixedInitials.Add(prefix + initials[i] + " ");
                        }
                        s = string.Join("\r\n", prefixedInitials);
                    }
                }
            }
            catch (Exception ex)
            {
                // On any error, s remains empty and the label still gets the caption, so a failed
                // preview never leaves the previous list showing.
                App.Debug("EV01 " + ex.Message, "FrmQCompanySetting");
            }
            this.FilterPhoneInitialInfo.Text = s + "  " + Sunny.UI.BaseConfig<TranslationStrings>.Current.PhoneInitial;
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the designer component container when disposing explicitly, then lets the
            // base form release the rest.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
    }
}
