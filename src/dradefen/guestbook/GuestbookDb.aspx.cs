/*
 * Builds unopened OLE DB connections to the guestbook's Jet database file. Pages create an
 * instance only to call one of the two factory methods, then open, use and close the returned
 * connection themselves.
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

	public class GuestbookDb : System.Web.UI.Page
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		//连接数据库函数
		public OleDbConnection createCon()
		{
			// Server.MapPath resolves a relative path against the requesting page's folder, so
			// this path finds the database from pages in the site root.
			string strCon="Provider=Microsoft.Jet.OleDb.4.0;Data Source="+Server.MapPath("Data_guestb/Data_guestb.mdb");
			OleDbConnection objCon2=new OleDbConnection(strCon);
			return objCon2;
		}

    //连接数据库函数
    public OleDbConnection createCon1()
    {
      // The ../ prefix makes the same database file resolve from pages one folder down, such as
      // those in admin.
      string strCon="Provider=Microsoft.Jet.OleDb.4.0;Data Source="+Server.MapPath("../Data_guestb/Data_guestb.mdb");
      OleDbConnection objCon2=new OleDbConnection(strCon);
      return objCon2;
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
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
