namespace ASP
{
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

#line 1 "JalmeZo.Web.Mail/Views/MessagingFolder/_MailContainerMobileRow.cshtml"
    
#line default
#line hidden
        using System.Globalization;
        using System.Linq;
        using System.Web.Mvc;

    using DS;
    using JalmeZo.Web.Mail;
    using JalmeZo.Web.Mail.Helpers;
            using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
            using Dravodor.JalmeZo.ObjectModel;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using JalmeZo.Web.Extenders;
    using JalmeZo.Web.Helpers;
    using JalmeZo.Web.Models;
    using JalmeZo.Web.ObjectContainer;
    using JalmeZo.Web.ObjectContainer.Extenders;
    using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
    using ObjectContainerHelper = JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerHelper;

#line default
#line hidden

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/MessagingFolder/_MailContainerMobileRow.cshtml")]
    public class _Views_MessagingFolder__MailContainerMobileRow_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerRowSettings>
    {
        public _Views_MessagingFolder__MailContainerMobileRow_cshtml()
        {
        }
        public override void Execute()
        {
#line 5 "JalmeZo.Web.Mail/Views/MessagingFolder/_MailContainerMobileRow.cshtml"
 
    var messageHolder = Model.ObjectHolder;

    var containerSettings = Model.ObjectContainerSettings;

    bool isReaded = false;

    if (messageHolder[PropertyTags.ObjectReaded].Exists == true)
		isReaded = messageHolder[PropertyTags.ObjectReaded].BoolValue;
        
    ObjectContainerHelper.GetColumnInfos(Model.ObjectContainerColumnSettings);

    string additionalHtml = String.Empty;

    string fileName = MessageIconHelper.DetermMessageImageFileName(messageHolder, true);
    
	if (!String.IsNullOrWhiteSpace(fileName))
	{
		additionalHtml = AdditionalContentHelper.GetAdditionalContentURL("JalmeZo.Web.Mail.Content.images." + fileName);
	}

#line default
#line hidden

            WriteLiteral("\r\n\r\n<tr ");

            
            #line 29 "JalmeZo.Web.Mail/Views/MessagingFolder/_MailContainerMobileRow.cshtml"
Write(isReaded ? String.Empty : "class=NotReaded");

            
            #line default
            #line hidden
            WriteLiteral(" data-oid=\"");

            
            #line 29 "JalmeZo.Web.Mail/Views/MessagingFolder/_MailContainerMobileRow.cshtml"
                                                      Write(messageHolder.Id.ToStringRepresentation());

            
            #line default
            #line hidden
            WriteLiteral("\" data-index=\"");

            
            #line 29 "JalmeZo.Web.Mail/Views/MessagingFolder/_MailContainerMobileRow.cshtml"
                                                                            Write(Model.Index);

            
            #line default
            #line hidden
            WriteLiteral("\" data-readed=\"");

            
            #line 29 "JalmeZo.Web.Mail/Views/MessagingFolder/_MailContainerMobileRow.cshtml"
                                                                                                Write(isReaded.ToString(CultureInfo.InvariantCulture).ToLower());

            
            #line default
            #line hidden
            WriteLiteral("\">\r\n");

            WriteLiteral("\t");

            
            #line 30 "JalmeZo.Web.Mail/Views/MessagingFolder/_MailContainerMobileRow.cshtml"
Write(Html.ObjectContainerMobileCellControl(containerSettings, messageHolder, additionalHtml));

            
            #line default
            #line hidden
            WriteLiteral("\r\n</tr>\r\n");

        }
    }
}
#pragma warning restore 1591
