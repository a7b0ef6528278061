#pragma warning disable 1591

namespace JalmeZo.Web.MailControls.Views
{
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/_AddressEditorControl.cshtml")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    public class _Page_Views__AddressEditorControl_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.MailControls.Models.AddressEditorSettings>
    {
        public _Page_Views__AddressEditorControl_cshtml()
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
            
            #line 1 "..\..\MailControls\Views\_AddressEditorControl.cshtml"
  
    var Session = this.Session["JalmeZoSession"] as Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession;
    if(Session == null)
    {
        return;
    }

    string suggestedAddresses = Model.SuggestedAddresses(Session);

#line default
#line hidden
WriteLiteral("\r\n<div id=\"");

            
            #line 9 "..\..\MailControls\Views\_AddressEditorControl.cshtml"
Write(Model.MainDivID);

            
            #line default
#line hidden
WriteLiteral("\" class=\"form-control input-sm ui-helper-clearfix main-div\">\r\n\t<input id=\"");

            
            #line 10 "..\..\MailControls\Views\_AddressEditorControl.cshtml"
Write(Model.EditorID);

            
            #line default
#line hidden
WriteLiteral("\" type=\"text\" class=\"ui-autocomplete-input input-editor text-box\" autocomplete=\"off\" role=\"textbox\" ");

            
            #line 10 "..\..\MailControls\Views\_AddressEditorControl.cshtml"
                                                                                                                                                  Write(Model.SelectOne ? "selectone='true'" : string.Empty);

            
            #line default
#line hidden
WriteLiteral(" aria-autocomplete=\"list\" aria-haspopup=\"true\">\r\n\t<input id=\"");

            
            #line 11 "..\..\MailControls\Views\_AddressEditorControl.cshtml"
Write(Model.ValueID);

            
            #line default
#line hidden
WriteLiteral("\" name=\"");

            
            #line 11 "..\..\MailControls\Views\_AddressEditorControl.cshtml"
                        Write(Model.ModelFieldName);

            
            #line default
#line hidden
WriteLiteral("\" type=\"text\" class=\'value-box\' value =\"");

            
            #line 11 "..\..\MailControls\Views\_AddressEditorControl.cshtml"
                                                                Write(Model.Addresses);

            
            #line default
#line hidden
WriteLiteral("\">\r\n</div>\r\n\r\n<script>\r\n\t$(function () {\r\n\t\tAdviceToAutoCompletion($.parseJSON(\'");

            
            #line 16 "..\..\MailControls\Views\_AddressEditorControl.cshtml"
Write(Html.Raw(System.Web.HttpUtility.JavaScriptStringEncode(suggestedAddresses)));

            
            #line default
#line hidden
WriteLiteral("\'), \'#");

            
            #line 16 "..\..\MailControls\Views\_AddressEditorControl.cshtml"
                                                        Write(Model.ValueID);

            
            #line default
#line hidden
WriteLiteral("\', \'#");

            
            #line 16 "..\..\MailControls\Views\_AddressEditorControl.cshtml"
                                                                             Write(Model.EditorID);

            
            #line default
#line hidden
WriteLiteral("\', \'#");

            
            #line 16 "..\..\MailControls\Views\_AddressEditorControl.cshtml"
                                                                                          Write(Model.MainDivID);

            
            #line default
#line hidden
WriteLiteral("\');\r\n\t\tvar existedAddresses = JSON.parse(\'[\' + \'");

            
            #line 17 "..\..\MailControls\Views\_AddressEditorControl.cshtml"
                                        Write(Html.Raw(System.Web.HttpUtility.JavaScriptStringEncode(System.Convert.ToString(Model.Addresses))));

            
            #line default
#line hidden
WriteLiteral("\' + \']\');\r\n\t\tif (existedAddresses.length > 0) {\r\n\t\t\t$.each(existedAddresses, function (i" +
", val) {\r\n\t\t\t\tcreateEmailSpan($(\'#");

            
            #line 20 "..\..\MailControls\Views\_AddressEditorControl.cshtml"
                                 Write(Model.EditorID);

            
            #line default
#line hidden
WriteLiteral("\'), val);\r\n\t\t\t});\r\n\t\t}\r\n\t});\r\n</script>");

        }
    }
}
#pragma warning restore 1591
