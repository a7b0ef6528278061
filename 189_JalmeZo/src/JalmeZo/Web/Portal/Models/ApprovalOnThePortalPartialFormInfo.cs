/*
 * Describes the portal approval partial form to the host's form framework, using only fixed
 * property values. It places a container at the bottom with index 10, bound to the send records
 * attribute. It is rendered by the Portal controller's ApprovalOnThePortalControl action from a
 * plugin view. It lists the approval portal operators group as its user group and reports that it
 * is not shown on load. It supplies no toolbar URL, no description and no object controller.
 */
using DS;
using Dravodor.JalmeZo.ExternalModules.WebPortalApproval.Schema;
using Dravodor.JalmeZo.ExternalModules.WebPortalApproval;

using JalmeZo.Web.Modules.Containers;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules.ToolBar;

namespace JalmeZo.Web.Portal.Models
{
    public class ApprovalOnThePortalPartialFormInfo : IPartialContainerInfo, JalmeZo.Web.Modules.IControllerFormInfo
    {
        #region Public

        /// <summary>
        /// Holds the type's full name, which UniqueName returns. It is a public static field that
        /// is not readonly, so any assignment changes what UniqueName returns.
        /// </summary>
        public static string FormUniqueName = typeof(ApprovalOnThePortalPartialFormInfo).FullName;

        #endregion

        #region IPartialFormInfo implementation

        public string ToolBarUrl
        {
            get { return string.Empty; }
        }

        public string URL
        {
            get { return "~/Plugin/JalmeZo.Web.Portal.dll/JalmeZo.Web.Portal.Views._ApprovalOnThePortalControl.cshtml"; }
        }

        public PositionEnum Position
        {
            get
            {
                return PositionEnum.Bottom;                
            }
        }

        public int PositionIndex
        {
            get { return 10; }
        }

        #endregion

        #region IFormInfo implementation

        public string Name
        {
            get
            {
                return Resources.ApprovalOnThePortalPartialFormName;
            }
        }

        public string Description
        {
            get
            {
                return string.Empty;
            }
        }

        public string UniqueName
        {
            get
            {
                return FormUniqueName;
            }
        }

        public string Icon
        {
            get
            {
                return "/Content/Temp/JalmeZo.Web.Portal.Content.Images.approval_on_the_portal.png";
            }
        }

        public string[] CategoryNames
        {
            get
            {
                return new string[] { "JalmeZo.Web Portal Approval.Approval on the portal" };
            }
        }

        #endregion

        #region IControllerForm members

        /// <summary>
        /// Returns null, so this form supplies no object controller.
        /// </summary>
        public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel partialFormModel)
        {
            return null;
        }

        #endregion

        #region IPartialContainerInfo implementation

        public string ContainerTag
        {
            get
            {
                // Derived from the send records attribute tag, so it follows that tag's definition
                // rather than a literal string.
                return ApprovalOnThePortal.Attributes.SendRecords.Tag.ToStringRepresentation();
            }
        }

        public string ContainerAttributeName
        {
            get
            {
                return "Send records";
            }
        }

        #endregion

        #region public

        /// <summary>
        /// Together with ActionName, this names PortalController.ApprovalOnThePortalControl, which
        /// renders this control's partial view.
        /// </summary>
        public string ControllerName
        {
            get
            {
                return "Portal";
            }
        }

        public string ActionName
        {
            get
            {
                return "ApprovalOnThePortalControl";
            }
        }

        #endregion

        #region IPartialFormInfo implementation

        public bool ShowInLoad
        {
            get
            {
                return false;
            }
        }

        #endregion

        #region IFormInfoUserGrup implementation

        public DS.OID[] UserGroups
        {
            get
            {
                // A new array is built on each read, so editing a returned array does not change
                // later results.
                return new[]
                {
                    Groups.ApprovalPortalOperators
                };
            }
        }

        #endregion
    }
}
