#pragma warning disable 1591

namespace ASP
{
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.WebPages;
    using DS;
    using JalmeZo.Web.Helpers;
    using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
    using JalmeZo.Web.MailControls.Models.Signature;
    using System.Web.WebPages.Html;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Signature/_SignaturesControl.cshtml")]
    public class _Views_Signature__SignaturesControl_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.MailControls.Models.Signature.SignatureModel>
    {
        public _Views_Signature__SignaturesControl_cshtml()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");

            
            #line 2 "..\..\Views\Signature\_SignaturesControl.cshtml"
  
    ViewBag.Title = "SignaturesControl";

    Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession Session = ViewBag.JalmeZoSession as Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession;

    string prefixId = HashCodeHelper.GetStringHashCode(Model.OID) + "_PrefixID";

    ObjectContainerSettings objectContainerSettings = new ObjectContainerSettings
    {
        ObjectOID = Model.OID,
        Tag = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.UserFoldersStorage.Attributes.Signatures.Tag.ToStringRepresentation(),
        ParentContainerTag = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.UserFoldersStorage.Attributes.Signatures.Tag.ToStringRepresentation(),
        PrefixID = prefixId,
        ShowCheckbox = true,
        SingleSelect = Model.SingleSelect,
        PriorityTag = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Signature.Attributes.Priority.Tag.ToStringRepresentation(),
        OpenOnlyInNewTab = true,
        DisableSorting = true,
        ColumnSettings = new ObjectContainerColumnSettings[]
        {
                new ObjectContainerColumnSettings
                {
                    Columns = new ColumnSettings[]
                    {
                        new ColumnSettings
                        {
                            Tag = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID.ToStringRepresentation(),
                            Width = "24"
                        },
                        new ColumnSettings
                        {
                            Tag = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName.ToStringRepresentation(),
                            Width = "80",
                            Title = JalmeZo.Web.MailControls.Views.Resource.Name
                        },
                        new ColumnSettings
                        {
                            Tag = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Signature.Attributes.StringBody.Tag.ToStringRepresentation(),
                            Width = "500",
                            Title = JalmeZo.Web.MailControls.Views.Resource.Content
                        },
                        new ColumnSettings
                        {
                            Tag = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Signature.Attributes.Priority.Tag.ToStringRepresentation(),
                            Width = "0",
                            Title = string.Empty,
                            SortIndex = 1,
                            SortOrder = 1
                        }
                    },
                    ShowCheckbox = true
                }
        }
    };

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n<div>\r\n");

            
            #line 81 "..\..\Views\Signature\_SignaturesControl.cshtml"
Html.RenderPartial("~/Views/Signature/Buttons/_CreateButton.cshtml", objectContainerSettings);

            
            #line default
            #line hidden
            
            #line 82 "..\..\Views\Signature\_SignaturesControl.cshtml"
Html.RenderPartial("~/Views/ObjectContainer/Buttons/_DeleteButton.cshtml", objectContainerSettings);

            
            #line default
            #line hidden
            
            #line 83 "..\..\Views\Signature\_SignaturesControl.cshtml"
Html.RenderPartial("~/Views/ObjectContainer/Buttons/_RefreshButton.cshtml", objectContainerSettings);

            
            #line default
            #line hidden
            
            #line 84 "..\..\Views\Signature\_SignaturesControl.cshtml"
Html.RenderPartial("~/Views/ObjectContainer/Buttons/_PriorityUpButton.cshtml", objectContainerSettings);

            
            #line default
            #line hidden
            
            #line 85 "..\..\Views\Signature\_SignaturesControl.cshtml"
Html.RenderPartial("~/Views/ObjectContainer/Buttons/_PriorityDownButton.cshtml", objectContainerSettings);

            
            #line default
            #line hidden
WriteLiteral("\r\n</div>\r\n<div");

WriteLiteral(" style=\"clear: both;\"");

WriteLiteral("></div>\r\n\r\n");

            
            #line 90 "..\..\Views\Signature\_SignaturesControl.cshtml"
Html.RenderPartial("~/Views/ObjectContainer/_ObjectContainerInternalControl.cshtml", objectContainerSettings);

            
            #line default
            #line hidden
WriteLiteral("\r\n");

        }
    }
}
#pragma warning restore 1591
