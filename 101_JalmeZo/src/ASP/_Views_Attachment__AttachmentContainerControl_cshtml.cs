namespace ASP {
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using JalmeZo.Web.Extenders;
    using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Attachment/_AttachmentContainerControl.cshtml")]
    public class _Views_Attachment__AttachmentContainerControl_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerSettings> {
        public _Views_Attachment__AttachmentContainerControl_cshtml() {
        }
        public override void Execute() {
WriteLiteral("\n");

            
            #line 2 "..\..\Resources\Views\Attachment\_AttachmentContainerControl.cshtml"

Model.Restriction = JalmeZo.Web.Attachment.Helpers.AttachmentRestrictionHelper.HiddenAttachmentIgnorRestriction.ToJSString();
var isGuest = ViewBag.IsCurrentUserGuest is bool ? (bool)ViewBag.IsCurrentUserGuest : false;
var isReportContainer = false;
using (var objectHolder = (Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder)ViewBag.JalmeZoSession.OpenObject(Model.ObjectOID.ToOID()))
{
	isReportContainer = objectHolder.Category.IsOrInheritedFrom(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Reporting.Schema.ObjectWithReports.Category.OID);
	if (!isReportContainer)
	{
		isReportContainer = ((Dravodor.JalmeZo.ObjectModel.Data.ICategoriesManagerHolder)ViewBag.JalmeZoSession.CategoriesManager).GetObjectsCategories(new DS.OID[] { objectHolder.CategoryId })[0].IsOrInheritedFrom(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Reporting.Schema.ObjectWithReports.Category.OID);
	}
}

            
            #line default
            #line hidden
WriteLiteral("<div");

WriteLiteral(" id=\"toolbar\"");

WriteLiteral(" class=\"toolbar\"");

WriteLiteral(">\n");

            
            #line 15 "..\..\Resources\Views\Attachment\_AttachmentContainerControl.cshtml"
	   if (!isGuest)
	   {
		
            
            #line default
            #line hidden
            
            #line 17 "..\..\Resources\Views\Attachment\_AttachmentContainerControl.cshtml"
Html.RenderPartial("~/Views/Attachment/Buttons/_AttachmentButton.cshtml", Model)

            
            #line default
            #line hidden
            
            #line 17 "..\..\Resources\Views\Attachment\_AttachmentContainerControl.cshtml"
                                                                                    ;

            
            #line default
            #line hidden
            
            #line 18 "..\..\Resources\Views\Attachment\_AttachmentContainerControl.cshtml"
Html.RenderPartial("~/Views/ObjectContainer/Buttons/_DeleteButton.cshtml", Model)

            
            #line default
            #line hidden
            
            #line 18 "..\..\Resources\Views\Attachment\_AttachmentContainerControl.cshtml"
                                                                                     ;

            
            #line default
            #line hidden
            
            #line 20 "..\..\Resources\Views\Attachment\_AttachmentContainerControl.cshtml"
	   }

            
            #line default
            #line hidden
            
            #line 21 "..\..\Resources\Views\Attachment\_AttachmentContainerControl.cshtml"
Html.RenderPartial("~/Views/ObjectContainer/Buttons/_RefreshButton.cshtml", Model)

            
            #line default
            #line hidden
            
            #line 21 "..\..\Resources\Views\Attachment\_AttachmentContainerControl.cshtml"
                                                                                      ;

            
            #line default
            #line hidden
            
            #line 22 "..\..\Resources\Views\Attachment\_AttachmentContainerControl.cshtml"
Html.RenderPartial("~/Views/Attachment/Buttons/_DownloadAttachmentsButton.cshtml", Model)

            
            #line default
            #line hidden
            
            #line 22 "..\..\Resources\Views\Attachment\_AttachmentContainerControl.cshtml"
                                                                                                    ;

            
            #line default
            #line hidden
            
            #line 23 "..\..\Resources\Views\Attachment\_AttachmentContainerControl.cshtml"
Html.RenderPartial("~/Views/Attachment/Buttons/_ConverToPDFButton.cshtml", Model)

            
            #line default
            #line hidden
            
            #line 23 "..\..\Resources\Views\Attachment\_AttachmentContainerControl.cshtml"
                                                                                        ;

            
            #line default
            #line hidden
            
            #line 24 "..\..\Resources\Views\Attachment\_AttachmentContainerControl.cshtml"
Html.RenderPartial("~/Views/Attachment/Buttons/_SetMainAttachmentButton.cshtml", Model)

            
            #line default
            #line hidden
            
            #line 24 "..\..\Resources\Views\Attachment\_AttachmentContainerControl.cshtml"
                                                                                           ;

            
            #line default
            #line hidden
            
            #line 25 "..\..\Resources\Views\Attachment\_AttachmentContainerControl.cshtml"
	  if (isReportContainer)
	  {
		
            
            #line default
            #line hidden
            
            #line 27 "..\..\Resources\Views\Attachment\_AttachmentContainerControl.cshtml"
Html.RenderPartial("~/Views/Attachment/Buttons/_InsertTemplateButton.cshtml", Model)

            
            #line default
            #line hidden
            
            #line 27 "..\..\Resources\Views\Attachment\_AttachmentContainerControl.cshtml"
                                                                                         ;

            
            #line default
            #line hidden
            
            #line 28 "..\..\Resources\Views\Attachment\_AttachmentContainerControl.cshtml"
	  }

            
            #line default
            #line hidden
WriteLiteral("\n</div>\n");

WriteLiteral("<div");

WriteLiteral(" style=\"clear: both;\"");

WriteLiteral("></div>\n");

            
            #line 31 "..\..\Resources\Views\Attachment\_AttachmentContainerControl.cshtml"
Html.RenderPartial("~/Views/ObjectContainer/_ObjectContainerInternalControl.cshtml", Model)

            
            #line default
            #line hidden
            
            #line 31 "..\..\Resources\Views\Attachment\_AttachmentContainerControl.cshtml"
                                                                                                ;

            
            #line default
            #line hidden
WriteLiteral("<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\n\n\t$(function () {\n\t\tattchmentReadOnlyStateInternal(\'");

            
            #line 35 "..\..\Resources\Views\Attachment\_AttachmentContainerControl.cshtml"
                                 Write(Model.PrefixID);

            
            #line default
            #line hidden
WriteLiteral("\', \'");

            
            #line 35 "..\..\Resources\Views\Attachment\_AttachmentContainerControl.cshtml"
                                                      Write(Model.ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\');\n\t});\n\n</script>\n");

        }
    }
}
