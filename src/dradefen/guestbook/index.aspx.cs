/*
 * Public guestbook listing. Entries are read newest first and shown five per page through a
 * PagedDataSource bound to the Repeater. The current page number is kept as the text of
 * CurrentPageLabel. Every navigation path (previous, next, the page drop-down and deletion)
 * updates that label and then calls bindly. Delete and reply commands act only for logged-in
 * moderator or administrator sessions; other visitors go to the admin login page.
 */
namespace dradefen.guestbook
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
  
	using System.Data;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Data.OleDb;

	public class index : System.Web.UI.Page
	{
    //定义控件
    protected System.Web.UI.WebControls.ImageButton imgbtDel;
    protected System.Web.UI.WebControls.ImageButton ReplyImageButton;
    protected System.Web.UI.WebControls.Label lbGname;
    protected System.Web.UI.WebControls.Label lbTime;
    protected System.Web.UI.WebControls.Label IpLabel;
    protected System.Web.UI.WebControls.Label lbLynum;
    protected System.Web.UI.WebControls.Label CurrentPageLabel;
    protected System.Web.UI.WebControls.Label lbAllpgnum;
    protected System.Web.UI.WebControls.Repeater Repeater;
    protected System.Web.UI.WebControls.LinkButton linkbtPri;
    protected System.Web.UI.WebControls.LinkButton linkbtNext;
    protected System.Web.UI.WebControls.LinkButton lbLogout;
    protected System.Web.UI.WebControls.LinkButton LinkButton1;
    protected System.Web.UI.WebControls.DropDownList DropDownList;
    /// <summary>
    /// Public field that bindinfo refreshes on every request, postbacks included.
    /// </summary>
    public string titleinfo;                           //声明titleinfo，作为公开的变量使用，供在外部获取留言板名称

    private void Page_Load(object sender, System.EventArgs e)
		{
      if(!IsPostBack)
        {
          if((string)Session["admin"]=="banzhu"||(string)Session["admin"]=="admin_admin")
            lbLogout.Visible=true; 
          else
            lbLogout.Visible=false;
          // The label must be set before bindly, which parses it. bindddl must follow bindly,
          // because it reads the lbAllpgnum that bindly sets.
          CurrentPageLabel.Text="1";
          getlynum();
          bindly();
          bindddl();
        }
      bindinfo();  //标题在回发(翻页、删除)后也要显示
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
        this.linkbtPri.Click += new System.EventHandler(this.linkbtPri_Click);
        this.linkbtNext.Click += new System.EventHandler(this.linkbtNext_Click);
        this.DropDownList.SelectedIndexChanged += new System.EventHandler(this.DropDownList_SelectedIndexChanged);
        this.lbLogout.Click += new System.EventHandler(this.lbLogout_Click);
        this.LinkButton1.Click += new System.EventHandler(this.LinkButton1_Click);
        this.Load += new System.EventHandler(this.Page_Load);
      }
    #endregion

    //获取留言板名称函数
    private void bindinfo()
    {
      GuestbookDb db3=new GuestbookDb();
      OleDbConnection objCon3=db3.createCon();
      objCon3.Open();
      OleDbDataAdapter objDap3=new OleDbDataAdapter("select Ititle from info",objCon3);  
      objCon3.Close();
      DataSet objSet3=new DataSet();
      objDap3.Fill(objSet3);
      titleinfo=objSet3.Tables[0].Rows[0][0].ToString();
    }        

		//绑定留言函数
		private void bindly()
		{
			// The 1-based page number from the label becomes CurrentPageIndex = spg-1. For
			// example, label 3 shows entries 11 to 15 of the newest-first list.
			int spg=int.Parse(CurrentPageLabel.Text);
			GuestbookDb db1=new GuestbookDb();
			OleDbConnection objCon1=db1.createCon();
			objCon1.Open();
			OleDbDataAdapter objDap1=new OleDbDataAdapter("select * from guestbook order by Gid DESC",objCon1);  
			objCon1.Close();
			DataSet objSet1=new DataSet();
			objDap1.Fill(objSet1);
			//进行分页
			PagedDataSource objPds=new PagedDataSource();
			objPds.DataSource=objSet1.Tables[0].DefaultView;
			objPds.AllowPaging=true;
			objPds.PageSize=5;
			objPds.CurrentPageIndex=spg-1;
			Repeater.DataSource=objPds;Repeater.DataBind();
			linkbtPri.Visible=true;
			linkbtNext.Visible=true;
			if(spg==1)
        linkbtPri.Visible=false;
			// With 12 entries PageCount is 3, so the next link hides on page 3. When everything
			// fits on one page, both links hide.
			if(spg==objPds.PageCount)
        linkbtNext.Visible=false;
			CurrentPageLabel.Text=spg.ToString();
			lbAllpgnum.Text=objPds.PageCount.ToString();
			// Keeps the drop-down in step with the page: drop-down index i stands for page i+1, as
			// bindddl builds it.
			DropDownList.SelectedIndex=spg-1;
		}

    //获取留言数函数，并绑定
    private void getlynum()
    {
      GuestbookDb db1=new GuestbookDb();
			OleDbConnection objCon1=db1.createCon();
			objCon1.Open();
			OleDbCommand objCmd1=new OleDbCommand("select count(*) from guestbook",objCon1);
			int count=System.Convert.ToInt32(objCmd1.ExecuteScalar());
			lbLynum.Text=count.ToString();
			objCon1.Close();
    }
	
    //绑定下拉框函数	
		public void bindddl()
		{
			// Appends one item per page, with the page number as its label and the zero-based
			// index as its value. It only appends, so each call adds a full set of items.
			for(int i=1;i<=System.Convert.ToInt32(lbAllpgnum.Text);i++)
				DropDownList.Items.Add(new ListItem("第"+i+"页",(i-1).ToString()));    
		}

    //删除函数
    public void Del_Click(Object sender,CommandEventArgs e)
    {
      if((string)Session["admin"]=="banzhu"||(string)Session["admin"]=="admin_admin")
        {
          GuestbookDb db1=new GuestbookDb();
          OleDbConnection objCon1=db1.createCon();
          objCon1.Open();
          int id=System.Convert.ToInt32(e.CommandArgument);
          OleDbCommand objCmd1=new OleDbCommand("delete from guestbook where Gid="+id,objCon1);
          try
            {
              objCmd1.ExecuteNonQuery();
            }
          finally
            {
              objCon1.Close();
            }
          //删去本页唯一一条留言后回到上一页，下拉框只留现有的页
          if((Repeater.Items.Count==1)&&(int.Parse(CurrentPageLabel.Text)>1))
            CurrentPageLabel.Text=System.Convert.ToString(int.Parse(CurrentPageLabel.Text)-1);
          // The count and binding are refreshed before the drop-down is trimmed, since bindly
          // updates lbAllpgnum. For example, deleting the only entry on page 4 steps back to page
          // 3 first.
          getlynum();
          bindly();
          // Trailing drop-down items are removed until their count equals the new page count.
          // Nothing is added here, so the list only shrinks.
          while(DropDownList.Items.Count>System.Convert.ToInt32(lbAllpgnum.Text))
            DropDownList.Items.RemoveAt(DropDownList.Items.Count-1);
        }
      else
        {
          Response.Redirect("admin/index.aspx");
        }
    }

    //回复函数
    public void Hf_Click(Object sender,CommandEventArgs e)   
    {
      if((string)Session["admin"]=="banzhu"||(string)Session["admin"]=="admin_admin")
        {
          // The entry id is passed through Session["gid"], the key the reply handler uses to
          // choose the row it appends to.
          Session["gid"]=System.Convert.ToInt32(e.CommandArgument);
          Response.Redirect("hf.aspx");
        }
      else
        {
          Response.Redirect("admin/index.aspx");
        }
    }

    //上一页、下一页、下拉框处理
    private void linkbtPri_Click(object sender, System.EventArgs e)
    {
      // There is no bounds check here. bindly hides the previous link on page 1, which keeps the
      // number at 1 or above.
      CurrentPageLabel.Text=System.Convert.ToString(int.Parse(CurrentPageLabel.Text)-1);
      bindly();
    }

    private void linkbtNext_Click(object sender, System.EventArgs e)
    {
      CurrentPageLabel.Text=System.Convert.ToString(int.Parse(CurrentPageLabel.Text)+1);
      bindly();
    }

    private void DropDownList_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      // Drop-down index 0 is page 1, matching the values bindddl assigned.
      CurrentPageLabel.Text=System.Convert.ToString(DropDownList.SelectedIndex+1);
      bindly();
    }

    private void LinkButton1_Click(object sender, System.EventArgs e)
    {
      Response.Redirect("write.aspx");  //跳转到写留言页
    }

    private void lbLogout_Click(object sender, System.EventArgs e)
    {
      Session["admin"]="";
      Session["uname"]="";
      Response.Redirect("index.aspx");
    }
  }
}
