/*
 * Describes a hidden partial form for route documents. It points to the _RoutesHiddenControl view,
 * is placed with PositionEnum.Hide, and has an empty name, description and icon. It registers
 * under the route document category, and its unique name is the type's full name.
 */
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules;
using JalmeZo.Web.Modules.DocumentCard;

namespace JalmeZo.Web.Routes.Models.Route
{
    public class RoutesHiddenPartialFormInfo : IPartialDocumentCardInfo
    {
        public static string FormUniqueName = typeof(RoutesHiddenPartialFormInfo).FullName;

        #region IPartialDocumentCardInfo Members
        public string URL => "~/Views/Route/_RoutesHiddenControl.cshtml";

        public Modules.Forms.PositionEnum Position => Modules.Forms.PositionEnum.Hide;

        public string Name => "";

        public string Description => "";

        public string UniqueName => FormUniqueName;

        public string Icon => "";

        public int PositionIndex => 1;

        public string[] CategoryNames
        {
            get
            {
                return new string[] { "JalmeZo.Business logic.Routes.Document" };
            }
        }

        public Modules.Forms.IPartialViewObjectController CreateObjectController(ApplicationController applicationController, 
            PartialFormModel partialFormModel)
        {
            // No object controller is created for this form, so callers get null.
            return null;
        }

        #endregion

    }
}
