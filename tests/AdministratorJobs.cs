/*
 * Drives the administrator's page and the message page with Browser sessions against the shared
 * Site. The tests cover settings, listing and deleting accounts, adding accounts, changing the
 * administrator's own password, promoting a moderator and keeping others out. Each test makes its
 * own accounts with Browser.Account under Browser.Unique names, because the site's one database
 * keeps every earlier test's rows. Admin logs in a new Browser and fails the test unless the login
 * lands on the administrator's page, so calling it also proves that an account has administrator
 * rights.
 */
using System.Text.RegularExpressions;
using Xunit;

// The administrator's page and the message page.
[Collection("site")]
public class AdministratorJobs
{
    readonly Site site;
    public AdministratorJobs(Site site) { this.site = site; }

    Browser Admin(string name = "admin", string password = "admin")
    {
        var b = new Browser(site);
        b.Login(name, password);
        Assert.Equal("admin/administrato.aspx", b.Page);
        return b;
    }

    /// <summary>
    /// Returns the text of an alert script that opens the page, or an empty string when the page
    /// does not start with one, since Find yields the empty group value when nothing matches.
    /// </summary>
    static string Alert(Browser b) => b.Find("^<script>alert\\('([^']*)'\\);</script>");

    [Fact]
    public void SettingsAreReportedAndShowInTheTitleAndFooter()
    {
        var b = Admin();
        string title = Browser.Unique();
        // HttpClient follows the redirect that the update sends, so Page shows where the server
        // sent the browser, here say.aspx.
        b.Post("", "tbLyname", title, "IcpBox", "京ICP备" + title, "tbScript", "<script>var n=1;</script>", "btInfo", "更新设置");
        Assert.Equal("admin/say.aspx", b.Page);
        Assert.Contains("留言板设置已经更新", b.Html);
        Assert.Contains("京ICP备" + title, b.Html);                  // the footer, from admin/
        b.Get("index.aspx");
        Assert.Equal(title, b.Find("<title>(.+)</title>"));
        // On the public list the record text and the script field are expected side by side, one
        // space apart, with the script left unescaped.
        Assert.Contains("京ICP备" + title + " <script>var n=1;</script>", b.Html);
        b.Get("admin/administrato.aspx");
        Assert.Equal(title, b.Find("value=\"([^\"]*)\" name=\"tbLyname\""));
    }

    [Fact]
    public void AccountsListPagesAndDeletesWithAConfirm()
    {
        string last = null;
        // Six new accounts alone exceed the five delete links counted on the first page, so a
        // pager must appear; last keeps the newest name.
        for (int i = 0; i < 6; i++) Browser.Account(site, last = Browser.Unique(), "pw", false);
        var b = Admin();
        Assert.Equal(5, Regex.Matches(b.Html, "<a onclick=\"return confirm\\(&#39;确认删除吗？&#39;\\)\"").Count);
        // Captures the postback targets of the numbered pager links only, and the test expects the
        // newest account on the page reached by the final one.
        var pages = Regex.Matches(b.Html, "__doPostBack\\(&#39;(DataGrid\\$ctl\\d+\\$ctl\\d+)&#39;,&#39;&#39;\\)\">\\d+</a>");
        b.Post(pages[pages.Count - 1].Groups[1].Value);
        // Finds the row whose name cell is last and whose role cell is the moderator label, and
        // keeps the delete link's postback target up to the &#39; that closes it.
        string delete = b.Find("<td>" + last + "</td><td>版主</td><td><a onclick=\"return confirm[^>]*__doPostBack\\(&#39;([^&]+)&#39;");
        Assert.NotEqual("", delete);
        b.Post(delete);
        // After deletion the name is gone, other moderator rows remain, and logging in with the
        // deleted name stays on the login page.
        Assert.DoesNotContain(last, b.Html);
        Assert.Contains("<td>版主</td>", b.Html);
        Assert.Equal("admin/index.aspx", Browser.LandsOn(site, last, "pw"));
    }

    [Fact]
    public void AddsModeratorsAndAdministratorsButRefusesIllegalAndTakenNames()
    {
        string moderator = Browser.Unique(), administrator = Browser.Unique();
        Browser.Account(site, moderator, "pw", false);
        Browser.Account(site, administrator, "pw", true);
        Admin(administrator, "pw");
        Assert.Equal("admin/temp.aspx", Browser.LandsOn(site, moderator, "pw"));
        var b = Admin();
        // A quote and an equals sign are each refused with the same alert.
        foreach (string name in new[] { "a'b", "a=b" })
        {
            b.Post("", "tbAname", name, "tbApass", "pw", "btAdd", "添加");
            Assert.Equal("包含非法字符!", Alert(b));
        }
        // A taken name with a different password must not overwrite the account: the old password
        // still works, so logging in with the new one stays on the login page.
        b.Post("", "tbAname", moderator, "tbApass", "other", "btAdd", "添加");
        Assert.Contains("此用户名已经存在", b.Html);
        Assert.Equal("admin/index.aspx", Browser.LandsOn(site, moderator, "other"));
    }

    [Fact]
    public void OwnPasswordIsChangedButNotToAnEmptyOne()
    {
        string name = Browser.Unique();
        Browser.Account(site, name, "pw", true);
        var b = Admin(name, "pw");
        // Browser runs no script, so the client-side check on the button is only asserted to be
        // present, and the empty password reaches the server's own check.
        b.Post("", "tbNewpass", "", "btCgpass", "修改");
        Assert.Equal("新密码不能为空!", Alert(b));
        Assert.Contains("onClick=\"return checknulla()\"", b.Html);
        b.Post("", "tbNewpass", "new", "btCgpass", "修改");
        Assert.Contains("您的密码已经为 new 修改", b.Html);
        b.Get("admin/logout.aspx");
        // After logout the old password stays on the login page and the new one reaches the
        // administrator's page.
        b.Login(name, "pw");
        Assert.Equal("admin/index.aspx", b.Page);
        Admin(name, "new");
    }

    [Fact]
    public void PromotesAKnownModeratorOnly()
    {
        string name = Browser.Unique();
        Browser.Account(site, name, "pw", false);
        var b = Admin();
        // Tried in order: an empty name, an unknown name, then the real moderator; the final Admin
        // call fails unless the promotion gave administrator rights.
        b.Post("", "tbBname", "", "PromoteButton", "提升");
        Assert.Equal("没有输入版主用户名!", Alert(b));
        Assert.Contains("onClick=\"return checknullb()\"", b.Html);
        b.Post("", "tbBname", Browser.Unique(), "PromoteButton", "提升");
        Assert.Equal("没有这个版主!", Alert(b));
        b.Post("", "tbBname", name, "PromoteButton", "提升");
        Assert.Contains("版主 " + name + " 成功", b.Html);
        Admin(name, "pw");
    }

    [Fact]
    public void AdministratorPagesSendModeratorsAndVisitorsToTheLogin()
    {
        string name = Browser.Unique();
        Browser.Account(site, name, "pw", false);
        var moderator = new Browser(site);
        moderator.Login(name, "pw");
        var visitor = new Browser(site);
        // Both administrator pages are tried by a logged-in moderator and by a browser with no
        // session, and the visitor lands on the login page.
        foreach (string page in new[] { "admin/administrato.aspx", "admin/say.aspx" })
        {
            moderator.Get(page);
            Assert.Equal("admin/temp.aspx", moderator.Page);   // the login page sends a moderator on
            visitor.Get(page);
            Assert.Equal("admin/index.aspx", visitor.Page);
        }
        var b = Admin();
        b.Get("admin/say.aspx");
        Assert.Contains("href=\"administrato.aspx\"", b.Html);
    }
}
