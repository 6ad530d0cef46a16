/*
 * What the plug-in's forms share: the forms to translate, the debug log, the texts (CT) and the
 * collected data (a target found on a search page, the lead made from it, a log line).
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Obsalin
{
    public static class App
    {
        public static readonly List<Form> TranslateForms = new List<Form>();

        /// <summary>
        /// Appends the message to debug.log beside the program, where a user can read it.
        /// </summary>
        public static void Debug(string message, string category)
        {
            File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "debug.log"),
                string.Format("{0:s} [{1}] {2}{3}", DateTime.Now, category, message, Environment.NewLine));
        }
    }

    public class BaseConfig<T> where T : new()
    {
        public static T Current { get; set; } = new T();
    }

    /// <summary>
    /// The texts of the forms, in English.
    /// </summary>
    public class CT : BaseConfig<CT>
    {
        public string Options { get; set; } = "Options";
        public string Filters { get; set; } = "Filters";
        public string Login { get; set; } = "Login";
        public string Username { get; set; } = "Username";
        public string Password { get; set; } = "Password";
        public string IsSaveOnlyHasPhone { get; set; } = "Save only leads that have a phone";
        public string Interval { get; set; } = "Interval";
        public string GetList { get; set; } = "Get list";
        public string NextPage { get; set; } = "Next page";
        public string GetDetail { get; set; } = "Get detail";
        public string Seconds { get; set; } = "seconds";
        public string FilterBlockedUrls { get; set; } = "Blocked URLs";
        public string ResetDefault { get; set; } = "Reset default";
        public string PhoneInitial { get; set; } = "Phone initial";
        public string Keyword { get; set; } = "Keyword";
        public string Inserted { get; set; } = "Inserted";
        public string Updated { get; set; } = "Updated";
        public string Ignored { get; set; } = "Ignored";
    }

    public class LeadTarget
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Link { get; set; }
    }

    public class Lead
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Phone { get; set; }
        public string Address { get; set; }
        public string Link { get; set; }
    }

    public class Log
    {
        public DateTime Time { get; set; }
        public string Message { get; set; }
    }
}
