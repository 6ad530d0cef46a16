using System.Drawing;
using System.Windows.Forms;
using Sunny.UI;

namespace Obsalin
{
    partial class FrmIndonetworkCoIdSetting
    {
        /// <summary>
        /// Creates the controls on the Options and Filters tabs and wires their events.
        /// </summary>
        private void InitializeComponent()
        {
            Tab1 = new UITabControl { Name = "Tab1", Dock = DockStyle.Fill };
            TabOptions = new TabPage { Name = "TabOptions" };
            TabFilters = new TabPage { Name = "TabFilters" };
            Tab1.TabPages.AddRange(new[] { TabOptions, TabFilters });

            LblLogin = Place(new UILabel(), TabOptions, "LblLogin", 15, 12, 400);
            LblUsername = Place(new UILabel(), TabOptions, "LblUsername", 35, 42, 120);
            Username = Place(new UITextBox(), TabOptions, "Username", 160, 40, 240);
            LblPassword = Place(new UILabel(), TabOptions, "LblPassword", 35, 72, 120);
            Password = Place(new UITextBox { PasswordChar = '*' }, TabOptions, "Password", 160, 70, 240);
            LblOptions = Place(new UILabel(), TabOptions, "LblOptions", 15, 107, 400);
            IsSaveOnlyHasPhone = Place(new UICheckBox(), TabOptions, "IsSaveOnlyHasPhone", 35, 132, 380);
            LblInterval = Place(new UILabel(), TabOptions, "LblInterval", 15, 167, 400);
            LblIntervalList = Place(new UILabel(), TabOptions, "LblIntervalList", 35, 197, 120);
            IntervalListMin = Place(new UITextBox(), TabOptions, "IntervalListMin", 160, 195, 50);
            uiLabel11 = Place(new UILabel { Text = "-" }, TabOptions, "uiLabel11", 215, 197, 15);
            IntervalListMax = Place(new UITextBox(), TabOptions, "IntervalListMax", 235, 195, 50);
            LblSecond1 = Place(new UILabel(), TabOptions, "LblSecond1", 295, 197, 100);
            LblIntervalNextPage = Place(new UILabel(), TabOptions, "LblIntervalNextPage", 35, 227, 120);
            IntervalNextPageMin = Place(new UITextBox(), TabOptions, "IntervalNextPageMin", 160, 225, 50);
            uiLabel7 = Place(new UILabel { Text = "-" }, TabOptions, "uiLabel7", 215, 227, 15);
            IntervalNextPageMax = Place(new UITextBox(), TabOptions, "IntervalNextPageMax", 235, 225, 50);
            LblSecond2 = Place(new UILabel(), TabOptions, "LblSecond2", 295, 227, 100);
            LblIntervalDetail = Place(new UILabel(), TabOptions, "LblIntervalDetail", 35, 257, 120);
            IntervalDetailMin = Place(new UITextBox(), TabOptions, "IntervalDetailMin", 160, 255, 50);
            uiLabel1 = Place(new UILabel { Text = "-" }, TabOptions, "uiLabel1", 215, 257, 15);
            IntervalDetailMax = Place(new UITextBox(), TabOptions, "IntervalDetailMax", 235, 255, 50);
            LblSecond3 = Place(new UILabel(), TabOptions, "LblSecond3", 295, 257, 100);
            BtnReset = Place(new UISymbolButton(), TabOptions, "BtnReset", 15, 295, 150);

            LblPhoneFormat = Place(new UILabel { Text = "Phone format" }, TabFilters, "LblPhoneFormat", 15, 15, 140);
            PhoneFormat = Place(new UIComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, TabFilters, "PhoneFormat", 160, 12, 260);
            PhoneFormat.Items.AddRange(new object[] { "+62812345678 (+62)", "0812345678 (0)", "62812345678 (62)" });
            LblFilterPhoneInitial = Place(new UILabel { Text = "Phone initials" }, TabFilters, "LblFilterPhoneInitial", 15, 50, 140);
            FilterPhoneInitial = Place(new UITextBox(), TabFilters, "FilterPhoneInitial", 160, 47, 260);
            FilterPhoneInitialInfo = Place(new UILabel(), TabFilters, "FilterPhoneInitialInfo", 160, 75, 280);
            LblFilterUrls = Place(new UILabel(), TabFilters, "LblFilterUrls", 15, 110, 400);
            FilterUrls = Place(new UITextBox { Multiline = true, Height = 170, ScrollBars = ScrollBars.Vertical }, TabFilters, "FilterUrls", 15, 135, 420);

            Controls.Add(Tab1);
            Tab1.BringToFront();
            ClientSize = new Size(470, 420);
            Name = "FrmIndonetworkCoIdSetting";
            Load += FrmIndonetworkCoIdSetting_Load;
            PhoneFormat.SelectedIndexChanged += PhoneFormat_SelectedIndexChanged;
            FilterPhoneInitial.TextChanged += FilterPhoneInitial_TextChanged;
            IsSaveOnlyHasPhone.CheckedChanged += IsSaveOnlyHasPhone_CheckedChanged;
            BtnReset.Click += BtnReset_Click;
            btnOK.Click += btnOK_Click;
        }

        private static T Place<T>(T control, Control parent, string name, int x, int y, int width) where T : Control
        {
            control.Name = name;
            control.SetBounds(x, y, width, control.Height);
            parent.Controls.Add(control);
            return control;
        }
    }
}
