#pragma warning disable 1591

namespace ASP {
    #line hidden
    using System;
    using System.IO;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using JalmeZo.Web.Helpers;
    using JalmeZo.Web.Models;
    using JalmeZo.Web.ObjectContainer.Views.ObjectContainer.Buttons;
    using JalmeZo.Web.Routes.Models.RoutePoint;
    using JalmeZo.Web.Routes.Models.RoutePoint.Collaborators;
    using Resources = JalmeZo.Web.Routes.Resources;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/RoutePoint/Collaborators/_CollaboratorsContainerControl.cshtml")]
    public class _Views_RoutePoint_Collaborators__CollaboratorsContainerControl_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Routes.Models.RoutePoint.Collaborators.CollaboratorsObjectContainerSettings> {
        
        public System.Web.WebPages.HelperResult _RenderToolBar()
        {
            return new System.Web.WebPages.HelperResult(__razor_toolbar_writer => {
                    
            #line 11 "Views/RoutePoint/Collaborators/_CollaboratorsContainerControl.cshtml"
          
            var toolBarID = HashCodeHelper.GetStringHashCode(Model.ObjectContainerSettings.ObjectOID) + "addButtonID";
            
            #line default
            #line hidden
            
            #line 13 "Views/RoutePoint/Collaborators/_CollaboratorsContainerControl.cshtml"
      
            IJalmeZoSession session = ViewBag.JalmeZoSession as IJalmeZoSession;
            bool showInNewWindow = (ViewBag.WebClientSettings as WebClientSettings).ShowDocumentInNewWindow;
            
            #line default
            #line hidden
            
            #line 16 "Views/RoutePoint/Collaborators/_CollaboratorsContainerControl.cshtml"
             if (Model.ObjectContainerSettings.ShowButtons)
            {
                
            #line default
            #line hidden
            
            #line 18 "Views/RoutePoint/Collaborators/_CollaboratorsContainerControl.cshtml"
                 if (Model.EditCollaborators)
                {

                
            #line default
            #line hidden
WriteLiteralTo(__razor_toolbar_writer, "\t\t\t\t<button");

WriteLiteralTo(__razor_toolbar_writer, " type=\"button\"");

WriteLiteralTo(__razor_toolbar_writer, " class=\"btn btn-default\"");

WriteAttributeTo(__razor_toolbar_writer, "id", Tuple.Create(" id=\"", 908), Tuple.Create("\"", 925)
            
            #line 19 "Views/RoutePoint/Collaborators/_CollaboratorsContainerControl.cshtml"
, Tuple.Create(Tuple.Create("", 913), Tuple.Create<System.Object, System.Int32>(toolBarID
            
            #line default
            #line hidden
, 913), false)
);

WriteAttributeTo(__razor_toolbar_writer, "title", Tuple.Create(" title=\"", 926), Tuple.Create("\"", 961)
            
            #line 19 "Views/RoutePoint/Collaborators/_CollaboratorsContainerControl.cshtml"
       , Tuple.Create(Tuple.Create("", 934), Tuple.Create<System.Object, System.Int32>(Resources.AddCollaborators
            
            #line default
            #line hidden
, 934), false)
);

WriteLiteralTo(__razor_toolbar_writer, ">\r\n\t\t\t\t\t<img");

WriteAttributeTo(__razor_toolbar_writer, "src", Tuple.Create(" src=\"", 974), Tuple.Create("\"", 1074)
            
            #line 20 "Views/RoutePoint/Collaborators/_CollaboratorsContainerControl.cshtml"
, Tuple.Create(Tuple.Create("", 980), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.Routes.Content.Images.Collaborators_add_16.png")
            
            #line default
            #line hidden
, 980), false)
);

WriteAttributeTo(__razor_toolbar_writer, "alt", Tuple.Create(" alt=\"", 1075), Tuple.Create("\"", 1108)
            
            #line 20 "Views/RoutePoint/Collaborators/_CollaboratorsContainerControl.cshtml"
, Tuple.Create(Tuple.Create("", 1081), Tuple.Create<System.Object, System.Int32>(Resources.AddCollaborators
            
            #line default
            #line hidden
, 1081), false)
);

WriteLiteralTo(__razor_toolbar_writer, " /> <span>");

            
            #line 20 "Views/RoutePoint/Collaborators/_CollaboratorsContainerControl.cshtml"
                                                                                          WriteTo(__razor_toolbar_writer, Resources.AddCollaborators);

            
            #line default
            #line hidden
WriteLiteralTo(__razor_toolbar_writer, "</span>\r\n\t\t\t\t</button>\r\n");

WriteLiteralTo(__razor_toolbar_writer, "\t \t\t\t<script");

WriteLiteralTo(__razor_toolbar_writer, " type=\"text/javascript\"");

WriteLiteralTo(__razor_toolbar_writer, ">\r\n\t\t\t\t\t$(function () {\r\n\t\t\t\t\t\t$(\"#");

            
            #line 24 "Views/RoutePoint/Collaborators/_CollaboratorsContainerControl.cshtml"
          WriteTo(__razor_toolbar_writer, toolBarID);

            
            #line default
            #line hidden
WriteLiteralTo(__razor_toolbar_writer, "\").tooltip({ placement: 'bottom', container: \'#");

            
            #line 24 "Views/RoutePoint/Collaborators/_CollaboratorsContainerControl.cshtml"
                                                                                                  WriteTo(__razor_toolbar_writer, toolBarID);

            
            #line default
            #line hidden
WriteLiteralTo(__razor_toolbar_writer, "\' });\r\n\t\t\t\t\t\t$(\'#");

            
            #line 25 "Views/RoutePoint/Collaborators/_CollaboratorsContainerControl.cshtml"
                     WriteTo(__razor_toolbar_writer, toolBarID);

            
            #line default
            #line hidden
WriteLiteralTo(__razor_toolbar_writer, "').click(function (event) {\r\n\t\t\t\t\t\t\tevent.preventDefault();\r\n\r\n\t\t\t\t\t\t\temployeeSelectDialog({\r\n\t\t\t\t\t\t\t\tSingleSelect: false,\r\n\t\t\t\t\t\t\t\tShowButtons: true,\r\n\t\t\t\t\t\t\t\tFieldDisplayName: \"Исполнители\",\r\n\t\t\t\t\t\t\t\tRestriction: \"");

            
            #line 33 "Views/RoutePoint/Collaborators/_CollaboratorsContainerControl.cshtml"
												  WriteTo(__razor_toolbar_writer, Model.ObjectContainerSettings.Restriction);

            
            #line default
            #line hidden
WriteLiteralTo(__razor_toolbar_writer, "\",\r\n\t\t\t\t\t\t\t\tShowOnlyEmployees: true,\r\n\t\t\t\t\t\t\t\tUserID : \"");

            
            #line 35 "Views/RoutePoint/Collaborators/_CollaboratorsContainerControl.cshtml"
									   WriteTo(__razor_toolbar_writer, HashCodeHelper.GetUserHashCode(session));

            
            #line default
            #line hidden
WriteLiteralTo(__razor_toolbar_writer, "\",\r\n\t\t\t\t\t\t\t    PrefixID: \'");

            
            #line 36 "Views/RoutePoint/Collaborators/_CollaboratorsContainerControl.cshtml"
											WriteTo(__razor_toolbar_writer, Model.ObjectContainerSettings.PrefixID);

            
            #line default
            #line hidden
WriteLiteralTo(__razor_toolbar_writer, "\'\r\n\t\t\t\t\t\t\t},\r\n");

WriteLiteralTo(__razor_toolbar_writer, "\t\t\t\t\t\t\t");

            
            #line 39 "Views/RoutePoint/Collaborators/_CollaboratorsContainerControl.cshtml"
		   WriteTo(__razor_toolbar_writer, showInNewWindow.ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteralTo(__razor_toolbar_writer, ",\r\n\t\t\t\t\t\t\t\tfunction (result) {\r\n\t\t\t\t\t\t\t\t\taddReference(\'");

            
            #line 41 "Views/RoutePoint/Collaborators/_CollaboratorsContainerControl.cshtml"
										   WriteTo(__razor_toolbar_writer, Model.ObjectContainerSettings.ObjectOID);

            
            #line default
            #line hidden
WriteLiteralTo(__razor_toolbar_writer, "\', \'");

            
            #line 41 "Views/RoutePoint/Collaborators/_CollaboratorsContainerControl.cshtml"
																		   WriteTo(__razor_toolbar_writer, Model.ObjectContainerSettings.Tag);

            
            #line default
            #line hidden
WriteLiteralTo(__razor_toolbar_writer, "\', result, function (data){\r\n\t\t\t\t\t\t\t\t\t\tif(data && data.result) {\r\n\t\t\t\t\t\t\t\t\t\t\tReloadGrid2(\'");

            
            #line 43 "Views/RoutePoint/Collaborators/_CollaboratorsContainerControl.cshtml"
											   WriteTo(__razor_toolbar_writer, Model.ObjectContainerSettings.CurrentPageIndexID);

            
            #line default
            #line hidden
WriteLiteralTo(__razor_toolbar_writer, "\', ");

            
            #line 43 "Views/RoutePoint/Collaborators/_CollaboratorsContainerControl.cshtml"
																						  WriteTo(__razor_toolbar_writer, Model.ObjectContainerSettings.ModelInJSID);

            
            #line default
            #line hidden
WriteLiteralTo(__razor_toolbar_writer, ", \'");

            
            #line 43 "Views/RoutePoint/Collaborators/_CollaboratorsContainerControl.cshtml"
																										WriteTo(__razor_toolbar_writer, Model.ObjectContainerSettings.ObjectListID);

            
            #line default
            #line hidden
WriteLiteralTo(__razor_toolbar_writer, "\', \'");

            
            #line 43 "Views/RoutePoint/Collaborators/_CollaboratorsContainerControl.cshtml"
																																				  WriteTo(__razor_toolbar_writer, Model.ObjectContainerSettings.NavigationID);

            
            #line default
            #line hidden
WriteLiteralTo(__razor_toolbar_writer, "\');\r\n\t\t\t\t\t\t\t\t\t\t} else {\r\n\t\t\t\t\t\t\t\t\t\t\tShowException(\'");

            
            #line 45 "Views/RoutePoint/Collaborators/_CollaboratorsContainerControl.cshtml"
											   WriteTo(__razor_toolbar_writer, Resource.AddReferenceError);

            
            #line default
            #line hidden
WriteLiteralTo(__razor_toolbar_writer, "\', data.errorMessage, data.exception);\r\n\t\t\t\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t\t\t\t});\r\n\t\t\t\t\t\t\t});\r\n\t\t\t\t\t\t});\r\n\t\t\t\t\t});\r\n\t\t\t\t</script>\r\n");

            
            #line 51 "Views/RoutePoint/Collaborators/_CollaboratorsContainerControl.cshtml"
                 Html.RenderPartial("~/Views/ObjectContainer/Buttons/_DeleteButton.cshtml", Model.ObjectContainerSettings);

            
            #line default
            #line hidden
WriteLiteralTo(__razor_toolbar_writer, "\t\t\t\t<script");

WriteLiteralTo(__razor_toolbar_writer, " type=\"text/javascript\"");

WriteLiteralTo(__razor_toolbar_writer, ">\r\n\t\t\t\t\tchangeButtonText(\'");

            
            #line 53 "Views/RoutePoint/Collaborators/_CollaboratorsContainerControl.cshtml"
							 WriteTo(__razor_toolbar_writer, Model.ObjectContainerSettings.ButtonDeleteID);

            
            #line default
            #line hidden
WriteLiteralTo(__razor_toolbar_writer, "\', \'");

            
            #line 53 "Views/RoutePoint/Collaborators/_CollaboratorsContainerControl.cshtml"
																				WriteTo(__razor_toolbar_writer, Resources.DeleteCollaborators);

            
            #line default
            #line hidden
WriteLiteralTo(__razor_toolbar_writer, "\');\r\n\t\t\t\t\tchangeButtonImage(\'");

            
            #line 54 "Views/RoutePoint/Collaborators/_CollaboratorsContainerControl.cshtml"
							 WriteTo(__razor_toolbar_writer, Model.ObjectContainerSettings.ButtonDeleteID);

            
            #line default
            #line hidden
WriteLiteralTo(__razor_toolbar_writer, "\', \'");

            
            #line 54 "Views/RoutePoint/Collaborators/_CollaboratorsContainerControl.cshtml"
																				WriteTo(__razor_toolbar_writer, Url.Content("~/Content/Temp/JalmeZo.Web.Routes.Content.Images.users_delete_16.png"));

            
            #line default
            #line hidden
WriteLiteralTo(__razor_toolbar_writer, "\');\r\n\t\t\t\t</script>\r\n");

            
            #line 56 "Views/RoutePoint/Collaborators/_CollaboratorsContainerControl.cshtml"
				}
				
            
            #line default
            #line hidden
            
            #line 57 "Views/RoutePoint/Collaborators/_CollaboratorsContainerControl.cshtml"
				 Html.RenderPartial("~/Views/ObjectContainer/Buttons/_RefreshButton.cshtml", Model.ObjectContainerSettings);

            
            #line default
            #line hidden
            
            #line 58 "Views/RoutePoint/Collaborators/_CollaboratorsContainerControl.cshtml"
			}
			
            
            #line default
            #line hidden
		});
        }

        public _Views_RoutePoint_Collaborators__CollaboratorsContainerControl_cshtml() {
        }
        
        public override void Execute() {
WriteLiteral("\n");

WriteLiteral("\n");

 if (Model.ObjectContainerSettings.RenderMode == RenderMode.ToolbarOnly)
 {
	Write(_RenderToolBar());
	return;
 }

WriteLiteral("\n");

 if (Model.ObjectContainerSettings.RenderMode != RenderMode.BodyOnly)
 {
	Write(_RenderToolBar());

WriteLiteral("\t<div");

WriteLiteral(" style=\"clear: both;\"");

WriteLiteral("></div>\r\n");

 }

WriteLiteral("\n");

            
            #line 64 "Views/RoutePoint/Collaborators/_CollaboratorsContainerControl.cshtml"
Html.RenderPartial("~/Views/ObjectContainer/_ObjectContainerInternalControl.cshtml", Model.ObjectContainerSettings);

#line default
#line hidden
WriteLiteral("\n");

        }
    }
}
#pragma warning restore 1591
