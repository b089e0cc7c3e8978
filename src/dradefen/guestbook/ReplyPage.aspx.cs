/*
 * Appends a moderator's or administrator's reply to an existing guestbook entry. The entry id
 * arrives in Session["gid"], which the listing page sets before redirecting here. The replier's
 * role and name come from Session["admin"] and Session["uname"], set at login. Both roles follow
 * the same path: encode the text, wrap it in a red labelled paragraph, add it to the stored
 * Gcontent and return to the listing. Any other session is sent to the admin login page.
 */
namespace dradefen.guestbook
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
  
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Data.OleDb;

	public class ReplyPage : System.Web.UI.Page
	{
   //定义控件
    protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;//检查回复
   
    private void Page_Load(object sender, System.EventArgs e)
		{
	  }

    #region Web 窗体设计器生成的代码
      override protected void OnInit(EventArgs e)
		{
      //
      // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
      //
      InitializeComponent();
      base.OnInit(e);
    }

    /// <summary>
    /// 设计器支持所需的方法 - 不要使用代码编辑器修改
    /// 此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {
      this.OkButton.Click += new System.EventHandler(this.btOk_Click);
      this.Load += new System.EventHandler(this.Page_Load);
    }
    #endregion

    private void btOk_Click(object sender, System.EventArgs e)
    {
      if((string)Session["admin"]=="banzhu"||(string)Session["admin"]=="admin_admin")
        {
          // The reply is HTML-encoded first so typed markup shows as text, then spaces become
          // &nbsp; and CRLF breaks become <br/> to keep the layout. For example, "a  b\r\nc"
          // becomes "a&nbsp;&nbsp;b<br/>c".
          string content=Server.HtmlEncode(tbContent.Text.Trim()).Replace(" ","&nbsp;").Replace("\r\n","<br/>");
          string uname=(string)Session["uname"];
          // Convert.ToInt32 of a missing session value gives 0, so a visit that skips the listing
          // page's reply link targets Gid 0.
          int gid=System.Convert.ToInt32(Session["gid"]);
          GuestbookDb db1=new GuestbookDb();
          OleDbConnection objCon1=db1.createCon();
          objCon1.Open();
          string condb;
          OleDbCommand objCmd1;
          string condb1;
          OleDbCommand objCmd2;
          // The two branches differ only in the role word of the red header written in front of
          // the user name.
          if((string)Session["admin"]=="banzhu")
            {
              condb="<p><font color=#FF0000>版主"+uname+"的回复:</font><br><br>"+content+"</p>";
              // Gcontent+? appends rather than replaces, so the original message and earlier
              // replies stay, and each reply adds one more paragraph.
              objCmd1=new OleDbCommand("update guestbook set Gcontent=Gcontent+? where Gid="+gid,objCon1);
              objCmd1.Parameters.AddWithValue("?",condb);
              objCmd1.ExecuteNonQuery();
              objCon1.Close();
              Response.Redirect("index.aspx");
            }
          else if((string)Session["admin"]=="admin_admin")
            {
              condb1="<p><font color=#FF0000>管理员"+uname+"的回复:</font><br><br>"+content+"</p>";
              objCmd2=new OleDbCommand("update guestbook set Gcontent=Gcontent+? where Gid="+gid,objCon1);
              objCmd2.Parameters.AddWithValue("?",condb1);
              objCmd2.ExecuteNonQuery();
              objCon1.Close();
              Response.Redirect("index.aspx");
            }
        }
      else
        {
          Response.Redirect("admin/index.aspx");
        }
    }

    protected System.Web.UI.WebControls.TextBox tbContent;
    protected System.Web.UI.WebControls.Button OkButton;
  }
}
