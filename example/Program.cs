/*
 * Example host: does the host program's part and no more. It creates an account and a main window,
 * creates the plug-in, shows its form in the window under the plug-in's name, points it at the site
 * address given as the first argument, and has Start, Reset count and Stop buttons that call it.
 */
using System;
using System.Windows.Forms;
using Obsalin;
using Obsalin.Shared;

static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        var main = new Form { Width = 1000, Height = 650 };
        var plugin = new AppPlugin(new Account { Code = "indonetwork", Id = 1 }, main);
        if (args.Length > 0)
            plugin.FrmPlugin.Session.Cfg.SiteUrl = args[0];
        main.Text = plugin.Name();
        Form form = plugin.PluginForm();
        form.TopLevel = false;
        form.FormBorderStyle = FormBorderStyle.None;
        form.Dock = DockStyle.Fill;
        var buttons = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34 };
        buttons.Controls.Add(Button("Start", () => plugin.Start()));
        buttons.Controls.Add(Button("Reset count", plugin.ResetCount));
        buttons.Controls.Add(Button("Stop", plugin.Stop));
        main.Controls.AddRange(new Control[] { form, buttons });
        form.Show();
        Application.Run(main);
    }

    static Button Button(string text, Action click)
    {
        var button = new Button { Text = text, AutoSize = true };
        button.Click += (sender, e) => click();
        return button;
    }
}
