/*
 * Checks what a visitor without a login can do: read the message list, page through it and write
 * messages, including the write form's validation. Counts are read from the list's count label and
 * compared before and after each action rather than with fixed numbers, because earlier tests
 * leave their messages in the shared database. Messages are told apart by Browser.Unique text,
 * which Item uses to cut out a message's table.
 */
using System.Text.RegularExpressions;
using Xunit;

// Read, page through and write messages.
[Collection("site")]
public class PublicPages
{
    readonly Site site;
    public PublicPages(Site site) { this.site = site; }

    [Fact]
    public void ListShowsMessagesNewestFirstWithAvatarCountTitleHeaderAndFooter()
    {
        var b = new Browser(site);
        b.Get("index.aspx");
        int before = b.Count;
        string first = Browser.Unique(), second = Browser.Unique();
        // Two spaces and a CRLF let the expected markup show each space as &nbsp; and the line
        // break as <br/>.
        b.Write("张三", first + "  两个空格\r\n第二行");
        b.Write("李四", second);
        Assert.Equal("index.aspx", b.Page);
        Assert.Equal(before + 2, b.Count);
        // Newest first: the second message must appear earlier in the HTML.
        Assert.True(b.Html.IndexOf(second) < b.Html.IndexOf(first));
        Assert.Contains(first + "&nbsp;&nbsp;两个空格<br/>第二行", b.Html);
        // The avatar is an image named by a single digit under images\touxiang; the verbatim
        // pattern escapes each backslash.
        Assert.Matches(@"<img src='images\\touxiang\\\d\.gif'", b.Item(first));
        Assert.Contains("张三", b.Item(first));
        Assert.NotEqual("", b.Find("<title>(.+)</title>"));
        Assert.Equal(b.Find("<title>(.+)</title>"), b.Find("<h2>(.+)</h2>"));
        Assert.Contains("留言板 Guestbook", b.Html);      // the header control
        Assert.Contains("border-top", b.Html);          // the footer control
        Assert.DoesNotContain("lbLogout", b.Html);      // shown only when logged in
    }

    [Fact]
    public void NextPreviousAndThePageListReachEveryPage()
    {
        var b = new Browser(site);
        // Six new messages guarantee at least two pages; the page count is Count over five rounded
        // up, e.g. 23 messages give (23+4)/5 = 5 pages.
        for (int i = 0; i < 6; i++) b.Write("翻页", Browser.Unique());
        int pages = (b.Count + 4) / 5;
        // The first cell of the first row tells page 1 apart from page 2.
        string newest = b.Find("<tr><td>([^<]*)");
        Assert.Equal(pages.ToString(), b.Find("lbAllpgnum\">(\\d+)<"));
        Assert.Equal(5, Regex.Matches(b.Html, "\\$imgbtDel\"").Count);
        Assert.DoesNotContain("linkbtPri", b.Html);
        b.Post("linkbtNext");
        Assert.Equal("2", b.Find("CurrentPageLabel\">(\\d+)<"));
        Assert.NotEqual(newest, b.Find("<tr><td>([^<]*)"));
        Assert.Contains("linkbtPri", b.Html);
        Assert.NotEqual("", b.Find("<title>(.+)</title>"));  // the title stays after a postback
        b.Post("linkbtPri");
        Assert.Equal("1", b.Find("CurrentPageLabel\">(\\d+)<"));
        Assert.Equal(newest, b.Find("<tr><td>([^<]*)"));
        // The drop-down's values are zero-based, so pages - 1 picks the last page; naming the list
        // as event target mimics its postback on change.
        b.Post("DropDownList", "DropDownList", (pages - 1).ToString());
        Assert.Equal(pages.ToString(), b.Find("CurrentPageLabel\">(\\d+)<"));
        Assert.DoesNotContain("linkbtNext", b.Html);
    }

    [Fact]
    public void WriteFormPreviewsTheChosenAvatarStoresEveryFieldAndLinksToTheList()
    {
        var b = new Browser(site);
        b.Get("index.aspx");
        // LinkButton1 on the list opens the write form, and the same id on the write form leads
        // back.
        b.Post("LinkButton1");
        Assert.Equal("write.aspx", b.Page);
        // The pattern skips an option rendered with selected before value, so it finds another
        // avatar; its text is the image file that the preview must switch to.
        string other = b.Find("<option value=\"[^\"]*\">([^<]+)<");
        b.Post("ddlTx", "ddlTx", b.Find("<option value=\"([^\"]*)\">"));
        Assert.Contains("src=\"images\\touxiang\\" + other + "\" id=\"imageFace\"", b.Html);
        string text = Browser.Unique();
        // The content ends with a space and a tag to check that it is escaped when shown.
        b.Post("", "tbName", "王五", "tbQQ", "12345678", "tbMail", "w@example.com", "tbWeb", "http://example.com", "tbContent", text + " <b>", "btOk", "提交");
        Assert.Equal("index.aspx", b.Page);
        string item = b.Item(text);
        Assert.Contains("images\\touxiang\\" + other, item);
        Assert.Contains("王五", item);
        Assert.Contains("12345678", item);
        Assert.Contains("mailto:w@example.com", item);
        Assert.Contains("href='http://example.com'", item);
        // Checked against the whole page because Item returns markup only up to the message text.
        Assert.Contains(text + "&nbsp;&lt;b&gt;", b.Html);
        b.Get("write.aspx");
        b.Post("LinkButton1");
        Assert.Equal("index.aspx", b.Page);
    }

    /// <summary>
    /// Each row leaves one required field blank or puts a malformed value in one optional field;
    /// rows with tbQQ and an empty value add nothing beyond the blank field.
    /// </summary>
    [Theory]
    [InlineData("", "正文", "请填写名字", "tbQQ", "")]
    [InlineData("名字", "", "请填写内容", "tbQQ", "")]
    [InlineData("名字", "正文", "QQ号码格式不对", "tbQQ", "12ab")]
    [InlineData("名字", "正文", "邮箱格式不对", "tbMail", "nobody")]
    [InlineData("名字", "正文", "主页格式不对", "tbWeb", "example")]
    public void InvalidMessageIsRefusedAndNotStored(string name, string text, string error, string field, string value)
    {
        var b = new Browser(site);
        b.Get("index.aspx");
        int before = b.Count;
        b.Get("write.aspx");
        // The extra field follows tbName and tbContent, so for rows with tbQQ and an empty value
        // it changes nothing.
        b.Post("", "tbName", name, "tbContent", text, field, value, "btOk", "提交");
        Assert.Equal("write.aspx", b.Page);
        Assert.Contains(error, b.Html);
        b.Get("index.aspx");
        // The count is unchanged, so the refused message was not stored.
        Assert.Equal(before, b.Count);
    }
}
