#pragma warning disable 1591

namespace JalmeZo.Web.History.Views
{
    #line 1 "..\..\Views\_HistoryContainerControl.cshtml"
    using System;
    
    #line default
    #line hidden
    #line 2 "..\..\Views\_HistoryContainerControl.cshtml"
    
    #line default
    #line hidden
    #line 3 "..\..\Views\_HistoryContainerControl.cshtml"
    
    #line default
    #line hidden
    #line 4 "..\..\Views\_HistoryContainerControl.cshtml"
    
    #line default
    #line hidden
    #line 5 "..\..\Views\_HistoryContainerControl.cshtml"
    using System.Web;
    
    #line default
    #line hidden
    #line 6 "..\..\Views\_HistoryContainerControl.cshtml"
    using System.Web.Helpers;
    
    #line default
    #line hidden
    #line 7 "..\..\Views\_HistoryContainerControl.cshtml"
    using System.Web.Security;
    
    #line default
    #line hidden
    #line 8 "..\..\Views\_HistoryContainerControl.cshtml"
    using System.Web.UI;
    
    #line default
    #line hidden
    #line 9 "..\..\Views\_HistoryContainerControl.cshtml"
    using System.Web.WebPages;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\_HistoryContainerControl.cshtml"
using System.Web.Mvc;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Views\_HistoryContainerControl.cshtml"
using System.Web.Mvc.Ajax;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\_HistoryContainerControl.cshtml"
using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\_HistoryContainerControl.cshtml"
using System.Web.Routing;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\_HistoryContainerControl.cshtml"
using CM.Share.Common;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Views\_HistoryContainerControl.cshtml"
using Resources.lang;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\_HistoryContainerControl.cshtml"
using JalmeZo.Web.Extenders;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Views\_HistoryContainerControl.cshtml"
using DS;
    
    #line default
    #line hidden
    
    #line 7 "..\..\Views\_HistoryContainerControl.cshtml"
using System.IO;
    
    #line default
    #line hidden
    
    #line 8 "..\..\Views\_HistoryContainerControl.cshtml"
using Dravodor.JalmeZo.ObjectModel.Data;
    
    #line default
    #line hidden
    
    #line 9 "..\..\Views\_HistoryContainerControl.cshtml"
using System.Data;
    
    #line default
    #line hidden
    
    #line 10 "..\..\Views\_HistoryContainerControl.cshtml"
using Dravodor.JalmeZo.ExternalModules.History.Schema.Entry.Attributes;
    
    #line default
    #line hidden
    
    #line 11 "..\..\Views\_HistoryContainerControl.cshtml"
using Dravodor.JalmeZo.History.Plugin.Data;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/_HistoryContainerControl.cshtml")]
    public class _Page_Views__HistoryContainerControl_cshtml : System.Web.Mvc.WebViewPage<string>
    {
        public _Page_Views__HistoryContainerControl_cshtml()
        {
        }
        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }
        public override void Execute()
        {
WriteLiteral("\n");


            
            #line 13 "..\..\Views\_HistoryContainerControl.cshtml"
  
    var session = ViewBag.JalmeZoSession as IJalmeZoSession;
    if (null == session)
    {
        return;
    }

    var modelOID = Model.ToOID();

    string name = string.Empty;
    string author = string.Empty;
    string created = string.Empty;
    string modified = string.Empty;
    DataRowCollection xmlRows = null;

    using (var holder = session.OpenObject(modelOID))
    {
        using (var historyObject = new HistoryHelper(holder))
        {
            if (historyObject.IsObjectWithHistory && historyObject.IsHistoryExists)
            {
                using (var stream = File.Open(historyObject.FilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    if (null == stream)
                    {
                        return;
                    }

                    using (Stream xmlStream = historyObject.XmlStream)
                    {
                        DataTable xmlDataTable = new DataTable();
                        xmlDataTable.ReadXmlSchema(xmlStream);
                        xmlDataTable.ReadXml(stream);
                        xmlRows = xmlDataTable.Rows;
                    }
                }

                name = historyObject.HistoryObject.DisplayName;
                author = historyObject.GetUserDisplayName(Author.Tag);
                created = historyObject.GetDateString(DocumentCreationTime.Tag);
                modified = historyObject.GetDateString(LastModificationTime.Tag);
            }
        }
    }
    
    
    #line default
    #line hidden
WriteLiteral("\n\t<div class=\"container\">\n\t\t<div class=\"row rowMargin\">\n\t\t\t<div class=\"col-sm" +
"-12 col-md-2 rowText\">");

            
            #line 55 "..\..\Views\_HistoryContainerControl.cshtml"
                                                   Write(Resource.Name);

            
            #line default
            #line hidden
WriteLiteral(":</div><div class=\"col-sm-12 col-md-10\"><input class=\"form-control input-sm\"" +
" type=\"text\" value=\"");

            
            #line 55 "..\..\Views\_HistoryContainerControl.cshtml"
                                                                                                                                                    Write(name);

            
            #line default
            #line hidden
WriteLiteral("\" disabled=\"disabled\"/></div>\n\t\t</div>\n\t\t<div class=\"row rowMargin\">\n\t\t\t<div c" +
"lass=\"col-sm-12 col-md-2 rowText\">");

            
            #line 58 "..\..\Views\_HistoryContainerControl.cshtml"
                                                   Write(Resource.Author);

            
            #line default
            #line hidden
WriteLiteral(":</div><div class=\"col-sm-12 col-md-10\"><input class=\"form-control input-sm\" ty" +
"pe=\"text\" value=\"");

            
            #line 58 "..\..\Views\_HistoryContainerControl.cshtml"
                                                                                                                                                      Write(author);

            
            #line default
            #line hidden
WriteLiteral("\" disabled=\"disabled\"/></div>\n\t\t</div>\n\t\t<div class=\"row rowMargin\">\n\t\t\t<div cla" +
"ss=\"col-sm-12 col-md-2 rowText\">");

            
            #line 61 "..\..\Views\_HistoryContainerControl.cshtml"
                                                   Write(Resource.Created);

            
            #line default
            #line hidden
WriteLiteral(":</div><div class=\"col-sm-12 col-md-4\"><input class=\"form-control input-sm\" typ" +
"e=\"text\" value=\"");

            
            #line 61 "..\..\Views\_HistoryContainerControl.cshtml"
                                                                                                                                                     Write(created);

            
            #line default
            #line hidden
WriteLiteral("\" disabled=\"disabled\"/></div>\n\t\t\t<div class=\"col-sm-12 col-md-2 rowText\">");

            
            #line 62 "..\..\Views\_HistoryContainerControl.cshtml"
                                                   Write(Resource.Modified);

            
            #line default
            #line hidden
WriteLiteral(":</div><div class=\"col-sm-12 col-md-4\"><input class=\"form-control input-sm\" ty" +
"pe=\"text\" value=\"");

            
            #line 62 "..\..\Views\_HistoryContainerControl.cshtml"
                                                                                                                                                      Write(modified);

            
            #line default
            #line hidden
WriteLiteral("\" disabled=\"disabled\"/></div>\n\t\t</div>\n\t</div>\n\n\t<div class=\"HistoryTable\">\n\t\t" +
"<table class=\"table table-striped\">\n\t\t\t<thead>\n\t\t\t\t<th>");

            
            #line 68 "..\..\Views\_HistoryContainerControl.cshtml"
          Write(Resource.Date);

            
            #line default
            #line hidden
WriteLiteral("</th>\n\t\t\t\t<th>");

            
            #line 69 "..\..\Views\_HistoryContainerControl.cshtml"
          Write(Resource.User);

            
            #line default
            #line hidden
WriteLiteral("</th>\n\t\t\t\t<th>");

            
            #line 70 "..\..\Views\_HistoryContainerControl.cshtml"
          Write(Resource.Executor);

            
            #line default
            #line hidden
WriteLiteral("</th>\n\t\t\t\t<th>");

            
            #line 71 "..\..\Views\_HistoryContainerControl.cshtml"
          Write(Resource.Description);

            
            #line default
            #line hidden
WriteLiteral("</th>\n\t\t\t</thead>\n\t\t\t<tbody>\n");

            
            #line 73 "..\..\Views\_HistoryContainerControl.cshtml"
                 if (xmlRows != null)
                {
                    foreach (DataRow row in xmlRows)
                    {

            
            #line default
            #line hidden
WriteLiteral("\t\t\t\t\t\t<tr>\r\n\t\t\t\t\t\t\t<td>");

            
            #line 77 "..\..\Views\_HistoryContainerControl.cshtml"
                                       Write(Html.Raw(DateTime.FromFileTime(long.Parse(row[0] as string)).ToString()));

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n\t\t\t\t\t\t\t<td>");

            
            #line 78 "..\..\Views\_HistoryContainerControl.cshtml"
                                       Write(row[1]);

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n\t\t\t\t\t\t\t<td>");

            
            #line 79 "..\..\Views\_HistoryContainerControl.cshtml"
                                       Write(row[2]);

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n\t\t\t\t\t\t\t<td>");

            
            #line 80 "..\..\Views\_HistoryContainerControl.cshtml"
                                       Write(Html.Raw(HttpUtility.HtmlEncode(row[4] as string ?? string.Empty).Replace(Environment.NewLine, "<br>")));

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n\t\t\t\t\t\t</tr>\r\n");

            
            #line 82 "..\..\Views\_HistoryContainerControl.cshtml"
                    }
                }

            
            #line default
            #line hidden
WriteLiteral("\t\t\t</tbody>\n\t\t</table>\n\t</div>\n\r\n");

        }
    }
}
#pragma warning restore 1591
