namespace WebVote.AboutAdmin
   {
	 using System;
	 using System.Web;
	 using System.Web.UI.WebControls;
	 using System.Web.UI.HtmlControls;

	 public class logout : System.Web.UI.Page
	   {
		 protected System.Web.UI.HtmlControls.HtmlForm Form1;

		 /// <summary>
		 /// Only these four session keys are cleared; any other session values remain until the
		 /// session ends.
		 /// </summary>
		 protected void Page_Load(object sender, System.EventArgs e)
		   {		
			 //清除登录信息
			Session["loginname"]=null;
			Session["adminpower"]=null;
			Session["adminchannel"]=null;
			Session["admincheck"]=null;
			 Response.Redirect("login.aspx");
		   }

		 override protected void OnInit(EventArgs e)
		   {
			 //
			 // CODEGEN: This call is required by the ASP.NET Web Form Designer.
			 //
			 InitializeComponent();
			 base.OnInit(e);
		   }

		 /// <summary>
		 /// Designer support method. Do not change this code manually.
		 /// </summary>
		 private void InitializeComponent()
		   {

		   }
	   }
  }
