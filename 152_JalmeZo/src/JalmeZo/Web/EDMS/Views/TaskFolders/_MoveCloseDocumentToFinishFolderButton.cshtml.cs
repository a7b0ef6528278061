namespace JalmeZo.Web.EDMS.Views.TaskFolders
{
    using System;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    
	#line 2 "..\..\Views\TaskFolders\_MoveCloseDocumentToFinishFolderButton.cshtml"
	
#line 4 "..\..\Views\TaskFolders\_MoveCloseDocumentToFinishFolderButton.cshtml"
			using System;
			
			using System.Web;
			using System.Xml.XPath;
			using System.Web.Mvc.Ajax;
			using System.Web.Optimization;
			using System.Web.WebPages;
			using System.Web.Security;
			using Dravodor.JalmeZo.ObjectModel.Data;
			using JalmeZo.Web.Models;
			using JalmeZo.Web.Helpers;
			using JalmeZo.Web.Extenders;
			using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
			using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
			using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;
			using Dravodor.JalmeZo.ObjectModel;
	
	#line default
	#line hidden
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
	[System.Web.WebPages.PageVirtualPathAttribute("~/Views/TaskFolders/_MoveCloseDocumentToFinishFolderButton.cshtml")]
	public class _Page_Views_TaskFolders__MoveCloseDocumentToFinishFolderButton_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
        public _Page_Views_TaskFolders__MoveCloseDocumentToFinishFolderButton_cshtml()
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

	
#line 26 "..\..\Views\TaskFolders\_MoveCloseDocumentToFinishFolderButton.cshtml"
  
	string buttonOfMoveCloseDocsToFinishFolderOOID = Model.Prefix + "-ButtonMoveCloseDocumentToFinishFolder";

	bool moveCloseDocumentToFinishFolder = false;

	string taskInboxFolder = "TaskInbox";
	string taskOutBoxFolder = "TaskOutBox";

    using (IObjectHolder objectHolderTaskFolder = Model.JalmeZoSession.OpenObject(((JalmeZo.Web.Models.ObjectModel)Model).ObjectOID.ToOID()))
    {
        IObjectPropertyHolder folderObjectProperty = objectHolderTaskFolder[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName];
        if (folderObjectProperty == null || !folderObjectProperty.Exists)
        {
            return;
        }

        string folder = folderObjectProperty.StringValue;

        if (!string.Equals(folder, taskInboxFolder) && !string.Equals(folder, taskOutBoxFolder))
        {
            return;
        }

        if(objectHolderTaskFolder[Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces.Schema.Folders.TasksFolder.Attribute.Move_The_Closed_Tasks_In_The_Folder_Finished].Exists)
        {
            moveCloseDocumentToFinishFolder = objectHolderTaskFolder[Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces.Schema.Folders.TasksFolder.Attribute.Move_The_Closed_Tasks_In_The_Folder_Finished].BoolValue;
        }
    }

	
WriteLiteral("\r\n<div class=\"btn-container\" id=\"");

	
	#line 56 "..\..\Views\TaskFolders\_MoveCloseDocumentToFinishFolderButton.cshtml"
           Write(buttonOfMoveCloseDocsToFinishFolderOOID + "-group");

	
#line default
#line hidden
WriteLiteral("\">\r\n\t<button id=\"");

	
	#line 57 "..\..\Views\TaskFolders\_MoveCloseDocumentToFinishFolderButton.cshtml"
             Write(buttonOfMoveCloseDocsToFinishFolderOOID);

	
#line default
#line hidden
WriteLiteral("\" class=\"btn btn-default ");

	
	#line 57 "..\..\Views\TaskFolders\_MoveCloseDocumentToFinishFolderButton.cshtml"
                                                                          Write(moveCloseDocumentToFinishFolder ? "active" : string.Empty);

	
#line default
#line hidden
WriteLiteral("\" title=\"");

	
	#line 57 "..\..\Views\TaskFolders\_MoveCloseDocumentToFinishFolderButton.cshtml"
                                                                                                                                                   Write(Resource.MoveCloseDocumentToFinishFolder);

	
#line default
#line hidden
WriteLiteral("\">\r\n\t\t<img src=\"");

	
	#line 58 "..\..\Views\TaskFolders\_MoveCloseDocumentToFinishFolderButton.cshtml"
        Write(Url.Content("~/Content/Temp/JalmeZo.Web.EDMS.Content.images.TaskFolderOut_16x16.png"));

	
#line default
#line hidden
WriteLiteral("\" alt=\"");

	
	#line 58 "..\..\Views\TaskFolders\_MoveCloseDocumentToFinishFolderButton.cshtml"
                                                                                                 Write(Resource.MoveCloseDocumentToFinishFolder);

	
#line default
#line hidden
WriteLiteral("\" />\r\n\t</button>\r\n</div>\r\n\r\n<script type=\"text/javascript\">\r\n\r\n\t$(\"#");

	
	#line 63 "..\..\Views\TaskFolders\_MoveCloseDocumentToFinishFolderButton.cshtml"
 Write(buttonOfMoveCloseDocsToFinishFolderOOID);

	
#line default
#line hidden
WriteLiteral("\").tooltip({ placement: \'right\', container: \'#");

	
	#line 63 "..\..\Views\TaskFolders\_MoveCloseDocumentToFinishFolderButton.cshtml"
                                                                                          Write(buttonOfMoveCloseDocsToFinishFolderOOID + "-group");

	
#line default
#line hidden
WriteLiteral("\' });\r\n\t$(\"#");

	
	#line 64 "..\..\Views\TaskFolders\_MoveCloseDocumentToFinishFolderButton.cshtml"
 Write(buttonOfMoveCloseDocsToFinishFolderOOID);

	
#line default
#line hidden
WriteLiteral("\").click(function (event) {\r\n\t\tevent.preventDefault();\r\n\r\n\t\tif ($(this).hasClass(\'a" +
"ctive\')) {\r\n\t\t\t$(this).removeClass(\'active\');\r\n\t\t}\r\n\t\telse {\r\n\t\t\t$(this).addC" +
"lass(\'active\');\r\n\t\t}\r\n\r\n\t\tchangesMoveCloseDocumentToFinishFolderState(\'");

	
	#line 76 "..\..\Views\TaskFolders\_MoveCloseDocumentToFinishFolderButton.cshtml"
                                                           Write(((JalmeZo.Web.Models.ObjectModel)Model).ObjectOID);

	
#line default
#line hidden
WriteLiteral("\', $(this).hasClass(\'active\'));\r\n\t});\r\n\r\n</script>\r\n");

        }
    }
}
#pragma warning restore 1591
