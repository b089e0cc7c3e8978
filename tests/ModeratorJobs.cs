/*
 * Exercises login, the moderator's page, deleting and answering messages, password change and
 * logout with Browser sessions against the shared Site. xUnit builds a new instance for every
 * test, so the constructor's Browser.Account runs before each test and every test logs in a
 * moderator name that no other test uses. For each protected action, a visitor browser with no
 * session is expected to be redirected to admin/index.aspx, the login page, and the tests then
 * check that nothing changed.
 */
using Xunit;

// Log in, the moderator's pages, delete and answer messages, log out.
[Collection("site")]
public class ModeratorJobs
{
    readonly Site site;
    /// <summary>
    /// Set once per instance, so a password change in one test cannot break another test's login.
    /// </summary>
    readonly string moderator = Browser.Unique();
    public ModeratorJobs(Site site)
    {
        this.site = site;
        Browser.Account(site, moderator, "pw", false);
    }

    /// <summary>
    /// Does not check where the login lands; tests that care assert Page themselves.
    /// </summary>
    Browser Moderator()
    {
        var b = new Browser(site);
        b.Login(moderator, "pw");
        return b;
    }

    [Fact]
    public void LoginSendsEachToItsPageAndRefusesAWrongPassword()
    {
        Assert.Equal("admin/administrato.aspx", Browser.LandsOn(site, "admin", "admin"));
        var b = Moderator();
        Assert.Equal("admin/temp.aspx", b.Page);
        b.Get("admin/index.aspx");
        Assert.Equal("admin/temp.aspx", b.Page);        // already logged in goes straight on
        b = new Browser(site);
        // A wrong password reloads the login form with an alert and starts no session, so the
        // moderator's page turns the browser back.
        b.Login(moderator, "wrong");
        Assert.Contains("<script>alert('用户名或密码错误!');</script>", b.Html);
        b.Get("admin/temp.aspx");
        Assert.Equal("admin/index.aspx", b.Page);       // no session
        // The cancel button on the login form leads back to the public list.
        b.Post("", "btCancel", "取消");
        Assert.Equal("index.aspx", b.Page);
    }

    [Fact]
    public void ModeratorPageLinksToTheListPasswordAndLogoutForModeratorsOnly()
    {
        var b = Moderator();
        Assert.Contains("href=\"../index.aspx\"", b.Html);
        Assert.Contains("href=\"PasswordChangePage.aspx\"", b.Html);
        Assert.Contains("href=\"logout.aspx\"", b.Html);
        b = new Browser(site);
        b.Login("admin", "admin");
        // An administrator asking for the moderator's page is sent on to the administrator's page
        // instead.
        b.Get("admin/temp.aspx");
        Assert.Equal("admin/administrato.aspx", b.Page);
    }

    [Fact]
    public void DeleteRemovesTheMessageOnlyWhenLoggedIn()
    {
        var visitor = new Browser(site);
        string text = Browser.Unique();
        // The visitor's delete click is redirected to the login page, and the moderator's
        // unchanged count afterwards shows that the row survived.
        visitor.Write("删我", text);
        int before = visitor.Count;
        // Click sends the image button's .x and .y fields, which is how a browser reports an image
        // button press.
        visitor.Click(visitor.Button(text, "imgbtDel"));
        Assert.Equal("admin/index.aspx", visitor.Page);
        var b = Moderator();
        b.Get("index.aspx");
        Assert.Equal(before, b.Count);
        b.Click(b.Button(text, "imgbtDel"));
        Assert.Equal(before - 1, b.Count);
        Assert.DoesNotContain(text, b.Html);
    }

    [Fact]
    public void AnswerStandsUnderTheMessageWithTheModeratorsNameOnlyWhenLoggedIn()
    {
        var visitor = new Browser(site);
        string text = Browser.Unique();
        visitor.Write("问", text);
        visitor.Click(visitor.Button(text, "ReplyImageButton"));
        Assert.Equal("admin/index.aspx", visitor.Page);
        // Posting the answer form directly must also bounce a visitor; the text posted here is
        // checked to be absent at the end.
        visitor.Get("hf.aspx");
        visitor.Post("", "tbContent", "冒充", "OkButton", "回复");
        Assert.Equal("admin/index.aspx", visitor.Page);
        var b = Moderator();
        b.Get("index.aspx");
        b.Click(b.Button(text, "ReplyImageButton"));
        Assert.Equal("hf.aspx", b.Page);
        // The answer holds spaces, a tag and a CRLF so the expected markup checks escaping: each
        // space becomes &nbsp;, the angle brackets become entities and CRLF becomes <br/>.
        b.Post("", "tbContent", "谢谢 <i>\r\n再见", "OkButton", "回复");
        Assert.Equal("index.aspx", b.Page);
        string answer = text + "<p><font color=#FF0000>版主" + moderator + "的回复:</font><br><br>谢谢&nbsp;&lt;i&gt;<br/>再见</p>";
        Assert.Contains(answer, b.Html);
        b = new Browser(site);
        b.Login("admin", "admin");
        b.Get("index.aspx");
        b.Click(b.Button(text, "ReplyImageButton"));
        b.Post("", "tbContent", "好", "OkButton", "回复");
        // The administrator's answer is appended after the moderator's, under its own heading, so
        // answers accumulate rather than replace each other.
        Assert.Contains(answer + "<p><font color=#FF0000>管理员admin的回复:</font><br><br>好</p>", b.Html);
        Assert.DoesNotContain("冒充", b.Html);
    }

    [Fact]
    public void LogoutFromTheListIsShownOnlyWhenLoggedInAndEndsTheSession()
    {
        var b = Moderator();
        b.Get("index.aspx");
        // lbLogout is a postback link, so it is posted as the event target with no extra fields.
        b.Post("lbLogout");
        Assert.Equal("index.aspx", b.Page);
        Assert.DoesNotContain("lbLogout", b.Html);
        b.Get("admin/temp.aspx");
        Assert.Equal("admin/index.aspx", b.Page);
    }

    [Fact]
    public void PasswordChangeChecksTheOldPasswordAndOnlyTheNewOneLogsIn()
    {
        var b = Moderator();
        b.Get("admin/PasswordChangePage.aspx");
        Assert.Equal(moderator, b.Find("id=\"lbName\">([^<]*)<"));
        // A wrong old password is refused with an alert before the right one is tried on the same
        // page.
        b.Post("", "tbOld", "wrong", "tbNew", "new", "btChange", "修改");
        Assert.Contains("<script>alert('对不起,您输入的旧密码错误!');</script>", b.Html);
        b.Post("", "tbOld", "pw", "tbNew", "new", "btChange", "修改");
        Assert.Contains("修改成功", b.Html);
        b.Get("admin/logout.aspx");
        // After logout the old password stays on the login page and the new one reaches temp.aspx;
        // reusing this browser is fine since the failed attempt starts no session.
        b.Login(moderator, "pw");
        Assert.Equal("admin/index.aspx", b.Page);
        b.Login(moderator, "new");
        Assert.Equal("admin/temp.aspx", b.Page);
        b = new Browser(site);
        // Without a session the password page also redirects to the login page.
        b.Get("admin/PasswordChangePage.aspx");
        Assert.Equal("admin/index.aspx", b.Page);
    }

    [Fact]
    public void LogoutPageEndsTheSessionAndGoesBackToTheList()
    {
        var b = Moderator();
        // Logout redirects to the public list, and the same cookies no longer open the moderator's
        // page.
        b.Get("admin/logout.aspx");
        Assert.Equal("index.aspx", b.Page);
        b.Get("admin/temp.aspx");
        Assert.Equal("admin/index.aspx", b.Page);
    }
}
