namespace ASP
{
    using System;
    using System.Linq;
    using System.Net;
#line hidden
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
    using Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.TemplateLibrary;
    using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/ObjectContainer/ObjectList.cshtml")]
    public class _Views_ObjectContainer_ObjectList_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerSettings>
    {
        public _Views_ObjectContainer_ObjectList_cshtml()
        {
        }
        public override void Execute()
        {
            Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession fds = ViewBag.JalmeZoSession as Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession;
            Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient.WebClientSettings wcs = ViewBag.WebClientSettings as Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient.WebClientSettings;
            JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerHelper helper = ViewBag.ObjectContainerHelper as JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerHelper;
            bool helper_initialize = false;
            if (helper == null)
            {
                helper = new JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerHelper(fds, Model, wcs);
                helper_initialize = true;
            }


Write(Html.Hidden(Model.CurrentPageIndexID, helper.PageIndex, new { Id = Model.CurrentPageIndexID, name = "CurrentPageIndex" }));

            try
            {
                if (helper_initialize)
                {
                    helper.Initialize();
                }
                else
                {
                    helper.UpdateContainerSettings(Model);
                }
                
                if (helper.ObjectContainer == null)
                {
                    return;
                }
                
                if (!helper_initialize)
                {
                    helper.ObjectContainer.Restriction = Model.FullRestriction;
                }
                
                if (helper.Rows != null)
                {
                    foreach (JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerRowSettings row in helper.Rows)
                    {
Html.RenderPartial(helper.RowPartialUrl, row);

                    }
                }
                
WriteLiteral("\t\t<div");

WriteLiteral(" id=\"");


            
            #line 30 "..\..\Views\ObjectContainer\ObjectList.cshtml"
 Write(Model.FooterID);

            
            #line default
            #line hidden
WriteLiteral("temp\"");

WriteLiteral(" class=\"ObjectContainer-Footer\"");

WriteLiteral(" style=\"position:relative; width:100%; display:none;\"");

WriteLiteral(">\r\n\n\t\t\t<ul");

WriteLiteral(" id=\"");


            
            #line 32 "..\..\Views\ObjectContainer\ObjectList.cshtml"
 Write(Model.NavigationID);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(" class=\"pagination ObjectContainer-Navigation\"");

WriteLiteral(" style=\"margin: 0;\"");

WriteLiteral(">\r\n\n");


            
            #line 34 "..\..\Views\ObjectContainer\ObjectList.cshtml"
                 if (helper.PagedItems != null)
                {
                    for (int i = 0; i < helper.PagedItems.Length; i++)
                    {
                        if (i != 0)
                        {
Write(Html.Raw("<span> &nbsp; </span>"));

                        }

Html.RenderPartial("~/Views/ObjectContainer/_PagedListItem.cshtml", helper.PagedItems[i]);

                    }
                }

WriteLiteral("\t\t\t</ul>\n\n");


            
            #line 49 "..\..\Views\ObjectContainer\ObjectList.cshtml"
               if (!helper.IsNew)
               {

WriteLiteral("\t\t\t\t<span");

WriteLiteral(" class=\"PageCountInfo\"");

WriteLiteral(">");


                                       
            #line 51 "..\..\Views\ObjectContainer\ObjectList.cshtml"
                           Write(helper.StartPosition);

            
            #line default
            #line hidden
WriteLiteral("-");


                                                        
            #line 51 "..\..\Views\ObjectContainer\ObjectList.cshtml"
                                                Write(helper.EndPosition);

            
            #line default
            #line hidden
WriteLiteral(" ");


                                                                    
            #line 51 "..\..\Views\ObjectContainer\ObjectList.cshtml"
                                                                       Write(JalmeZo.Web.ObjectContainer.Views.ObjectContainer.Resource.Of);

            
            #line default
            #line hidden
WriteLiteral(" ");


                                                                                                
            #line 51 "..\..\Views\ObjectContainer\ObjectList.cshtml"
                                                                                                   Write(helper.ObjectContainer.Count);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n");


            
            #line 52 "..\..\Views\ObjectContainer\ObjectList.cshtml"
               }

            
            #line default
            #line hidden
WriteLiteral("\t\t</div>\r\n");


            
            #line 54 "..\..\Views\ObjectContainer\ObjectList.cshtml"
        }
        finally
        {
            if (helper_initialize)
            {
                Disposable.TryDisposeAndClear(ref helper);
            }
        }

            
            #line default
            #line hidden
WriteLiteral("\n\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n\ttry {\r\n\t\tif (typeof ");


                   
            #line 60 "..\..\Views\ObjectContainer\ObjectList.cshtml"
             Write(Model.SelectesOIDs);

            
            #line default
            #line hidden
WriteLiteral(" === \'undefined\') {\r\n");

WriteLiteral("\t\t\t");


            
            #line 61 "..\..\Views\ObjectContainer\ObjectList.cshtml"
         Write(Model.SelectesOIDs);

            
            #line default
            #line hidden
WriteLiteral(" = [];\r\n\t\t}\r\n\t\t_RefreshCheckBoxes($(\'#");


                             
            #line 63 "..\..\Views\ObjectContainer\ObjectList.cshtml"
                     Write(Model.MainDivID);

            
            #line default
            #line hidden
WriteLiteral("\').parents(\'table\'), ");


                                             
            #line 63 "..\..\Views\ObjectContainer\ObjectList.cshtml"
                                                        Write(Model.SelectesOIDs);

            
            #line default
            #line hidden
WriteLiteral(", \'");


                                                                    
            #line 63 "..\..\Views\ObjectContainer\ObjectList.cshtml"
                                                                               Write(Model.ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\', \'");


                                                                                            
            #line 63 "..\..\Views\ObjectContainer\ObjectList.cshtml"
                                                                                                        Write(Model.Tag);

            
            #line default
            #line hidden
WriteLiteral("\');\n\t} catch(e) {\r\n\t\t// Иногда нет SelectesOIDs\r\n\t}\n\n\t$(function () {\n\t\t$(\'.flag" +
"\').click(function (event){\n\t\t\tevent.stopPropagation();\n\t\t\tevent.preventDefault();\n\n\t\t" +
"\tchangeFlag($(this));\n\t\t});\n\n\t\tif($(\'#");


                        
            #line 77 "..\..\Views\ObjectContainer\ObjectList.cshtml"
           Write(Model.FooterID);

            
            #line default
            #line hidden
WriteLiteral("temp ul\').length != 0)\n\t\t{\n\t\t\t$(\'#");


              
            #line 79 "..\..\Views\ObjectContainer\ObjectList.cshtml"
     Write(Model.FooterID);

            
            #line default
            #line hidden
WriteLiteral(" ul\').replaceWith($(\'#");


                                
            #line 79 "..\..\Views\ObjectContainer\ObjectList.cshtml"
                                              Write(Model.FooterID);

            
            #line default
            #line hidden
WriteLiteral("temp ul\'));\n\t\t\t$(\'#");


               
            #line 80 "..\..\Views\ObjectContainer\ObjectList.cshtml"
      Write(Model.FooterID);

            
            #line default
            #line hidden
WriteLiteral(" ul\').parent().append($(\'#");


                                  
            #line 80 "..\..\Views\ObjectContainer\ObjectList.cshtml"
                                                Write(Model.FooterID);

            
            #line default
            #line hidden
WriteLiteral("temp span\'));\n\t\t}\n\t});\n\n</script>");

        }
    }
}
#pragma warning restore 1591
