namespace JalmeZo.Web.ObjectForm.Views.Buttons {
    #line 3 "..\..\Views\Buttons\_EditButton.cshtml"
    using System;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\Buttons\_EditButton.cshtml"
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\Buttons\_EditButton.cshtml"
    using System.Web;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Views\Buttons\_EditButton.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    #line 7 "..\..\Views\Buttons\_EditButton.cshtml"
    using System.Web.Mvc.Ajax;
    
    #line default
    #line hidden
    
    #line 8 "..\..\Views\Buttons\_EditButton.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    #line 9 "..\..\Views\Buttons\_EditButton.cshtml"
    using System.Web.Routing;
    
    #line default
    #line hidden
    
    #line 11 "..\..\Views\Buttons\_EditButton.cshtml"
    using Dravodor.JalmeZo.ObjectModel.Data;
    
    #line default
    #line hidden
    
    #line 10 "..\..\Views\Buttons\_EditButton.cshtml"
    
    #line default
    #line hidden
    
    #line 12 "..\..\Views\Buttons\_EditButton.cshtml"
    using JalmeZo.Web.Extenders;
    
    #line default
    #line hidden
    
    #line 13 "..\..\Views\Buttons\_EditButton.cshtml"
    using JalmeZo.Web.Models;
    
    #line default
    #line hidden
    
    #line 14 "..\..\Views\Buttons\_EditButton.cshtml"
    
    #line default
    #line hidden
    
    #line 15 "..\..\Views\Buttons\_EditButton.cshtml"
    
    #line default
    #line hidden
    
    #line 16 "..\..\Views\Buttons\_EditButton.cshtml"
    
    #line default
    #line hidden
    
    #line 17 "..\..\Views\Buttons\_EditButton.cshtml"
    
    #line default
    #line hidden
    
    #line 18 "..\..\Views\Buttons\_EditButton.cshtml"
    using JalmeZo.Web.ObjectForm;
    
    #line default
    #line hidden
    
    #line 19 "..\..\Views\Buttons\_EditButton.cshtml"
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\Buttons\_EditButton.cshtml"
    using JalmeZo.Web.ObjectForm.Views;
    
    #line default
    #line hidden
    
    #line 20 "..\..\Views\Buttons\_EditButton.cshtml"
    using Dravodor.TemplateLibrary;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Buttons/_EditButton.cshtml")]
    public class _Page_Views_Buttons__EditButton_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel> {
        public _Page_Views_Buttons__EditButton_cshtml() {
        }
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return ((System.Web.WebPages.WebPageExecutingBase)(this)).Context.ApplicationInstance;
            }
        }
        public override void Execute() {
            
            #line 25 "..\..\Views\Buttons\_EditButton.cshtml"
  
  // Если режим формы "Просмотр", "Выборка", "Выборка множественная"
  if (Model.EditMode == EditMode.ViewOnly || Model.EditMode == EditMode.SelectMode || Model.EditMode == EditMode.MultiSelectMode)
	return;

	var prefix = Model.Prefix;

	var buttonSaveID = prefix + "button-save";
	var buttonBeginEditID = prefix + "button-beginEdit";
	var buttonEndEditID = prefix + "button-endEdit";
	var hiddenID = prefix + "hidden";
	var withoutLockObjectEnable = Model.EditMode == EditMode.EditOnly || Model.EditMode == EditMode.EditOnlyWithoutLockObject;
	
	if ((Model.IsNew && Model.EditMode != EditMode.MultiSelectMode) || withoutLockObjectEnable)
	{
	
	#line default
	#line hidden
WriteLiteral("\t\t<button id=\"");

            
            #line 47 "..\..\Views\Buttons\_EditButton.cshtml"
               Write(buttonSaveID);

            
            #line default
            #line hidden
WriteLiteral("\" class=\"saveButton btn btn-default\" title=\"");

            
            #line 47 "..\..\Views\Buttons\_EditButton.cshtml"
                                                           Write(Resource.Save);

            
            #line default
            #line hidden
WriteLiteral("\">\r\n\t\t\t<img src=\"");

            
            #line 48 "..\..\Views\Buttons\_EditButton.cshtml"
           Write(Url.Content("~/Content/Temp/JalmeZo.Web.ObjectForm.Content.Images.save.png"));

            
            #line default
            #line hidden
WriteLiteral("\" alt=\"");

            
            #line 48 "..\..\Views\Buttons\_EditButton.cshtml"
                                                                                           Write(Resource.Save);

            
            #line default
            #line hidden
WriteLiteral("\" />\r\n\t\t</button>\r\n");

            
            #line 50 "..\..\Views\Buttons\_EditButton.cshtml"
	}
	if (!Model.IsNew && !withoutLockObjectEnable)
	{
	
	#line default
	#line hidden
WriteLiteral("\t\t<button id=\"");

            
            #line 53 "..\..\Views\Buttons\_EditButton.cshtml"
               Write(buttonBeginEditID);

            
            #line default
            #line hidden
WriteLiteral("\" class=\"btn btn-default\" title=\"");

            
            #line 53 "..\..\Views\Buttons\_EditButton.cshtml"
                                                                                      Write(Resource.Edit);

            
            #line default
            #line hidden
WriteLiteral("\">\r\n\t\t\t<img src=\"");

            
            #line 54 "..\..\Views\Buttons\_EditButton.cshtml"
           Write(Url.Content("~/Content/Temp/JalmeZo.Web.ObjectForm.Content.Images.document_Edit_16x16.png"));

            
            #line default
            #line hidden
WriteLiteral("\" alt=\"");

            
            #line 54 "..\..\Views\Buttons\_EditButton.cshtml"
                                                                                                           Write(Resource.Edit);

            
            #line default
            #line hidden
WriteLiteral("\" />\r\n\t\t</button>\r\n");

WriteLiteral("\t\t<button id=\"");

            
            #line 56 "..\..\Views\Buttons\_EditButton.cshtml"
               Write(buttonEndEditID);

            
            #line default
            #line hidden
WriteLiteral("\" class=\"btn btn-default\" style=\"margin-left:-4px;margin-right: 4px; display: none;\" title=" +
"\"");

            
            #line 56 "..\..\Views\Buttons\_EditButton.cshtml"
                                                                                                            Write(Resource.ApplyChanges);

            
            #line default
            #line hidden
WriteLiteral("\">\r\n\t\t\t<img src=\"");

            
            #line 57 "..\..\Views\Buttons\_EditButton.cshtml"
           Write(Url.Content("~/Content/Temp/JalmeZo.Web.ObjectForm.Content.Images.document_preferences_small.png"));

            
            #line default
            #line hidden
WriteLiteral("\" alt=\"");

            
            #line 57 "..\..\Views\Buttons\_EditButton.cshtml"
                                                                                                                    Write(Resource.ApplyChanges);

            
            #line default
            #line hidden
WriteLiteral("\" />\r\n\t\t</button>\r\n");

            
            #line 59 "..\..\Views\Buttons\_EditButton.cshtml"
	}

            
            #line default
            #line hidden
WriteLiteral("\t<span id=\"");

            
            #line 60 "..\..\Views\Buttons\_EditButton.cshtml"
       Write(hiddenID);

            
            #line default
            #line hidden
WriteLiteral("\" />\r\n");

WriteLiteral("\r\n<script type=\"text/javascript\">\r\n\r\n\t$(function () {\r\n\t\t$.subscribeObjectFormEditMana" +
"ger({\r\n\t\t\tIsNew: ");

            
            #line 68 "..\..\Views\Buttons\_EditButton.cshtml"
              Write(Model.IsNew.ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral(",\r\n\t\t\tSaveButtonID: \'#");

            
            #line 69 "..\..\Views\Buttons\_EditButton.cshtml"
                        Write(buttonSaveID);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\tBeginEditButtonID: \'#");

            
            #line 70 "..\..\Views\Buttons\_EditButton.cshtml"
                           Write(buttonBeginEditID);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\tEndEditButtonID: \'#");

            
            #line 71 "..\..\Views\Buttons\_EditButton.cshtml"
                         Write(buttonEndEditID);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\tDocumentEditingText: \'");

            
            #line 72 "..\..\Views\Buttons\_EditButton.cshtml"
                             Write(Resource.DocumentEditing);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\tObjectOID: \'");

            
            #line 73 "..\..\Views\Buttons\_EditButton.cshtml"
                   Write(((JalmeZo.Web.Models.ObjectModel)Model).ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\tWithoutLockObject : ");

            
            #line 74 "..\..\Views\Buttons\_EditButton.cshtml"
                          Write((Model.EditMode == EditMode.EditOnlyWithoutLockObject).ToJSBoolean());

            
            #line default
            #line hidden
WriteLiteral(",\r\n\t\t\tForm:$(\'#");

            
            #line 75 "..\..\Views\Buttons\_EditButton.cshtml"
              Write(hiddenID);

            
            #line default
            #line hidden
WriteLiteral("\').parents(\'form:first\')\r\n\t\t});\r\n\t});\r\n\r\n</script>");

        }
    }
}
#pragma warning restore 1591
