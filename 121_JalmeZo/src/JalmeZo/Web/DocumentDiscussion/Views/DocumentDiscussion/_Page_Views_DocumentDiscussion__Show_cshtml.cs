namespace JalmeZo.Web.DocumentDiscussion.Views.DocumentDiscussion
{
    using System.Linq;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using DS;
    using JalmeZo.Web.Extenders;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/DocumentDiscussion/_Show.cshtml")]
    public class _Page_Views_DocumentDiscussion__Show_cshtml : System.Web.Mvc.WebViewPage<string>
    {
        public _Page_Views_DocumentDiscussion__Show_cshtml()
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
            Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession jalmeZoSession = ViewBag.JalmeZoSession as Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession;
            JalmeZo.Web.DocumentDiscussion.Models.DocumentDiscussion.DocumentDiscussionViewHelper ViewHelper = new JalmeZo.Web.DocumentDiscussion.Models.DocumentDiscussion.DocumentDiscussionViewHelper(jalmeZoSession, Model);
        
            string SendControlID = ViewHelper.SendControlID;

WriteLiteral("\r\n");

            
            #line 7 "..\..\Views\DocumentDiscussion\_Show.cshtml"
    
               if (!ViewHelper.IsNewDocument) {

            
            #line default
            #line hidden
WriteLiteral("\t<table id=\"");

            
            #line 9 "..\..\Views\DocumentDiscussion\_Show.cshtml"
                     Write(SendControlID);

            
            #line default
            #line hidden
WriteLiteral("\" style=\"width: 100%;\">\r\n\t\t<tbody>\r\n\t\t\t<tr>\r\n\t\t\t\t<td style=\"width: 50px;\" class=\"hasmenu\">\r\n\t\t\t\t\t");

            
            #line 13 "..\..\Views\DocumentDiscussion\_Show.cshtml"
               Write(ViewHelper.TitleTo);

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t\t</td>\r\n\t\t\t\t<td style=\"width: 100%;\">\r\n");

            
            #line 15 "..\..\Views\DocumentDiscussion\_Show.cshtml"
                   JalmeZo.Web.SimpleControls.Helpers.SimpleControlHelper.SimpleControl(
						Html,
						ViewHelper.EmployeeChoiceControlSettings);

            
            #line default
            #line hidden
WriteLiteral("\t\t\t\t</td>\r\n\t\t\t\t<td rowspan='2' style=\"min-width: 100px; position: relative;\">\r\n\t\t\t\t\t<button" +
" class=\"SendDiscussionMessageButton btn btn-default\">");

            
            #line 20 "..\..\Views\DocumentDiscussion\_Show.cshtml"
                                                Write(ViewHelper.Send);

            
            #line default
            #line hidden
WriteLiteral("</button>\r\n\t\t\t\t</td>\r\n\t\t\t</tr>\r\n\t\t\t<tr>\r\n\t\t\t\t<td colspan='2'>\r\n");

            
            #line 24 "..\..\Views\DocumentDiscussion\_Show.cshtml"
                   JalmeZo.Web.SimpleControls.Helpers.SimpleControlHelper.SimpleControl(
						Html,
						JalmeZo.Web.SimpleControls.Helpers.SimpleControlSettingsBuilder.CreateMultiStringEditorSettings(
							Model));

            
            #line default
            #line hidden
WriteLiteral("\t\t\t\t</td>\r\n\t\t\t\t<td></td>\r\n\t\t\t</tr>\r\n\t\t</tbody>\r\n\t</table>\r\n");

            
            #line 30 "..\..\Views\DocumentDiscussion\_Show.cshtml"
               }

            
            #line default
            #line hidden
WriteLiteral("\r\n<div class=\"DocumentDiscussionChat\">\r\n");

            
            #line 33 "..\..\Views\DocumentDiscussion\_Show.cshtml"
	JalmeZo.Web.ObjectContainer.Models.EasyContainer.EasyContainerSettings chatSettings = ViewHelper.ChatEasyContainerSettings;
	Html.RenderPartial("~/Plugin/JalmeZo.Web.ObjectContainer.dll/JalmeZo.Web.ObjectContainer.Views.EasyContainer._EasyContainerControl.cshtml", chatSettings);
            
            #line default
            #line hidden
WriteLiteral("</div>\r\n\r\n<script type=\"text/javascript\">\r\n\r\n\t$(function () {\r\n\t\tnew $.documentDiscussionChatManager({\r\n\t" +
"\t\tTableID: \'");

            
            #line 45 "..\..\Views\DocumentDiscussion\_Show.cshtml"
   Write(chatSettings.MainDivID);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\tDocumentOID: \'");

            
            #line 46 "..\..\Views\DocumentDiscussion\_Show.cshtml"
      Write(Model);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\tSendControlID: \'");

            
            #line 47 "..\..\Views\DocumentDiscussion\_Show.cshtml"
         Write(SendControlID);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\tMenu: ");

            
            #line 48 "..\..\Views\DocumentDiscussion\_Show.cshtml"
     Write(Html.ToJson(ViewHelper.EmployeesMenuItems.Select(item => new {text = item.DisplayName, url = item.OID.ToStringRepresentation()}).ToArray()));

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t});\r\n\t});\r\n\r\n</script>\r\n");

        }
    }
}
#pragma warning restore 1591
