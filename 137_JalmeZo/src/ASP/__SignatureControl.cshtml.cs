#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.Net;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.WebPages;
    using JalmeZo.Web.Helpers;
    using JalmeZo.Web.Extenders;
    using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
    using JalmeZo.Web.MailControls.Models.Signature;
    using System.Web.WebPages.Html;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Signature/_SignatureControl.cshtml")]
    public class _Views_Signature__SignatureControl_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
        public _Views_Signature__SignatureControl_cshtml()
        {
        }
        public override void Execute()
        {
            
            #line 2 "..\..\Views\Signature\_SignatureControl.cshtml" 
           
            string prefixId = HashCodeHelper.GetStringHashCode(Model.ObjectOID) + "-PrefixID";
            string checkBoxId = prefixId + "-DefaultCheckBox";
            string hiddenId = checkBoxId + "-Hidden";
            string useMeAsDefaultId = prefixId + "-useMeAsDefault";
            string buttonAttachmentHashID = Model.ObjectOID + "-button-attachments";

            bool isPlainText = false;
            var boolOrNull = Model.GetPartialPropertyBoolValue
			(
				JalmeZo.Web.Mail.Models.Signature.SignaturePartialFormInfo.FormUniqueName,
				"IsPlainText"
			);

            if (boolOrNull != null && boolOrNull == true)
            {
                isPlainText = true;
            }


            bool defaultCheckbox = false;
            var boolOrNull1 = Model.GetPartialPropertyBoolValue
            (
                JalmeZo.Web.Mail.Models.Signature.SignaturePartialFormInfo.FormUniqueName,
                "DefaultCheckbox"
            );
            if (boolOrNull1 != null && boolOrNull1 == true)
            {
                defaultCheckbox = true;
            }


            bool isDefaultSignExist = false;
            var boolOrNull2 = Model.GetPartialPropertyBoolValue
            (
                JalmeZo.Web.Mail.Models.Signature.SignaturePartialFormInfo.FormUniqueName,
                "DefaultSignatureExist"
            );
            if (boolOrNull2 != null && boolOrNull2 == true)
            {
                isDefaultSignExist = true;
            }


            string oldValueID = prefixId + "-oldValue";


            
            #line default
            #line hidden
            
            #line 51 "..\..\Views\Signature\_SignatureControl.cshtml"
 ViewBag.CurrentObjectOID = Model.ObjectOID;

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 53 "..\..\Views\Signature\_SignatureControl.cshtml"
Write(Html.Hidden(string.Format("PartialProperties[{0}][{1}]", JalmeZo.Web.Mail.Models.Signature.SignaturePartialFormInfo.FormUniqueName, "IsPlainText"), isPlainText, new { id = "IsPlainText" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n<div");

WriteLiteral(" class=\"mail-content\"");

WriteLiteral(">\r\n\t<div");

WriteLiteral(" class=\"ObjectOIDText\"");

WriteLiteral(" data-oid = \'");

            
            #line 55 "..\..\Views\Signature\_SignatureControl.cshtml"
                                           Write(Model.ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\'>\r\n\t</div>\r\n");

WriteLiteral("\t");

            
            #line 57 "..\..\Views\Signature\_SignatureControl.cshtml"
Write(Html.Editor("ContentHTML", "tinymce_jquery_full", string.Format("PartialProperties[{0}][{1}]", JalmeZo.Web.Mail.Models.Signature.SignaturePartialFormInfo.FormUniqueName, "Content"), null));

            
            #line default
            #line hidden
WriteLiteral("\r\n</div>\r\n<div");

WriteLiteral(" class=\"defautl-check-box\"");

WriteLiteral(">\r\n");

WriteLiteral("\t");

            
            #line 60 "..\..\Views\Signature\_SignatureControl.cshtml"
Write(Html.CheckBox("DefaultCheckbox", defaultCheckbox, new { id = checkBoxId }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("\t");

            
            #line 61 "..\..\Views\Signature\_SignatureControl.cshtml"
Write(Html.Hidden(string.Format("PartialProperties[{0}][{1}]", JalmeZo.Web.Mail.Models.Signature.SignaturePartialFormInfo.FormUniqueName, "DefaultCheckbox"), defaultCheckbox, new { id = hiddenId }));

            
            #line default
            #line hidden
WriteLiteral("\r\n\t<label");

WriteAttribute("for", Tuple.Create(" for=\"", 2351), Tuple.Create("\"", 2375)
            
            #line 62 "..\..\Views\Signature\_SignatureControl.cshtml"
, Tuple.Create(Tuple.Create("", 2357), Tuple.Create<System.Object, System.Int32>(checkBoxId
            
            #line default
            #line hidden
, 2357), false)
);

WriteLiteral(">");

            
            #line 62 "..\..\Views\Signature\_SignatureControl.cshtml"
                                               Write(JalmeZo.Web.Mail.Views.Signature.Resource.SetAsDefault);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n</div>\r\n\r\n");

            
            #line 65 "..\..\Views\Signature\_SignatureControl.cshtml"
Write(Html.Hidden(string.Format("PartialProperties[{0}][{1}]", JalmeZo.Web.Mail.Models.Signature.SignaturePartialFormInfo.FormUniqueName, "UseMeAsDefault"), false, new { id = useMeAsDefaultId }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 66 "..\..\Views\Signature\_SignatureControl.cshtml"
Write(Html.Hidden(string.Format("PartialProperties[{0}][{1}]", JalmeZo.Web.Mail.Models.Signature.SignaturePartialFormInfo.FormUniqueName, "OldValue"), defaultCheckbox, new { id = oldValueID }));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n\t$(function(){\r\n        $(\'#");

            
            #line 71 "..\..\Views\Signature\_SignatureControl.cshtml"
         Write(buttonAttachmentHashID);

            
            #line default
            #line hidden
WriteLiteral("\').hide();\r\n\r\n\r\n\r\n        $(\'#");

            
            #line 75 "..\..\Views\Signature\_SignatureControl.cshtml"
         Write(checkBoxId);

            
            #line default
            #line hidden
WriteLiteral("\').click(function (event) {\r\n                var defCheck = $(\'#");

            
            #line 76 "..\..\Views\Signature\_SignatureControl.cshtml"
                             Write(checkBoxId);

            
            #line default
            #line hidden
WriteLiteral("\').prop(\'checked\');\r\n\t\t\t\tvar defSignExistString = \'");

            
            #line 77 "..\..\Views\Signature\_SignatureControl.cshtml"
                                    Write(isDefaultSignExist);

            
            #line default
            #line hidden
WriteLiteral("\'.toLowerCase();\r\n\t\t\t\tvar defaultCheckBoxIDVal = $(\"#");

            
            #line 78 "..\..\Views\Signature\_SignatureControl.cshtml"
                                      Write(checkBoxId);

            
            #line default
            #line hidden
WriteLiteral("\").val().toLowerCase();\r\n\t\t\t\tvar oldValueIDVal = $(\'#");

            
            #line 79 "..\..\Views\Signature\_SignatureControl.cshtml"
                                 Write(oldValueID);

            
            #line default
            #line hidden
WriteLiteral("\').val().toLowerCase();\r\n\r\n\t\t\t\t$(\'#");

            
            #line 81 "..\..\Views\Signature\_SignatureControl.cshtml"
         Write(hiddenId);

            
            #line default
            #line hidden
WriteLiteral("\').val(defCheck);\r\n\r\n\t\t\t\tif (defCheck && defSignExistString === \'true\' && oldValueIDVal" +
" === \'false\') {\r\n\t\t\t\t\tif (\"");

            
            #line 84 "..\..\Views\Signature\_SignatureControl.cshtml"
                  Write(defaultCheckbox);

            
            #line default
            #line hidden
WriteLiteral("\".toLowerCase() != defaultCheckBoxIDVal) {\r\n\r\n\t\t\t\t\t\tif (defSignExistString === \'true" +
"\' && defaultCheckBoxIDVal === \'true\') {\r\n                            ShowQues" +
"tionTwoButtons(\r\n                                \"JalmeZo WebClient\",\r\n     " +
"                           \"");

            
            #line 89 "..\..\Views\Signature\_SignatureControl.cshtml"
        Write(JalmeZo.Web.Mail.Views.Signature.Resource.QuestionText);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n                                \"");

            
            #line 90 "..\..\Views\Signature\_SignatureControl.cshtml"
        Write(JalmeZo.Web.Mail.Views.Signature.Resource.QuestionYesButton);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n                                \"");

            
            #line 91 "..\..\Views\Signature\_SignatureControl.cshtml"
        Write(JalmeZo.Web.Mail.Views.Signature.Resource.QuestionNoButton);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n                                function () {\r\n                                    $" +
"(\'#");

            
            #line 93 "..\..\Views\Signature\_SignatureControl.cshtml"
                     Write(useMeAsDefaultId);

            
            #line default
            #line hidden
WriteLiteral("\').val(true); $(\'#");

            
            #line 93 "..\..\Views\Signature\_SignatureControl.cshtml"
                                                            Write(oldValueID);

            
            #line default
            #line hidden
WriteLiteral("\').val(defCheck);\r\n                                },\r\n                                funct" +
"ion () {\r\n                                    $(\'#");

            
            #line 95 "..\..\Views\Signature\_SignatureControl.cshtml"
                                     Write(useMeAsDefaultId);

            
            #line default
            #line hidden
WriteLiteral("\').val(false);\r\n                                    $(\'#");

            
            #line 96 "..\..\Views\Signature\_SignatureControl.cshtml"
                                     Write(checkBoxId);

            
            #line default
            #line hidden
WriteLiteral("\').prop(\'checked\', false);\r\n                                });\r\n\t\t\t\t\t\t}\r\n\t\t\t\t\t}\r\n\t" +
"\t\t\t}\r\n\t\t\t\telse if (defSignExistString === \'false\' && defCheck && oldValueI" +
"DVal == \'false\') {\r\n\t\t\t\t\t$(\'#");

            
            #line 100 "..\..\Views\Signature\_SignatureControl.cshtml"
                 Write(useMeAsDefaultId);

            
            #line default
            #line hidden
WriteLiteral("\').val(true);\r\n\t\t\t\t\t$(\'#");

            
            #line 101 "..\..\Views\Signature\_SignatureControl.cshtml"
                 Write(oldValueID);

            
            #line default
            #line hidden
WriteLiteral("\').val(defCheck);\r\n\t\t\t\t}\r\n        });\r\n\t});\r\n</script>\r\n");

        }
    }
}
#pragma warning restore 1591
