#pragma warning disable 1591

namespace ASP
{
    #line hidden

    using System;
    using System.Linq;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using DS;
    using JalmeZo.Web.ObjectContainer.Extenders;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/TrackingMessage/_TrackingObjectContainerRow.cshtml")]
    public class _Views_TrackingMessage__TrackingObjectContainerRow_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerRowSettings>
    {
        public _Views_TrackingMessage__TrackingObjectContainerRow_cshtml()
        {
        }
        public override void Execute()
        {

            
            #line 1 "..\..\Views\TrackingMessage\_TrackingObjectContainerRow.cshtml"
  
    Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder oh = Model.ObjectHolder;
    JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ColumnInfo[] columnInfos = JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerHelper.GetColumnInfos(Model.ObjectContainerColumnSettings);

            
            #line default
            #line hidden
WriteLiteral("\n\n<tr");

WriteLiteral(" data-oid=\"");

            
            #line 5 "..\..\Views\TrackingMessage\_TrackingObjectContainerRow.cshtml"
           Write(oh.Id.ToStringRepresentation());

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(" data-index=\"");

            
            #line 5 "..\..\Views\TrackingMessage\_TrackingObjectContainerRow.cshtml"
                                       Write(Model.Index);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(" class=\"ObjectContainer-ObjectPreview\"");

WriteLiteral(">\n");

            
            #line 6 "..\..\Views\TrackingMessage\_TrackingObjectContainerRow.cshtml"
      
        foreach (JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ColumnInfo columnInfo in columnInfos)
        {
            if (columnInfo.Index == 2)
            {
                string text = Dravodor.JalmeZo.Messaging.Plugin.Tracking.TrackingHelper.FormatStringDateString(oh, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Recipient.PR_RECIPIENT_TRACKSTATUS_DELIVERY, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Recipient.PR_RECIPIENT_TRACKSTATUS_TIME_DELIVERY);

            
            #line default
            #line hidden
            
            #line 11 "..\..\Views\TrackingMessage\_TrackingObjectContainerRow.cshtml"
           Write(Html.ObjectContainerTextCellControl(columnInfo, text));

            
            #line default
            #line hidden
            
            #line 11 "..\..\Views\TrackingMessage\_TrackingObjectContainerRow.cshtml"
                                                                
            }
            else if (columnInfo.Index == 3)
            {
                string readDate = Dravodor.JalmeZo.Messaging.Plugin.Tracking.TrackingHelper.FormatStringDateString(oh, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Recipient.PR_RECIPIENT_TRACKSTATUS_READ, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Recipient.PR_RECIPIENT_TRACKSTATUS_TIME_READ);

            
            #line default
            #line hidden
            
            #line 18 "..\..\Views\TrackingMessage\_TrackingObjectContainerRow.cshtml"
           Write(Html.ObjectContainerTextCellControl(columnInfo, readDate));

            
            #line default
            #line hidden
            
            #line 18 "..\..\Views\TrackingMessage\_TrackingObjectContainerRow.cshtml"
                                                                    
            }
            else
            {

            
            #line default
            #line hidden
            
            #line 23 "..\..\Views\TrackingMessage\_TrackingObjectContainerRow.cshtml"
           Write(Html.ObjectContainerCellControl(columnInfo, oh));

            
            #line default
            #line hidden
            
            #line 23 "..\..\Views\TrackingMessage\_TrackingObjectContainerRow.cshtml"
                               
            }
        }
    

            
            #line default
            #line hidden
WriteLiteral("</tr>");

        }
    }
}

#pragma warning restore 1591
