namespace JalmeZo.Web.MailControls.Views.Buttons
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.WebPages;

    using JalmeZo.Web.Extenders;
    using JalmeZo.Web.Helpers;
    using JalmeZo.Web.MailControls.Models;
    using JalmeZo.Web.MailControls.Models.Buttons;
    using JalmeZo.Web.Models;
    
    [PageVirtualPath("~/Views/Buttons/_BcopyButton.cshtml")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    public class _Page_Views_Buttons__BcopyButton_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
        public _Page_Views_Buttons__BcopyButton_cshtml()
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



if(Model.EditMode == EditMode.ViewOnly) { return;}






		
		#line 18 "..\..\Views\Buttons\_BcopyButton.cshtml"
  
    string prefixID = HashCodeHelper.GetStringHashCode(Model.ObjectOID);
    string buttonID = prefixID + "-buttonBC";
    string hiddetFieldID = prefixID + "-buttonBCHidden";

    bool? partialProperty = Model.GetPartialPropertyBoolValue(BCopyActionFormInfo.FormUniqueName, "ShowBCopyControl");
    bool value = false;
    if (partialProperty.HasValue && partialProperty.Value)
    {
        value = true;
    }

		
        WriteLiteral("\r\n");


        
        #line 28 "..\..\Views\Buttons\_BcopyButton.cshtml"
   Write(Html.Hidden(String.Format("PartialProperties[{0}][{1}]", BCopyActionFormInfo.FormUniqueName, "ShowBCopyControl"), value, new { id = hiddetFieldID }));

        
        #line default
        #line hidden
WriteLiteral("\r\n\r\n<div class=\"btn-container\" id=\"");


                     Write(buttonID + "-group");

        
        #line default
        #line hidden
WriteLiteral("\">\r\n\t<button type=\"button\" id=\"");


         Write(buttonID);

        
        #line default
        #line hidden
WriteLiteral("\" class=\"btn btn-default\" data-toggle=\"button\" title=\"");


                                                                 Write(Resource.BccHide);

        
        #line default
        #line hidden
WriteLiteral("\">\r\n\t\t");


               Write(Resource.BccHide);

        
        #line default
        #line hidden
WriteLiteral("\r\n\t</button>\r\n</div>\r\n\r\n<script type=\"text/javascript\">\r\n\r\n\t$(function () {\r\n\t\t$(\"#");


           Write(buttonID);

        
        #line default
        #line hidden
WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");


                                                                     Write(buttonID + "-group");

        
        #line default
        #line hidden
WriteLiteral("\' });\r\n\t});\r\n\r\n</script>\r\n");


        }
    }
}
