/*
 * Administrator console. It edits the site settings in the info table, lists, adds and deletes
 * accounts in admin_admin, changes the signed-in administrator's own password and promotes a
 * moderator to administrator. Only sessions with Session["admin"] equal to "admin_admin" get past
 * Page_Load. Most successful actions store a message in Session["say"] and redirect to say.aspx,
 * while empty input and misses answer with an inline alert script. After paging and deletion,
 * binduser reloads the account grid.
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

  public class administrato : System.Web.UI.Page
  {
    //定义控件
    protected System.Web.UI.WebControls.TextBox TextBox1;
    protected System.Web.UI.WebControls.TextBox TextBox3;
    protected System.Web.UI.WebControls.TextBox TextBox4;
    protected System.Web.UI.WebControls.TextBox TextBox5;
    protected System.Web.UI.WebControls.TextBox TextBox7;
    protected System.Web.UI.WebControls.Button Button1;
    protected System.Web.UI.WebControls.DataGrid DataGrid;
    protected System.Web.UI.WebControls.RadioButton ModeratorRadio;
    protected System.Web.UI.WebControls.RadioButton rbtAdmin;
    protected System.Web.UI.WebControls.Button Button2;
    protected System.Web.UI.WebControls.Button Button3;
    protected System.Web.UI.WebControls.TextBox Textbox6;

    private void Page_Load(object sender, System.EventArgs e)
    {
      if ((string)Session["admin"]=="admin_admin")
        {
          // Fields are filled only on the first load. Rebinding on postback would overwrite what
          // the user typed into the settings boxes before the click handlers read them.
          if (!this.IsPostBack)
            {
              lbName.Text=(string)Session["uname"];
              bindinfo();
              binduser();
              //给客户端脚本
              btCgpass.Attributes["onClick"] = "return checknulla()";
              PromoteButton.Attributes["onClick"] = "return checknullb()";
            }
        }
      else
        {
          Response.Redirect("index.aspx");
        }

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
      this.btInfo.Click += new System.EventHandler(this.btInfo_Click);
      this.btAdd.Click += new System.EventHandler(this.btAdd_Click);
      this.btCgpass.Click += new System.EventHandler(this.btCgpass_Click);
      this.PromoteButton.Click += new System.EventHandler(this.btTs_Click);
      this.DataGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGrid_PageIndexChanged);
      this.DataGrid.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid_DeleteCommand);
      this.DataGrid.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGrid_ItemDataBound);
      this.Load += new System.EventHandler(this.Page_Load);
    }
    #endregion
        
    private void btInfo_Click(object sender, System.EventArgs e)
    {
      // All three values are HTML-encoded before they are stored. bindinfo and the footer control
      // decode only Iscript when they read it back.
      string title=Server.HtmlEncode(tbLyname.Text.Trim());
      string icp=Server.HtmlEncode(IcpBox.Text.Trim());
      string script=Server.HtmlEncode(tbScript.Text.Trim());
      GuestbookDb db1=new GuestbookDb();
      OleDbConnection objCon1=db1.createCon1();
      objCon1.Open();
      // There is no WHERE clause, so every row of info is rewritten. Readers use only Rows[0].
      OleDbCommand objCmd1=new OleDbCommand("update info set Ititle=?,Icp=?,Iscript=?",objCon1);
      objCmd1.Parameters.AddWithValue("?",title);
      objCmd1.Parameters.AddWithValue("?",icp);
      objCmd1.Parameters.AddWithValue("?",script);
      objCmd1.ExecuteNonQuery();
      objCon1.Close();
      Session["say"]="留言板设置已经更新";
      Response.Redirect("say.aspx");
    }

    /// <summary>
    /// Loads every account into the grid. Aid is the DataKeyField, so the delete handler can map a
    /// clicked row back to its database id.
    /// </summary>
    private void binduser()
    {
      GuestbookDb db1=new GuestbookDb();
      OleDbConnection objCon1=db1.createCon1();
      objCon1.Open();
      OleDbDataAdapter objDap1=new OleDbDataAdapter("select Aid,Aname,Atype from admin_admin",objCon1);
      // Closing before Fill still works, because a data adapter opens a closed connection for the
      // fill and closes it again afterwards.
      objCon1.Close();
      DataSet objSet1=new DataSet();
      objDap1.Fill(objSet1);
      DataGrid.DataSource=objSet1;
      DataGrid.DataKeyField="Aid";
      DataGrid.DataBind();
    }

    private void bindinfo()
    {
      GuestbookDb db1=new GuestbookDb();
      OleDbConnection objCon1=db1.createCon1();
      objCon1.Open();
      OleDbDataAdapter objDap1=new OleDbDataAdapter("select * from info",objCon1);
      objCon1.Close();
      DataSet objSet1=new DataSet();
      objDap1.Fill(objSet1);
      // This assumes info holds at least one row; an empty table makes Rows[0] throw.
      tbLyname.Text=objSet1.Tables[0].Rows[0]["Ititle"].ToString();
      IcpBox.Text=objSet1.Tables[0].Rows[0]["Icp"].ToString();
      tbScript.Text=Server.HtmlDecode(objSet1.Tables[0].Rows[0]["Iscript"].ToString());
    }
 
    private void DataGrid_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
    {
      // DataKeys is indexed by the row's position on the current grid page, which yields the Aid
      // stored for that row.
      int id=System.Convert.ToInt32(DataGrid.DataKeys[e.Item.ItemIndex]);
      GuestbookDb db1=new GuestbookDb();
      OleDbConnection objCon1=db1.createCon1();
      objCon1.Open();
      OleDbCommand objCmd1=new OleDbCommand("delete from admin_admin where Aid="+id,objCon1);
      objCmd1.ExecuteNonQuery();
      objCon1.Close();
      // If the deleted account was the only row on a page after the first, step back one page so
      // the rebind does not show an empty page. For example, deleting the sole row on page index 2
      // rebinds page index 1.
      if((DataGrid.Items.Count==1)&&(DataGrid.CurrentPageIndex>0))
        DataGrid.CurrentPageIndex-=1;
      binduser();
    }

    private void btAdd_Click(object sender, System.EventArgs e)
    {
      // Single quotes are doubled and '=' characters removed. If that changes the trimmed input at
      // all, the name is rejected rather than stored in altered form. For example, O'Neil becomes
      // O''Neil, no longer matches and triggers the alert.
      string name=tbAname.Text.Trim().Replace("'","''").Replace("=","");
      if(name!=tbAname.Text.Trim())
        Response.Write("<script>alert('包含非法字符!');</script>");
      else
        {
          string pwd=tbApass.Text.Trim();
          string eptPwd=FormsAuthentication.HashPasswordForStoringInConfigFile(pwd,"md5");
          GuestbookDb db1=new GuestbookDb();
          OleDbConnection objCon1=db1.createCon1();
          objCon1.Open();
          OleDbCommand objCmd1=new OleDbCommand("select count(*) from admin_admin where Aname=?",objCon1);
          objCmd1.Parameters.AddWithValue("?",name);
          int count=System.Convert.ToInt32(objCmd1.ExecuteScalar());
          // A name is inserted only when no row in admin_admin has it yet. Atype gets the literal
          // that login compares against: 版主 for a moderator, 管理员 for an administrator.
          if(count==0)
            {
              // If neither radio button is checked, no row is inserted and no message is set.
              if(ModeratorRadio.Checked)
                {
                  OleDbCommand objCmd2=new OleDbCommand("insert into admin_admin (Aname,Apass,Atype) values (?,?,'版主')",objCon1);
                  objCmd2.Parameters.AddWithValue("?",name);
                  objCmd2.Parameters.AddWithValue("?",eptPwd);
                  objCmd2.ExecuteNonQuery();
                  objCon1.Close();
                  Session["say"]="版主 "+name+" 添加成功";
                  Response.Redirect("say.aspx");
                }
              else if(rbtAdmin.Checked)
                {
                  OleDbCommand objCmd3=new OleDbCommand("insert into admin_admin (Aname,Apass,Atype) values (?,?,'管理员')",objCon1);
                  objCmd3.Parameters.AddWithValue("?",name);
                  objCmd3.Parameters.AddWithValue("?",eptPwd);
                  objCmd3.ExecuteNonQuery();
                  objCon1.Close();
                  Session["say"]="管理员 "+name+" 添加成功";
                  Response.Redirect("say.aspx");
                }
            }
          else
            { 
              objCon1.Close();
              Session["say"]="此用户名已经存在,请更换其他用户名!";
              Response.Redirect("say.aspx");
            }
        }
    }

    private void DataGrid_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
    {
      // Header, footer and pager rows are skipped. Only data rows carry the delete link in cell 2,
      // which gets a browser confirm so that Cancel stops the postback.
      if((e.Item.ItemType==ListItemType.Item)||(e.Item.ItemType==ListItemType.AlternatingItem))
        {
          ((LinkButton)(e.Item.Cells[2].Controls[0])).Attributes.Add("onclick","return confirm('确认删除吗？')");
        }
    }

    private void btCgpass_Click(object sender, System.EventArgs e)
    {
      string pwd=tbNewpass.Text.Trim();
      // An empty new password is refused on the server too. The update targets the account named
      // in lbName, which was filled from the session on the first load.
      if(pwd!="")
        {
          string eptPwd=FormsAuthentication.HashPasswordForStoringInConfigFile(pwd,"md5");
          GuestbookDb db1=new GuestbookDb();
          OleDbConnection objCon1=db1.createCon1();
          objCon1.Open();
          OleDbCommand objCmd1=new OleDbCommand("update admin_admin set Apass=? where Aname=?",objCon1);
          objCmd1.Parameters.AddWithValue("?",eptPwd);
          objCmd1.Parameters.AddWithValue("?",lbName.Text);
          objCmd1.ExecuteNonQuery();
          objCon1.Close();
          Session["say"]="您的密码已经为 "+pwd+" 修改,请牢记";
          Response.Redirect("say.aspx");
        }
      else
        Response.Write("<script>alert('新密码不能为空!');</script>");
    }

    private void btTs_Click(object sender, System.EventArgs e)
    {
      // Promotion checks only that the name exists in admin_admin, not its current type. An
      // account that is already an administrator is simply set to 管理员 again.
      if(tbBname.Text.Trim()!="")
        {
          GuestbookDb db1=new GuestbookDb();
          OleDbConnection objCon1=db1.createCon1();
          objCon1.Open();
          OleDbCommand objCmd1=new OleDbCommand("select count(*) from admin_admin where Aname=?",objCon1);
          objCmd1.Parameters.AddWithValue("?",tbBname.Text.Trim());
          int count=System.Convert.ToInt32(objCmd1.ExecuteScalar());
          if(count>=1)
            {
              OleDbCommand objCmd2=new OleDbCommand("update admin_admin set Atype='管理员' where Aname=?",objCon1);
              objCmd2.Parameters.AddWithValue("?",tbBname.Text.Trim());
              objCmd2.ExecuteNonQuery();
              objCon1.Close();
              Session["say"]="版主 "+tbBname.Text.Trim()+" 成功提示为管理员";
              Response.Redirect("say.aspx");
            }
          else
            {
              objCon1.Close();
              Response.Write("<script>alert('没有这个版主!');</script>");
            }
        }
      else
        Response.Write("<script>alert('没有输入版主用户名!');</script>");
    }

    private void DataGrid_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
    {
      // Grid paging needs both the new index and a rebind; without binduser the grid would keep
      // showing the old rows.
      DataGrid.CurrentPageIndex=e.NewPageIndex;
      binduser();
    }

    protected System.Web.UI.WebControls.Label lbName;
    protected System.Web.UI.WebControls.TextBox tbLyname;
    protected System.Web.UI.WebControls.TextBox IcpBox;
    protected System.Web.UI.WebControls.TextBox tbScript;
    protected System.Web.UI.WebControls.Button btInfo;
    protected System.Web.UI.WebControls.TextBox tbAname;
    protected System.Web.UI.WebControls.TextBox tbApass;
    protected System.Web.UI.WebControls.Button btAdd;
    protected System.Web.UI.WebControls.TextBox tbNewpass;
    protected System.Web.UI.WebControls.Button btCgpass;
    protected System.Web.UI.WebControls.TextBox tbBname;
    protected System.Web.UI.WebControls.Button PromoteButton;
    protected System.Web.UI.WebControls.Button Button4;
    protected System.Web.UI.WebControls.TextBox TextBox2;
  }
}
