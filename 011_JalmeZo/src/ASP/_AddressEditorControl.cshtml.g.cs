#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 1 "..\..\Views\_AddressEditorControl.cshtml"
    using JalmeZo.Web.MailControls.Models;
    
    #line default
    #line hidden
    using Dravodor.JalmeZo.ObjectModel.Data;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/_AddressEditorControl.cshtml")]
    public class _Views__AddressEditorControl_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.MailControls.Models.AddressEditorSettings>
    {
        public _Views__AddressEditorControl_cshtml()
        {
        }
        public override void Execute()
        {
            
            #line 8 "..\..\Views\_AddressEditorControl.cshtml"
  
	var session = Session["JalmeZoSession"] as IJalmeZoSession;
	if (session == null) return;
	var suggestionStr = Model.SuggestedAddresses(session);

            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n<div");
            
            WriteAttribute("id", Tuple.Create(" id=\"", 410)
, Tuple.Create("\"", 431)
            
            #line 14 "..\..\Views\_AddressEditorControl.cshtml"
, Tuple.Create(Tuple.Create("", 415), Tuple.Create<System.Object, System.Int32>(Model.MainDivID
            
            #line default
            #line hidden
, 415), false)
);
            
            WriteLiteral(" class=\"form-control input-sm ui-helper-clearfix main-div\"");
            WriteLiteral(">\r\n\t<input");
            
            WriteAttribute("id", Tuple.Create(" id=\"", 500)
, Tuple.Create("\"", 520)
            
            #line 15 "..\..\Views\_AddressEditorControl.cshtml"
, Tuple.Create(Tuple.Create("", 505), Tuple.Create<System.Object, System.Int32>(Model.EditorID
            
            #line default
            #line hidden
, 505), false)
);
            
            WriteLiteral(" type=\"text\"");
            WriteLiteral(" class=\"ui-autocomplete-input input-editor text-box\"");
            WriteLiteral(" autocomplete=\"off\"");
            WriteLiteral(" role=\"textbox\"");
            WriteLiteral(" ");
            
            #line 15 "..\..\Views\_AddressEditorControl.cshtml"
                                                                                                                                                Write(Model.SelectOne ? "selectone='true'" : string.Empty);

            
            #line default
            #line hidden
            WriteLiteral(" aria-autocomplete=\"list\" aria-haspopup=\"true\">\r\n\t<input");
            
            WriteAttribute("id", Tuple.Create(" id=\"", 729)
, Tuple.Create("\"", 748)
            
            #line 16 "..\..\Views\_AddressEditorControl.cshtml"
, Tuple.Create(Tuple.Create("", 734), Tuple.Create<System.Object, System.Int32>(Model.ValueID
            
            #line default
            #line hidden
, 734), false)
);
            
            WriteAttribute("name", Tuple.Create(" name=\"", 749)
, Tuple.Create("\"", 777)
            
            #line 16 "..\..\Views\_AddressEditorControl.cshtml"
, Tuple.Create(Tuple.Create("", 756), Tuple.Create<System.Object, System.Int32>(Model.ModelFieldName
            
            #line default
            #line hidden
, 756), false)
);
            
            WriteLiteral(" type=\"text\"");
            WriteLiteral(" class='value-box'");
            WriteLiteral(" value =\"");
            
            #line 16 "..\..\Views\_AddressEditorControl.cshtml"
                                                                                                                                                     Write(Model.Addresses);

            
            #line default
            #line hidden
            WriteLiteral("\">\r\n</div>\r\n\r\n<script>\r\n\t$(function () {\r\n\t\tvar atocompletionSource = \'");
            
            #line 20 "..\..\Views\_AddressEditorControl.cshtml"
                              Write(Html.Raw(HttpUtility.JavaScriptStringEncode(suggestionStr)));

            
            #line default
            #line hidden
            WriteLiteral("\';\r\n\t\tatocompletionSource = atocompletionSource != \"\" ? $.parseJSON(atocompletionS" +
"ource) : {};\r\n\t\tAdviceToAutoCompletion(atocompletionSource, \'#");
            
            #line 22 "..\..\Views\_AddressEditorControl.cshtml"
                                                                Write(Model.ValueID);

            
            #line default
            #line hidden
            WriteLiteral("\', \'#");
            
            #line 22 "..\..\Views\_AddressEditorControl.cshtml"
                                                                          Write(Model.EditorID);

            
            #line default
            #line hidden
            WriteLiteral("\', \'#");
            
            #line 22 "..\..\Views\_AddressEditorControl.cshtml"
                                                                                      Write(Model.MainDivID);

            
            #line default
            #line hidden
            WriteLiteral("\');\r\n\t\tvar existedAddresses = JSON.parse(\'[\' + \'");
            
            #line 23 "..\..\Views\_AddressEditorControl.cshtml"
                                       Write(Html.Raw(HttpUtility.JavaScriptStringEncode(Model.Addresses)));

            
            #line default
            #line hidden
            WriteLiteral("\' + \']\');\r\n\t\tif (existedAddresses.length > 0) {\r\n\t\t\t$.each(existedAddresses, function (" +
"i, val) {\r\n\t\t\t\tcreateEmailSpan($(\'#");
            
            #line 25 "..\..\Views\_AddressEditorControl.cshtml"
                                   Write(Model.EditorID);

            
            #line default
            #line hidden
            WriteLiteral("\'), val);\r\n\t\t\t});\r\n\t\t}\r\n\t});\r\n</script>");
        }
    }
}
#pragma warning restore 1591
