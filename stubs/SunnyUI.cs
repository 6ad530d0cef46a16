/*
 * Stand-in for the SunnyUI control library (not served by any package registry here): each control
 * the plug-in uses is its plain WinForms control, and UIEditForm is a dialog with OK and Cancel buttons.
 */
using System.Windows.Forms;

namespace Sunny.UI
{
    public class UITabControl : TabControl { }

    public class UITextBox : TextBox { }

    public class UILabel : Label { }

    public class UISymbolButton : Button { }

    public class UICheckBox : CheckBox { }

    public class UIComboBox : ComboBox { }

    public class UIEditForm : Form
    {
        protected readonly UISymbolButton btnOK = new UISymbolButton { Name = "btnOK", Text = "OK", DialogResult = DialogResult.OK };
        protected readonly UISymbolButton btnCancel = new UISymbolButton { Name = "btnCancel", Text = "Cancel", DialogResult = DialogResult.Cancel };

        public UIEditForm()
        {
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.AddRange(new Control[] { btnCancel, btnOK });
            Controls.Add(buttons);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
        }
    }
}
