namespace JalmeZo.Web.EDMS.Views.Mailing
{
	using System.Web.Mvc;
	using System.Web.Mvc.Ajax;
	using System.Web.Mvc.Html;
	using System.Web.Routing;
	using System.Web.Security;
	using System.Web.UI;

	#line 2 "..\..\Views\Mailing\_MailingContainerControl.cshtml"
	
#line 5 "..\..\Views\Mailing\_MailingContainerControl.cshtml"
			
			using System.Web;
			using System.Xml.XPath;
			using System.Web.Mvc.Ajax;
			using System.Web.Optimization;
			using System.Web.WebPages;
			using System.Web.Security;
			using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;
			using Dravodor.JalmeZo.ObjectModel.Data;
			using Dravodor.JalmeZo.ObjectModel.Data.UserSettings.WebClient;
			using JalmeZo.Web.Models;
			using JalmeZo.Web.Helpers;
			using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
			using Dravodor.JalmeZo.ObjectModel;
			using JalmeZo.Web.EDMS.Models.Mailing;
			using JalmeZo.Web.EDMS.Models.Mailing;
	
	#line default
	#line hidden
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
	[System.Web.WebPages.PageVirtualPathAttribute("~/Views/Mailing/_MailingContainerControl.cshtml")]
	public class _Page_Views_Mailing__MailingContainerControl_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.EDMS.Models.Mailing.MailingObjectContainerSettings>
    {
        public _Page_Views_Mailing__MailingContainerControl_cshtml()
        {
        }
		protected System.Web.HttpApplication ApplicationInstance
		{
			get
			{
				return ((System.Web.WebPages.WebPageExecutingBase)(this)).Context.ApplicationInstance;
			}
		}
        public override void Execute()
        {
WriteLiteral("\n");
WriteLiteral("\n\n");

  
	#line 59 "..\..\Views\Mailing\_MailingContainerControl.cshtml"
 if (Model.ObjectContainerSettings.RenderMode == RenderMode.OnlyToolbar)
{

	
#line default
#line hidden
	
	#line 61 "..\..\Views\Mailing\_MailingContainerControl.cshtml"
Write(_RenderToolBar());

	
#line default
#line hidden
	
	#line 61 "..\..\Views\Mailing\_MailingContainerControl.cshtml"
                        
	return;
}

	
#line default
#line hidden
WriteLiteral("\n");

	
	#line 63 "..\..\Views\Mailing\_MailingContainerControl.cshtml"
 if (Model.ObjectContainerSettings.RenderMode != RenderMode.OnlyContent)
{

	
#line default
#line hidden
	
	#line 65 "..\..\Views\Mailing\_MailingContainerControl.cshtml"
Write(_RenderToolBar());

	
#line default
#line hidden
	
	#line 65 "..\..\Views\Mailing\_MailingContainerControl.cshtml"
                       
WriteLiteral("\t<div style=\"clear: both;\"></div>\r\n");

	
	#line 66 "..\..\Views\Mailing\_MailingContainerControl.cshtml"
}

	
#line default
#line hidden
WriteLiteral("\n");

	
#line 82 "..\..\Views\Mailing\_MailingContainerControl.cshtml"
Html.RenderPartial("~/Views/ObjectContainer/_ObjectContainerInternalControl.cshtml", Model.ObjectContainerSettings);

	
#line default
#line hidden

        }
public System.Web.WebPages.HelperResult _RenderToolBar()
{
	return new System.Web.WebPages.HelperResult(__razor_helper_writer=>{

	
	#line 67 "..\..\Views\Mailing\_MailingContainerControl.cshtml"
  
	WebClientSettings mailWebClientSettings = ViewBag.WebClientSettings as WebClientSettings;
	var mailShowDocumentInNewWindow = mailWebClientSettings.ShowDocumentInNewWindow;

	
#line default
#line hidden
string collapseID = HashCodeHelper.GetStringHashCode(Model.ObjectContainerSettings.ObjectOID);

	
	#line 99 "..\..\Views\Mailing\_MailingContainerControl.cshtml"
    
	
	#line 100 "..\..\Views\Mailing\_MailingContainerControl.cshtml"
  if (Model.ObjectContainerSettings.ShowButtons)
    {
		
	#line default
	#line hidden
	
	#line 102 "..\..\Views\Mailing\_MailingContainerControl.cshtml"
           Html.RenderPartial("~/Views/ObjectContainer/Buttons/_RefreshButton.cshtml", Model.ObjectContainerSettings);

	
#line default
#line hidden
	
	#line 103 "..\..\Views\Mailing\_MailingContainerControl.cshtml"
           Html.RenderPartial("~/Views/ObjectContainer/Buttons/_FindButton.cshtml", Model.ObjectContainerSettings);

	
#line default
#line hidden
	
	#line 104 "..\..\Views\Mailing\_MailingContainerControl.cshtml"
           Html.RenderPartial("~/Views/MessagingFolder/Buttons/_ReplyButton.cshtml", Model.ObjectContainerSettings);

	
#line default
#line hidden
	
	#line 105 "..\..\Views\Mailing\_MailingContainerControl.cshtml"
           Html.RenderPartial("~/Views/MessagingFolder/Buttons/_ReplyAllButton.cshtml", Model.ObjectContainerSettings);

	
#line default
#line hidden
	
	#line 106 "..\..\Views\Mailing\_MailingContainerControl.cshtml"
           Html.RenderPartial("~/Views/MessagingFolder/Buttons/_ForwardButton.cshtml", Model.ObjectContainerSettings);

	
#line default
#line hidden
	
	#line 107 "..\..\Views\Mailing\_MailingContainerControl.cshtml"
           Html.RenderPartial("~/Views/MessagingFolder/Buttons/_ReceiveMailButton.cshtml", Model.ObjectContainerSettings);

	
#line default
#line hidden
	
	#line 108 "..\..\Views\Mailing\_MailingContainerControl.cshtml"
    }

	
#line default
#line hidden
});

}

    }
}
#pragma warning restore 1591
