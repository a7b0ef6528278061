#pragma warning disable 1591

namespace ASP
{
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
    
    #line 1 "..\..\Views\DocumentRegistration\_DocumentRegistrationControl.cshtml"
    using JalmeZo.Web.DocumentCard.Helpers;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Views\DocumentRegistration\_DocumentRegistrationControl.cshtml"
    using JalmeZo.Web.EDMS.Models.DocumentRegistration;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\DocumentRegistration\_DocumentRegistrationControl.cshtml"
    
    #line default
    #line hidden
    using JalmeZo.Web.Helpers;
    using JalmeZo.Web.Models;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/DocumentRegistration/_DocumentRegistrationControl.cshtml")]
    public class _Views_DocumentRegistration__DocumentRegistrationControl_cshtml : System.Web.Mvc.WebViewPage<PartialFormModel>
    {
        public _Views_DocumentRegistration__DocumentRegistrationControl_cshtml()
        {
        }
        public override void Execute()
        {
            
            #line 5 "..\..\Views\DocumentRegistration\_DocumentRegistrationControl.cshtml"
  
	var helper = new DocumentRegistrationControlHelper(Model);

            
            #line default
            #line hidden
            
            #line 8 "..\..\Views\DocumentRegistration\_DocumentRegistrationControl.cshtml"
Html.DocumentCardRowControl(helper.NewNumberFieldSettings, Resources.RegistrationNumber);

            
            #line default
            #line hidden
            
            #line 9 "..\..\Views\DocumentRegistration\_DocumentRegistrationControl.cshtml"
Html.DocumentCardRowControl(helper.RegistrationDateFieldSettings, Resources.RegistrationDate);

            
            #line default
            #line hidden
            
            #line 10 "..\..\Views\DocumentRegistration\_DocumentRegistrationControl.cshtml"
Html.DocumentCardRowControl(helper.RegistratorFieldSettings, Resources.Registrator);

            
            #line default
            #line hidden
            
            #line 11 "..\..\Views\DocumentRegistration\_DocumentRegistrationControl.cshtml"
Html.DocumentCardRowControl(helper.DeportamentFieldSettings, Resources.Department);

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n\t$.objectFormValueRequiredManager({\r\n\t\tControlsIDs : [\r\n\t\t\t\"");

            
            #line 16 "..\..\Views\DocumentRegistration\_DocumentRegistrationControl.cshtml"
   Write(helper.NewNumberFieldSettings.EditorControlID);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n\t\t\t\"");

            
            #line 17 "..\..\Views\DocumentRegistration\_DocumentRegistrationControl.cshtml"
   Write(helper.RegistrationDateFieldSettings.EditorControlID);

            
            #line default
            #line hidden
WriteLiteral("\"\r\n\t\t],\r\n\t\tCustomValidateFunction : function (){\r\n\t\t\tvar result = true;\r\n\r\n\t" +
"\t\t$.ajax({\r\n\t\t\t\ttype: \"POST\",\r\n\t\t\t\turl: getBaseURL() + \'EDMS/ValidateRegis" +
"trationNumber\',\r\n\t\t\t\tdata: $.postify({ registrationRecordOID: \'");

            
            #line 25 "..\..\Views\DocumentRegistration\_DocumentRegistrationControl.cshtml"
                                                  Write(((ObjectModel)Model).ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\', regNumber: $(\'#");

            
            #line 25 "..\..\Views\DocumentRegistration\_DocumentRegistrationControl.cshtml"
                                                                              Write(helper.NewNumberFieldSettings.EditorControlID);

            
            #line default
            #line hidden
WriteLiteral("\').val(), regDate: $(\'#");

            
            #line 25 "..\..\Views\DocumentRegistration\_DocumentRegistrationControl.cshtml"
                                                                                                                                           Write(helper.RegistrationDateFieldSettings.EditorControlID);

            
            #line default
            #line hidden
WriteLiteral("\').val() }),\r\n\t\t\t\tasync: false,\r\n\t\t\t\t//dataType: \"json\",\r\n\t\t\t\tsuccess: functi" +
"on (dataResult, textStatus) {\r\n\t\t\t\t\tresult = validateResult(dataResult);\r\n\t\t\t\t},\r\n\t\t\t\te" +
"rror: function (xhr, ajaxOptions, thrownError) {\r\n\t\t\t\t\tresult = false;\r\n\t\t\t\t}\r\n\t\t\t});\r\n\r\n" +
"\t\t\treturn result;\r\n\t\t}\r\n\r\n\t});\r\n\r\n\tfunction validateResult(dataResult) {\r\n\t\tif (dataRes" +
"ult.result) {\r\n\t\t\tif (dataResult.result.informationMessage) {\r\n\t\t\t\tShowException(\"");

            
            #line 44 "..\..\Views\DocumentRegistration\_DocumentRegistrationControl.cshtml"
                     Write(Resources.RegisterDocument);

            
            #line default
            #line hidden
WriteLiteral("\", dataResult.result.informationMessage);\r\n\t\t\t\treturn false;\r\n\t\t\t}\r\n\r\n\t\t\tif (d" +
"ataResult.result.questionMessage) {\r\n\t\t\t\tif (!confirm(dataResult.result.questionMess" +
"age)) {\r\n\t\t\t\t\treturn false;\r\n\t\t\t\t}\r\n\t\t\t}\r\n\r\n\t\t\treturn true;\r\n\t\t}\r\n\r\n\t\tShowExce" +
"ption(\"");

            
            #line 57 "..\..\Views\DocumentRegistration\_DocumentRegistrationControl.cshtml"
         Write(Resources.RegisterDocument);

            
            #line default
            #line hidden
WriteLiteral("\", dataResult.errorMessage, dataResult.exception);\r\n\t\treturn false;\r\n\t}\r\n\r\n</script>" +
"\r\n");

        }
    }
}
#pragma warning restore 1591
