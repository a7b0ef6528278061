namespace ASP
{
    using System;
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
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/ObjectContainer/PagedList.cshtml")]
    public class _Views_ObjectContainer_PagedList_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerSettings>
    {
        
public System.Web.WebPages.HelperResult _RenderPagedListItem(JalmeZo.Web.ObjectContainer.Models.ObjectContainer.PagedListItem pagedListItem, JalmeZo.Web.ObjectContainer.Models.ObjectContainer.PagedListItemType pagedListItemType, int index, bool lastItem) {
            return new System.Web.WebPages.HelperResult(__razor_helper_writer => {
                
                #line 91 "..\..\Views\ObjectContainer\PagedList.cshtml"
                 pagedListItem.Type = pagedListItemType;
        pagedListItem.PageIndex = index;

                
                #line default
                #line hidden
                
                #line 94 "..\..\Views\ObjectContainer\PagedList.cshtml"
Html.RenderPartial("~/Views/ObjectContainer/_PagedListItem.cshtml", pagedListItem);

                
                #line default
                #line hidden
                
                #line 95 "..\..\Views\ObjectContainer\PagedList.cshtml"
                if (!lastItem)
                {
                    WriteLiteralTo(__razor_helper_writer, "<span> &nbsp; </span>");
                }

                
                #line default
                #line hidden
                
                #line 96 "..\..\Views\ObjectContainer\PagedList.cshtml"
      
            });

}


        public _Views_ObjectContainer_PagedList_cshtml()
        {
        }
        public override void Execute()
        {
            
            #line 3 "..\..\Views\ObjectContainer\PagedList.cshtml"
  

    Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession fds = ViewBag.JalmeZoSession as Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession;
    Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient.WebClientSettings wcs = ViewBag.WebClientSettings as Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient.WebClientSettings;
    JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerHelper helper = ViewBag.ObjectContainerHelper as JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerHelper;
    bool helper_initialize = false;
    if (helper == null)
    {
        helper = new JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerHelper(fds, Model, wcs);
        helper_initialize = true;
    }
    int gridRowCount = wcs.GridRowCount;

    string prefix = (string.IsNullOrEmpty(Model.PrefixID) ? string.Empty : Model.PrefixID + "_") + Environment.TickCount + "_";
    string par = Model.ObjectOID + "_" + Model.Tag;
    string idStart = prefix + par;

    string idNextButton = idStart + "_" + "Next";
    string idPrevButton = idStart + "_" + "Prev";

            
            #line default
            #line hidden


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
                
                int objectCount = helper.ObjectContainer.Count;
                int pageCount = objectCount / gridRowCount;
                if (objectCount % gridRowCount != 0)
                {
                    ++pageCount;
                }

                if (pageCount < 2)
                {
                    return;
                }

                int pageIndex = Model.CurrentPageIndex ?? 1;
            
                JalmeZo.Web.ObjectContainer.Models.ObjectContainer.PagedListItem pagedListItem = new JalmeZo.Web.ObjectContainer.Models.ObjectContainer.PagedListItem()
                {
                    ModelInJSID = Model.ModelInJSID,
                    NavigationID = Model.NavigationID,
                    ObjectListID = Model.ObjectListID,
                    PrefixID = Model.PrefixID,
                    ObjectOID = Model.ObjectOID,
                    Tag = Model.Tag
                };

                if (string.IsNullOrEmpty(pagedListItem.PrefixID))
                {
                    pagedListItem.PrefixID = pagedListItem.NavigationID;
                }
                
                if (Model.IsMobile)
                {
            
            #line 103 "..\..\Views\ObjectContainer\PagedList.cshtml"
       Write(_RenderPagedListItem(pagedListItem, pageIndex == 1 ? PagedListItemType.Current : PagedListItemType.Number, 1, false));

            
            #line default
            #line hidden
            
            #line 104 "..\..\Views\ObjectContainer\PagedList.cshtml"
       

                    if (pageIndex > 2)
                    {
            
            #line default
            #line hidden
            
            #line 107 "..\..\Views\ObjectContainer\PagedList.cshtml"
         Write(_RenderPagedListItem(pagedListItem, PagedListItemType.Left, pageIndex - 1, false));

            
            #line default
            #line hidden
            
            #line 108 "..\..\Views\ObjectContainer\PagedList.cshtml"
       
                    }
                    if (pageIndex > 1 && pageIndex < pageCount)
                    {
            
            #line default
            #line hidden
            
            #line 111 "..\..\Views\ObjectContainer\PagedList.cshtml"
         Write(_RenderPagedListItem(pagedListItem, PagedListItemType.Current, pageIndex, false));

            
            #line default
            #line hidden
            
            #line 112 "..\..\Views\ObjectContainer\PagedList.cshtml"
       
                    }
                    if (pageIndex < pageCount - 1)
                    {
            
            #line default
            #line hidden
            
            #line 115 "..\..\Views\ObjectContainer\PagedList.cshtml"
         Write(_RenderPagedListItem(pagedListItem, PagedListItemType.Right, pageIndex + 1, false));

            
            #line default
            #line hidden
            
            #line 116 "..\..\Views\ObjectContainer\PagedList.cshtml"
       
                    }
            
            #line default
            #line hidden
            
            #line 117 "..\..\Views\ObjectContainer\PagedList.cshtml"
       Write(_RenderPagedListItem(pagedListItem, pageIndex == pageCount ? PagedListItemType.Current : PagedListItemType.Number, pageCount, true));

            
            #line default
            #line hidden
            
            #line 118 "..\..\Views\ObjectContainer\PagedList.cshtml"
       
                    return;
                }
                else
                {
                    if (pageIndex != 1)
                    {
                        pagedListItem.Type = PagedListItemType.Left;
                        pagedListItem.PageIndex = pageIndex - 1;

            
            #line default
            #line hidden
            
            #line 126 "..\..\Views\ObjectContainer\PagedList.cshtml"
           Html.RenderPartial("~/Views/ObjectContainer/_PagedListItem.cshtml", pagedListItem);

            
            #line default
            #line hidden
WriteLiteral("<span> &nbsp; </span>");

            
            #line 128 "..\..\Views\ObjectContainer\PagedList.cshtml"
          
                    }
                    if (pageIndex == 1)
                    {
                        pagedListItem.Type = PagedListItemType.Current;
                    }
                    else
                    {
                        pagedListItem.Type = PagedListItemType.Number;
                    }
                    
                    pagedListItem.PageIndex = 1;

            
            #line default
            #line hidden
            
            #line 137 "..\..\Views\ObjectContainer\PagedList.cshtml"
     Html.RenderPartial("~/Views/ObjectContainer/_PagedListItem.cshtml", pagedListItem);

            
            #line default
            #line hidden
WriteLiteral("<span> &nbsp; </span>");

            
            #line 138 "..\..\Views\ObjectContainer\PagedList.cshtml"
    

                    if (pageCount >= 3)
                    {
                        bool isDots = false;
                        for (int i = 2; i < pageCount; ++i)
                        {
                            if (i < pageIndex - 2 || pageIndex + 2 < i)
                            {
                                if (!isDots)
                                {
                                    pagedListItem.Type = PagedListItemType.Dots;
                                    pagedListItem.PageIndex = i;
            
            #line default
            #line hidden
            
            #line 147 "..\..\Views\ObjectContainer\PagedList.cshtml"
             Html.RenderPartial("~/Views/ObjectContainer/_PagedListItem.cshtml", pagedListItem);

            
            #line default
            #line hidden
WriteLiteral("<span> &nbsp; </span>");

            
            #line 148 "..\..\Views\ObjectContainer\PagedList.cshtml"
            

                                    isDots = true;
                                }
                            }
                            else
                            {
                                if (pageIndex == i)
                                {
                                    pagedListItem.Type = PagedListItemType.Current;
                                }
                                else
                                {
                                    pagedListItem.Type = PagedListItemType.Number;
                                }

                                pagedListItem.PageIndex = i;
            
            #line default
            #line hidden
            
            #line 165 "..\..\Views\ObjectContainer\PagedList.cshtml"
           Html.RenderPartial("~/Views/ObjectContainer/_PagedListItem.cshtml", pagedListItem);

            
            #line default
            #line hidden
WriteLiteral("<span> &nbsp; </span>");

            
            #line 166 "..\..\Views\ObjectContainer\PagedList.cshtml"
    

                                isDots = false;
                            }
                        }
                    }

                    if (pageIndex == pageCount)
                    {
                        pagedListItem.Type = PagedListItemType.Current;
                    }
                    else
                    {
                        pagedListItem.Type = PagedListItemType.Number;
                    }

                    pagedListItem.PageIndex = pageCount;
            
            #line default
            #line hidden
            
            #line 183 "..\..\Views\ObjectContainer\PagedList.cshtml"
     Html.RenderPartial("~/Views/ObjectContainer/_PagedListItem.cshtml", pagedListItem);

            
            #line default
            #line hidden
            
            #line 184 "..\..\Views\ObjectContainer\PagedList.cshtml"
    
                    if (pageIndex != pageCount)
                    {
WriteLiteral("<span> &nbsp; </span>");

                        pagedListItem.Type = PagedListItemType.Right;
                        pagedListItem.PageIndex = pageIndex + 1;

            
            #line default
            #line hidden
            
            #line 189 "..\..\Views\ObjectContainer\PagedList.cshtml"
     

             Html.RenderPartial("~/Views/ObjectContainer/_PagedListItem.cshtml", pagedListItem);

            
            #line default
            #line hidden

            
            #line 191 "..\..\Views\ObjectContainer\PagedList.cshtml"
                    }
                }
                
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
WriteLiteral("\n");


        }
    }
}
#pragma warning restore 1591
