/*
 * Lets a logged-in moderator change their own password. On load, the account name is copied from
 * the session into lbName. That label text is then the key for both the old-password check and the
 * update, so the form offers no way to pick another account. The old password is hashed and must
 * match the stored Apass before the new hash is written.
 */
namespace dradefen.guestbook.admin
{
  using System;
  using System.Web;
  using System.Web.SessionState;
  using System.Web.UI;
  using System.Web.UI.WebControls;
  using System.Web.UI.HtmlControls;
  using System.Data.OleDb;
  using System.Web.Security;

  public class PasswordChangePage : System.Web.UI.Page
  {
    //定义控件
    protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
    protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;

    private void Page_Load(object sender, System.EventArgs e)
    {
      if((string)Session["admin"]=="banzhu")
        lbName.Text=(string)Session["uname"];
      else
        Response.Redirect("index.aspx");
    }

    #region Web Form 设计器生成的代码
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
      this.btChange.Click += new System.EventHandler(this.btChange_Click);
      this.Load += new System.EventHandler(this.Page_Load);
    }
    #endregion

    private void btChange_Click(object sender, System.EventArgs e)
    {
      string pwd=tbOld.Text.Trim();
      // The MD5 hashing here must match the scheme used at login and when accounts are created, or
      // the comparison with Apass never finds a row.
      string eptPwd=FormsAuthentication.HashPasswordForStoringInConfigFile(pwd,"md5");
      GuestbookDb db1=new GuestbookDb();
      // createCon1 is used because this page sits in the admin folder, one level below the folder
      // that holds Data_guestb.
      OleDbConnection objCon1=db1.createCon1();
      objCon1.Open();
      OleDbCommand objCmd1=new OleDbCommand("select count(*) from admin_admin where Aname=? and Apass=?",objCon1);
      objCmd1.Parameters.AddWithValue("?",lbName.Text);
      objCmd1.Parameters.AddWithValue("?",eptPwd);
      int count=System.Convert.ToInt32(objCmd1.ExecuteScalar());
      // When the check passes, the update reuses the same open connection. Each branch closes the
      // connection before it writes its alert script.
      if(count>=1)
        {
          string newPwd=this.tbNew.Text.Trim();
          string eptNewPwd=FormsAuthentication.HashPasswordForStoringInConfigFile(newPwd,"md5");
          OleDbCommand objCmd2=new OleDbCommand("update admin_admin set Apass=? where Aname=?",objCon1);
          objCmd2.Parameters.AddWithValue("?",eptNewPwd);
          objCmd2.Parameters.AddWithValue("?",lbName.Text);
          objCmd2.ExecuteNonQuery();
          objCon1.Close();
          Response.Write("<script>alert('修改成功, 您现在的密码为 "+newPwd+" 请牢记!');</script>");
        }
      else
        {
          objCon1.Close();
          Response.Write("<script>alert('对不起,您输入的旧密码错误!');</script>");
        }
    }
    protected System.Web.UI.WebControls.Button btChange;
    protected System.Web.UI.WebControls.TextBox tbOld;
    protected System.Web.UI.WebControls.TextBox tbNew;
    protected System.Web.UI.WebControls.Label lbName;
  }
}
