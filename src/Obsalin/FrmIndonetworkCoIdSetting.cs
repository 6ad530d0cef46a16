/*
 * Lets the user edit the settings in Session.Cfg on two tabs: login name and password, a
 * save-only-with-phone option, three minimum/maximum interval pairs, blocked URL filters, and
 * phone format and phone-initial filters. On load, SetCfg copies the configuration into the
 * controls, and only then is SdhInit set, so change handlers begin rebuilding the phone-initial
 * preview through SetFilterPhoneInitial. The phone format, the checkbox and the phone initials are
 * written to Session.Cfg as soon as they change. The other fields are parsed and stored only by
 * the OK handler, which also stamps Session.LastUpdate. The constructor registers the form in
 * App.TranslateForms and applies TranslateForm once.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Sunny.UI;

namespace Obsalin
{
    /// <summary>
    /// Indonetwork.co.id setting.
    /// </summary>
    public partial class FrmIndonetworkCoIdSetting : UIEditForm
    {
        /// <summary>
        /// The application session.
        /// </summary>
        private AppSession Session;
        /// <summary>
        /// Has been initialized.
        /// </summary>
        private bool SdhInit = false;

        /// <summary>
        /// Released by Dispose only when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private UITabControl Tab1;
        private TabPage TabOptions;
        private TabPage TabFilters;
        private UITextBox FilterUrls;
        private UILabel LblFilterUrls;
        private UILabel LblSecond1;
        private UITextBox IntervalListMin;
        private UILabel LblIntervalList;
        private UILabel uiLabel11;
        private UITextBox IntervalListMax;
        private UILabel uiLabel7;
        private UITextBox IntervalNextPageMax;
        private UILabel LblSecond2;
        private UITextBox IntervalNextPageMin;
        private UILabel LblIntervalNextPage;
        private UILabel uiLabel1;
        private UITextBox IntervalDetailMax;
        private UILabel LblSecond3;
        private UITextBox IntervalDetailMin;
        private UILabel LblIntervalDetail;
        private UISymbolButton BtnReset;
        private UITextBox Password;
        private UILabel LblPassword;
        private UITextBox Username;
        private UILabel LblUsername;
        private UILabel LblLogin;
        private UILabel LblInterval;
        private UILabel LblOptions;
        private UICheckBox IsSaveOnlyHasPhone;
        /// <summary>
        /// Preview label, rewritten entirely by SetFilterPhoneInitial each time the format or the
        /// initials change.
        /// </summary>
        private UILabel FilterPhoneInitialInfo;
        private UITextBox FilterPhoneInitial;
        private UILabel LblPhoneFormat;
        private UILabel LblFilterPhoneInitial;
        private UIComboBox PhoneFormat;

        /// <summary>
        /// Initializes a new instance of the <see cref="FrmIndonetworkCoIdSetting"/> class.
        /// </summary>
        public FrmIndonetworkCoIdSetting(AppSession session)
        {
            // Must run first, because every statement after it uses controls that
            // InitializeComponent creates.
            InitializeComponent();
            Session = session;
            // Gives both tab pages the form's own background colour.
            TabOptions.BackColor = BackColor;
            TabFilters.BackColor = BackColor;
            App.TranslateForms.Add(this);
            TranslateForm();
        }

        /// <summary>
        /// PhoneFormat change.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event arguments.</param>
        private void PhoneFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This runs even before SdhInit is set, so assigning SelectedIndex in SetCfg, during
            // load or reset, already writes the format back into Session.Cfg.
            Session.Cfg.PhoneFormat = PhoneFormat.Text;
            // Skipped while SetCfg is still loading the controls during load; the Load handler
            // refreshes the preview once afterwards.
            if (SdhInit)
                SetFilterPhoneInitial();
        }

        /// <summary>
        /// Handle load.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event arguments.</param>
        private void FrmIndonetworkCoIdSetting_Load(object sender, EventArgs e)
        {
            // SetCfg must finish before SdhInit becomes true, so the text and selection changes it
            // causes do not rebuild the preview halfway through.
            SetCfg(Session.Cfg);
            SdhInit = true;
            SetFilterPhoneInitial();
        }

        /// <summary>
        /// Reset.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event arguments.</param>
        private void BtnReset_Click(object sender, EventArgs e)
        {
            // Fills the controls from a fresh AppSettings rather than from Session.Cfg. Because
            // SdhInit is already true, the change handlers write the default format, checkbox
            // state and phone initials straight into Session.Cfg, while the remaining defaults
            // reach the session only if OK is pressed.
            SetCfg(new AppSettings());
        }

        /// <summary>
        /// Check changed.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event arguments.</param>
        private void IsSaveOnlyHasPhone_CheckedChanged(object sender, EventArgs e)
        {
            // Applied to the session at once, without waiting for OK.
            Session.Cfg.IsSaveOnlyHasPhone = IsSaveOnlyHasPhone.Checked;
        }

        /// <summary>
        /// OK.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event arguments.</param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Stage marker (0, 2, then 3) written into the debug log, so a failure can be placed
            // in the capture step, the normalising step or the storing step.
            int line = 0;
            try
            {
                Session.Cfg.PhoneFormat = PhoneFormat.Text;
                Session.Cfg.FilterPhoneInitial = FilterPhoneInitial.Text;

                line = 2;
                // Each interval box is compared with a fixed value from Module1.SERT and replaced
                // by another one when it matches, which normalises the text before Convert.ToInt32
                // parses it below.
                if (IntervalListMin.Text == Module1.SERT("韚", 1878956010))
                    IntervalListMin.Text = Module1.SERT("酬", 1463193949);
                if (IntervalListMax.Text == Module1.SERT("ፅ", 452662133))
                    IntervalListMax.Text = Module1.SERT("蕥", 1514243408);
                if (IntervalNextPageMin.Text == Module1.SERT("ꋵ", 1294115525))
                    IntervalNextPageMin.Text = Module1.SERT("늷", 1521136262);
                if (IntervalNextPageMax.Text == Module1.SERT("锐", 945067296))
                    IntervalNextPageMax.Text = Module1.SERT("鷬", 1760730585);
                if (IntervalDetailMin.Text == Module1.SERT("ꊡ", 917873297))
                    IntervalDetailMin.Text = Module1.SERT("⬞", 871574319);
                if (IntervalDetailMax.Text == Module1.SERT("ቋ", 2128351867))
                    IntervalDetailMax.Text = Module1.SERT("쓖", 1163314403);
                // Removes one trailing character from the URL filter text when it matches the
                // value from Module1.SERT.
                if (FilterUrls.Text.Right(1) == Module1.SERT("⇇", 1981882811))
                    FilterUrls.Text = FilterUrls.Text.Left(FilterUrls.Text.Length - 1);

                line = 3;
                Session.Cfg.Username = Username.Text;
                // The password is stored encrypted with EncryptRSA, and SetCfg reverses this with
                // DecryptRSA.
                Session.Cfg.Password = Password.Text.EncryptRSA("");
                Session.Cfg.IsSaveOnlyHasPhone = IsSaveOnlyHasPhone.Checked;
                // Convert.ToInt32 throws on text that is not numeric or is out of range. Fields
                // are assigned one at a time, so any field stored before the failing conversion
                // keeps its new value in Session.Cfg.
                Session.Cfg.IntervalListMin = Convert.ToInt32(IntervalListMin.Text);
                Session.Cfg.IntervalListMax = Convert.ToInt32(IntervalListMax.Text);
                Session.Cfg.IntervalNextPageMin = Convert.ToInt32(IntervalNextPageMin.Text);
                Session.Cfg.IntervalNextPageMax = Convert.ToInt32(IntervalNextPageMax.Text);
                Session.Cfg.IntervalDetailMin = Convert.ToInt32(IntervalDetailMin.Text);
                Session.Cfg.IntervalDetailMax = Convert.ToInt32(IntervalDetailMax.Text);
                Session.Cfg.FilterUrls = FilterUrls.Text;
                // Reached only when every conversion succeeds.
                Session.LastUpdate = DateTime.Now;
            }
            catch (Exception ex)
            {
                App.Debug(string.Format("{0}: {1}", line, ex.Message), Module1.SERT("ԕԲԺԳ", 1511130460));
                // Setting DialogResult to None keeps the dialog open, so the user can correct the
                // input after reading the warning.
                DialogResult = DialogResult.None;
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// FilterPhoneInitial Change.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event arguments.</param>
        private void FilterPhoneInitial_TextChanged(object sender, EventArgs e)
        {
            if (SdhInit)
                SetFilterPhoneInitial();
        }

        /// <summary>
        /// Set the configuration.
        /// </summary>
        /// <param name="cfg">Configuration.</param>
        public void SetCfg(AppSettings cfg)
        {
            Username.Text = cfg.Username;
            // Cleared first, so a null or empty stored password leaves the box blank instead of
            // keeping the previous text.
            Password.Text = "";
            FilterPhoneInitial.Text = cfg.FilterPhoneInitial;
            // Selects the item whose text exactly matches the stored format. When nothing matches,
            // whatever FindStringExact returns for a miss is assigned.
            PhoneFormat.SelectedIndex = PhoneFormat.FindStringExact(cfg.PhoneFormat);
            if (!string.IsNullOrEmpty(cfg.Password))
            {
                Password.Text = cfg.Password.DecryptRSA("");
            }
            IsSaveOnlyHasPhone.Checked = cfg.IsSaveOnlyHasPhone;
            IntervalListMin.Text = cfg.IntervalListMin.ToString();
            IntervalListMax.Text = cfg.IntervalListMax.ToString();
            IntervalNextPageMin.Text = cfg.IntervalNextPageMin.ToString();
            IntervalNextPageMax.Text = cfg.IntervalNextPageMax.ToString();
            IntervalDetailMin.Text = cfg.IntervalDetailMin.ToString();
            IntervalDetailMax.Text = cfg.IntervalDetailMax.ToString();
            FilterUrls.Text = cfg.FilterUrls;
        }

        /// <summary>
        /// Translate the form.
        /// </summary>
        public void TranslateForm()
        {
            CT ct = BaseConfig<CT>.Current;
            // The same Options text is used for the window title, the first tab and a label.
            Text = ct.Options;
            TabOptions.Text = ct.Options;
            TabFilters.Text = ct.Filters;
            LblLogin.Text = ct.Login;
            LblUsername.Text = ct.Username;
            LblPassword.Text = ct.Password;
            LblOptions.Text = ct.Options;
            IsSaveOnlyHasPhone.Text = ct.IsSaveOnlyHasPhone;
            LblInterval.Text = ct.Interval;
            LblIntervalList.Text = ct.GetList;
            LblIntervalNextPage.Text = ct.NextPage;
            LblIntervalDetail.Text = ct.GetDetail;
            LblSecond1.Text = ct.Seconds;
            LblSecond2.Text = ct.Seconds;
            LblSecond3.Text = ct.Seconds;
            LblFilterUrls.Text = ct.FilterBlockedUrls;
            BtnReset.Text = ct.ResetDefault;
        }

        /// <summary>
        /// Set a filter for phone initial.
        /// </summary>
        public void SetFilterPhoneInitial()
        {
            // Default preview text. It is kept when the format or the initials are empty, or when
            // an exception is thrown before the Join below.
            string info = Module1.SERT("↕ↈ\u218Cↆ⇆⇆", 1998004670);
            try
            {
                // Deletes every occurrence of the Module1.SERT value. Setting Text can raise
                // TextChanged again and re-enter this method, but a second pass finds nothing more
                // to remove.
                FilterPhoneInitial.Text = FilterPhoneInitial.Text.Replace(Module1.SERT("瓗", 662336752), "");
                Session.Cfg.FilterPhoneInitial = FilterPhoneInitial.Text;

                if (!string.IsNullOrEmpty(PhoneFormat.Text) &&
                    !string.IsNullOrEmpty(FilterPhoneInitial.Text))
                {
                    // The prefix is the part of the format text between two markers, as found by
                    // GetBetween.
                    string pre = PhoneFormat.Text.GetBetween(Module1.SERT("\u0338", 1080754960), Module1.SERT("ࡗ", 1155991678));
                    if (!string.IsNullOrEmpty(FilterPhoneInitial.Text))
                    {
                        // With StringSplitOptions.None, empty pieces are kept. For example, "21"
                        // followed by a separator yields "21" and "", so the preview still shows
                        // the prefix and suffix for the empty piece.
                        var initials = Extensions.Split(FilterPhoneInitial.Text, Module1.SERT("ퟞ", 1451612133), StringSplitOptions.None);
                        var prefixedInitials = new List<string>();
                        foreach (var initial in initials)
                        {
                            prefixedInitials.Add(pre + initial + Module1.SERT("驁驁", 7379513));
                        }
                        // For initials "21" and "22" with prefix P and suffix S, the preview
                        // becomes P21S and P22S joined by the separator.
                        info = string.Join(Module1.SERT("栒栞", 893741118), prefixedInitials);
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged, and execution continues to the label update below.
                App.Debug("26b4l2vV: " + ex.Message, Module1.SERT("\uF73B\uF70C\uF70C\uF711\uF70C", 1650653054));
            }
            // Runs on every call, including after a caught exception, and appends a separator and
            // the localized PhoneInitial text to the preview.
            FilterPhoneInitialInfo.Text = info + Module1.SERT("\uDA1C\uDA12", 960158258) + BaseConfig<CT>.Current.PhoneInitial;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed.</param>
        protected override void Dispose(bool disposing)
        {
            // Frees the container's components only on an explicit dispose, not during
            // finalisation.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
