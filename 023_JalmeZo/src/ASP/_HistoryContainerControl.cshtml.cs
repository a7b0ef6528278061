namespace ASP
{
  using System;
  using System.Web;
  using System.Web.Helpers;
  using System.Web.Mvc;
  using System.Web.Mvc.Ajax;
  using System.Web.Mvc.Html;
  using System.Web.Routing;
  using System.Web.Security;
  using System.Web.UI;
  using JalmeZo.Web.Extenders;
  using Dynamic = System.Dynamic;

  [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
  [System.Web.WebPages.PageVirtualPathAttribute("~/Views/_HistoryContainerControl.cshtml")]
  public class _Views__HistoryContainerControl_cshtml : System.Web.Mvc.WebViewPage<string>
  {
    public _Views__HistoryContainerControl_cshtml()
    {
    }
    public override void Execute()
    {
WriteLiteral("\n");


#line 1 "..\..\Views\_HistoryContainerControl.cshtml"
  
	Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession jalmeZoSession = ViewBag.JalmeZoSession as Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession;

	if (jalmeZoSession == null)
		return;

	DS.OID oid = Model.ToOID();
	string DisplayName = string.Empty;
	string Author = string.Empty;
	string DocumentCreationTime = string.Empty;
	string LastModificationTime = string.Empty;
	System.Data.DataRowCollection histDataRowCollection = null;

	using (Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder objectHolder = jalmeZoSession.OpenObject(oid))
	using (Dravodor.JalmeZo.History.Plugin.Data.HistoryHelper historyHelper = new Dravodor.JalmeZo.History.Plugin.Data.HistoryHelper(objectHolder))
	{
		if (historyHelper.IsObjectWithHistory && historyHelper.IsHistoryExists)
		{
			using (System.IO.FileStream fileStr = System.IO.File.Open(historyHelper.FilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
			{
				if (fileStr == null)
					return;

				using (System.IO.Stream shemaStream = historyHelper.XmlStream)
				{
					System.Data.DataTable docHistoryDataTable = new System.Data.DataTable();
					docHistoryDataTable.ReadXmlSchema(shemaStream);
					docHistoryDataTable.ReadXml(fileStr);
					histDataRowCollection = docHistoryDataTable.Rows;
				}
			}

			DisplayName = historyHelper.HistoryObject.DisplayName;
			Author = historyHelper.GetUserDisplayName(Dravodor.JalmeZo.ExternalModules.History.Schema.Entry.Attributes.Author.Tag);
			DocumentCreationTime = historyHelper.GetDateString(Dravodor.JalmeZo.ExternalModules.History.Schema.Entry.Attributes.DocumentCreationTime.Tag);
			LastModificationTime = historyHelper.GetDateString(Dravodor.JalmeZo.ExternalModules.History.Schema.Entry.Attributes.LastModificationTime.Tag);
		}
	}

#line default
#line hidden


#line 47 "..\..\Views\_HistoryContainerControl.cshtml"
   WriteLiteral("\r\n\n");

WriteLiteral("\t<div");

WriteLiteral(" class=\"container\"");

WriteLiteral(">\n");

WriteLiteral("\t\t<div");

WriteLiteral(" class=\"row rowMargin\"");

WriteLiteral(">\n");

WriteLiteral("\t\t\t<div");

WriteLiteral(" class=\"col-sm-12 col-md-2 rowText\"");

WriteLiteral(">");


#line 51 "..\..\Views\_HistoryContainerControl.cshtml"
                                                Write(JalmeZo.Web.History.Views.Resource.Name);

#line default
#line hidden
WriteLiteral(":</div><div");

WriteLiteral(" class=\"col-sm-12 col-md-10\"");

WriteLiteral("><input");

WriteLiteral(" class=\"form-control input-sm\"");

WriteLiteral(" type=\"text\"");

WriteAttribute("value", Tuple.Create(" value=\"", 1953), Tuple.Create("\"", 1973)
            
#line 51 "..\..\Views\_HistoryContainerControl.cshtml"
, Tuple.Create(Tuple.Create("", 1961), Tuple.Create<System.Object, System.Int32>(
#line default
#line hidden
#line 51 "..\..\Views\_HistoryContainerControl.cshtml"
                                                                                             DisplayName
        
#line default
#line hidden
#line 51 "..\..\Views\_HistoryContainerControl.cshtml"
, 1961), false)
            );

WriteLiteral(" disabled=\"disabled\"");

WriteLiteral("/></div>\n\t\t</div>\n");

WriteLiteral("\t\t<div");

WriteLiteral(" class=\"row rowMargin\"");

WriteLiteral(">\n");

WriteLiteral("\t\t\t<div");

WriteLiteral(" class=\"col-sm-12 col-md-2 rowText\"");

WriteLiteral(">");


#line 55 "..\..\Views\_HistoryContainerControl.cshtml"
                                                  Write(JalmeZo.Web.History.Views.Resource.Author);

#line default
#line hidden
WriteLiteral(":</div><div");

WriteLiteral(" class=\"col-sm-12 col-md-10\"");

WriteLiteral("><input");

WriteLiteral(" class=\"form-control input-sm\"");

WriteLiteral(" type=\"text\"");

WriteAttribute("value", Tuple.Create(" value=\"", 2189), Tuple.Create("\"", 2204)
            
#line 55 "..\..\Views\_HistoryContainerControl.cshtml"
, Tuple.Create(Tuple.Create("", 2197), Tuple.Create<System.Object, System.Int32>(
#line default
#line hidden
#line 55 "..\..\Views\_HistoryContainerControl.cshtml"
                                                                                        Author
        
#line default
#line hidden
#line 55 "..\..\Views\_HistoryContainerControl.cshtml"
, 2197), false)
            );

WriteLiteral(" disabled=\"disabled\"");

WriteLiteral("/></div>\n\t\t</div>\n");

WriteLiteral("\t\t<div");

WriteLiteral(" class=\"row rowMargin\"");

WriteLiteral(">\n");

WriteLiteral("\t\t\t<div");

WriteLiteral(" class=\"col-sm-12 col-md-2 rowText\"");

WriteLiteral(">");


#line 59 "..\..\Views\_HistoryContainerControl.cshtml"
                                                    Write(JalmeZo.Web.History.Views.Resource.Created);

#line default
#line hidden
WriteLiteral(":</div><div");

WriteLiteral(" class=\"col-sm-12 col-md-4\"");

WriteLiteral("><input");

WriteLiteral(" class=\"form-control input-sm\"");

WriteLiteral(" type=\"text\"");

WriteAttribute("value", Tuple.Create(" value=\"", 2420), Tuple.Create("\"", 2449)
            
#line 59 "..\..\Views\_HistoryContainerControl.cshtml"
, Tuple.Create(Tuple.Create("", 2428), Tuple.Create<System.Object, System.Int32>(
#line default
#line hidden
#line 59 "..\..\Views\_HistoryContainerControl.cshtml"
                                                                                                 DocumentCreationTime
        
#line default
#line hidden
#line 59 "..\..\Views\_HistoryContainerControl.cshtml"
, 2428), false)
            );

WriteLiteral(" disabled=\"disabled\"");

WriteLiteral("/></div>\n");

WriteLiteral("\t\t\t<div");

WriteLiteral(" class=\"col-sm-12 col-md-2 rowText\"");

WriteLiteral(">");


#line 60 "..\..\Views\_HistoryContainerControl.cshtml"
                                                    Write(JalmeZo.Web.History.Views.Resource.Modified);

#line default
#line hidden
WriteLiteral(":</div><div");

WriteLiteral(" class=\"col-sm-12 col-md-4\"");

WriteLiteral("><input");

WriteLiteral(" class=\"form-control input-sm\"");

WriteLiteral(" type=\"text\"");

WriteAttribute("value", Tuple.Create(" value=\"", 2627), Tuple.Create("\"", 2656)
            
#line 60 "..\..\Views\_HistoryContainerControl.cshtml"
, Tuple.Create(Tuple.Create("", 2635), Tuple.Create<System.Object, System.Int32>(
#line default
#line hidden
#line 60 "..\..\Views\_HistoryContainerControl.cshtml"
                                                                                                 LastModificationTime
        
#line default
#line hidden
#line 60 "..\..\Views\_HistoryContainerControl.cshtml"
, 2635), false)
            );

WriteLiteral(" disabled=\"disabled\"");

WriteLiteral("/></div>\n\t\t</div>\n\t</div>\n");

WriteLiteral("\n");

WriteLiteral("\t<div");

WriteLiteral(" class=\"HistoryTable\"");

WriteLiteral(">\n");

WriteLiteral("\t\t<table");

WriteLiteral(" class=\"table table-striped\"");

WriteLiteral(">\n");

WriteLiteral("\t\t\t<thead>\n");

WriteLiteral("\t\t\t\t<th>");


#line 65 "..\..\Views\_HistoryContainerControl.cshtml"
               Write(JalmeZo.Web.History.Views.Resource.Date);

#line default
#line hidden
WriteLiteral("</th>\n");

WriteLiteral("\t\t\t\t<th>");


#line 66 "..\..\Views\_HistoryContainerControl.cshtml"
               Write(JalmeZo.Web.History.Views.Resource.User);

#line default
#line hidden
WriteLiteral("</th>\n");

WriteLiteral("\t\t\t\t<th>");


#line 67 "..\..\Views\_HistoryContainerControl.cshtml"
               Write(JalmeZo.Web.History.Views.Resource.Executor);

#line default
#line hidden
WriteLiteral("</th>\n");

WriteLiteral("\t\t\t\t<th>");


#line 68 "..\..\Views\_HistoryContainerControl.cshtml"
               Write(JalmeZo.Web.History.Views.Resource.Description);

#line default
#line hidden
WriteLiteral("</th>\n");

WriteLiteral("\t\t\t</thead>\n");

WriteLiteral("\t\t\t<tbody>\n");

#line 70 "..\..\Views\_HistoryContainerControl.cshtml"
             if (histDataRowCollection != null)
			{
				foreach (System.Data.DataRow historyRow in histDataRowCollection)
				{

#line default
#line hidden
WriteLiteral("\t\t\t\t\t\t<tr>\r\n");

WriteLiteral("\t\t\t\t\t\t\t<td>");


#line 73 "..\..\Views\_HistoryContainerControl.cshtml"
                           Write(Html.Raw(System.DateTime.FromFileTime(long.Parse(historyRow[0] as string)).ToString()));

#line default
#line hidden
WriteLiteral("</td>\r\n");

WriteLiteral("\t\t\t\t\t\t\t<td>");


#line 74 "..\..\Views\_HistoryContainerControl.cshtml"
                           Write(historyRow[1]);

#line default
#line hidden
WriteLiteral("</td>\r\n");

WriteLiteral("\t\t\t\t\t\t\t<td>");


#line 75 "..\..\Views\_HistoryContainerControl.cshtml"
                           Write(historyRow[2]);

#line default
#line hidden
WriteLiteral("</td>\r\n");

WriteLiteral("\t\t\t\t\t\t\t<td>");


#line 76 "..\..\Views\_HistoryContainerControl.cshtml"
                           Write(Html.Raw(HttpUtility.HtmlEncode((historyRow[4] as string) ?? string.Empty).Replace(System.Environment.NewLine, "<br>")));

#line default
#line hidden
WriteLiteral("</td>\r\n");

WriteLiteral("\t\t\t\t\t\t</tr>\r\n");

#line 78 "..\..\Views\_HistoryContainerControl.cshtml"
				}
			}

#line default
#line hidden
WriteLiteral("\t\t\t</tbody>\n");

WriteLiteral("\t\t</table>\n");

WriteLiteral("\t</div>\n");

WriteLiteral("\r\n");

    }
  }
}
#pragma warning restore 1591
