/*
 * Shows one vote document to a logged-in owner. It loads the document record by the "id" query
 * parameter, converts the Word file to filtered HTML on the server through Word automation, and
 * embeds an online preview in an iframe. FillControl must run before the preview code because it
 * sets sFileName, sBuilding and sDocListId. It also mirrors these into labels, so postbacks for
 * download, picture list and vote submit read them from view state. The picture button appears
 * only when the document has pictures and the session marks the user as manager "-1" or user power
 * "2".
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using WebClassOne;
using System.Data.SqlClient;
using System.IO;

namespace WebVote.MobileVote
{
	public class vote_word_h5 : System.Web.UI.Page
	{
		public AboutVote vote = new AboutVote();
		
		public int AddResult;
		public string sOwnerId;
		public string sOwner;
		public string sDocListId;
		public string sFileName;
		public string sFilePath;
		public string sBuilding;
		public string sOption;
		public string sVoteDate;

		protected System.Web.UI.HtmlControls.HtmlForm Form2;
		protected System.Web.UI.WebControls.Label lblOwner;
		protected System.Web.UI.WebControls.Label lblOwnerId;
		protected System.Web.UI.WebControls.Label lblFileName;
		protected System.Web.UI.WebControls.Label lblDocListId;
		protected System.Web.UI.WebControls.Label lblFilePath;
		protected System.Web.UI.WebControls.Label lblBuilding;
		protected System.Web.UI.WebControls.Button btnReturnMain;
		protected System.Web.UI.WebControls.Button btnReturn2;
		protected System.Web.UI.WebControls.Button btnDownload;
		protected System.Web.UI.WebControls.Button btnPicDisp;
		protected System.Web.UI.WebControls.Literal ltlFrame;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			Session["doc_pic_list_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();
			string sHtml="";
			this.MaintainScrollPositionOnPostBack = true;
			// Response.Redirect(url) ends the response, so nothing below runs when the session has
			// no owner id.
			if (Session["OwnerId"]==null)
			{
				Response.Redirect("vote_login_h5.aspx");
			}
			if (!IsPostBack)
			{
				FillControl();
				// sFileName holds the full file path at this point, because FillControl assigns it
				// last. Only the text after the last '/' is kept, so "doc/B2/notice.doc" gives
				// "notice.doc"; with no '/', iPos is -1 and the whole string is kept.
				int iPos=sFileName.LastIndexOf("/");
				sFileName=sFileName.Substring(iPos+1,sFileName.Length-iPos-1);

				// The preview URL is built from the document's building and file name.
				string sUrl="http://www.pfile.com.cn/api/profile/onlinePreview?url=http://webvote.example/doc/"
							+sBuilding+"/"+sFileName;
				sHtml="<iframe ";
				sHtml+="src='"+sUrl+"' ";
				sHtml+="width='98%' height='500px' framebord='1'> ";
				sHtml+="</iframe>";
				ltlFrame.Text=sHtml;
				//建立表决项图片
				DataSet ds = new DataSet();
				DataTable dt = new DataTable();
				// The picture count drives the button: with no rows it is hidden; otherwise its
				// caption carries the count, so 3 pictures give "照片显示（3）".
				ds=vote.DocPicList_DocId("tDocPicList",sDocListId,"");
				if (ds.Tables[0].Rows.Count==0)
				{
					btnPicDisp.Visible=false;
				}
				else
				{
					btnPicDisp.Text="照片显示（"+ds.Tables[0].Rows.Count.ToString().Trim()+"）";
					// Requires "Manager" and "UserPower" in session; if either is missing,
					// ToString throws.
					if (Session["Manager"].ToString()=="-1" || Session["UserPower"].ToString()=="2")
						btnPicDisp.Visible=true;
					else
						btnPicDisp.Visible=false;
				}
			}
		}
		/// <summary>
		/// Loads the document row and copies its fields into labels. It then sets sFileName to the
		/// file path and converts the Word file into the configured "WebVote.docPath" folder plus
		/// the building name, on every first load.
		/// </summary>
		protected void FillControl()
		{
			sOwnerId=Session["OwnerId"].ToString();
			sOwner=Session["Name"].ToString();
			// Convert.ToString turns a missing "id" parameter into an empty string rather than
			// throwing.
			sDocListId=Convert.ToString(Request.QueryString["id"]);
			DataSet ds = new DataSet();
			// Row 0 is read without a row-count check, so an unknown id throws here.
			ds=vote.DocList_List_iId(sDocListId);
			sFileName=ds.Tables[0].Rows[0]["tFileName"].ToString();
			sFilePath=ds.Tables[0].Rows[0]["tFilePath"].ToString();
			sBuilding=ds.Tables[0].Rows[0]["tBuilding"].ToString();
			lblOwnerId.Text=sOwnerId;
			lblOwner.Text=sOwner;
			lblDocListId.Text=sDocListId;
			lblFileName.Text=sFileName;
			lblFilePath.Text=sFilePath;
			lblBuilding.Text=sBuilding;
			//语法为： WordToHtml(word文件路径，生成html路径) 
			sFileName = sFilePath;
			//转为HTML文件
			WordToHtml(sFilePath, System.Configuration.ConfigurationSettings.AppSettings["WebVote.docPath"]+sBuilding);
		}

		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
		}

		/// <summary>
		/// Reads the owner and document from the labels filled on first load, and shows the
		/// confirmation alert only when VoteList_Insert returns exactly 1.
		/// </summary>
		protected void btnOK_Click(object sender, System.EventArgs e)
		{
			//读取当前日期
			string dt = Convert.ToDateTime(System.DateTime.Now).ToString("yyyy-MM-dd HH:mm:ss");
			sOwnerId=lblOwnerId.Text.ToString();
			sOwner=lblOwner.Text.ToString();
			sDocListId=lblDocListId.Text.ToString();
			sFileName=lblFileName.Text.ToString();
			AddResult=vote.VoteList_Insert(sOwnerId,sOwner,sDocListId,sFileName,sOption,dt);
			if (AddResult==1)
			{
				Response.Write("<script>alert('表决提交成功，请不要重复提交！')</script>");
			}
		}

		protected void btnReturn_Click(object sender, System.EventArgs e)
		{
			string strReturn=Session["vote_word_h5_RetURL"].ToString();
			Response.Redirect(strReturn);
		}
		//项目需要添加Microsoft.Office.Interop.Word的应用程序集引用
		//语法为： WordToHtml(word文件路径，生成html路径)
		private void WordToHtml(object wordFileName, string htmlPath)
		{
			// Starts Word, opens the file through late-bound InvokeMember calls, saves it as
			// filtered HTML and then closes the document and quits Word, in that order. The output
			// name is htmlPath, a '/', and the input's base name with ".html"; for example,
			// "D:\docs\4.doc" with htmlPath "D:\web\B2" becomes "D:\web\B2/4.html".
			Microsoft.Office.Interop.Word.ApplicationClass wordApp = new Microsoft.Office.Interop.Word.ApplicationClass();
			//实例化word对象 
			Type wordAppType = wordApp.GetType();
			//得到word对象的Type 
			Microsoft.Office.Interop.Word.Documents docs = wordApp.Documents;
			//得到word中的文档（word文件） 
			Type docsType = docs.GetType(); 

			// The two true values are Open's positional ConfirmConversions and ReadOnly arguments.
			Microsoft.Office.Interop.Word.Document doc = (Microsoft.Office.Interop.Word.Document)docsType.InvokeMember( 
																		   "Open", 
																		   System.Reflection.BindingFlags.InvokeMethod, 
																		   null, 
																		   docs, 
																		   //打开文件，参数为文件所在路径 
																		   new object[] { wordFileName, true, true }); 
			//得到一个打开的文档并返回
			string wordTextForHtml = doc.Comments.ToString(); 
			//文档对应的Type
			Type docType = doc.GetType();
			//返回文件名（例如：3.doc或者4.doc）
			object fileName = htmlPath + "/" + Path.GetFileNameWithoutExtension(((string)wordFileName).ToString()) + ".html";//保存为html格式

			// wdFormatFilteredHTML saves HTML without Word-specific markup, to the path built in
			// fileName.
			docType.InvokeMember( 
				"SaveAs", 
				System.Reflection.BindingFlags.InvokeMethod, 
				null, 
				doc, 
				new object[] 
				{ 
					fileName, 
						Microsoft.Office.Interop.Word.WdSaveFormat.wdFormatFilteredHTML//文件的类型
				} 
				);//Word文档另存为html页面 
	
			docType.InvokeMember( 
				"Close", 
				System.Reflection.BindingFlags.InvokeMethod, 
				null, 
				doc, 
				null 
				);//关闭doc文档 
			// Quit releases the Word instance started above and runs only after the document is
			// closed.
			wordAppType.InvokeMember( 
				"Quit", 
				System.Reflection.BindingFlags.InvokeMethod, 
				null, 
				wordApp, 
				null 
				);//关闭word文档
		}

		/// <summary>
		/// Builds the document URL from the building label and Get_DocName of the stored path, then
		/// sends the browser there.
		/// </summary>
		protected void btnDownload_Click(object sender, System.EventArgs e)
		{
			sFilePath=lblFilePath.Text.ToString();
			sBuilding=lblBuilding.Text.ToString();
			string strDocName=sBuilding+"/"
							+vote.Get_DocName(sFilePath);
			string sUrl="http://webvote.example/doc/"+strDocName;
			Response.Redirect(sUrl);
		}

		protected void btnPicDisp_Click(object sender, System.EventArgs e)
		{
			// Passes the document id from the label to the picture list page.
			string strHref="doc_pic_list_h5.aspx?id="+lblDocListId.Text.ToString();
			Response.Redirect(strHref);
		}

		protected void btnReturnMain_Click(object sender, System.EventArgs e)
		{
			// Requires the session key "vote_main_h5" to have been set earlier.
			string sReturn = Session["vote_main_h5"].ToString();
			Response.Redirect(sReturn);
		}
	}
}
