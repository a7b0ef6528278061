namespace JalmeZo.Web.Settings.Views.Delegation
{
	#line 2 "..\..\Views\Delegation\_Delegation.cshtml"
	using System;
	
	#line default
	#line hidden
	using System.Collections.Generic;
	using System.Web;
	using System.Web.Helpers;
	using System.Web.Security;
	using System.Web.UI;
	using System.Web.WebPages;
	using System.Web.Mvc.Html;
	using Dravodor.JalmeZo.ObjectModel.Data;
	using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
	using Dravodor.JalmeZo.ApplicationServer.AccessControl;
	using Dravodor.JalmeZo.ApplicationServer.Converters;
	using Dravodor.JalmeZo.ObjectModel.Data.UserSettings.WebClient;
	using JalmeZo.Web.Helpers;
	using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
	using JalmeZo.Web.Extenders;
	using System.Web.Script.Serialization;
	using JalmeZo.Web.Controllers;
	using DS;
	using JalmeZo.Web.ObjectContainer.Extenders;
	
	#line 5 "..\..\Views\Delegation\_Delegation.cshtml"
	using JalmeZo.Web.ObjectContainer.Controllers;
	
	#line default
	#line hidden
	
	#line 1 "..\..\Views\Delegation\_Delegation.cshtml"
	using JalmeZo.Web.Models;
	
	#line default
	#line hidden
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
	[System.Web.WebPages.PageVirtualPathAttribute("~/Views/Delegation/_Delegation.cshtml")]
	public class _Page_Views_Delegation__Delegation_cshtml : System.Web.Mvc.WebViewPage<SettingsFormModel>
	{
		public _Page_Views_Delegation__Delegation_cshtml()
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
WriteLiteral("\n");


            
            #line 3 "..\..\Views\Delegation\_Delegation.cshtml"
  
    string userOID = Model.GetPropertyStringValue("UserOIDText");
    TPropertyTag tag = PropertyTag.FromUInt32( 907026176 );

    string prefixID = "ChangeDelegation";
    var buttonAddID = prefixID + "-" + "buttonAddID";
    var buttonDeleteID = prefixID + "-" + "buttonDeleteID";

    var objectContainerSettings = new ObjectContainerSettings 
    {
        CategoryOID = "0000000486D0DDFD0309444F85EAC6BE67AC6373",
        ObjectOID = userOID,
        Tag = tag.ToStringRepresentation(),
        PrefixID = prefixID,
        ShowCheckbox = true,
        SingleSelect = false,
        DontSaveView = true,
        ColumnSettings = new[] { new ObjectContainerColumnSettings 
        {
            Columns = new [] 
            {
                new ColumnSettings { Tag = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID.ToStringRepresentation(), Width = "24" },
                new ColumnSettings { Tag = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName.ToStringRepresentation(), Width = "500", Title = Resource.Name }
            },
            ShowCheckbox = true
        }}
    };

    var serializer = new JavaScriptSerializer();
    var usersDictionaryOID = serializer.Serialize(Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID.ToStringRepresentation());
    var webSettings = this.ViewBag.WebClientSettings as Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient.WebClientSettings;
    var showDocumentInNewWindow = webSettings.ShowDocumentInNewWindow;
    var session = this.ViewBag.JalmeZoSession as IJalmeZoSession;

#line default
#line hidden
WriteLiteral("\n<legend>");


            
            #line 42 "..\..\Views\Delegation\_Delegation.cshtml"
 Write(Resource.Delegation);

#line default
#line hidden
WriteLiteral("</legend>\n<div>");


       
            
            #line 43 "..\..\Views\Delegation\_Delegation.cshtml"
  Write(Resource.DelegationDesc);

#line default
#line hidden
WriteLiteral("</div>\n\r\n");


    
            
            #line 45 "..\..\Views\Delegation\_Delegation.cshtml"
Html.RenderPartial("~/Views/ObjectContainer/_ObjectContainerInternalControl.cshtml", objectContainerSettings);

#line default
#line hidden
WriteLiteral("\r\n<div style=\"float: left;\">\r\n\t<button id=\"");


        
            
            #line 47 "..\..\Views\Delegation\_Delegation.cshtml"
       Write(buttonAddID);

#line default
#line hidden
WriteLiteral("\" type=\"button\" class=\"btn btn-default\">");


                                                               
            
            #line 47 "..\..\Views\Delegation\_Delegation.cshtml"
                                                                          Write(Resource.Add);

#line default
#line hidden
WriteLiteral("</button>\r\n\t<button id=\"");


                                                        
            
            #line 48 "..\..\Views\Delegation\_Delegation.cshtml"
                                                   Write(buttonDeleteID);

#line default
#line hidden
WriteLiteral("\" type=\"button\" class=\"btn btn-default\">");


                                                                      
            
            #line 48 "..\..\Views\Delegation\_Delegation.cshtml"
                                                                                 Write(Resource.Remove);

#line default
#line hidden
WriteLiteral("</button>\r\n</div>\r\n\r\n<script type=\"text/javascript\">\r\n\r\n\t$(\"#");


        
            
            #line 53 "..\..\Views\Delegation\_Delegation.cshtml"
   Write(buttonAddID);

#line default
#line hidden
WriteLiteral("\").click(function (event) {\r\n\t\tevent.preventDefault();\r\n\t\taddUser();\r\n\t});\r\n\r\n\t$(\"#");


        
            
            #line 58 "..\..\Views\Delegation\_Delegation.cshtml"
   Write(buttonDeleteID);

#line default
#line hidden
WriteLiteral("\").click(function (event) {\r\n\t\tevent.preventDefault();\r\n\t\tremoveUser();\r\n\t});\r\n\r\n\tfunction addUser() {\r\n\r\n\t\tusersSelectDialog({\r\n\t\t\tFieldDisplayName: \'");


        
            
            #line 67 "..\..\Views\Delegation\_Delegation.cshtml"
                          Write(Resource.DelegationDialogTitle);

#line default
#line hidden
WriteLiteral("\',\r\n\t\t\tUserID : \"");


        
            
            #line 68 "..\..\Views\Delegation\_Delegation.cshtml"
  Write(HashCodeHelper.GetUserHashCode(session));

#line default
#line hidden
WriteLiteral("\"\r\n\t\t},\r\n\t\t");


    
            
            #line 70 "..\..\Views\Delegation\_Delegation.cshtml"
Write(showDocumentInNewWindow.ToString().ToLower());

#line default
#line hidden
WriteLiteral(",\n\t\t\tfunction (result) {\n\t\t\t\taddUsersToList(result);\n\t\t});\r\n\t}\r\n\r\n\tfunction addUsersToList(selectedOIDs)\r\n\t{\r\n\t\t$.ajax({\r\n\t\t\ttype: \"POST\",\r\n\t\t\turl: getBaseURL() + \'Settings/AddUsersToDelegation\',\r\n\t\t\tdata: $.postify({ selectedOIDsText: selectedOIDs }),\r\n\t\t\tsuccess: function (data, textStatus) {\r\n\t\t\t\tif (data && data.errorMessage)\r\n\t\t\t\t\tShowException(\"");


        
            
            #line 82 "..\..\Views\Delegation\_Delegation.cshtml"
            Write(Resource.FailedSaveSettings);

#line default
#line hidden
WriteLiteral("\", data.errorMessage, data.exception);\r\n\t\t\t\telse\r\n\t\t\t\t\tReloadGrid2(\'");


        
            
            #line 84 "..\..\Views\Delegation\_Delegation.cshtml"
             Write(objectContainerSettings.CurrentPageIndexID);

#line default
#line hidden
WriteLiteral("\', ");


                                                            
            
            #line 84 "..\..\Views\Delegation\_Delegation.cshtml"
                                                                                      Write(objectContainerSettings.ModelInJSID);

#line default
#line hidden
WriteLiteral(", \'");


                                                                                                                              
            
            #line 84 "..\..\Views\Delegation\_Delegation.cshtml"
                                                                                                                                         Write(objectContainerSettings.ObjectListID);

#line default
#line hidden
WriteLiteral("\', \'");


                                                                                                                                                                    
            
            #line 84 "..\..\Views\Delegation\_Delegation.cshtml"
                                                                                                                                                                               Write(objectContainerSettings.NavigationID);

#line default
#line hidden
WriteLiteral("\');\r\n\t\t\t}\r\n\t\t});\r\n\t}\r\n\r\n\tfunction removeUser() {\r\n\t\t$.ajax({\r\n\t\t\ttype: \"POST\",\r\n\t\t\turl: getBaseURL() + \'Settings/DeleteUsersFromDelegation\',\r\n\t\t\tdata: $.postify({ selectedOIDsText: ");


        
            
            #line 92 "..\..\Views\Delegation\_Delegation.cshtml"
                             Write(objectContainerSettings.SelectesOIDs);

#line default
#line hidden
WriteLiteral(" }),\r\n\t\t\tsuccess: function (data, textStatus) {\r\n\t\t\t\tif (data && data.errorMessage)\r\n\t\t\t\t\tShowException(\"");


            
            #line 94 "..\..\Views\Delegation\_Delegation.cshtml"
                Write(Resource.FailedSaveSettings);

#line default
#line hidden
WriteLiteral("\", data.errorMessage, data.exception);\r\n\t\t\t\telse\r\n\t\t\t\t{\r\n\t\t\t\t\t");


            
            #line 97 "..\..\Views\Delegation\_Delegation.cshtml"
Write(objectContainerSettings.SelectesOIDs);

#line default
#line hidden
WriteLiteral(" = new Array();\r\n\r\n\t\t\t\t\tReloadGrid2(\'");


            
            #line 99 "..\..\Views\Delegation\_Delegation.cshtml"
                     Write(objectContainerSettings.CurrentPageIndexID);

#line default
#line hidden
WriteLiteral("\', ");


                                                                  
            
            #line 99 "..\..\Views\Delegation\_Delegation.cshtml"
                                                                                            Write(objectContainerSettings.ModelInJSID);

#line default
#line hidden
WriteLiteral(", \'");


                                                                                                                                    
            
            #line 99 "..\..\Views\Delegation\_Delegation.cshtml"
                                                                                                                                               Write(objectContainerSettings.ObjectListID);

#line default
#line hidden
WriteLiteral("\', \'");


                                                                                                                                                                          
            
            #line 99 "..\..\Views\Delegation\_Delegation.cshtml"
                                                                                                                                                                                     Write(objectContainerSettings.NavigationID);

#line default
#line hidden
WriteLiteral("\');\r\n\t\t\t\t}\r\n\t\t\t}\r\n\t\t});\r\n\t}\r\n\r\n</script>");


		}
	}
}
#pragma warning restore 1591
