namespace JalmeZo.Web.Home.Views.Home
{
    using System;
    using System.CodeDom.Compiler;
    using System.Runtime.CompilerServices;
    using System.Web.WebPages;
    using Microsoft.CSharp.RuntimeBinder;

    [PageVirtualPath("~/Views/Home/Index.cshtml")]
    [GeneratedCode("MvcRazorClassGenerator", "1.0")]
    public class _Page_Views_Home_Index_cshtml : global::System.Web.Mvc.WebViewPage<string>
    {
        public _Page_Views_Home_Index_cshtml()
        {

        }

        protected global::System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }


        public override void Execute()
        {
            WriteLiteral("\r\n");
            {
                ViewBag.Title = Resource.HomePage;
            }
            WriteLiteral("\r\n<div style=\"width:100%; height:100%;\">\r\n\t\r\n\t<div style=\"width: 800px;position: fixed; top: 50%; left: 50%; margin-top: -75px; margin-left: -400px;text-align: center;\">\r\n\t\r\n\t<h2>");
            Write(Resource.WelcomeToJalmeZo);
            WriteLiteral("</h2>\r\n\r\n\t<p>\r\n");
            base.ViewContext.Writer.Write(Resource.LearnMore);
            WriteLiteral("\t</p>\r\n\t\r\n\t<a href=\'");
            Write(Url.Content("~/ObjectBrowser"));
            WriteLiteral("\' style=\'text-decoration: none;font-size: 1.5em;\' id=\"MailLoginLink\">\r\n\t\t<span style=\'padding-left:5px;\'>Моя страница</span>\r\n\t</a>\r\n\t\r\n\t<br/>\r\n\t<a href=\'");
            Write(Url.Content("~/Settings"));
            WriteLiteral("\' style=\'text-decoration: none;font-size: 1.5em;\' id=\"MailLoginLink\">\r\n\t\t<span style=\'padding-left:5px;\'>Настройки</span>\r\n\t</a>\r\n\r\n\t</div>\r\n</div>");
        }
    }
}
#pragma warning restore 1591
