#pragma warning disable 1591

namespace JalmeZo.Web.ObjectContainer.Views.ObjectContainer
{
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
    using JalmeZo.Web.Extenders;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/ObjectContainer/ObjectContainerControl.cshtml")]
    public class _Page_Views_ObjectContainer_ObjectContainerControl_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerSettings>
    {
        public System.Web.WebPages.HelperResult _RenderToolBar()
        {
            return new System.Web.WebPages.HelperResult(__razor_helper_writer => {
                
                #line 69 "..\..\Views\ObjectContainer\ObjectContainerControl.cshtml"
    
	bool atGuestTime = ViewBag.IsCurrentUserGuest is bool ? ViewBag.IsCurrentUserGuest : false;

	bool strongLinksExists = false;
	bool isIsObjectNotification = false;
	// в случае гостя кнопки не отображаем
	if (!Model.ReadOnlyContainer && !atGuestTime)
	{
		// читаем структуру 
		DS.OID containerOID = Model.ObjectOID.ToOID();
		DS.TPropertyTag propTag = Model.Tag.ToPropertyTag();
		Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession session = ViewBag.JalmeZoSession as Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession;
		bool allowSavingToServer = false;
		bool canCreateObjectsInContainer = true;
		bool containerByRefs = false;
		using (Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder objHolder = session.OpenObject(containerOID))
		{
			Dravodor.JalmeZo.ObjectModel.Data.IObjectHolderExtender extender =
				objHolder as Dravodor.JalmeZo.ObjectModel.Data.IObjectHolderExtender;
			if (extender != null)
			{
				allowSavingToServer = !extender.AllowSavingToServer;
			}
			canCreateObjectsInContainer = 
				JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerHelper.
				CanCreateObjectsInContainer(objHolder, Model.CategoryOID.ToOID(), propTag);
			containerByRefs = JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerHelper.IsContainerByObjectReferences(objHolder, Model.CategoryOID.ToOID(), propTag);
			Dravodor.JalmeZo.ObjectModel.Data.IAttributeDescriptionHolder attrDescHolder = objHolder.Category[propTag];
			if (attrDescHolder != null)
			{
				strongLinksExists = session.CategoriesManager.GetAttributesDescription2(new Dravodor.JalmeZo.ObjectModel.Data.IAttributeDescriptionHolder[] { attrDescHolder })[0].LinksExists;
			}
			isIsObjectNotification = objHolder.Category.IsOrInheritedFrom("JalmeZo.Business logic.Folders with notification");
		}

		if (containerByRefs)
		{
			Html.RenderPartial("~/Views/ObjectContainer/Buttons/_AddButton.cshtml", Model);
		}
		else
		{
			if (canCreateObjectsInContainer)
			{
				Html.RenderPartial("~/Views/ObjectContainer/Buttons/_CreateButton.cshtml", Model);
			}
		}

		if (!allowSavingToServer)
		{
			Html.RenderPartial("~/Views/ObjectContainer/Buttons/_MoveButton.cshtml", Model);
		}
		Html.RenderPartial("~/Views/ObjectContainer/Buttons/_DeleteButton.cshtml", Model);
	}

	Html.RenderPartial("~/Views/ObjectContainer/Buttons/_RefreshButton.cshtml", Model);
	Html.RenderPartial("~/Views/ObjectContainer/Buttons/_FindButton.cshtml", Model);
	if (!atGuestTime)
	{
		Html.RenderPartial("~/Views/ObjectContainer/Buttons/_MarkButton.cshtml", Model);
	}

	if (strongLinksExists)
	{
		Html.RenderPartial("~/Views/ObjectContainer/Buttons/_AutoLinksButton.cshtml", Model);
	}
	if (!atGuestTime)
	{
		if (isIsObjectNotification)
		{
			Html.RenderPartial("~/Views/ObjectContainer/Buttons/_NotificationButton.cshtml", Model);
		}
		Html.RenderPartial("~/Views/ObjectContainer/Buttons/_ViewSettingsButton.cshtml", Model);
	}
		
            
            #line default
            #line hidden
            });

        }
        public _Page_Views_ObjectContainer_ObjectContainerControl_cshtml()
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

WriteLiteral("\n\n");

            
            #line 2 "..\..\Views\ObjectContainer\ObjectContainerControl.cshtml"
 if (Model.RenderMode == JalmeZo.Web.Models.RenderMode.ToolbarOnly)
{
	
            
            #line default
            #line hidden
            
            #line 3 "..\..\Views\ObjectContainer\ObjectContainerControl.cshtml"
  if (Model.ShowButtons)
	{
		
            
            #line default
            #line hidden
            
            #line 4 "..\..\Views\ObjectContainer\ObjectContainerControl.cshtml"
Write(_RenderToolBar());

            
            #line default
            #line hidden
            
            #line 4 "..\..\Views\ObjectContainer\ObjectContainerControl.cshtml"
                     
	}

            
            #line default
            #line hidden
            
            #line 6 "..\..\Views\ObjectContainer\ObjectContainerControl.cshtml"
	return;
}
else
{
	

            
            #line default
            #line hidden
WriteLiteral("\n");

            
            #line 11 "..\..\Views\ObjectContainer\ObjectContainerControl.cshtml"
	if (Model.RenderMode != JalmeZo.Web.Models.RenderMode.BodyOnly && Model.ShowButtons)
	{
		
            
            #line default
            #line hidden
            
            #line 12 "..\..\Views\ObjectContainer\ObjectContainerControl.cshtml"
Write(_RenderToolBar());

            
            #line default
            #line hidden
WriteLiteral("\t\t<div style=\"clear: both;\"></div>\n");

            
            #line 14 "..\..\Views\ObjectContainer\ObjectContainerControl.cshtml"
	}

            
            #line default
            #line hidden
WriteLiteral("\n");

            
            #line 16 "..\..\Views\ObjectContainer\ObjectContainerControl.cshtml"
	Html.RenderPartial("~/Views/ObjectContainer/_ObjectContainerInternalControl.cshtml", Model);
}

            
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591
