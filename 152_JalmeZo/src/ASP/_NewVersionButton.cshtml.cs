namespace ASP
{
	using System;
	using System.IO;
	using System.Runtime.CompilerServices;
	using System.Web;
	using System.Web.Helpers;
	using System.Web.Mvc;
	using System.Web.Mvc.Ajax;
	using System.Web.Mvc.Html;
	using System.Web.Routing;
	using System.Web.Security;
	using System.Web.UI;
	
	using Dravodor.JalmeZo.ObjectModel.Data;
	using JalmeZo.Web.Extenders;

	using Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient;
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
	[System.Web.WebPages.PageVirtualPathAttribute("~/Views/Version/_NewVersionButton.cshtml")]
	public class _Views_Version__NewVersionButton_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
	{
		public _Views_Version__NewVersionButton_cshtml()
		{
		}

		public override void Execute()
		{		
			
#line 6 "..\..\Views\Version\_NewVersionButton.cshtml"
  
	string controlID = Model.Prefix + "-ButtonNewVersion";

	IJalmeZoSession pSession = ViewBag.JalmeZoSession as IJalmeZoSession;
	WebClientSettings webClientSettings = ViewBag.WebClientSettings as WebClientSettings;

	bool disabled = false;
	
	using (IObjectHolder holder = pSession.OpenObject(Model.ObjectOID.ToOID()))
	{
		if(holder.IsNew) 
		{
			disabled = true;
		}
		else
		{
			IObjectPropertyHolder regRec = holder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.Document.Attributes.RegistrationRecords.Tag];
			
			if(regRec != null && regRec.Exists) 
			{
				disabled = true;
			}
		}
		if(!disabled)
		{
			IObjectPropertyHolder versionsHolder = holder[Dravodor.JalmeZo.ApplicationServer.VersionsManagement.Schema.Object.Attributes.TrackVersions.Tag];
		
			if (versionsHolder == null || !versionsHolder.Exists)
			{
				disabled = false;
			}
			else if (!versionsHolder.BoolValue)
			{
				disabled = true;
			}
			else
			{
				disabled = !pSession.ObjectDataManager.AccessControlManager.CanIModifyObjects(new DS.OID[] { holder.Id })[0];
			}
		}
	}

#line default
#line hidden

			WriteLiteral("\n\n<div");

			WriteLiteral(" class=\"btn-container\"");

			WriteAttribute("id", Tuple.Create(" id=\"", 2040), Tuple.Create("\"", 2077)
			
#line 105 "..\..\Views\Version\_NewVersionButton.cshtml"
, Tuple.Create(Tuple.Create("", 2045), Tuple.Create<System.Object, System.Int32>(controlID + "-group"
			
#line default
#line hidden
			, 2045), false)
);

			WriteLiteral(">\n\t<button");

			WriteAttribute("id", Tuple.Create(" id=\"", 2088), Tuple.Create("\"", 2112)
			
#line 106 "..\..\Views\Version\_NewVersionButton.cshtml"
, Tuple.Create(Tuple.Create("", 2093), Tuple.Create<System.Object, System.Int32>(controlID
			
#line default
#line hidden
			, 2093), false)
);

			WriteLiteral(" class=\"btn btn-default\"");

			WriteLiteral(" ");

			
#line 106 "..\..\Views\Version\_NewVersionButton.cshtml"
                                 Write((disabled ? "disabled" : string.Empty));

			
#line default
#line hidden
			WriteLiteral(" title=\"");

			
#line 106 "..\..\Views\Version\_NewVersionButton.cshtml"
                                                                         Write(JalmeZo.Web.EDMS.Views.Version.Resource.ActionCreateNewVersion);

			
#line default
#line hidden
			WriteLiteral("\">\n\t\t<img");

			WriteAttribute("src", Tuple.Create(" src=\"", 2273), Tuple.Create("\"", 2364)
			
#line 107 "..\..\Views\Version\_NewVersionButton.cshtml"
  , Tuple.Create(Tuple.Create("", 2279), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.EDMS.Content.images.newVersion_16.png")
			
#line default
#line hidden
			, 2279), false)
);

			WriteAttribute("alt", Tuple.Create(" alt=\"", 2365), Tuple.Create("\"", 2434)
			
#line 107 "..\..\Views\Version\_NewVersionButton.cshtml"
                                                                                                                                                                           , Tuple.Create(Tuple.Create("", 2371), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.EDMS.Views.Version.Resource.ActionCreateNewVersion
			
#line default
#line hidden
			, 2371), false)
);

			WriteLiteral(" />\n\t</button>\n</div>\n\n<script");

			WriteLiteral(" type=\"text/javascript\"");

			WriteLiteral(">\r\n\r\n    $(\"#");

			
#line 113 "..\..\Views\Version\_NewVersionButton.cshtml"
     Write(controlID);

			
#line default
#line hidden
			WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

			
#line 113 "..\..\Views\Version\_NewVersionButton.cshtml"
                                                        Write(controlID + "-group");

			
#line default
#line hidden
			WriteLiteral("\' });\r\n    $(\"#");

			
#line 114 "..\..\Views\Version\_NewVersionButton.cshtml"
     Write(controlID);

			
#line default
#line hidden
			WriteLiteral("\").click(function (event) {\r\n        event.preventDefault();\r\n\r\n        $.simpleA" +
"cceptDialog({\r\n            Title: \"");

			
#line 117 "..\..\Views\Version\_NewVersionButton.cshtml"
               Write(JalmeZo.Web.EDMS.Views.Version.Resource.ActionCreateNewVersion);

			
#line default
#line hidden
			WriteLiteral("\",\r\n            ShowPage: function ($wizzardDialog, compliteCallBack) {\r\n\r\n " +
"               $.ajax({\r\n                    type: \"post\",\r\n                    url: getB" +
"aseURL() + \'Version/CreateDialogNewVersion\',\r\n                    data: $.postify({" +
" documentOID: \'");

			
#line 123 "..\..\Views\Version\_NewVersionButton.cshtml"
                                                                    Write(Model.ObjectOID);

			
#line default
#line hidden
			WriteLiteral("\' }),\r\n                    success: function (data) {\r\n                   " +
"     $wizzardDialog.setPageData(data);\r\n                        compliteCallBack(" +
");\r\n                    }\r\n                });\r\n\r\n                var $span =" +
" $wizzardDialog.ApplayToAll.find(\'span\');\r\n                $span.text(\"");

			
#line 129 "..\..\Views\Version\_NewVersionButton.cshtml"
                  Write(System.Web.HttpUtility.JavaScriptStringEncode(JalmeZo.Web.EDMS.Views.Version.Resource.NewVersionBottomLabel));

			
#line default
#line hidden
			WriteLiteral("\");\r\n                var $checkBox = $wizzardDialog.ApplayToAll.find(\'input" +
"\');\r\n                $checkBox.hide();\r\n                $wizzardDialog.showApplay" +
"ToAll(true);\r\n\r\n            },\r\n            SavePage: function ($wizzardDialog, can" +
"celCallBack, compliteCallBack) {\r\n\r\n                var $textarea = $wizzardDialog.di" +
"alog.find(\'.version-comment textarea\');\r\n                var versionDescription = $te" +
"xtarea.val();\r\n\r\n                var projectAttachmentsObjectContainerAccessor = $.obj" +
"ectContainerAccessor({ objectContainer: $wizzardDialog.dialog.find(\'#ProjectAttachme" +
"ntsSelectContianer__\') });\r\n                var selectedProjectAttachmentsOIDs = proje" +
"ctAttachmentsObjectContainerAccessor.getSelectedOIDs();\r\n\r\n                var users" +
"AttachmentsObjectContainerAccessor = $.objectContainerAccessor({ objectContainer: $w" +
"izzardDialog.dialog.find(\'#UsersAttachmentsSelectContianer__\') });\r\n               " +
" var selectedUsersAttachmentsOIDs = usersAttachmentsObjectContainerAccessor.getSelect" +
"edOIDs();\r\n\r\n                $.ajax({\r\n                    type: \"POST\",\r\n           " +
"         url: getBaseURL() + \'Version/CreateNewVersion\',\r\n                    data:" +
" $.postify({ documentOID: \'");

			
#line 151 "..\..\Views\Version\_NewVersionButton.cshtml"
                                                                          Write(Model.ObjectOID);

			
#line default
#line hidden
			WriteLiteral("\', projectSelectedAttacmentsOIDs: selectedProjectAttachmentsOIDs, userSelecte" +
"dAttachmentsOIDs: selectedUsersAttachmentsOIDs, versionDescription : htmlEncode(ver" +
"sionDescription) }),\r\n                    //dataType: \"json\",\r\n                   " +
" success: function (data, textStatus) {\r\n                        if (data && data.re" +
"sult)\r\n                        {\r\n                            var objectOID = \'");

			
#line 155 "..\..\Views\Version\_NewVersionButton.cshtml"
                                             Write(Model.ObjectOID);

			
#line default
#line hidden
			WriteLiteral("\';\r\n                            var showDocumentInNewWindow = ");

			
#line 156 "..\..\Views\Version\_NewVersionButton.cshtml"
                                                      Write(webClientSettings.ShowDocumentInNewWindow.ToString().ToLower());

			
#line default
#line hidden
			WriteLiteral(";\r\n\r\n                            if(showDocumentInNewWindow)\r\n              " +
"                  showObjectBrowserFrom(objectOID);\r\n                            e" +
"lse\r\n                                showPartialByOID(objectOID, showDocumentInNewWin" +
"dow);\r\n                        }\r\n                        // Comment saved succe" +
"ssfully\r\n                        //if (typeof (complitedFunc) == \"function\")\r\n       " +
"                 //    complitedFunc();\r\n                    },\r\n                   " +
" error: function (xhr, ajaxOptions, thrownError) {\r\n                    if (window.con" +
"sole)\r\n                    window.console.log(\'Create new version - failed\');\r\n    " +
"                }\r\n                });\r\n\r\n                compliteCallBack();\r\n" +
"            }\r\n        });\r\n\r\n    });\r\n\r\n</script>\r\n");

		}
	}
}
#pragma warning restore 1591
