// Not in the first commit: ObleroController.CreateDialogSendDocumentToPortal returns this view and no file held it.
// The page of the send-to-portal dialog (_SendDocumentToPortalForSignButton): the correspondents of the correspondents' dictionary as
// checkboxes, whose ticked ones #spn_corrs_id keeps as the comma-separated list the button's script posts, and the document's files as
// the checkboxes of #ul-checkboxes.
namespace ASP
{
    using System.Linq;
    using System.Web.Mvc;
    using DS;
    using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
    using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using JalmeZo.Web.Extenders;
    using JalmeZo.Web.Oblero.Views;
    using Folder = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder;

    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Dialog/_SendDocumentToPortalForSign.cshtml")]
    public class _Views_Dialog__SendDocumentToPortalForSign_cshtml : System.Web.Mvc.WebViewPage<string>
    {
        public override void Execute()
        {
            var session = (IJalmeZoSession)ViewBag.JalmeZoSession;
            OID dictionary = CorrespondentsDictionary.Objects.ID;
            OID[] correspondents = (session.ObjectDataManager.GetExistance(dictionary)
                ? session.ObjectDataManager.GetChildren(dictionary, Folder.Attributes.Documents.Tag) : null) ?? new OID[0];
            OID[] files = session.ObjectDataManager.GetChildren(Model.ToOID(), ObjectWithAttachedFile.Attributes.AttachedFiles.Tag) ?? new OID[0];

            WriteLiteral("\n<div class=\"form-group\">\n\t<label>");
            Write(Resource.CorrespondetsText);
            WriteLiteral("</label>\n\t<input type=\"hidden\" id=\"spn_corrs_id\" value=\"\" />\n\t<ul id=\"ul-corrs\" class=\"list-unstyled\">\n");
            _WriteCheckboxes(session, correspondents);
            WriteLiteral("\t</ul>\n</div>\n<div class=\"form-group\">\n\t<label>");
            Write(Resource.SpecifyFilesText);
            WriteLiteral("</label>\n\t<ul id=\"ul-checkboxes\" class=\"list-unstyled\">\n");
            _WriteCheckboxes(session, files);
            WriteLiteral("\t</ul>\n</div>\n<script type=\"text/javascript\">\n\t$('#ul-corrs input:checkbox').change(function () {\n"
                + "\t\t$('#spn_corrs_id').val($('#ul-corrs input:checkbox:checked').map(function () { return $(this).val(); }).get().join(','));\n"
                + "\t});\n</script>\n");
        }

        void _WriteCheckboxes(IJalmeZoSession session, OID[] objects)
        {
            string[] names = objects.Length == 0 ? new string[0] : session.GetObjectsDisplayNames(objects);
            for (int i = 0; i < objects.Length; i++)
            {
                WriteLiteral("\t\t<li><label><input type=\"checkbox\" value=\"");
                Write(objects[i].ToStringRepresentation());
                WriteLiteral("\" /> ");
                Write(names[i]);
                WriteLiteral("</label></li>\n");
            }
        }
    }
}
