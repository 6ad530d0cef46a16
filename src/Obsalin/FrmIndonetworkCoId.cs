/*
 * The automation form: collects leads from indonetwork.co.id for the keyword typed on it, with the
 * session's settings, and shows the leads, the log and the counts as they come. The run goes on
 * between the form's messages; closing the form ends it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using AngleSharp.Html.Parser;
using Newtonsoft.Json;
using Obsalin.Shared;
using Sunny.UI;

namespace Obsalin
{
    /// <summary>
    /// Collects leads from the configured site. It runs a paged keyword search over one HttpClient
    /// that keeps cookies, fetches each found member's JSON, turns it into a Lead with a
    /// reformatted phone and a joined address, and upserts it by Id into the session's results.
    /// Keyword, page, counts, results and IsProcessing live on Session and outlast a run, so a
    /// later Start with the same keyword resumes from the recorded page. Every step goes through
    /// AddLog, which redraws the view with ShowSession. The options dialog edits Session.Cfg in
    /// place, and only OK writes it to the account's JSON file.
    /// </summary>
    public class FrmIndonetworkCoId : Form
    {
        public readonly AppSession Session;
        private readonly string CfgFile;
        /// <summary>
        /// Cancelled only when the form is disposed. Only Wait's delays observe it, so a cancelled
        /// run ends at its next wait with a TaskCanceledException that Collect's catch filter lets
        /// through.
        /// </summary>
        private readonly CancellationTokenSource Cancel = new CancellationTokenSource();
        private readonly Random Rnd = new Random();
        private readonly UILabel LblKeyword = new UILabel { AutoSize = true, Margin = new Padding(3, 8, 3, 3) };
        private readonly UITextBox TxtKeyword = new UITextBox { Name = "TxtKeyword", Width = 250 };
        private readonly UISymbolButton BtnOptions = new UISymbolButton { Name = "BtnOptions", AutoSize = true };
        private readonly UILabel LblCount = new UILabel { Name = "LblCount", AutoSize = true, Margin = new Padding(20, 8, 3, 3) };
        private readonly UILabel LblProcess = new UILabel { Dock = DockStyle.Bottom, UseMnemonic = false };
        private readonly DataGridView LeadGrid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
        private readonly TextBox LogBox = new TextBox { Dock = DockStyle.Bottom, Height = 140, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };

        /// <summary>
        /// Builds the form on the account's settings, as the options dialog last saved them.
        /// </summary>
        public FrmIndonetworkCoId(Account account, dynamic frmMenu)
        {
            // One settings file per account beside the program: for example, code "shop" and Id 42
            // give Indonetwork-shop-42.json. The constructor reads it and OK in the options dialog
            // writes it.
            CfgFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Indonetwork-" + account.Code + "-" + account.Id + ".json");
            Session = new AppSession(account.Code, account.Id.ToString(), File.Exists(CfgFile)
                ? JsonConvert.DeserializeObject<AppSettings>(File.ReadAllText(CfgFile)) : new AppSettings());
            var bar = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34 };
            bar.Controls.AddRange(new Control[] { LblKeyword, TxtKeyword, BtnOptions, LblCount });
            // WinForms docks controls in reverse z-order. The Fill grid is added first, so the top
            // bar and the two bottom controls take their space first and the grid fills what is
            // left.
            Controls.AddRange(new Control[] { LeadGrid, LogBox, LblProcess, bar });
            BtnOptions.Click += BtnOptions_Click;
            Disposed += (sender, e) => Cancel.Cancel();
            // Registering here and keeping TranslateForm public lets texts be applied again after
            // CT.Current changes.
            App.TranslateForms.Add(this);
            TranslateForm();
        }

        public void TranslateForm()
        {
            // The count label's captions also come from CT, so ShowSession runs here too.
            CT ct = BaseConfig<CT>.Current;
            LblKeyword.Text = ct.Keyword;
            BtnOptions.Text = ct.Options;
            ShowSession();
        }

        /// <summary>
        /// Starts one collection run for the typed keyword, unless one is running.
        /// </summary>
        public void Start()
        {
            // Collect sets IsProcessing before its first await, so a second Start, even in the
            // same turn, does nothing. The task is discarded because Collect logs its own errors.
            if (!Session.IsProcessing)
                _ = Collect(TxtKeyword.Text.Trim());
        }

        public void ResetCount()
        {
            // Only the counters are cleared. Results, logs and the page position stay.
            Session.JmlInsert = 0;
            Session.JmlUpdate = 0;
            Session.JmlIgnored = 0;
            ShowSession();
        }

        private void BtnOptions_Click(object sender, EventArgs e)
        {
            // The dialog writes into Session.Cfg as the user edits. On Cancel this snapshot is
            // copied back into the same object, so every holder of Session.Cfg sees the old values
            // again.
            string before = JsonConvert.SerializeObject(Session.Cfg);
            using (var frm = new FrmIndonetworkCoIdSetting(Session))
                if (frm.ShowDialog() == DialogResult.OK)
                    File.WriteAllText(CfgFile, JsonConvert.SerializeObject(Session.Cfg));
                else
                    JsonConvert.PopulateObject(before, Session.Cfg);
        }

        /// <summary>
        /// Logs in when a username is set, then saves the leads of the keyword's search pages from
        /// the session's page on, until there is no next page or the target limit is saved.
        /// </summary>
        private async Task Collect(string keyword)
        {
            Session.IsProcessing = true;
            // A new keyword restarts at page 1. The same keyword goes on from Session.Page, which
            // a run stopped at the target limit leaves on its last page.
            if (keyword != Session.SearchKeyword)
            {
                Session.SearchKeyword = keyword;
                Session.Page = 1;
            }
            AppSettings cfg = Session.Cfg;
            // Counts only leads saved in this run. Ignored targets don't count toward TargetLimit.
            int saved = 0;
            try
            {
                // A new cookie container per run, so a login lasts one run. A SiteUrl that isn't
                // an absolute URI throws here and is logged by the catch below.
                using (var http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri(cfg.SiteUrl) })
                {
                    // A failed login is only logged. The run goes on without a session, so phones
                    // the site shows only to members come back empty.
                    if (!string.IsNullOrEmpty(cfg.Username))
                        await Login(http, cfg);
                    await Wait(cfg.IntervalListMin, cfg.IntervalListMax);
                    // Only the first URL is built here. Later pages follow the next link's href,
                    // which resolves against BaseAddress.
                    string url = "/search?q=" + Uri.EscapeDataString(keyword) + "&page=" + Session.Page;
                    while (true)
                    {
                        AddLog(url);
                        var page = new HtmlParser().ParseDocument(await http.GetStringAsync(url));
                        // Each anchor under div.member becomes a target: data-id gives the Id and
                        // the href is made absolute. The list is replaced on every page.
                        Session.Targets = page.QuerySelectorAll("div.member a").Select(a => new LeadTarget
                        {
                            Id = a.GetAttribute("data-id"),
                            Name = a.TextContent.Trim(),
                            Link = new Uri(http.BaseAddress, a.GetAttribute("href")).ToString()
                        }).ToList();
                        // Once the limit is reached, the rest of the page is skipped unseen and
                        // uncounted.
                        foreach (LeadTarget target in Session.Targets)
                            if (saved < Session.TargetLimit && await Save(http, target))
                                saved++;
                        // Page is not advanced here, so the next run reads this page again and
                        // updates its saved leads. With limit 3 and two targets a page, page 2 is
                        // left after 103, and the next run updates 103 first.
                        if (saved >= Session.TargetLimit)
                            break;
                        url = page.QuerySelector("a.next")?.GetAttribute("href");
                        if (url == null)
                        {
                            // No next link means the results are finished: the next run with this
                            // keyword starts over.
                            Session.Page = 1;
                            break;
                        }
                        Session.Page++;
                        await Wait(cfg.IntervalNextPageMin, cfg.IntervalNextPageMax);
                    }
                }
            }
            catch (Exception ex) when (!Cancel.IsCancellationRequested)
            {
                // Any error ends the run (a non-success status makes GetStringAsync throw) and
                // goes to the form's log and to debug.log.
                AddLog(ex.Message);
                App.Debug(ex.Message, nameof(FrmIndonetworkCoId));
            }
            finally
            {
                // Runs on every exit, cancellation included, so Start works again and callers
                // polling IsProcessing see the end.
                Session.IsProcessing = false;
                ShowSession();
            }
        }

        private async Task Login(HttpClient http, AppSettings cfg)
        {
            // Cfg.Password holds text from EncryptRSA and is decrypted only for this post. An
            // empty one is sent empty, without decrypting.
            var form = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                ["username"] = cfg.Username,
                ["password"] = string.IsNullOrEmpty(cfg.Password) ? "" : cfg.Password.DecryptRSA("")
            });
            HttpResponseMessage response = await http.PostAsync("/login", form);
            AddLog("Login " + cfg.Username + ": " + (response.IsSuccessStatusCode ? "OK" : "failed, " + response.ReasonPhrase));
        }

        /// <summary>
        /// Fetches the target's member and saves it as a lead, unless a filter ignores it.
        /// </summary>
        /// <returns>Whether the lead was saved.</returns>
        private async Task<bool> Save(HttpClient http, LeadTarget target)
        {
            AppSettings cfg = Session.Cfg;
            // A target whose absolute link contains any blocked entry as a substring is ignored
            // before any wait or request. The entry "tani-abadi" matches .../company/tani-abadi.
            if (List(cfg.FilterUrls, Module1.SERT("⇇", 1981882811)).Any(target.Link.Contains))
                return Ignore(target, "blocked link");
            await Wait(cfg.IntervalDetailMin, cfg.IntervalDetailMax);
            AddLog(target.Link);
            IndonetworkUserData user = JsonConvert.DeserializeObject<IndonetworkUser>(await http.GetStringAsync("/api/users/" + target.Id)).data;
            // The prefix is the text GetBetween finds between two markers in the chosen format, or
            // "" when a marker is missing. With "", the phone is kept exactly as received.
            string pre = cfg.PhoneFormat.GetBetween(Module1.SERT("\u0338", 1080754960), Module1.SERT("ࡗ", 1155991678));
            string phone = user.phone ?? "";
            string digits = new string(phone.Where(char.IsDigit).ToArray());
            // Keeps digits only and drops one leading country code or any leading zeros. With
            // prefix +62, "0812-345" becomes +62812345 and "62812345" becomes +62812345.
            if (pre != "" && digits != "")
                phone = pre + (digits.StartsWith("62") ? digits.Substring(2) : digits.TrimStart('0'));
            if (phone == "" && cfg.IsSaveOnlyHasPhone)
                return Ignore(target, "no phone");
            string[] initials = List(cfg.FilterPhoneInitial, Module1.SERT("ퟞ", 1451612133));
            // Each initial must follow the prefix directly. With +62 and initial 812, +62812…
            // passes and +62813… is ignored. An empty phone fails every initial.
            if (initials.Length > 0 && !initials.Any(initial => phone.StartsWith(pre + initial)))
                return Ignore(target, "phone initial");
            // A missing address becomes an empty one. Null or empty parts are left out of the
            // join, for example "Jl. Sudirman 1, Jakarta".
            IndonetworkShowroomAddress address = user.showroom_address ?? new IndonetworkShowroomAddress();
            var lead = new Lead
            {
                Id = target.Id,
                Name = user.name,
                Phone = phone,
                Address = string.Join(", ", new[] { address.addressLine1, address.addressLine2, address.locality, address.city, address.state, address.Pincode }.Where(s => !string.IsNullOrEmpty(s))),
                Link = target.Link
            };
            // Upsert by Id: a new Id is appended as an insert, and a known one is replaced in
            // place as an update. Repeating a run keeps the order and count of Results.
            int index = Session.Results.FindIndex(l => l.Id == lead.Id);
            if (index < 0)
            {
                Session.Results.Add(lead);
                Session.JmlInsert++;
            }
            else
            {
                Session.Results[index] = lead;
                Session.JmlUpdate++;
            }
            AddLog(lead.Name + ": " + (index < 0 ? "inserted" : "updated"));
            return true;
        }

        /// <summary>
        /// Returns false so the caller's &amp;&amp; doesn't count the target toward the limit.
        /// </summary>
        private bool Ignore(LeadTarget target, string reason)
        {
            Session.JmlIgnored++;
            AddLog(target.Name + ": ignored, " + reason);
            return false;
        }

        /// <summary>
        /// Null becomes empty. Entries are trimmed and blanks dropped, so "  x " and " " give just
        /// "x".
        /// </summary>
        private static string[] List(string text, string separator) =>
            Extensions.Split(text ?? "", separator, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim()).Where(s => s != "").ToArray();

        /// <summary>
        /// Random.Next excludes its upper bound, so the +1 makes max inclusive: 2 and 5 give 2 to 5
        /// seconds, and 0 and 0 give no delay. A min above max throws, which ends the run through
        /// Collect's catch.
        /// </summary>
        private Task Wait(int min, int max) => Task.Delay(Rnd.Next(min, max + 1) * 1000, Cancel.Token);

        private void AddLog(string message)
        {
            Session.Logs.Add(new Log { Time = DateTime.Now, Message = message });
            Session.LastProcess = message;
            ShowSession();
        }

        private void ShowSession()
        {
            // A run's continuations can still log after the form is disposed.
            if (IsDisposed)
                return;
            CT ct = BaseConfig<CT>.Current;
            LblCount.Text = string.Format("{0}: {1}   {2}: {3}   {4}: {5}", ct.Inserted, Session.JmlInsert, ct.Updated, Session.JmlUpdate, ct.Ignored, Session.JmlIgnored);
            LblProcess.Text = Session.LastProcess;
            // A new copy each time, so the grid rebinds and shows inserts and in-place updates.
            LeadGrid.DataSource = Session.Results.ToList();
            // Newest entry first.
            LogBox.Lines = Session.Logs.Select(l => l.Time.ToString("T") + "  " + l.Message).Reverse().ToArray();
        }
    }
}
