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
    
    [PageVirtualPath("~/Views/Buttons/_ResolveButton.cshtml")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    public class _Page_Views_Buttons__ResolveButton_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
        public _Page_Views_Buttons__ResolveButton_cshtml()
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


		
		#line 12 "..\..\Views\Buttons\_ResolveButton.cshtml"
   
    string prefixID = HashCodeHelper.GetStringHashCode(Model.ObjectOID);
    string toDivID = prefixID + "-ToAddressesDIV";
    string copyDivID = prefixID + "-CopyAddressesDIV";
    string bcopyDivID = prefixID + "-BCopyAddressesDIV";
    string buttonID = prefixID + "-buttonCheckNames";

		
        WriteLiteral("<div class=\"btn-container\" id=\"");


                     Write(buttonID + "-group");

        
        #line default
        #line hidden
WriteLiteral("\">\r\n\t<button id=\"");


         Write(buttonID);

        
        #line default
        #line hidden
WriteLiteral("\" type=\"button\" class=\"btn btn-default\" title=\"");


                                                         Write(Resource.ResolveNames);

        
        #line default
        #line hidden
WriteLiteral("\">\r\n\t\t<img src=\"");


               Write(Url.Content("~/Content/Temp/JalmeZo.Web.MailControls.Content.images.CheckNames.png"));

        
        #line default
        #line hidden
WriteLiteral("\" alt=\"");


                                                                                                  Write(Resource.ResolveNames);

        
        #line default
        #line hidden
WriteLiteral("\" />\r\n\t</button>\r\n</div>\r\n<script type=\"text/javascript\">\r\n\r\n\tfunction resolveAllNames(callbackFunction) {\r\n\t\tresolveNameInTextBox($(\'#");


                                 Write(toDivID);

        
        #line default
        #line hidden
WriteLiteral("\'), true, function (resolvedResult) {\r\n\t\t\tresolveNameInTextBox($(\'#");


                            Write(copyDivID);

        
        #line default
        #line hidden
WriteLiteral("\'), resolvedResult, function (resolvedResult) {\r\n\t\t\t\tresolveNameInTextBox($(\'#");


                              Write(bcopyDivID);

        
        #line default
        #line hidden
WriteLiteral("\'), resolvedResult, function (resolvedResult) {\r\n\t\t\t\t\tif (typeof (callbackFunction) == \'function\') {\r\n\t\t\t\t\t\tcallbackFunction(resolvedResult);\r\n\t\t\t\t\t}\r\n\t\t\t\t});\r\n\t\t\t});\r\n\t\t});\r\n\t}\r\n\r\n\r\n\r\n\tfunction resolveNameInTextBox(textBox, resolvedResult, callbackFunction) {\r\n\t\tvar text = encodeURIComponent(textBox.children(\'input:first\').val());\r\n\t\tif (text == \'undefined\') {\r\n\t\t\ttext = textBox.val();\r\n\t\t}\r\n\t\t$.ajax(\r\n\t\t\t{\r\n\t\t\t\ttype: \"POST\",\r\n\t\t\t\turl: \'");


                  Write(Url.Action("ResolveNames", "MailControls"));

        
        #line default
        #line hidden
WriteLiteral("\',\r\n\t\t\t\tdata: $.postify({ \"names\": text }),\r\n\t\t\t\tdataType: \'json\',\r\n\t\t\t\tsuccess: function (result) {\r\n\t\t\t\t\tvalidateAddresess(textBox, result, function (resolved) {\r\n\t\t\t\t\t\tif (!resolved)\r\n\t\t\t\t\t\t\tresolvedResult = false;\r\n\r\n\t\t\t\t\t\tcallbackFunction(resolvedResult);\r\n\t\t\t\t\t});\r\n\t\t\t\t},\r\n\t\t\t\terror: function (req, status, error) {\r\n\t\t\t\t\tcallbackFunction(false);\r\n\t\t\t\t\t//console.log(\'Error in resolveNameInTextBox method\');;\r\n\t\t\t\t\t//\t\t\t\t\talert(status);\r\n\t\t\t\t\t//\t\t\t\t\talert(error);\r\n\t\t\t\t\t//\t\t\t\t\talert(\"Coudn\'t load partial view\");\r\n\t\t\t\t}\r\n\t\t\t});\r\n\t}\r\n\r\n\tfunction resolveNameInTextBox2(textBox, resolvedResult, callbackFunction) {\r\n\t\tvar text = encodeURIComponent(textBox.children(\'input:first\').val());\r\n\t\tif (text == \'undefined\') {\r\n\t\t\ttext = textBox.val();\r\n\t\t}\r\n\t\t$.ajax(\r\n\t\t\t{\r\n\t\t\t\ttype: \"POST\",\r\n\t\t\t\turl: \'");


                  Write(Url.Action("ResolveNames", "MailControls"));

        
        #line default
        #line hidden
WriteLiteral("\',\r\n\t\t\t\tdata: $.postify({ \"names\": text }),\r\n\t\t\t\tdataType: \'json\',\r\n\t\t\t\tsuccess: function (result) {\r\n\t\t\t\t\tvalidateAddresess(textBox, result, function (resolved) {\r\n\t\t\t\t\t\tif (!resolved)\r\n\t\t\t\t\t\t\tresolvedResult = false;\r\n\t\t\t\t\t\telse {\r\n\t\t\t\t\t\t\tvar data = jQuery.parseJSON(result);\r\n\t\t\t\t\t\t\tcallbackFunction(data, result);\r\n\t\t\t\t\t\t}\r\n\t\t\t\t\t});\r\n\t\t\t\t},\r\n\t\t\t\terror: function (req, status, error) {\r\n\t\t\t\t\t//console.log(\'Error in resolveNameInTextBox method\');;\r\n\t\t\t\t\t//\t\t\t\t\talert(status);\r\n\t\t\t\t\t//\t\t\t\t\talert(error);\r\n\t\t\t\t\t//\t\t\t\t\talert(\"Coudn\'t load partial view\");\r\n\t\t\t\t}\r\n\t\t\t});\r\n\t}\r\n\r\n\t$(\"#");


       Write(buttonID);

        
        #line default
        #line hidden
WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");


                                                                 Write(buttonID + "-group");

        
        #line default
        #line hidden
WriteLiteral("\' });\r\n\t$(\"#");


       Write(buttonID);

        
        #line default
        #line hidden
WriteLiteral("\").click(function (event) {\r\n\t\tevent.preventDefault();\r\n\t\tresolveAllNames();\r\n\t});\r\n\r\n</script>\r\n");


        }
    }
}
