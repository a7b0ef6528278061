namespace ASP
{
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
    using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Folders;
    using System;
    using System.IO;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using Microsoft.CSharp.RuntimeBinder;
    using JalmeZo.Web.EDMS.Views.TaskFolders;
    using JalmeZo.Web.Extenders;
    using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using global::JalmeZo.Web.Models;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/TaskFolders/_MoveCloseDocumentToFinishFolderButton.cshtml")]
    public class _Views_TaskFolders__MoveCloseDocumentToFinishFolderButton_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
        public _Views_TaskFolders__MoveCloseDocumentToFinishFolderButton_cshtml()
        {
        }
        public override void Execute()
        {
            string btnID = Model.Prefix + "-ButtonMoveCloseDocumentToFinishFolder";
	bool moveCloseDocumentState = false;
	string taskInbox = "TaskInbox";
	string taskOutbox = "TaskOutBox";

            using (var tempObject = Model.JalmeZoSession.OpenObject(Model.ObjectOID.ToOID()))
	{
		var objectType = tempObject[PropertyTags.UniqueName];
		if (objectType == null || objectType.Exists == false)
		{
			return;
		}

		string type = objectType.StringValue;

		if (string.Equals(type, taskInbox) == false
			&& string.Equals(type, taskOutbox) == false)
		{
			return;
		}

		var moveTasksState = tempObject[TasksFolder.Attribute.Move_The_Closed_Tasks_In_The_Folder_Finished];

		if (moveTasksState.Exists)
		{
			moveCloseDocumentState = moveTasksState.BoolValue;
		}
	}

            WriteLiteral("\n\n<div");

WriteLiteral(" class=\"btn-container\"");

WriteAttribute("id", Tuple.Create(" id=\"", 1119), Tuple.Create("\"", 1177)
, Tuple.Create(Tuple.Create("", 1124), Tuple.Create<System.Object, System.Int32>(btnID + "-group", 1124), false)
);

WriteLiteral(">\n\t<button");

WriteAttribute("id", Tuple.Create(" id=\"", 1188), Tuple.Create("\"", 1233)
                            , Tuple.Create(Tuple.Create("", 1193), Tuple.Create<System.Object, System.Int32>(btnID, 1193), false)
);

WriteAttribute("class", Tuple.Create(" class=\"", 1234), Tuple.Create("\"", 1325)
, Tuple.Create(Tuple.Create("", 1242), Tuple.Create("btn", 1242), true)
, Tuple.Create(Tuple.Create(" ", 1245), Tuple.Create("btn-default", 1246), true)
, Tuple.Create(Tuple.Create(" ", 1257), Tuple.Create<System.Object, System.Int32>((moveCloseDocumentState ? "active" : string.Empty), 1258), false)
);

WriteAttribute("title", Tuple.Create(" title=\"", 1326), Tuple.Create("\"", 1410)
                                                                                            , Tuple.Create(Tuple.Create("", 1334), Tuple.Create<System.Object, System.Int32>(Resource.MoveCloseDocumentToFinishFolder, 1334), false)
);

WriteLiteral(">\n\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 1419), Tuple.Create("\"", 1516)
                            , Tuple.Create(Tuple.Create("", 1425), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.EDMS.Content.images.TaskFolderOut_16x16.png"), 1425), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 1517), Tuple.Create("\"", 1599)
                                                                                                            , Tuple.Create(Tuple.Create("", 1523), Tuple.Create<System.Object, System.Int32>(Resource.MoveCloseDocumentToFinishFolder, 1523), false)
);

WriteLiteral(" />\n\t</button>\n</div>\n\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\n\n\t$(\"#");

     Write(btnID);

WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

                                                                                 Write(btnID + "-group");

WriteLiteral("\' });\n\t$(\"#");

     Write(btnID);

WriteLiteral("\").click(function (event) {\n\t\tevent.preventDefault();\n\n\t\tif ($(this).hasClass(\'active" +
"\')) {\n\t\t\t$(this).removeClass(\'active\');\n\t\t}\n\t\telse {\n\t\t\t$(this).addClass(\'active" +
"\');\n\t\t}\n\n\t\tchangesMoveCloseDocumentToFinishFolderState(\'");

                                                       Write(Model.ObjectOID);

WriteLiteral("\', $(this).hasClass(\'active\'));\n\t});\n\n</script>\n");

        }
    }
}
