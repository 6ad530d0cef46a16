using System.Windows.Forms;
using Obsalin.Shared;

namespace Obsalin.AppWebView.Forms
{
    /// <summary>
    /// The form the host shows for a plug-in: it holds the plug-in's own form, filling it.
    /// </summary>
    public class FrmTemplate : Form
    {
        public FrmTemplate(Account account, dynamic frmMenu, Form pluginForm)
        {
            Text = account.Code;
            Size = new System.Drawing.Size(900, 600);
            pluginForm.TopLevel = false;
            pluginForm.FormBorderStyle = FormBorderStyle.None;
            pluginForm.Dock = DockStyle.Fill;
            Controls.Add(pluginForm);
            pluginForm.Show();
        }
    }
}
