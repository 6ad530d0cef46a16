using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json;
using Obsalin;
using Obsalin.Shared;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The plug-in's jobs as the host runs them, against the site stand-in, and the rules of a run.
/// </summary>
public class PluginTests : IClassFixture<PluginTests.SiteProcess>
{
    private readonly string Site;
    /// <summary>
    /// Each plug-in gets the next Id, so each has its own settings file name and starts from fresh
    /// state.
    /// </summary>
    private static int LastId;

    public PluginTests(SiteProcess site) => Site = site.Url;

    /// <summary>
    /// The site stand-in, run as a program of its own as the real site is, on a free port.
    /// </summary>
    public sealed class SiteProcess : IDisposable
    {
        public readonly string Url;
        private readonly Process Process;

        public SiteProcess()
        {
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            string site = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Site.exe");
            Process = Process.Start(new ProcessStartInfo("mono", site + " " + port) { UseShellExecute = false, RedirectStandardOutput = true });
            Process.StandardOutput.ReadLine();
            Url = "http://127.0.0.1:" + port;
        }

        public void Dispose() => Process.Kill();
    }

    /// <summary>
    /// A plug-in for a new account as the host makes and shows it, pointed at the stand-in, with no waits.
    /// </summary>
    private AppPlugin Plugin(Action<AppSettings> set = null)
    {
        // Without this, continuations after each await would run on pool threads and touch
        // controls there.
        SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        var plugin = new AppPlugin(new Account { Code = "test", Id = ++LastId }, null);
        AppSettings cfg = plugin.FrmPlugin.Session.Cfg;
        cfg.SiteUrl = Site;
        cfg.PhoneFormat = "+62812345678 (+62)";
        // All intervals zero, so every Wait is Task.Delay(0).
        cfg.IntervalListMin = cfg.IntervalListMax = cfg.IntervalNextPageMin = cfg.IntervalNextPageMax = cfg.IntervalDetailMin = cfg.IntervalDetailMax = 0;
        set?.Invoke(cfg);
        plugin.PluginForm().Show();
        return plugin;
    }

    private static void LogIn(AppSettings cfg, string password = "secret")
    {
        cfg.Username = "demo";
        // Stored encrypted as the options dialog stores it, because Login decrypts before posting.
        cfg.Password = password.EncryptRSA("");
    }

    /// <summary>
    /// Types the keyword, starts, and handles the window's messages until the run ends or <paramref name="until"/>.
    /// </summary>
    private static AppSession Run(AppPlugin plugin, Func<bool> until = null)
    {
        AppSession session = plugin.FrmPlugin.Session;
        Find(plugin.FrmPlugin, "TxtKeyword").Text = "rice";
        plugin.Start().Wait();
        // By default, pumps until the run's finally clears IsProcessing.
        Pump(until ?? (() => !session.IsProcessing));
        return session;
    }

    private static void Pump(Func<bool> done)
    {
        // The 30-second limit makes a stuck run fail its assertions instead of hanging the suite.
        for (DateTime end = DateTime.Now.AddSeconds(30); !done() && DateTime.Now < end; Thread.Sleep(5))
            Application.DoEvents();
    }

    /// <summary>
    /// Searches nested controls by Name. Single throws when none or several match, so these names
    /// must stay unique.
    /// </summary>
    private static Control Find(Control form, string name) => form.Controls.Find(name, true).Single();

    private static string[] Ids(AppSession session) => session.Results.Select(lead => lead.Id).ToArray();

    [Fact]
    public void NameJoinsAccountCodeAndId()
    {
        string name = new AppPlugin(new Account { Code = "shop", Id = 42 }, null).Name();
        Assert.StartsWith("shop", name);
        Assert.EndsWith("42", name);
        // Only the order of code and Id and a separator between them are fixed.
        Assert.True(name.Length > "shop42".Length);
    }

    [Fact]
    public void PluginFormShowsTheAutomationForm()
    {
        AppPlugin plugin = Plugin();
        Assert.Same(plugin.FrmPlugin, plugin.PluginForm().Controls.OfType<FrmIndonetworkCoId>().Single());
        Assert.True(plugin.FrmPlugin.Visible);
    }

    [Fact]
    public void StartSavesLeadsWithFormattedPhonesAndASecondRunUpdatesThem()
    {
        AppPlugin plugin = Plugin(cfg => LogIn(cfg));
        AppSession session = Run(plugin);
        Assert.Equal(new[] { "101", "102", "103", "104", "105" }, Ids(session));
        Assert.Equal(new[] { "+6281234567801", "+6281355550102", "", "+628127000104", "+62215550105" }, session.Results.Select(lead => lead.Phone));
        Assert.Equal("Jl. Sudirman 1, Jakarta", session.Results[0].Address);
        Assert.EndsWith("/company/sinar-jaya", session.Results[0].Link);
        Assert.Equal((5, 0, 0), (session.JmlInsert, session.JmlUpdate, session.JmlIgnored));
        // The inserted count shows as ": 5".
        Assert.Contains(": 5", Find(plugin.FrmPlugin, "LblCount").Text);

        // The first run ended without a next link and reset Page to 1, so all five are read again
        // and each is counted as an update.
        Run(plugin);
        Assert.Equal((5, 5, 5), (session.Results.Count, session.JmlInsert, session.JmlUpdate));
    }

    [Fact]
    public void ResetCountZeroesTheCountsAndWhatIsShown()
    {
        AppPlugin plugin = Plugin();
        AppSession session = Run(plugin);
        // A new plug-in's label shows the all-zero counts.
        string zero = Find(Plugin().FrmPlugin, "LblCount").Text;
        Assert.NotEqual(zero, Find(plugin.FrmPlugin, "LblCount").Text);

        plugin.ResetCount();
        Assert.Equal((0, 0, 0), (session.JmlInsert, session.JmlUpdate, session.JmlIgnored));
        Assert.Equal(zero, Find(plugin.FrmPlugin, "LblCount").Text);
    }

    [Fact]
    public void StopClosesTheFormAndEndsTheRun()
    {
        // A one-second detail wait keeps the run paused in Wait when Stop comes after the first
        // insert.
        AppPlugin plugin = Plugin(cfg => cfg.IntervalDetailMin = cfg.IntervalDetailMax = 1);
        AppSession session = Run(plugin, () => plugin.FrmPlugin.Session.JmlInsert == 1);
        plugin.Stop();
        Pump(() => !session.IsProcessing);
        // Pumps 1.5 seconds more to show that no further lead is inserted after cancellation.
        DateTime later = DateTime.Now.AddSeconds(1.5);
        Pump(() => DateTime.Now > later);
        Assert.True(plugin.FrmPlugin.IsDisposed);
        Assert.False(session.IsProcessing);
        Assert.Equal(1, session.JmlInsert);
    }

    [Fact]
    public void PhonesNeedALoginAndOnlyLeadsWithAPhoneAreSavedWhenAsked()
    {
        AppSession anonymous = Run(Plugin(cfg => cfg.IsSaveOnlyHasPhone = true));
        Assert.Equal((0, 5), (anonymous.JmlInsert, anonymous.JmlIgnored));

        // The wrong password gets a 401, which Login logs as failed. The run goes on without
        // phones.
        AppSession refused = Run(Plugin(cfg => { cfg.IsSaveOnlyHasPhone = true; LogIn(cfg, "wrong"); }));
        Assert.Equal(0, refused.JmlInsert);
        Assert.Contains(refused.Logs, log => log.Message.Contains("failed"));

        // With a session only 103 has no phone.
        AppSession member = Run(Plugin(cfg => { cfg.IsSaveOnlyHasPhone = true; LogIn(cfg); }));
        Assert.Equal(new[] { "101", "102", "104", "105" }, Ids(member));
        Assert.Equal(1, member.JmlIgnored);
    }

    [Fact]
    public void BlockedLinksAndOtherPhoneInitialsAreIgnored()
    {
        // Only 103's link contains this entry.
        AppSession blocked = Run(Plugin(cfg => cfg.FilterUrls = "tani-abadi"));
        Assert.Equal(new[] { "101", "102", "104", "105" }, Ids(blocked));
        Assert.Equal(1, blocked.JmlIgnored);

        // Only 101 and 104 begin +62812. 102, 103 (empty) and 105 are ignored.
        AppSession initial = Run(Plugin(cfg => { LogIn(cfg); cfg.FilterPhoneInitial = "812"; }));
        Assert.Equal(new[] { "101", "104" }, Ids(initial));
        Assert.Equal(3, initial.JmlIgnored);
    }

    [Fact]
    public void ARunStopsAtTheTargetLimitAndTheNextGoesOnFromItsPage()
    {
        AppPlugin plugin = Plugin();
        // With limit 3: page 1 saves 101 and 102, and page 2 saves 103 and stops there. The second
        // run rereads page 2, updating 103, then saves 104 and 105 from page 3.
        plugin.FrmPlugin.Session.TargetLimit = 3;
        AppSession session = Run(plugin);
        Assert.Equal(new[] { "101", "102", "103" }, Ids(session));
        Assert.Equal(2, session.Page);

        Run(plugin);
        Assert.Equal(new[] { "101", "102", "103", "104", "105" }, Ids(session));
        Assert.Equal(1, session.JmlUpdate);
    }

    [Fact]
    public void AnUnreachableSiteIsLoggedNotThrown()
    {
        // Nothing listens on port 1, so the connection error ends the run and is logged.
        AppSession session = Run(Plugin(cfg => cfg.SiteUrl = "http://127.0.0.1:1"));
        Assert.Empty(session.Results);
        Assert.False(session.IsProcessing);
        Assert.Contains(session.Logs.Last().Message, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "debug.log")));
    }

    [Fact]
    public void OptionsDialogSavesWhatOkTakesForTheNextStart()
    {
        var account = new Account { Code = "options", Id = 1 };
        // A leftover file would change the settings this test starts from, and File.Exists below
        // would not prove that OK saved.
        File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Indonetwork-options-1.json"));
        var plugin = new AppPlugin(account, null);
        plugin.PluginForm().Show();
        bool warned = false, keptOpen = false;
        // Queued before the click, because the click's ShowDialog blocks in its own modal loop,
        // where this timer fires.
        OnDialog(dialog =>
        {
            Find(dialog, "Username").Text = "demo";
            Find(dialog, "Password").Text = "secret";
            Find(dialog, "IntervalListMax").Text = "three";
            // Watches for any other modal form, such as the warning box that "three" brings up on
            // OK.
            OnDialog(box => { warned = true; box.Close(); }, form => form != dialog && form.Modal);
            ((Button)dialog.AcceptButton).PerformClick();
            // Read after the warning is closed: the dialog is still open and nothing was saved.
            keptOpen = dialog.Visible && !File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Indonetwork-options-1.json"));
            Find(dialog, "IntervalListMax").Text = "3";
            ((ComboBox)Find(dialog, "PhoneFormat")).SelectedIndex = 1;
            ((CheckBox)Find(dialog, "IsSaveOnlyHasPhone")).Checked = true;
            ((Button)dialog.AcceptButton).PerformClick();
        });
        ((Button)Find(plugin.FrmPlugin, "BtnOptions")).PerformClick();
        AppSettings saved = plugin.FrmPlugin.Session.Cfg;
        Assert.True(warned && keptOpen);
        Assert.Equal(("demo", 3, true), (saved.Username, saved.IntervalListMax, saved.IsSaveOnlyHasPhone));
        // The saved password is stored encrypted and decrypts back to the typed text.
        Assert.NotEqual("secret", saved.Password);
        Assert.Equal("secret", saved.Password.DecryptRSA(""));

        var again = new AppPlugin(account, null);
        // A new plug-in for the same account loads exactly what OK saved.
        Assert.Equal(JsonConvert.SerializeObject(saved), JsonConvert.SerializeObject(again.FrmPlugin.Session.Cfg));
        again.PluginForm().Show();
        string shown = null;
        OnDialog(dialog =>
        {
            shown = Find(dialog, "Password").Text;
            dialog.Close();
        });
        ((Button)Find(again.FrmPlugin, "BtnOptions")).PerformClick();
        // The dialog shows the password decrypted.
        Assert.Equal("secret", shown);
    }

    [Fact]
    public void InfoLabelShowsTheChosenPrefixWithTheInitialsAndResetRestoresDefaults()
    {
        var session = new AppSession("test", "1", new AppSettings());
        var dialog = new FrmIndonetworkCoIdSetting(session);
        // Shown without ShowDialog, so its handlers run at once on this thread.
        dialog.Show();
        ((ComboBox)Find(dialog, "PhoneFormat")).SelectedIndex = 2;
        Find(dialog, "FilterPhoneInitial").Text = "81";
        string info = Find(dialog, "FilterPhoneInitialInfo").Text;
        Assert.StartsWith("6281", info);
        Assert.EndsWith(BaseConfig<CT>.Current.PhoneInitial, info);
        // The dialog writes into the session's settings while editing, which is why
        // BtnOptions_Click keeps a snapshot for Cancel.
        Assert.Equal("81", session.Cfg.FilterPhoneInitial);

        Find(dialog, "IntervalListMax").Text = "9";
        ((Button)Find(dialog, "BtnReset")).PerformClick();
        // Reset puts the default interval back in the box.
        Assert.Equal(new AppSettings().IntervalListMax.ToString(), Find(dialog, "IntervalListMax").Text);
        dialog.Close();
    }

    /// <summary>
    /// Does <paramref name="act"/> on the options dialog, or the form that <paramref name="which"/> picks, once it is open.
    /// </summary>
    private static void OnDialog(Action<Form> act, Func<Form, bool> which = null)
    {
        // A WinForms timer ticks on the UI thread, inside a modal dialog's loop too. It is
        // disposed before act, so act runs once even when it opens modal loops of its own.
        var timer = new System.Windows.Forms.Timer { Interval = 50 };
        timer.Tick += (sender, e) =>
        {
            Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(which ?? (form => form is FrmIndonetworkCoIdSetting));
            if (dialog == null)
                return;
            timer.Dispose();
            act(dialog);
        };
        timer.Start();
    }
}
