#pragma warning disable 1591

namespace JalmeZo.Web.Mail.Views.MessagingFolder.Buttons
{
    using System;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/MessagingFolder/Buttons/_ReplyAllButton.cshtml")]
    public class _Page_Views_MessagingFolder_Buttons__ReplyAllButton_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerSettings>
    {
        public _Page_Views_MessagingFolder_Buttons__ReplyAllButton_cshtml()
        {
        }
        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return ((System.Web.WebPages.WebPageExecutingBase)this).Context.ApplicationInstance;
            }
        }
        public override void Execute()
        {



            #line 1 "..\..\Views\MessagingFolder\Buttons\_ReplyAllButton.cshtml"
  
    var webClientSettings = ViewBag.WebClientSettings as Dravodor.JalmeZo.ObjectModel.Data.UserSettings.WebClient.WebClientSettings;
    string root_id = String.IsNullOrEmpty(Model.PrefixID) ? Model.MainDivID : Model.PrefixID;
    string btnID = root_id + "-buttonReplyAll";

            
            #line default
            #line hidden
WriteLiteral("\t<button id=\"");


            
            #line 6 "..\..\Views\MessagingFolder\Buttons\_ReplyAllButton.cshtml"
         Write(btnID);

            
            #line default
            #line hidden
WriteLiteral("\" class=\"btn btn-default\" title=\"");


            
            #line 6 "..\..\Views\MessagingFolder\Buttons\_ReplyAllButton.cshtml"
                                       Write(Resource.ReplyAll);

            
            #line default
            #line hidden
WriteLiteral("\">\r\n\t\t<img src=\"");


            
            #line 7 "..\..\Views\MessagingFolder\Buttons\_ReplyAllButton.cshtml"
          Write(Url.Content("~/Content/Temp/JalmeZo.Web.Mail.Content.images.MailReplyToAll.png"));

            
            #line default
            #line hidden
WriteLiteral("\" alt=\"");


            
            #line 7 "..\..\Views\MessagingFolder\Buttons\_ReplyAllButton.cshtml"
                                                                                               Write(Resource.ReplyAll);

            
            #line default
            #line hidden
WriteLiteral("\" />&nbsp;\r\n\t\t");


            
            #line 8 "..\..\Views\MessagingFolder\Buttons\_ReplyAllButton.cshtml"
   Write(Resource.ReplyAll);

            
            #line default
            #line hidden
WriteLiteral("\r\n\t</button>\n");


            
            #line 9 "..\..\Views\MessagingFolder\Buttons\_ReplyAllButton.cshtml"



            
            #line default
            #line hidden
WriteLiteral("\t<script type=\"text/javascript\">\n\t\t$(function () {\n\n\t\t\t$(\"#");


            
            #line 13 "..\..\Views\MessagingFolder\Buttons\_ReplyAllButton.cshtml"
         Write(btnID);

            
            #line default
            #line hidden
WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");


            
            #line 13 "..\..\Views\MessagingFolder\Buttons\_ReplyAllButton.cshtml"
                                                                                           Write(btnID);

            
            #line default
            #line hidden
WriteLiteral("\'});\n\t\t\t$(\"#");


            
            #line 14 "..\..\Views\MessagingFolder\Buttons\_ReplyAllButton.cshtml"
         Write(btnID);

            
            #line default
            #line hidden
WriteLiteral("\").click(function (event) {\n\t\t\t\tevent.preventDefault();\n\n\t\t\t\tif((");


            
            #line 17 "..\..\Views\MessagingFolder\Buttons\_ReplyAllButton.cshtml"
            Write(Model.SelectesOIDs);

            
            #line default
            #line hidden
WriteLiteral(").length != 1)\n\t\t\t\t{\n\t\t\t\t\tShowWarring(\"");


            
            #line 19 "..\..\Views\MessagingFolder\Buttons\_ReplyAllButton.cshtml"
                           Write(Resource.ReplyAll);

            
            #line default
            #line hidden
WriteLiteral("\", \"");


            
            #line 19 "..\..\Views\MessagingFolder\Buttons\_ReplyAllButton.cshtml"
                                          Write(Resource.OnlyOneAllowedToReply);

            
            #line default
            #line hidden
WriteLiteral("\");\n\t\t\t\t\treturn;\n\t\t\t\t}\n\t\t\t\tmailReplayAll(");


            
            #line 22 "..\..\Views\MessagingFolder\Buttons\_ReplyAllButton.cshtml"
                 Write(Html.Raw(Model.SelectesOIDs));

            
            #line default
            #line hidden
WriteLiteral("[0], ");


            
            #line 22 "..\..\Views\MessagingFolder\Buttons\_ReplyAllButton.cshtml"
                                                                Write(webClientSettings.ShowDocumentInNewWindow.ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral(", $(this));\n\t\t\t});\n\n\t\t});\n\n\t</script>\n");


        }
    }
}
#pragma warning restore 1591
