/*
 * Login page for the admin area. A session already marked as moderator or administrator is sent
 * straight to that role's start page. Otherwise btLogin_Click checks the name and MD5 password
 * hash against admin_admin and reads the account's Atype. It then stores the role and name in
 * Session["admin"] and Session["uname"], which the other pages test.
 */
namespace dradefen.guestbook.admin
{
  using System;
  using System.Data;
  using System.Web;
  using System.Web.SessionState;
  using System.Web.UI;
  using System.Web.UI.WebControls;
  using System.Web.UI.HtmlControls;
  using System.Data.OleDb;
  using System.Web.Security;

  public class index : System.Web.UI.Page
  {
    //声明控件
    protected System.Web.UI.WebControls.TextBox tbName;
    protected System.Web.UI.WebControls.TextBox tbPass;
    protected System.Web.UI.WebControls.Button btLogin;
    protected System.Web.UI.WebControls.Button btCancel;
    protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
    protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;

    private void Page_Load(object sender, System.EventArgs e)
    {
      if((string)Session["admin"]=="banzhu")
        Response.Redirect("temp.aspx");
      else if((string)Session["admin"]=="admin_admin")
        Response.Redirect("administrato.aspx");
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
      this.btLogin.Click += new System.EventHandler(this.btLogin_Click);
      this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
      this.Load += new System.EventHandler(this.Page_Load);

    }
    #endregion

    private void btLogin_Click(object sender, System.EventArgs e)
    {
      // Quotes and '=' are stripped from the name before the lookup, so a typed name containing
      // them is checked without those characters.
      string name=tbName.Text.Trim().Replace("'","").Replace("=","");
      string pwd=tbPass.Text.Trim();
      string eptPwd=FormsAuthentication.HashPasswordForStoringInConfigFile(pwd,"md5");    //加密方式必须与管理时一致(md5)
      GuestbookDb db1=new GuestbookDb();
      OleDbConnection objCon1=db1.createCon1();
      objCon1.Open();
      //验证用户名和密码
      OleDbCommand objCmd1=new OleDbCommand("select count(*) from admin_admin where Aname=? and Apass=?",objCon1);
      objCmd1.Parameters.AddWithValue("?",name);
      objCmd1.Parameters.AddWithValue("?",eptPwd);
      int count;
      try
        {
          // If the query throws, the connection is closed and the same exception is rethrown.
          count=System.Convert.ToInt32(objCmd1.ExecuteScalar());
        }
      catch
        {
          objCon1.Close();
          throw;
        }
      if(count>=1)
        {
          // The Atype lookup reuses the connection just closed; the adapter reopens it for Fill.
          OleDbDataAdapter objDap1=new OleDbDataAdapter("select Atype from admin_admin where Aname=?",objCon1);
          objDap1.SelectCommand.Parameters.AddWithValue("?",name);
          objCon1.Close();
          DataSet objSet1=new DataSet();
          objDap1.Fill(objSet1);
          string atype=objSet1.Tables[0].Rows[0]["Atype"].ToString();
          // Session["admin"] becomes "banzhu" for 版主 and "admin_admin" for 管理员. An Atype matching
          // neither leaves the session unset, and the page simply renders again.
          if(atype=="版主")
            {
              Session.Add("admin","banzhu");
              Session.Add("uname",name);
              Response.Redirect("temp.aspx");
            }
          else if(atype=="管理员")
            {
              Session.Add("admin","admin_admin");
              Session.Add("uname",name);
              Response.Redirect("administrato.aspx");
            }
        }
      else
        {
          objCon1.Close();
          Response.Write("<script>alert('用户名或密码错误!');</script>");
        }
    }

    private void btCancel_Click(object sender, System.EventArgs e)
    {
      Response.Redirect("../index.aspx");
    }
  }
}
