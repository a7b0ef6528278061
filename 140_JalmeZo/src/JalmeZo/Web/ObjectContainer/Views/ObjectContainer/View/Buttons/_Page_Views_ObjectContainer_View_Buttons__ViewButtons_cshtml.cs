namespace JalmeZo.Web.ObjectContainer.Views.ObjectContainer.View.Buttons
{
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using Dravodor.JalmeZo.ObjectModel.Data;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/ObjectContainer/View/Buttons/_ViewButtons.cshtml")]
    public class _Page_Views_ObjectContainer_View_Buttons__ViewButtons_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
        public _Page_Views_ObjectContainer_View_Buttons__ViewButtons_cshtml()
        {
        }

        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return Context.ApplicationInstance;
            }
        }

        public override void Execute()
        {
WriteLiteral("\n");


            
            #line 3 "..\..\Views\ObjectContainer\View\Buttons\_ViewButtons.cshtml"
  
    string clearButtonID = this.Model.Prefix + "clearButton";
    string resetSettingsButtonID = this.Model.Prefix + "resetSettingsButton";

            
            #line default
            #line hidden
WriteLiteral("\n<div class=\"btn-container\" id=\"");


Write( clearButtonID + "-group" );

WriteLiteral("\">\r\n\t<button id=\"");


Write( clearButtonID );

WriteLiteral("\" class=\"btn btn-default\" title=\"");


           Write( Resource.Clear );

WriteLiteral("\">\r\n\t\t<img src=\"");


           Write( Url.Content( "~/Content/Temp/JalmeZo.Web.ObjectContainer.Content.images.clear.png" ) );

WriteLiteral("\" alt=\"");


                                                                                           Write( Resource.Clear );

WriteLiteral("\" />&nbsp;\r\n\t\t");


   Write( Resource.Clear );

WriteLiteral("\r\n\t</button>\r\n</div>\r\n\r\n<div class=\"btn-container\" id=\"");


Write( resetSettingsButtonID + "-group" );

WriteLiteral("\">\r\n\t<button id=\"");


Write( resetSettingsButtonID );

WriteLiteral("\" class=\"btn btn-default\" title=\"");


           Write( Resource.RestoreSettings );

WriteLiteral("\">\r\n\t\t<img src=\"");


           Write( Url.Content( "~/Content/Temp/JalmeZo.Web.ObjectContainer.Content.images.recycle.png" ) );

WriteLiteral("\" alt=\"");


                                                                                           Write( Resource.RestoreSettings );

WriteLiteral("\" />&nbsp;\r\n\t\t");


   Write( Resource.RestoreSettings );

WriteLiteral("\r\n\t</button>\r\n</div>\r\n\r\n<script type=\"text/javascript\">\r\n\r\n\t$(\"#");


Write( clearButtonID );

WriteLiteral("\").tooltip({ placement: 'bottom', container: '#");


                                                          Write( clearButtonID + "-group" );

WriteLiteral("' });\r\n\t$(\"#");


Write( resetSettingsButtonID );

WriteLiteral("\").tooltip({ placement: 'bottom', container: '#");


                                                               Write( resetSettingsButtonID + "-group" );

WriteLiteral("' });\r\n\r\n</script>\r\n");


        }
    }
}
