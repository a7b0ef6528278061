// Written for this build: the view "~/Views/Publication/_PublicationRoutePointShow.cshtml" that PublicationRoutePointPartialFormInfo
// registers and no part held: the publication point's card (read-only, as its controller opens it): the point's name and the
// folders its document is published in.
namespace JalmeZo.Web.Routes.Views.Publication
{
    using System.Linq;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Folder = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Routes.PublicationOfDocumentInFolder.Attributes.Folder;

    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Publication/_PublicationRoutePointShow.cshtml")]
    public class _Page_Views_Publication__PublicationRoutePointShow_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
        public override void Execute()
        {
            IJalmeZoSession session = ViewBag.JalmeZoSession as IJalmeZoSession;
            using (IObjectHolder point = session.OpenObject(Model.ObjectOID))
            {
                WriteLiteral("<div class=\"PublicationRoutePoint\">\r\n");
                _Row(JalmeZo.Web.Routes.Controllers.Resource.Name, point[PropertyTags.DisplayName].StringValue);
                if (point[Folder.Tag].Exists)
                    _Row(JalmeZo.Web.Routes.Views.CopyReference.Resource.FolderText, string.Join(", ", point[Folder.Tag].OIDs.Select(oid => _Name(session, oid))));
                WriteLiteral("</div>\r\n");
            }
        }

        static string _Name(IJalmeZoSession session, DS.OID oid)
        {
            using (IObjectHolder holder = session.OpenObject(oid))
                return holder[PropertyTags.DisplayName].StringValue;
        }

        void _Row(string label, string value)
        {
            WriteLiteral("\t<div class=\"form-group\"><label>");
            Write(label);
            WriteLiteral("</label> <span class=\"form-control-static\">");
            Write(value);
            WriteLiteral("</span></div>\r\n");
        }
    }
}
