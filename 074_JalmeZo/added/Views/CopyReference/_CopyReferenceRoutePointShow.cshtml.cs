// Written for this build: the view "~/Views/CopyReference/_CopyReferenceRoutePointShow.cshtml" that CopyReferenceRoutePointPartialFormInfo
// registers and no part held: the copy-reference point's part of its card, the values its controller loads (the executor, the folder,
// or the folder's name with where it is looked for), read-only.
namespace JalmeZo.Web.Routes.Views.CopyReference
{
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using JalmeZo.Web.Extenders;
    using JalmeZo.Web.Routes.Models.CopyReference;

    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/CopyReference/_CopyReferenceRoutePointShow.cshtml")]
    public class _Page_Views_CopyReference__CopyReferenceRoutePointShow_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
        public override void Execute()
        {
            WriteLiteral("<div class=\"CopyReferenceRoutePoint\">\r\n");
            _Row(Resource.ExecutorText, _Name(_Value(CopyReferenceRoutePointPartialFormInfo.ExecutorRefProperyName)));
            _Row(Resource.FolderText, _Name(_Value(CopyReferenceRoutePointPartialFormInfo.FolderRefProperyName)));
            object folderName = _Value(CopyReferenceRoutePointPartialFormInfo.FoldertxtProperyName);
            if (folderName != null)
            {
                _Row(Resource.FolderNameText, (string)folderName);
                _Check(Resource.InDepartmentExecutorText, _Value(CopyReferenceRoutePointPartialFormInfo.ExecutorDeptProperyName));
                _Check(Resource.InFolderExecutorText, _Value(CopyReferenceRoutePointPartialFormInfo.ExecutorFolderProperyName));
            }
            WriteLiteral("</div>\r\n");
        }

        object _Value(string name)
        {
            return Model.GetPartialPropertyValue(CopyReferenceRoutePointPartialFormInfo.FormUniqueName, name);
        }

        string _Name(object oid)
        {
            if (!(oid is DS.OID))
                return string.Empty;
            using (IObjectHolder holder = (ViewBag.JalmeZoSession as IJalmeZoSession).OpenObject((DS.OID)oid))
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

        void _Check(string label, object value)
        {
            WriteLiteral("\t<div class=\"checkbox\"><label><input type=\"checkbox\" disabled=\"disabled\"");
            if (value is bool && (bool)value)
                WriteLiteral(" checked=\"checked\"");
            WriteLiteral(" /> ");
            Write(label);
            WriteLiteral("</label></div>\r\n");
        }
    }
}
