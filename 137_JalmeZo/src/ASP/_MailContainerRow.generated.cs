namespace ASP
{
    using System;
    using System.Linq;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using DS;
    using JalmeZo.Web.Mail.Helpers;
    using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
    using JalmeZo.Web.ObjectContainer.Extenders;
    using JalmeZo.Web.Helpers;
    using System.Web.WebPages;

    [System.CodeDom.Compiler.GeneratedCode("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/MessagingFolder/_MailContainerRow.cshtml")]
    public class _Views_MessagingFolder__MailContainerRow_cshtml : System.Web.Mvc.WebViewPage<ObjectContainerRowSettings>
    {
        public _Views_MessagingFolder__MailContainerRow_cshtml()
        {
        }

        public override void Execute()
        {
            var ObjectHolder = Model.ObjectHolder;
            var objectContainerSettings = Model.ObjectContainerSettings;
            var rowID = objectContainerSettings.GetRowID(ObjectHolder.Id);

            Boolean readed = false;
            if (ObjectHolder[PropertyTags.ObjectReaded].Exists)
            {
                readed = (Boolean)ObjectHolder[PropertyTags.ObjectReaded].BoolValue;
            }

            var columns = ObjectContainerHelper.GetColumnInfos(Model.ObjectContainerColumnSettings);

            WriteLiteral("\r\n<tr  ");
            Write(readed ? string.Empty : "class=NotReaded");
            WriteLiteral(" data-oid=\"");
            Write(ObjectHolder.Id.ToStringRepresentation());
            WriteLiteral("\" data-index=\"");
            Write(Model.Index);
            WriteLiteral("\">\r\n\t\r\n");
            WriteLiteral("\t");
            Write(ObjectContainerExtender.ObjectContainerSelectRowInput(Html, objectContainerSettings, ObjectHolder));
            WriteLiteral("\r\n\r\n");

            foreach (var col in columns)
            {
                if (col.Tag.IsEquals(PropertyTags.ObjectCategoryOID))
                {
                    string icon = MessageIconHelper.DetermMessageImageFileName(ObjectHolder, false);
                    if (string.IsNullOrWhiteSpace(icon))
                    {
                        Write(ObjectContainerExtender.ObjectContainerCategoryIconCellControl(Html, ObjectHolder));
                    }
                    else
                    {
                        string iconUrl = AdditionalContentHelper.GetAdditionalContentURL("JalmeZo.Web.Mail.Content.images." + icon);
                        Write(ObjectContainerExtender.ObjectContainerIconCellControl(Html, iconUrl, true, ""));
                    }
                }
                else
                {
                    Write(ObjectContainerExtender.ObjectContainerCellControl(Html, col, ObjectHolder));
                }
            }

            WriteLiteral("\r\n</tr>");
        }
    }
}
