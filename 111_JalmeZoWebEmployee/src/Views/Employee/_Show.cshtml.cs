#pragma warning disable 1591

namespace JalmeZo.Web.Employee.Views.Employee
{
    #line 1 "..\..\Views\Employee\_Show.cshtml"
    
    #line default
    #line hidden
    #line 2 "..\..\Views\Employee\_Show.cshtml"
    
    #line default
    #line hidden
    #line 3 "..\..\Views\Employee\_Show.cshtml"
    
    #line default
    #line hidden
    #line 4 "..\..\Views\Employee\_Show.cshtml"
    
    #line default
    #line hidden
    #line 5 "..\..\Views\Employee\_Show.cshtml"
    using System.Web;
    
    #line default
    #line hidden
    #line 6 "..\..\Views\Employee\_Show.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    #line 7 "..\..\Views\Employee\_Show.cshtml"
    using System.Web.Mvc.Ajax;
    
    #line default
    #line hidden
    #line 8 "..\..\Views\Employee\_Show.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    #line 9 "..\..\Views\Employee\_Show.cshtml"
    using JalmeZo.Web.Employee.Models.Employee;
    
    #line default
    #line hidden
    using JalmeZo.Web.DocumentCard.Helpers;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Employee/_Show.cshtml")]
    public class _Page_Views_Employee__Show_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
        public _Page_Views_Employee__Show_cshtml()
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
            
            #line 11 "..\..\Views\Employee\_Show.cshtml"
  
    Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession session = ViewBag.JalmeZoSession as Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession;
    var userHiddenControlID = Model.Prefix + "userHiddenControl";

            
            #line default
            #line hidden
WriteLiteral("\t<style type=\"text/css\">\r\n\t\t\t\r\n\t\t.form-part-title-top-padding7\r\n\t\t{\r\n\t\t\tpadding-top:7px;\r\n\t\t}\r\n\t\t\t\r\n\t</style>\r\n");

WriteLiteral("\t<input type=\"hidden\" id=\"");

            
            #line 18 "..\..\Views\Employee\_Show.cshtml"
                     Write(userHiddenControlID);
            
            #line default
            #line hidden
WriteLiteral("\" />\r\n");

            
            #line 21 "..\..\Views\Employee\_Show.cshtml"
      using (EmployeeHelper employeeHelper = new EmployeeHelper(session, Model))
      {
                    
            
            #line default
            #line hidden
            
            #line 23 "..\..\Views\Employee\_Show.cshtml"
        Html.DocumentCardRowControl(employeeHelper.FullNameSettings, Resource.FullName);
            
            #line default
            #line hidden
            
            #line 24 "..\..\Views\Employee\_Show.cshtml"
        Html.DocumentCardRowControl(employeeHelper.DescriptionSettings, Resource.Description);
            
            #line default
            #line hidden
WriteLiteral("\t\t<div class=\"form-part-title form-part-title-top-padding7\"></div>\r\n");

            
            #line 25 "..\..\Views\Employee\_Show.cshtml"
   Html.DocumentCardRowControl(employeeHelper.PositionSettings, Resource.Position);
            
            #line default
            #line hidden
            
            #line 26 "..\..\Views\Employee\_Show.cshtml"
   Html.DocumentCardRowControl(employeeHelper.ManagerSettings, Resource.Manager);
            
            #line default
            #line hidden
            
            #line 27 "..\..\Views\Employee\_Show.cshtml"
   Html.DocumentCardRowControl(employeeHelper.EmployeeNumberSettings, Resource.EmployeeNumber);
            
            #line default
            #line hidden
WriteLiteral("\t\t<div class=\"form-part-title form-part-title-top-padding7\"></div>\r\n");

            
            #line 28 "..\..\Views\Employee\_Show.cshtml"
   Html.DocumentCardRowControl(employeeHelper.OrganizationSettings, Resource.Organization);
            
            #line default
            #line hidden
            
            #line 29 "..\..\Views\Employee\_Show.cshtml"
   Html.DocumentCardRowControl(employeeHelper.DepartmentSettings, Resource.Department);
            
            #line default
            #line hidden
WriteLiteral("\t\t<div class=\"form-part-title form-part-title-top-padding7\"></div>\r\n");

            
            #line 30 "..\..\Views\Employee\_Show.cshtml"
   Html.DocumentCardRowControl(employeeHelper.OfficeSettings, Resource.Office);
            
            #line default
            #line hidden
            
            #line 31 "..\..\Views\Employee\_Show.cshtml"
   Html.DocumentCardRowControl(employeeHelper.LocalTelephoneNumberSettings, Resource.LocalTelephoneNumber);
            
            #line default
            #line hidden
            
            #line 32 "..\..\Views\Employee\_Show.cshtml"
   Html.DocumentCardRowControl(employeeHelper.GeographicalLocationSettings, Resource.GeographicalLocation);
            
            #line default
            #line hidden
            
            #line 33 "..\..\Views\Employee\_Show.cshtml"
   Html.DocumentCardRowControl(employeeHelper.StateSettings, Resource.State);
            
            #line default
            #line hidden
            
            #line 34 "..\..\Views\Employee\_Show.cshtml"
        }

            
            #line default
            #line hidden
WriteLiteral("\r\n<script type=\"text/javascript\">\r\n\r\n\t$(function () {\r\n\t\tvar $form = $('#");

            
            #line 35 "..\..\Views\Employee\_Show.cshtml"
                  Write(userHiddenControlID);
            
            #line default
            #line hidden
WriteLiteral("').parents('form');\r\n\t\t$form.find('.bs-sidebar-documentcard-navigation').hide();\r\n\t\t$form.find('.toolbar-top').hide();\r\n\t});\r\n\r\n</script>\r\n");

        }
    }
}
#pragma warning restore 1591
