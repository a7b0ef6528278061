#pragma warning disable 1591

namespace JalmeZo.Web.Mail.Views.Signature
{
    #line 1 "..\..\Views\Signature\_SignaturesControl.cshtml"
    using DS;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Views\Signature\_SignaturesControl.cshtml"
    using DS.Utility;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\Signature\_SignaturesControl.cshtml"
    using Dravodor.JalmeZo.ApplicationServer.Core.Constants;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\Signature\_SignaturesControl.cshtml"
    using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\Signature\_SignaturesControl.cshtml"
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Views\Signature\_SignaturesControl.cshtml"
    using Dravodor.JalmeZo.ApplicationServer.Utility;
    
    #line default
    #line hidden
    
    #line 7 "..\..\Views\Signature\_SignaturesControl.cshtml"
    using Dravodor.JalmeZo.ObjectModel.Data;
    
    #line default
    #line hidden
    
    #line 9 "..\..\Views\Signature\_SignaturesControl.cshtml"
    using JalmeZo.Web;
    
    #line default
    #line hidden
    
    #line 10 "..\..\Views\Signature\_SignaturesControl.cshtml"
    using JalmeZo.Web.Helpers;
    
    #line default
    #line hidden
    
    #line 11 "..\..\Views\Signature\_SignaturesControl.cshtml"
    using JalmeZo.Web.MailControls.Models.Signature;
    
    #line default
    #line hidden
    
    #line 12 "..\..\Views\Signature\_SignaturesControl.cshtml"
    using JalmeZo.Web.MailControls.Views;
    
    #line default
    #line hidden
    
    #line 13 "..\..\Views\Signature\_SignaturesControl.cshtml"
    using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
    
    #line default
    #line hidden
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Signature/_SignaturesControl.cshtml")]
    
    #line 1 "..\..\Views\Signature\_SignaturesControl.cshtml"
    public class _Page_Views_Signature__SignaturesControl_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.MailControls.Models.Signature.SignatureModel>
    {
        public _Page_Views_Signature__SignaturesControl_cshtml()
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
WriteLiteral("\r\n");

            
            #line 16 "..\..\Views\Signature\_SignaturesControl.cshtml"
  
    ViewBag.Title = "SignaturesControl";
    string prefixID = HashCodeHelper.GetStringHashCode(Model.OID) + "_PrefixID";
    var objectContainerSettings = new ObjectContainerSettings
    {
        ObjectOID = Model.OID,
        Tag = UserFoldersStorage.Attributes.Signatures.Tag.ToStringRepresentation(),
        ParentContainerTag = UserFoldersStorage.Attributes.Signatures.Tag.ToStringRepresentation(),
        PrefixID = prefixID,
        ShowCheckbox = true,
        SingleSelect = Model.SingleSelect,
        PriorityTag = Signature.Attributes.Priority.Tag.ToStringRepresentation(),
		OpenOnlyInNewTab = true,
        DisableSorting = true,
	    ColumnSettings = new ObjectContainerColumnSettings[] {
                new ObjectContainerColumnSettings
                {
                    Columns = new ColumnSettings[] {
                        new ColumnSettings { Tag = PropertyTags.ObjectCategoryOID.ToStringRepresentation(), Width = "24" },
                        new ColumnSettings { Tag = PropertyTags.DisplayName.ToStringRepresentation(), Width = "80", Title = Resource.Name },
                        new ColumnSettings { Tag = Signature.Attributes.StringBody.Tag.ToStringRepresentation(), Width = "500", Title = Resource.Content },
                        new ColumnSettings { Tag = Signature.Attributes.Priority.Tag.ToStringRepresentation(), Width = "0", Title = string.Empty, SortIndex = 1, SortOrder = 1}
                    },
                    ShowCheckbox = true
                },
            }
    };

            
            #line default
            #line hidden
WriteLiteral("\r\n<div>\r\n");

            
            #line 58 "..\..\Views\Signature\_SignaturesControl.cshtml"
Html.RenderPartial("~/Views/ObjectContainer/Buttons/_CreateButton.cshtml", objectContainerSettings);

            
            #line default
            #line hidden
            
            #line 59 "..\..\Views\Signature\_SignaturesControl.cshtml"
Html.RenderPartial("~/Views/ObjectContainer/Buttons/_DeleteButton.cshtml", objectContainerSettings);

            
            #line default
            #line hidden
            
            #line 60 "..\..\Views\Signature\_SignaturesControl.cshtml"
Html.RenderPartial("~/Views/ObjectContainer/Buttons/_RefreshButton.cshtml", objectContainerSettings);

            
            #line default
            #line hidden
            
            #line 61 "..\..\Views\Signature\_SignaturesControl.cshtml"
Html.RenderPartial("~/Views/ObjectContainer/Buttons/_PriorityUpButton.cshtml", objectContainerSettings);

            
            #line default
            #line hidden
            
            #line 62 "..\..\Views\Signature\_SignaturesControl.cshtml"
Html.RenderPartial("~/Views/ObjectContainer/Buttons/_PriorityDownButton.cshtml", objectContainerSettings);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n<div style=\"clear: both;\"></div>\r\n\r\n");

            
            #line 67 "..\..\Views\Signature\_SignaturesControl.cshtml"
Html.RenderPartial("~/Views/ObjectContainer/_ObjectContainerInternalControl.cshtml", objectContainerSettings);

            
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591
