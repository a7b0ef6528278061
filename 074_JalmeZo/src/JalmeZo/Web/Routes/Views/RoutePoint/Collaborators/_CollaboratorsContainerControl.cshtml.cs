#pragma warning disable 1591

namespace JalmeZo.Web.Routes.Views.RoutePoint.Collaborators
{
    #line 1 "..\..\Views\RoutePoint\Collaborators\_CollaboratorsContainerControl.cshtml"
    using System;
    
    #line default
    #line hidden
    #line 2 "..\..\Views\RoutePoint\Collaborators\_CollaboratorsContainerControl.cshtml"
    
    #line default
    #line hidden
    #line 3 "..\..\Views\RoutePoint\Collaborators\_CollaboratorsContainerControl.cshtml"
    
    #line default
    #line hidden
    #line 4 "..\..\Views\RoutePoint\Collaborators\_CollaboratorsContainerControl.cshtml"
    
    #line default
    #line hidden
    #line 5 "..\..\Views\RoutePoint\Collaborators\_CollaboratorsContainerControl.cshtml"
    
    #line default
    #line hidden
    #line 6 "..\..\Views\RoutePoint\Collaborators\_CollaboratorsContainerControl.cshtml"
    
    #line default
    #line hidden
    #line 7 "..\..\Views\RoutePoint\Collaborators\_CollaboratorsContainerControl.cshtml"
    using System.Web;
    
    #line default
    #line hidden
    #line 8 "..\..\Views\RoutePoint\Collaborators\_CollaboratorsContainerControl.cshtml"
    using System.Web.Helpers;
    
    #line default
    #line hidden
    #line 9 "..\..\Views\RoutePoint\Collaborators\_CollaboratorsContainerControl.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    #line 10 "..\..\Views\RoutePoint\Collaborators\_CollaboratorsContainerControl.cshtml"
    using System.Web.Mvc.Ajax;
    
    #line default
    #line hidden
    #line 11 "..\..\Views\RoutePoint\Collaborators\_CollaboratorsContainerControl.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    #line 12 "..\..\Views\RoutePoint\Collaborators\_CollaboratorsContainerControl.cshtml"
    using System.Web.Routing;

    #line default
    #line hidden
    
    #line 1 "..\..\Views\RoutePoint\Collaborators\_CollaboratorsContainerControl.cshtml"
    using Dravodor.JalmeZo.ObjectModel.Data;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Views\RoutePoint\Collaborators\_CollaboratorsContainerControl.cshtml"
    using Dravodor.JalmeZo.ObjectModel.Data.UserSettings.WebClient;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\RoutePoint\Collaborators\_CollaboratorsContainerControl.cshtml"
    using JalmeZo.Web.Helpers;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\RoutePoint\Collaborators\_CollaboratorsContainerControl.cshtml"
    using JalmeZo.Web.Models;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\RoutePoint\Collaborators\_CollaboratorsContainerControl.cshtml"
    using JalmeZo.Web.ObjectContainer.Views.ObjectContainer.Buttons;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Views\RoutePoint\Collaborators\_CollaboratorsContainerControl.cshtml"
    using JalmeZo.Web.Routes.Models.RoutePoint.Collaborators;
    
    #line default
    #line hidden
    using System.Web.WebPages;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/RoutePoint/Collaborators/_CollaboratorsContainerControl.cshtml")]
    public class _Page_Views_RoutePoint_Collaborators__CollaboratorsContainerControl_cshtml : System.Web.Mvc.WebViewPage<CollaboratorsObjectContainerSettings>
    {
        
        public System.Web.WebPages.HelperResult _RenderToolBar()
        {
            return new System.Web.WebPages.HelperResult(__razor_helper_writer => {
                
                #line 10 "..\..\Views\RoutePoint\Collaborators\_CollaboratorsContainerControl.cshtml"
       
	var wrapper = HashCodeHelper.GetStringHashCode(Model.ObjectContainerSettings.ObjectOID);
	var addButtonID = wrapper + "addButtonID";
	var jalmeZoSession = ViewBag.JalmeZoSession as IJalmeZoSession;
	var webClientSettings = ViewBag.WebClientSettings as WebClientSettings;

	var showDocumentInNewWindow = webClientSettings.ShowDocumentInNewWindow;
	
	
                
                #line default
                #line hidden
                
                
                #line 20 "..\..\Views\RoutePoint\Collaborators\_CollaboratorsContainerControl.cshtml"
	  if (Model.ObjectContainerSettings.ShowButtons)
	  {
		if (Model.EditCollaborators)
		{
			
                
                #line default
                #line hidden
WriteLiteralTo(__razor_helper_writer, "\t\t\t\t<button type=\"button\" class=\"btn btn-default\" id=\"");

                
                #line default
                #line hidden
                
                #line 23 "..\..\Views\RoutePoint\Collaborators\_CollaboratorsContainerControl.cshtml"
                                                                                 WriteTo(__razor_helper_writer, addButtonID);

                
                #line default
                #line hidden
WriteLiteralTo(__razor_helper_writer, "\" title=\"");

                
                #line default
                #line hidden
                
                #line 23 "..\..\Views\RoutePoint\Collaborators\_CollaboratorsContainerControl.cshtml"
                                                                                                                        WriteTo(__razor_helper_writer, Resources.AddCollaborators);

                
                #line default
                #line hidden
WriteLiteralTo(__razor_helper_writer, "\">\r\n\t\t\t\t\t<img src=\"");

                
                #line default
                #line hidden
                
                #line 24 "..\..\Views\RoutePoint\Collaborators\_CollaboratorsContainerControl.cshtml"
                             WriteTo(__razor_helper_writer, Url.Content("~/Content/Temp/JalmeZo.Web.Routes.Content.Images.Collaborators_add_16.png"));

                
                #line default
                #line hidden
WriteLiteralTo(__razor_helper_writer, "\" alt=\"");

                
                #line default
                #line hidden
                
                #line 24 "..\..\Views\RoutePoint\Collaborators\_CollaboratorsContainerControl.cshtml"
                                                                                                                                                                    WriteTo(__razor_helper_writer, Resources.AddCollaborators);

                
                #line default
                #line hidden
WriteLiteralTo(__razor_helper_writer, "\" /> <span>");

                
                #line default
                #line hidden
                
                #line 24 "..\..\Views\RoutePoint\Collaborators\_CollaboratorsContainerControl.cshtml"
                                                                                                                                                                                                                     WriteTo(__razor_helper_writer, Resources.AddCollaborators);

                
                #line default
                #line hidden
WriteLiteralTo(__razor_helper_writer, "</span>\r\n\t\t\t\t</button>\r\n");

                
                #line default
                #line hidden
WriteLiteralTo(__razor_helper_writer, "\t \t\t\t<script type=\"text/javascript\">\r\n\t\t\t\t\t$(function () {\r\n\t\t\t\t\t\t$(\"#");

                
                #line default
                #line hidden
                
                #line 27 "..\..\Views\RoutePoint\Collaborators\_CollaboratorsContainerControl.cshtml"
                          WriteTo(__razor_helper_writer, addButtonID);

                
                #line default
                #line hidden
WriteLiteralTo(__razor_helper_writer, "\").tooltip({ placement: \'bottom\', container: \'#");

                
                #line default
                #line hidden
                
                #line 27 "..\..\Views\RoutePoint\Collaborators\_CollaboratorsContainerControl.cshtml"
                                                                                       WriteTo(__razor_helper_writer, addButtonID);

                
                #line default
                #line hidden
WriteLiteralTo(__razor_helper_writer, "\' });\r\n\t\t\t\t\t\t$(\'#");

                
                #line default
                #line hidden
                
                #line 28 "..\..\Views\RoutePoint\Collaborators\_CollaboratorsContainerControl.cshtml"
               WriteTo(__razor_helper_writer, addButtonID);

                
                #line default
                #line hidden
WriteLiteralTo(__razor_helper_writer, "\').click(function (event) {\r\n\t\t\t\t\t\t\tevent.preventDefault();\r\n\r\n\t\t\t\t\t\t\temployeeSelectDialog({\r\n\t\t\t\t\t\t\t\tSingleSelect: false,\r\n\t\t\t\t\t\t\t\tShowButtons: true,\r\n\t\t\t\t\t\t\t\tFieldDisplayName: \"Исполнители\",\r\n\t\t\t\t\t\t\t\tRestriction: \"" +
"");

                
                #line default
                #line hidden
                
                #line 37 "..\..\Views\RoutePoint\Collaborators\_CollaboratorsContainerControl.cshtml"
                                        WriteTo(__razor_helper_writer, Model.ObjectContainerSettings.Restriction);

                
                #line default
                #line hidden
WriteLiteralTo(__razor_helper_writer, "\",\r\n\t\t\t\t\t\t\t\tShowOnlyEmployees: true,\r\n\t\t\t\t\t\t\t\tUserID : \"");

                
                #line default
                #line hidden
                
                #line 39 "..\..\Views\RoutePoint\Collaborators\_CollaboratorsContainerControl.cshtml"
                                     WriteTo(__razor_helper_writer, HashCodeHelper.GetUserHashCode(jalmeZoSession));

                
                #line default
                #line hidden
WriteLiteralTo(__razor_helper_writer, "\"\r\n\t\t\t\t\t\t\t},\r\n\t\t\t\t\t\t\t");

                
                #line default
                #line hidden
                
                #line 41 "..\..\Views\RoutePoint\Collaborators\_CollaboratorsContainerControl.cshtml"
                       WriteTo(__razor_helper_writer, showDocumentInNewWindow.ToString().ToLower());

                
                #line default
                #line hidden
WriteLiteralTo(__razor_helper_writer, ",\n\t\t\t\t\t\t\t\tfunction (result) {\n\t\t\t\t\t\t\t\t\taddReference(\'");

                
                #line default
                #line hidden
                
                #line 43 "..\..\Views\RoutePoint\Collaborators\_CollaboratorsContainerControl.cshtml"
                                       WriteTo(__razor_helper_writer, Model.ObjectContainerSettings.ObjectOID);

                
                #line default
                #line hidden
WriteLiteralTo(__razor_helper_writer, "\', \'");

                
                #line default
                #line hidden
                
                #line 43 "..\..\Views\RoutePoint\Collaborators\_CollaboratorsContainerControl.cshtml"
                                                                                 WriteTo(__razor_helper_writer, Model.ObjectContainerSettings.Tag);

                
                #line default
                #line hidden
WriteLiteralTo(__razor_helper_writer, "\', result, function (data){\n\t\t\t\t\t\t\t\t\t\tif(data && data.result) {\n\t\t\t\t\t\t\t\t\t\t\tReloadGrid2(\'");

                
                #line default
                #line hidden
                
                #line 45 "..\..\Views\RoutePoint\Collaborators\_CollaboratorsContainerControl.cshtml"
                                                      WriteTo(__razor_helper_writer, Model.ObjectContainerSettings.CurrentPageIndexID);

                
                #line default
                #line hidden
WriteLiteralTo(__razor_helper_writer, "\', ");

                
                #line default
                #line hidden
                
                #line 45 "..\..\Views\RoutePoint\Collaborators\_CollaboratorsContainerControl.cshtml"
                                                                                                             WriteTo(__razor_helper_writer, Model.ObjectContainerSettings.ModelInJSID);

                
                #line default
                #line hidden
WriteLiteralTo(__razor_helper_writer, ", \'");

                
                #line default
                #line hidden
                
                #line 45 "..\..\Views\RoutePoint\Collaborators\_CollaboratorsContainerControl.cshtml"
                                                                                                                                                         WriteTo(__razor_helper_writer, Model.ObjectContainerSettings.ObjectListID);

                
                #line default
                #line hidden
WriteLiteralTo(__razor_helper_writer, "\', \'");

                
                #line default
                #line hidden
                
                #line 45 "..\..\Views\RoutePoint\Collaborators\_CollaboratorsContainerControl.cshtml"
                                                                                                                                                                                                WriteTo(__razor_helper_writer, Model.ObjectContainerSettings.NavigationID);

                
                #line default
                #line hidden
WriteLiteralTo(__razor_helper_writer, "\');\n\t\t\t\t\t\t\t\t\t\t} else {\n\t\t\t\t\t\t\t\t\t\t\tShowException(\'");

                
                #line default
                #line hidden
                
                #line 47 "..\..\Views\RoutePoint\Collaborators\_CollaboratorsContainerControl.cshtml"
                                      WriteTo(__razor_helper_writer, JalmeZo.Web.ObjectContainer.Views.ObjectContainer.Buttons.Resource.AddReferenceError);

                
                #line default
                #line hidden
WriteLiteralTo(__razor_helper_writer, "\', data.errorMessage, data.exception);\n\t\t\t\t\t\t\t\t\t\t}\n\t\t\t\t\t\t\t\t\t});\n\t\t\t\t\t\t\t});\r\n\t\t\t\t\t" +
"\t});\r\n\t\t\t\t\t});\r\n\t\t\t\t</script>\r\n");


                
                #line default
                #line hidden
                
                #line 52 "..\..\Views\RoutePoint\Collaborators\_CollaboratorsContainerControl.cshtml"
		    Html.RenderPartial("~/Views/ObjectContainer/Buttons/_DeleteButton.cshtml", Model.ObjectContainerSettings); 
                
                #line default
                #line hidden
WriteLiteralTo(__razor_helper_writer, "\t\t\t\t<script type=\"text/javascript\">\r\n\t\t\t\t\tchangeButtonText(\'");

                
                #line default
                #line hidden
                
                #line 54 "..\..\Views\RoutePoint\Collaborators\_CollaboratorsContainerControl.cshtml"
                                      WriteTo(__razor_helper_writer, Model.ObjectContainerSettings.ButtonDeleteID);

                
                #line default
                #line hidden
WriteLiteralTo(__razor_helper_writer, "\', \'");

                
                #line default
                #line hidden
                
                #line 54 "..\..\Views\RoutePoint\Collaborators\_CollaboratorsContainerControl.cshtml"
                                                                              WriteTo(__razor_helper_writer, Resources.DeleteCollaborators);

                
                #line default
                #line hidden
WriteLiteralTo(__razor_helper_writer, "\');\r\n\t\t\t\t\tchangeButtonImage(\'");

                
                #line default
                #line hidden
                
                #line 55 "..\..\Views\RoutePoint\Collaborators\_CollaboratorsContainerControl.cshtml"
                                       WriteTo(__razor_helper_writer, Model.ObjectContainerSettings.ButtonDeleteID);

                
                #line default
                #line hidden
WriteLiteralTo(__razor_helper_writer, "\', \'");

                
                #line default
                #line hidden
                
                #line 55 "..\..\Views\RoutePoint\Collaborators\_CollaboratorsContainerControl.cshtml"
                                                                                 WriteTo(__razor_helper_writer, Url.Content("~/Content/Temp/JalmeZo.Web.Routes.Content.Images.users_delete_16.png"));

                
                #line default
                #line hidden
WriteLiteralTo(__razor_helper_writer, "\');\r\n\t\t\t\t</script>\r\n");

                
                #line default
                #line hidden
                
                #line 57 "..\..\Views\RoutePoint\Collaborators\_CollaboratorsContainerControl.cshtml"
		}
		
		
                
                #line default
                #line hidden
                
                #line 59 "..\..\Views\RoutePoint\Collaborators\_CollaboratorsContainerControl.cshtml"
		    Html.RenderPartial("~/Views/ObjectContainer/Buttons/_RefreshButton.cshtml", Model.ObjectContainerSettings); 
                
                #line default
                #line hidden
                
                #line 61 "..\..\Views\RoutePoint\Collaborators\_CollaboratorsContainerControl.cshtml"
	  }

                
                #line default
                #line hidden
            }
);
        }

        #line default
        #line hidden

        public _Page_Views_RoutePoint_Collaborators__CollaboratorsContainerControl_cshtml()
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
WriteLiteral("\r\n\n");

WriteLiteral("\n\n");

            
            #line 8 "..\..\Views\RoutePoint\Collaborators\_CollaboratorsContainerControl.cshtml"
      if (Model.ObjectContainerSettings.RenderMode == RenderMode.Toolbar)
	{
		Write(_RenderToolBar());
	}
	else
	{

            
            #line default
            #line hidden
WriteLiteral("\n");

            
            #line 70 "..\..\Views\RoutePoint\Collaborators\_CollaboratorsContainerControl.cshtml"
	    if (Model.ObjectContainerSettings.RenderMode != RenderMode.ContainerList)
	    {
		Write(_RenderToolBar());

WriteLiteral("\t<div style=\"clear: both;\"></div>\r\n");

            
            #line default
            #line hidden
            
            #line 74 "..\..\Views\RoutePoint\Collaborators\_CollaboratorsContainerControl.cshtml"
	    }

            
            #line default
            #line hidden
WriteLiteral("\n");

            
            #line 77 "..\..\Views\RoutePoint\Collaborators\_CollaboratorsContainerControl.cshtml"
	  Html.RenderPartial("~/Views/ObjectContainer/_ObjectContainerInternalControl.cshtml", Model.ObjectContainerSettings); 

            
            #line default
            #line hidden
            
            #line 78 "..\..\Views\RoutePoint\Collaborators\_CollaboratorsContainerControl.cshtml"
	}

            
            #line default
            #line hidden
        }
    }
}

#pragma warning restore 1591
