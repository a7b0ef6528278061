#pragma warning disable 1591

namespace JalmeZo.Web.Mail.Views.Signature
{
    #line 1 "..\..\Views\Signature\_SignatureControl.cshtml"
    using JalmeZo.Web.Extenders;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Views\Signature\_SignatureControl.cshtml"
    using JalmeZo.Web.Helpers;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\Signature\_SignatureControl.cshtml"
    using JalmeZo.Web.Mail.Models.Signature;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\Signature\_SignatureControl.cshtml"
    using JalmeZo.Web.Models;
    
    #line default
    #line hidden
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Signature/_SignatureControl.cshtml")]
    
    #line 1 "..\..\Views\Signature\_SignatureControl.cshtml"
    public class _Page_Views_Signature__SignatureControl_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
        public _Page_Views_Signature__SignatureControl_cshtml()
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
            
            #line 6 "..\..\Views\Signature\_SignatureControl.cshtml"
   
    string prefixID = HashCodeHelper.GetStringHashCode(Model.ObjectOID) + "-PrefixID";
    string defaultCheckboxID = prefixID + "-DefaultCheckBox";
    string defaultCheckboxIDHidden = defaultCheckboxID + "-Hidden";
    string useMeAsDefaultSignatureID = prefixID + "-useMeAsDefault";
    string pickFilesButtonID = Model.ObjectOID + "-button-attachments";
    
    bool isPlainText = false;
    bool? isPlainTextProperty = Model.GetPartialPropertyBoolValue(SignaturePartialFormInfo.FormUniqueName, "IsPlainText");
    if (isPlainTextProperty.HasValue && isPlainTextProperty.Value)
    {
        isPlainText = true;
    }

    bool isDefaultSignature = false;
    bool? isDefaultSignatureProperty = Model.GetPartialPropertyBoolValue(SignaturePartialFormInfo.FormUniqueName, "DefaultCheckbox");
    if (isDefaultSignatureProperty.HasValue && isDefaultSignatureProperty.Value)
    {
        isDefaultSignature = true;
    }

    bool defaultSignatureExist = false;
    bool? defaultSignatureExistProperty = Model.GetPartialPropertyBoolValue(SignaturePartialFormInfo.FormUniqueName, "DefaultSignatureExist");
    if (defaultSignatureExistProperty.HasValue && defaultSignatureExistProperty.Value)
    {
        defaultSignatureExist = true;
    }

    string oldValueID = prefixID + "-oldValue";
    ViewBag.CurrentObjectOID = Model.ObjectOID;

            
            #line default
            #line hidden
            
            #line 52 "..\..\Views\Signature\_SignatureControl.cshtml"
Write(Html.Hidden(string.Format("PartialProperties[{0}][{1}]", SignaturePartialFormInfo.FormUniqueName, "IsPlainText"), isPlainText, new { id = "IsPlainText" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n<div class=\"mail-content\">\r\n\t<div class=\"ObjectOIDText\" data-oid = \'");

            
            #line 55 "..\..\Views\Signature\_SignatureControl.cshtml"
                                                      Write(Model.ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\'>\r\n\t</div>\r\n\t");

            
            #line 57 "..\..\Views\Signature\_SignatureControl.cshtml"
Write(Html.Editor("ContentHTML", "tinymce_jquery_full", string.Format("PartialProperties[{0}][{1}]", SignaturePartialFormInfo.FormUniqueName, "Content"), null));

            
            #line default
            #line hidden
WriteLiteral("\r\n</div>\r\n<div class=\"defautl-check-box\">\r\n\t");

            
            #line 60 "..\..\Views\Signature\_SignatureControl.cshtml"
Write(Html.CheckBox("DefaultCheckbox", isDefaultSignature, new { id = defaultCheckboxID }));

            
            #line default
            #line hidden
WriteLiteral("\r\n\t");

            
            #line 61 "..\..\Views\Signature\_SignatureControl.cshtml"
Write(Html.Hidden(string.Format("PartialProperties[{0}][{1}]", SignaturePartialFormInfo.FormUniqueName, "DefaultCheckbox"), false, new { id = defaultCheckboxIDHidden }));

            
            #line default
            #line hidden
WriteLiteral("\r\n\t<label for=\"");

            
            #line 62 "..\..\Views\Signature\_SignatureControl.cshtml"
           Write(defaultCheckboxID);

            
            #line default
            #line hidden
WriteLiteral("\">");

            
            #line 62 "..\..\Views\Signature\_SignatureControl.cshtml"
                                    Write(Resource.SetAsDefault);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n</div>\r\n");

            
            #line 64 "..\..\Views\Signature\_SignatureControl.cshtml"
Write(Html.Hidden(string.Format("PartialProperties[{0}][{1}]", SignaturePartialFormInfo.FormUniqueName, "UseMeAsDefault"), false, new { id = useMeAsDefaultSignatureID }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 65 "..\..\Views\Signature\_SignatureControl.cshtml"
Write(Html.Hidden(string.Format("PartialProperties[{0}][{1}]", SignaturePartialFormInfo.FormUniqueName, "OldValue"), isDefaultSignature, new { id = oldValueID }));

            
            #line default
            #line hidden
WriteLiteral("\r\n<script type=\"text/javascript\">\r\n\r\n\tsubscribeFormEvent(\r\n\t\t$(\'#");
            
            #line 69 "..\..\Views\Signature\_SignatureControl.cshtml"
        Write(defaultCheckboxID);

            
            #line default
            #line hidden
WriteLiteral("\'),\r\n\t\t\t\'endEdit\',\r\n\t\t\tfunction (e, eventInfo) {\r\n\t\t\t\tvar defCheck = $(\'#");
            
            #line 71 "..\..\Views\Signature\_SignatureControl.cshtml"
                           Write(defaultCheckboxID);

            
            #line default
            #line hidden
WriteLiteral("\').prop(\'checked\');\r\n\t\t\t\tvar defSignExistString = \'");
            
            #line 72 "..\..\Views\Signature\_SignatureControl.cshtml"
                                    Write(defaultSignatureExist);

            
            #line default
            #line hidden
WriteLiteral("\'.toLowerCase();\r\n\t\t\t\tvar defaultCheckBoxIDVal = $(\"#");
            
            #line 73 "..\..\Views\Signature\_SignatureControl.cshtml"
                                           Write(defaultCheckboxID);

            
            #line default
            #line hidden
WriteLiteral("\").val().toLowerCase();\r\n\t\t\t\tvar oldValueIDVal = $(\'#");
            
            #line 74 "..\..\Views\Signature\_SignatureControl.cshtml"
                                    Write(oldValueID);

            
            #line default
            #line hidden
WriteLiteral("\').val().toLowerCase();\r\n\r\n\t\t\t\t$(\'#");
            
            #line 76 "..\..\Views\Signature\_SignatureControl.cshtml"
                 Write(defaultCheckboxIDHidden);

            
            #line default
            #line hidden
WriteLiteral("\').val(defCheck);\r\n\r\n\t\t\t\tif (defCheck && defSignExistString === \'true\' && oldValueIDVal === \'false\') {\r\n\t\t\t\t\tif (\"");
            
            #line 79 "..\..\Views\Signature\_SignatureControl.cshtml"
                  Write(isDefaultSignature);

            
            #line default
            #line hidden
WriteLiteral("\".toLowerCase() != defaultCheckBoxIDVal) {\r\n");

WriteLiteral("\r\n\t\t\t\t\t\tif (defSignExistString === \'true\' && defaultCheckBoxIDVal === \'true\') {" +
"\r\n\t\t\t\t\t\t\tif (confirm(\"Подпись по умолчанию уже есть. Желаете заменить ее тек" +
"ущей?\")) {\r\n\t\t\t\t\t\t\t\t$(\'#");

            
            #line 86 "..\..\Views\Signature\_SignatureControl.cshtml"
                           Write(useMeAsDefaultSignatureID);

            
            #line default
            #line hidden
WriteLiteral("\').val(true);\r\n\t\t\t\t\t\t\t\t$(\'#");

            
            #line 87 "..\..\Views\Signature\_SignatureControl.cshtml"
                           Write(oldValueID);

            
            #line default
            #line hidden
WriteLiteral("\').val(defCheck);\r\n\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t\telse {\r\n\t\t\t\t\t\t\t\t$(\'#");

            
            #line 90 "..\..\Views\Signature\_SignatureControl.cshtml"
                               Write(useMeAsDefaultSignatureID);

            
            #line default
            #line hidden
WriteLiteral("\').val(false);\r\n\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t}\r\n\t\t\t\t\t}\r\n\t\t\t\t}\r\n\t\t\t\telse if " +
"(defSignExistString === \'false\' && defCheck && oldValueIDVal == \'false\') {\r\n\t\t" +
"\t\t\t\t$(\'#");

            
            #line 96 "..\..\Views\Signature\_SignatureControl.cshtml"
                   Write(useMeAsDefaultSignatureID);

            
            #line default
            #line hidden
WriteLiteral("\').val(true);\r\n\t\t\t\t\t$(\'#");

            
            #line 97 "..\..\Views\Signature\_SignatureControl.cshtml"
                   Write(oldValueID);

            
            #line default
            #line hidden
WriteLiteral("\').val(defCheck);\r\n\t\t\t\t}\r\n\t\t\t});\r\n\r\n\t$(function(){\r\n\t\t$(\'#");

            
            #line 102 "..\..\Views\Signature\_SignatureControl.cshtml"
   Write(pickFilesButtonID);

            
            #line default
            #line hidden
WriteLiteral("\').hide();\r\n\t});\r\n</script>\r\n");

        }
    }
}
#pragma warning restore 1591
