#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.IO;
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
    
    #line 1 "..\..\Views\DocumentRegistration\_DocumentRegistrationContainerControl.cshtml"
    using JalmeZo.Web.EDMS.Models.DocumentRegistration;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Views\DocumentRegistration\_DocumentRegistrationContainerControl.cshtml"
    
    #line default
    #line hidden
    using Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient;
    using JalmeZo.Web.Extenders;
    using JalmeZo.Web.Helpers;
    using JalmeZo.Web.Models;
    using JalmeZo.Web.ObjectContainer;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/DocumentRegistration/_DocumentRegistrationContainerControl.cshtml")]
    public class _Views_DocumentRegistration__DocumentRegistrationContainerControl_cshtml : System.Web.Mvc.WebViewPage<DocumentRegistrationObjectContainerSettings>
    {
        public System.Web.WebPages.HelperResult _RenderToolBar()
        {
            return new System.Web.WebPages.HelperResult((__razor_helper_writer) => {
                
                #line 6 "..\..\Views\DocumentRegistration\_DocumentRegistrationContainerControl.cshtml"
                var showDocumentInNewWindow = (ViewBag.WebClientSettings as WebClientSettings).ShowDocumentInNewWindow;
                
                #line default
                #line hidden
                
                #line 7 "..\..\Views\DocumentRegistration\_DocumentRegistrationContainerControl.cshtml"
                string tableWrapperControlID = HashCodeHelper.GetStringHashCode(Model.ObjectContainerSettings.ObjectOID);
                
                #line default
                #line hidden
                
                #line 8 "..\..\Views\DocumentRegistration\_DocumentRegistrationContainerControl.cshtml"
                if (Model.ObjectContainerSettings.ShowButtons)
				{
					
                    
                    #line default
                    #line hidden
                    
                    #line 10 "..\..\Views\DocumentRegistration\_DocumentRegistrationContainerControl.cshtml"
                     if (Model.IsUserRegistrator)
					{
						var registrationButtonID = tableWrapperControlID + "-registrButton";

                    
                    #line default
                    #line hidden
WriteLiteralTo(__razor_helper_writer, "\t\t\t<button");

WriteLiteralTo(__razor_helper_writer, " type=\"button\"");

WriteLiteralTo(__razor_helper_writer, " class=\"btn btn-default\"");

WriteAttributeTo(__razor_helper_writer, "id", Tuple.Create(" id=\"", 831), Tuple.Create("\"", 852)
            , Tuple.Create(Tuple.Create("", 836), Tuple.Create<System.Object, System.Int32>(registrationButtonID
            , 836), false)
);

WriteAttributeTo(__razor_helper_writer, "title", Tuple.Create(" title=\"", 853), Tuple.Create("\"", 888)
            , Tuple.Create(Tuple.Create("", 861), Tuple.Create<System.Object, System.Int32>(Resources.RegisterDocument
            , 861), false)
);

WriteLiteralTo(__razor_helper_writer, ">\r\n\t\t\t\t<img");

WriteAttributeTo(__razor_helper_writer, "src", Tuple.Create(" src=\"", 900), Tuple.Create("\"", 1008)
            , Tuple.Create(Tuple.Create("", 906), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.EDMS.Content.Images.DocumentRegistration_add_16x16.png")
            , 906), false)
);

WriteAttributeTo(__razor_helper_writer, "alt", Tuple.Create(" alt=\"", 1009), Tuple.Create("\"", 1042)
            , Tuple.Create(Tuple.Create("", 1015), Tuple.Create<System.Object, System.Int32>(Resources.RegisterDocument
            , 1015), false)
);

WriteLiteralTo(__razor_helper_writer, " /> <span>");

                            
                            #line 16 "..\..\Views\DocumentRegistration\_DocumentRegistrationContainerControl.cshtml"
                                                                                                                   WriteTo(__razor_helper_writer, Resources.RegisterDocument);

                            
                            #line default
                            #line hidden
WriteLiteralTo(__razor_helper_writer, "</span>\r\n\t\t\t</button>\r\n");

WriteLiteralTo(__razor_helper_writer, "\t\t\t<script");

WriteLiteralTo(__razor_helper_writer, " type=\"text/javascript\"");

WriteLiteralTo(__razor_helper_writer, ">\r\n\t\t\t\t$(function () {\r\n\t\t\t\t\t$(\"#");

                                        
                                        #line 20 "..\..\Views\DocumentRegistration\_DocumentRegistrationContainerControl.cshtml"
                                                  WriteTo(__razor_helper_writer, registrationButtonID);

                                        
                                        #line default
                                        #line hidden
WriteLiteralTo(__razor_helper_writer, "\").tooltip({ placement: \'bottom\', container: \'#");

                                                                                                        
                                                                                                        #line 20 "..\..\Views\DocumentRegistration\_DocumentRegistrationContainerControl.cshtml"
                                                                                                                                                    WriteTo(__razor_helper_writer, registrationButtonID);

                                                                                                        
                                                                                                        #line default
                                                                                                        #line hidden
WriteLiteralTo(__razor_helper_writer, "\' });\r\n\t\t\t\t\t$(\'#");

                        
                        #line 21 "..\..\Views\DocumentRegistration\_DocumentRegistrationContainerControl.cshtml"
                      WriteTo(__razor_helper_writer, registrationButtonID);

                        
                        #line default
                        #line hidden
WriteLiteralTo(__razor_helper_writer, "\').click(function (event) {\r\n\t\t\t\t\t\tevent.preventDefault();\r\n\r\n\t\t\t\t\t\t$.ajax({\r\n\t\t\t\t\t\t\ttype: \"POST\"," +
"\r\n\t\t\t\t\t\t\turl: getBaseURL() + \'EDMS/CreateDocumentRegistrationOID\',\r\n\t\t\t\t\t\t\tdata" +
": $.postify({ documentOID: \'");

                                                            
                                                            #line 25 "..\..\Views\DocumentRegistration\_DocumentRegistrationContainerControl.cshtml"
                                             WriteTo(__razor_helper_writer, Model.ObjectContainerSettings.ObjectOID);

                                                            
                                                            #line default
                                                            #line hidden
WriteLiteralTo(__razor_helper_writer, "\' }),\r\n\t\t\t\t\t\t\t//dataType: \"json\",\r\n\t\t\t\t\t\t\tsuccess: function (data" +
") {\r\n\t\t\t\t\t\t\t\tif (data.result) {\r\n\t\t\t\t\t\t\t\t\tif (data.result.informationMes" +
"sage) {\r\n\t\t\t\t\t\t\t\t\t\tShowMessage(\"");

                                                                            
                                                                            #line 28 "..\..\Views\DocumentRegistration\_DocumentRegistrationContainerControl.cshtml"
                                                          WriteTo(__razor_helper_writer, Resources.DocumentRegistration);

                                                                            
                                                                            #line default
                                                                            #line hidden
WriteLiteralTo(__razor_helper_writer, "\", data.result.informationMessage);\r\n\t\t\t\t\t\t\t\t\t\treturn;\r\n\t\t\t\t\t\t\t\t\t}" +
"\r\n\r\n\t\t\t\t\t\t\t\t\tvar showDocumentInNewWindow = ");

                                                                           
                                                                           #line 31 "..\..\Views\DocumentRegistration\_DocumentRegistrationContainerControl.cshtml"
                                                                     WriteTo(__razor_helper_writer, showDocumentInNewWindow.ToJSBoolean());

                                                                           
                                                                           #line default
                                                                           #line hidden
WriteLiteralTo(__razor_helper_writer, ";\r\n\t\t\t\t\t\t\t\t\tsimpleObjectFormShow2($(\'#");

                                                                                  
                                                                                  #line 32 "..\..\Views\DocumentRegistration\_DocumentRegistrationContainerControl.cshtml"
                                                       WriteTo(__razor_helper_writer, registrationButtonID);

                                                                                  
                                                                                  #line default
                                                                                  #line hidden
WriteLiteralTo(__razor_helper_writer, "\'), data.result.registrationOID, true, showDocumentInNewWindow);\r\n\t\t\t\t\t\t\t\t\t" +
"return;\r\n\t\t\t\t\t\t\t\t}\r\n\r\n\t\t\t\t\t\t\t\tif (data.errorMessage) {\r\n\t\t\t\t\t\t\t\t\tShowExc" +
"eption(\'");

                                                                          
                                                                          #line 37 "..\..\Views\DocumentRegistration\_DocumentRegistrationContainerControl.cshtml"
                                                     WriteTo(__razor_helper_writer, Resources.DocumentRegistration);

                                                                          
                                                                          #line default
                                                                          #line hidden
WriteLiteralTo(__razor_helper_writer, "\', data.errorMessage, data.exception);\r\n\t\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t\t}\r\n\t" +
"\t\t\t\t\t});\r\n\t\t\t\t\t});\r\n\t\t\t\t});\r\n\t\t\t</script>\r\n");

                        
                        #line 44 "..\..\Views\DocumentRegistration\_DocumentRegistrationContainerControl.cshtml"
                    
                        
                        #line default
                        #line hidden
                    }
                    
                    #line default
                    #line hidden
                    
                    #line 51 "..\..\Views\DocumentRegistration\_DocumentRegistrationContainerControl.cshtml"

					Html.RenderPartial("~/Views/ObjectContainer/Buttons/_RefreshButton.cshtml", Model.ObjectContainerSettings);
					Html.RenderPartial("~/Views/ObjectContainer/Buttons/_FindButton.cshtml", Model.ObjectContainerSettings);
				}
				
                
                #line default
                #line hidden
            }
            );
        }
        
        public _Views_DocumentRegistration__DocumentRegistrationContainerControl_cshtml()
        {
        }
        
        public override void Execute()
        {
WriteLiteral("\r\n");

            
            #line 60 "..\..\Views\DocumentRegistration\_DocumentRegistrationContainerControl.cshtml"
 if (Model.ObjectContainerSettings.RenderMode == RenderMode.ToolbarOnly)
{
    Write(_RenderToolBar());
    return;
}

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 66 "..\..\Views\DocumentRegistration\_DocumentRegistrationContainerControl.cshtml"
 if (Model.ObjectContainerSettings.RenderMode != RenderMode.BodyOnly)
{
    Write(_RenderToolBar());

WriteLiteral("\t<div");

WriteLiteral(" style=\"clear: both;\"");

WriteLiteral("></div>\r\n");

            
            #line 69 "..\..\Views\DocumentRegistration\_DocumentRegistrationContainerControl.cshtml"
}

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 71 "..\..\Views\DocumentRegistration\_DocumentRegistrationContainerControl.cshtml"
Html.RenderPartial("~/Views/ObjectContainer/_ObjectContainerInternalControl.cshtml", Model.ObjectContainerSettings);

            
            #line default
            #line hidden
WriteLiteral("\r\n");

        }
    }
}
#pragma warning restore 1591
