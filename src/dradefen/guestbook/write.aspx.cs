namespace dradefen.guestbook
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		write 的摘要说明。
	/// </summary>
	public class write : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox tbName;
		protected System.Web.UI.WebControls.TextBox tbQQ;
		protected System.Web.UI.WebControls.TextBox tbMail;
		protected System.Web.UI.WebControls.TextBox tbWeb;
		protected System.Web.UI.WebControls.Button btOk;
		protected System.Web.UI.WebControls.LinkButton LinkButton1;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator2;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.DropDownList ddlTx;
		protected System.Web.UI.HtmlControls.HtmlImage imageFace;
		protected System.Web.UI.WebControls.TextBox tbContent;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator3;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		public int faceIndex;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!IsPostBack)
			{
				// On the first visit the first image is selected and previewed.
				faceIndex=0;
				bindddl();
			}
		}
		private void bindddl()
		{
			string sPhysicalPath = Server.MapPath("images\\touxiang");
			System.IO.DirectoryInfo dire = new System.IO.DirectoryInfo(sPhysicalPath);
			string fileName;
			foreach (System.IO.FileSystemInfo file in dire.GetFileSystemInfos())
			{ 
				if(file is System.IO.FileInfo)
				{
					System.IO.FileInfo fileInfo = (System.IO.FileInfo)file;
					fileName = fileInfo.Name;
					if((fileInfo.Extension.ToLower()==".gif")||(fileInfo.Extension.ToLower()==".jpg"))
						ddlTx.Items.Add(new System.Web.UI.WebControls.ListItem(fileName,sPhysicalPath+"\\"+fileName));
				}
			}
			// faceIndex must be below the item count built above. The preview uses the file name (Text),
			// while Value holds the physical path.
			ddlTx.SelectedIndex = faceIndex;
			imageFace.Src = "images\\touxiang\\"+ddlTx.SelectedItem.Text;
		}

		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ddlTx.SelectedIndexChanged += new System.EventHandler(this.ddlTx_SelectedIndexChanged);
			this.btOk.Click += new System.EventHandler(this.btOk_Click);
			this.LinkButton1.Click += new System.EventHandler(this.LinkButton1_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}

		private void ddlTx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The index is kept in faceIndex because the list is rebuilt and must reselect the same
			// position.
			faceIndex = ddlTx.SelectedIndex;
			// bindddl only appends items, so the list is cleared first; without this every change
			// would duplicate the file list.
			ddlTx.Items.Clear();
			bindddl();
		}

		private void btOk_Click(object sender, System.EventArgs e)
		{
			// The validators run before this handler, and invalid input never reaches the
			// database.
			if(!Page.IsValid)
				return;
			string name = Server.HtmlEncode(tbName.Text.Trim());
			string qq = Server.HtmlEncode(tbQQ.Text.Trim());
			string mail = Server.HtmlEncode(tbMail.Text.Trim());
			string web = Server.HtmlEncode(tbWeb.Text.Trim());
			// The time is stored as text in the server's current culture format.
			string time = DateTime.Now.ToString();
			string ip = this.Page.Request.UserHostAddress;
			string Tx = "images\\touxiang\\"+ddlTx.SelectedItem.Text;
			// Encoding runs before the replacements so the inserted &nbsp; and <br/> survive as
			// markup. Only "\r\n" becomes a line break, so a lone "\n" stays as is.
			string content = Server.HtmlEncode(tbContent.Text.Trim()).Replace(" ","&nbsp;").Replace("\r\n","<br/>");
			GuestbookDb db = new GuestbookDb();
			System.Data.OleDb.OleDbConnection conn = db.createCon();
			conn.Open();
			System.Data.OleDb.OleDbCommand cmd;
			// OleDb placeholders are positional and the parameter names are ignored, so the Add
			// calls below must follow this column order exactly.
			cmd = new System.Data.OleDb.OleDbCommand("insert into guestbook (Gcontent,Gname,Gtime,Gpic,Gip,Gqq,Gweb,Gmail) values (?,?,?,?,?,?,?,?)",conn);
			cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@Gcontent",content));
			cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@Gname",name));
			cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@Gtime",time));
			cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@Gpic",Tx));
			cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@Gip",ip));
			cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@Gqq",qq));
			cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@Gweb",web));
			cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@Gmail",mail));
			// The connection is closed before Redirect, which ends the response, and also when the
			// insert fails.
			try
			{
				cmd.ExecuteNonQuery();
			}
			finally
			{
				conn.Close();
			}
			Response.Redirect("index.aspx");
		}

		private void LinkButton1_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("index.aspx");
		}
	}
}
