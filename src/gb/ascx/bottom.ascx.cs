/*
 * Footer user control that reads the counter script and Icp number from the info table on each
 * load and exposes them as public fields. The control can sit on pages in the site root or one
 * folder down. It first tries the root-relative database path, and if anything in that attempt
 * throws, it repeats the read with the ../ path.
 */
namespace gb.ascx
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
  
	using System.Data;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Data.OleDb;

	public class bottom : System.Web.UI.UserControl
	{
		/// <summary>
		/// Both fields are set during Page_Load, before rendering. The second attempt has no
		/// handler, so its failure propagates to the hosting page.
		/// </summary>
		public string countscript;
    public string IcpNumber;

    //公开countscript(计数器js,不公开的话计数器不显示)以供外部程序识别和IcpNumber(备案号)以供外部程序识别
		private void Page_Load(object sender, System.EventArgs e)
		{
      bindinfo();
    }

    private void bindinfo()
    {
      try
        {
          OleDbConnection objCon1=new OleDbConnection("Provider=Microsoft.Jet.OleDb.4.0;Data Source="+Server.MapPath("Data_guestb/Data_guestb.mdb"));
          objCon1.Open();
          OleDbDataAdapter objDap1=new OleDbDataAdapter("select * from info",objCon1);
          objCon1.Close();
          DataSet objSet1=new DataSet();
          objDap1.Fill(objSet1);
          // The settings page stored Iscript HTML-encoded, so it is decoded here to become markup
          // again.
          countscript=Server.HtmlDecode(objSet1.Tables[0].Rows[0]["Iscript"].ToString());  //Html解码
          IcpNumber=objSet1.Tables[0].Rows[0]["Icp"].ToString();
        } 
      catch 
        {
          OleDbConnection objCon1=new OleDbConnection("Provider=Microsoft.Jet.OleDb.4.0;Data Source="+Server.MapPath("../Data_guestb/Data_guestb.mdb"));
          objCon1.Open();
          OleDbDataAdapter objDap1=new OleDbDataAdapter("select * from info",objCon1);
          objCon1.Close();
          DataSet objSet1=new DataSet();
          objDap1.Fill(objSet1);
          countscript=Server.HtmlDecode(objSet1.Tables[0].Rows[0]["Iscript"].ToString());  //Html解码
          IcpNumber=objSet1.Tables[0].Rows[0]["Icp"].ToString();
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
      this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
