using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Xunit;

// The site as the README starts it (start.sh), serving a copy of the built web root with a new
// database, on a spare loopback port; stopped when the tests end.
public sealed class Site : IDisposable
{
    public readonly string Root = "http://127.0.0.1:";
    readonly string dir = Directory.CreateTempSubdirectory("guestbook").FullName;
    readonly Process server;

    public Site()
    {
        string repo = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(repo, "gb.csproj"))) repo = Path.GetDirectoryName(repo);
        string web = Path.Combine(dir, "web");
        foreach (string f in Directory.GetFiles(Path.Combine(repo, "src"), "*", SearchOption.AllDirectories))
        {
            if (f.EndsWith(".mdb")) continue;
            string to = Path.Combine(web, Path.GetRelativePath(Path.Combine(repo, "src"), f));
            Directory.CreateDirectory(Path.GetDirectoryName(to));
            File.Copy(f, to);
        }
        var l = new TcpListener(IPAddress.Loopback, 0); l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port; l.Stop();
        Root += port + "/dradefen/guestbook/";
        var start = new ProcessStartInfo("bash", new[] { Path.Combine(repo, "start.sh"), port.ToString(), web });
        start.Environment["TMPDIR"] = dir;
        server = Process.Start(start);
        for (int i = 0; ; i++)
        {
            try { new Browser(this).Get("index.aspx"); return; }   // refused, or 502 until Mono listens
            catch (Exception) when (i < 120) { System.Threading.Thread.Sleep(500); }
        }
    }

    public void Dispose()
    {
        server.Kill(true);
        server.WaitForExit();
        Directory.Delete(dir, true);
    }
}

[CollectionDefinition("site")]
public class SiteCollection : ICollectionFixture<Site> { }

// Drives the pages as a browser does: cookies, redirects followed, a form posted back with every
// field that a browser sends (hidden state, text boxes, checked radio, selected options).
public class Browser
{
    readonly Site site;
    readonly HttpClient http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });
    public string Url, Html;

    public Browser(Site site) { this.site = site; }

    public string Get(string path) => Load(http.GetAsync(site.Root + path).Result);

    // posts the page's form; target is what __doPostBack names, extra the clicked button and typed values
    public string Post(string target, params string[] extra)
    {
        var form = new Dictionary<string, string>();
        foreach (Match m in Regex.Matches(Html, "<(input|select|textarea)([^>]*)>(.*?)(?=</select>|</textarea>|<input|<select|<textarea|$)", RegexOptions.Singleline))
        {
            var a = Regex.Matches(m.Groups[2].Value, "(\\w+)=\"([^\"]*)\"").ToDictionary(x => x.Groups[1].Value, x => WebUtility.HtmlDecode(x.Groups[2].Value));
            if (!a.TryGetValue("name", out string name)) continue;
            a.TryGetValue("type", out string type);
            if (m.Groups[1].Value == "select")
            {
                var options = Regex.Matches(m.Groups[3].Value, "<option( selected=\"selected\")? value=\"([^\"]*)\"");
                var chosen = options.FirstOrDefault(o => o.Groups[1].Success) ?? options.FirstOrDefault();
                if (chosen != null) form[name] = WebUtility.HtmlDecode(chosen.Groups[2].Value);
            }
            else if (m.Groups[1].Value == "textarea")
                form[name] = WebUtility.HtmlDecode(m.Groups[3].Value.TrimStart('\r').TrimStart('\n'));
            else if (type != "submit" && type != "image" && (type != "radio" && type != "checkbox" || a.ContainsKey("checked")))
                form[name] = a.GetValueOrDefault("value", "");
        }
        form["__EVENTTARGET"] = target;
        for (int i = 0; i < extra.Length; i += 2) form[extra[i]] = extra[i + 1];
        return Load(http.PostAsync(Url, new FormUrlEncodedContent(form)).Result);
    }

    string Load(HttpResponseMessage r)
    {
        Url = r.RequestMessage.RequestUri.ToString();
        Html = r.Content.ReadAsStringAsync().Result;
        Assert.True(r.IsSuccessStatusCode, Html);
        return Html;
    }

    public string Page => Url.Substring(site.Root.Length);
    public string Find(string pattern) => Regex.Match(Html, pattern).Groups[1].Value;
    public int Count => int.Parse(Find("id=\"lbLynum\">(\\d+)<"));

    // the list item (a table) that holds text, up to that text
    public string Item(string text)
    {
        int at = Html.IndexOf(text);
        return Html.Substring(Html.LastIndexOf("<table", at), at - Html.LastIndexOf("<table", at));
    }

    // the name of the button ("imgbtDel" or "ReplyImageButton") in the list item that holds text
    public string Button(string text, string id) => Regex.Match(Item(text), "name=\"(Repeater\\$ctl\\d+\\$" + id + ")\"").Groups[1].Value;

    public void Click(string imageButton) => Post("", imageButton + ".x", "5", imageButton + ".y", "5");

    public void Write(string name, string content)
    {
        Get("write.aspx");
        Post("", "tbName", name, "tbContent", content, "btOk", "提交");
    }

    public void Login(string name, string password)
    {
        Get("admin/index.aspx");
        Post("", "tbName", name, "tbPass", password, "btLogin", "登录");
    }

    // the page where a new browser lands after logging in
    public static string LandsOn(Site site, string name, string password)
    {
        var b = new Browser(site);
        b.Login(name, password);
        return b.Page;
    }

    // an account made on the administrator's page by the README's administrator
    public static void Account(Site site, string name, string password, bool administrator)
    {
        var admin = new Browser(site);
        admin.Login("admin", "admin");
        admin.Post("", "tbAname", name, "tbApass", password, "Atype", administrator ? "rbtAdmin" : "ModeratorRadio", "btAdd", "添加");
        Assert.Contains("添加成功", admin.Html);
    }

    public static string Unique() => "u" + Guid.NewGuid().ToString("N").Substring(0, 8);
}
