/*
 * Stand-in for indonetwork.co.id, which can't be reached here: a web server on 127.0.0.1 that serves
 * the members of its own members.json. GET /search?q=&page= is an HTML page of the members whose
 * keywords hold q, two a page, with a link to the next page; GET /api/users/{id} is a member's JSON
 * in the shape of IndonetworkUser, its phone only for a logged-in client; POST /login takes a form
 * with username and password and, when they are the data's, sets the session cookie.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;

public class SiteServer
{
    private const int PageSize = 2;
    private readonly HttpListener Listener = new HttpListener();
    private readonly HashSet<string> Sessions = new HashSet<string>();
    private readonly JObject Data = JObject.Parse(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "members.json")));

    public static void Main(string[] args)
    {
        var site = new SiteServer(int.Parse(args[0]));
        Console.WriteLine("Site stand-in on http://127.0.0.1:" + args[0]);
        while (true)
            site.Answer(site.Listener.GetContext());
    }

    /// <summary>
    /// Starts listening on the port.
    /// </summary>
    public SiteServer(int port)
    {
        Listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        Listener.Start();
    }

    private void Answer(HttpListenerContext context)
    {
        HttpListenerRequest request = context.Request;
        string path = request.Url.AbsolutePath, text, type = "text/html";
        if (path == "/search")
        {
            string q = request.QueryString["q"] ?? "";
            int page = int.Parse(request.QueryString["page"] ?? "1");
            var found = Data["members"].Where(m => ((string)m["keywords"]).Contains(q.ToLowerInvariant())).ToList();
            text = "<html><body><h1>" + WebUtility.HtmlEncode(q) + "</h1>"
                + string.Concat(found.Skip((page - 1) * PageSize).Take(PageSize).Select(m => string.Format(
                    "<div class=\"member\"><a data-id=\"{0}\" href=\"/company/{1}\">{2}</a></div>", m["id"], m["slug"], WebUtility.HtmlEncode((string)m["name"]))))
                + (found.Count > page * PageSize ? "<a class=\"next\" href=\"/search?q=" + Uri.EscapeDataString(q) + "&page=" + (page + 1) + "\">Next</a>" : "")
                + "</body></html>";
        }
        else if (path.StartsWith("/api/users/") && Data["members"].FirstOrDefault(m => "/api/users/" + m["id"] == path) is JToken member)
        {
            bool loggedIn = request.Cookies["sid"] != null && Sessions.Contains(request.Cookies["sid"].Value);
            text = new JObject
            {
                ["data"] = new JObject
                {
                    ["id"] = member["id"],
                    ["name"] = member["name"],
                    ["has_phone"] = member["phone"] != null,
                    ["is_phone_visible"] = loggedIn,
                    ["phone"] = loggedIn ? member["phone"] : null,
                    ["showroom_address"] = member["address"]
                }
            }.ToString();
            type = "application/json";
        }
        else if (path == "/login" && request.HttpMethod == "POST")
        {
            var form = new StreamReader(request.InputStream).ReadToEnd().Split('&').Select(p => p.Split('='))
                .ToDictionary(p => p[0], p => Uri.UnescapeDataString(p.Last().Replace('+', ' ')));
            form.TryGetValue("username", out string username);
            form.TryGetValue("password", out string password);
            if (username == (string)Data["username"] && password == (string)Data["password"])
            {
                string sid = Guid.NewGuid().ToString("N");
                Sessions.Add(sid);
                context.Response.AppendHeader("Set-Cookie", "sid=" + sid + "; path=/");
                text = "Welcome";
            }
            else
            {
                context.Response.StatusCode = 401;
                text = "Wrong username or password";
            }
        }
        else
        {
            context.Response.StatusCode = 404;
            text = "Not found";
        }
        byte[] body = Encoding.UTF8.GetBytes(text);
        context.Response.ContentType = type + "; charset=utf-8";
        context.Response.OutputStream.Write(body, 0, body.Length);
        context.Response.Close();
    }
}
