/*
 * Exposes one account to the host as a plugin: the constructor builds the automation form and a
 * template form that receives it, and Start and ResetCount pass straight to the automation form
 * while Stop closes it. Name joins the account code and id around a separator string built at call
 * time.
 */
using System.Threading.Tasks;
using System.Windows.Forms;
using AngleSharp;
using AngleSharp.Html.Dom;
using AngleSharp.Html.Parser;
using Mapster;
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Obsalin;
using Obsalin.AppWebView;
using Obsalin.AppWebView.Forms;
using Obsalin.Shared;

namespace Obsalin
{
    public class AppPlugin : IPlugin2
    {
        public readonly FrmIndonetworkCoId FrmPlugin;
        public readonly FrmTemplate FrmTemplate;
        public readonly Account Account;

        public AppPlugin(Account account, dynamic frmMenu)
        {
            Account = account;
            FrmPlugin = new FrmIndonetworkCoId(account, frmMenu);
            FrmTemplate = new FrmTemplate(account, frmMenu, FrmPlugin);
        }

        public string Name() => Account.Code + Module1.SERT("⢶", 1476470939) + Account.Id;

        public FrmTemplate PluginForm() => FrmTemplate;

        public void Stop() => FrmPlugin.Close();

        public void ResetCount() => FrmPlugin.ResetCount();

        /// <summary>
        /// Nothing is awaited here, so the returned task is complete once the form's Start returns.
        /// </summary>
        public async Task Start()
        {
            FrmPlugin.Start();
        }
    }
}
