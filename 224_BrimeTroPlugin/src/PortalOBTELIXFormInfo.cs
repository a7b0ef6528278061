/*
 * Registers a single inplace form, created as a new PortalOBTELIXForm on each request, with high
 * priority. It is bound to the "BrimeTro.OBTELIXPortal.Settings" category and offered only to the
 * administrators group. Its identity and texts come from the form's type name and one resource
 * string. Its command set is just the base properties control actions, with no form-specific
 * commands.
 */
using System.Drawing;
using FIAS = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

namespace BrimeTro.Plugin
{
    /// <summary>
    /// Contains "single" form under "form type (IFormInfo) - context (context name) - category (category name:attribBme)" path
    /// </summary>
    public class PortalOBTELIXFormInfo : IFormInfo, Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.IExtensionContextInfo, ICommandsInfo, IFormInfoUserGroup
    {
        /// <summary>
        /// Derived from the form type's full name, so this info and the form share one identifier;
        /// renaming or moving the form class changes it.
        /// </summary>
        public static readonly string UniqueName = typeof(PortalOBTELIXForm).FullName;

        #region IFormInfo Members

        public FormContext Context => FormContext.Inplace;

        public FormPriority Priority => FormPriority.High;

        public IForm CreateInstance()
        {
            return new PortalOBTELIXForm();
        } // CreateInstance(..)

        /// <summary>
        /// NOT SUPPORTED
        /// </summary>
        /// <returns></returns>
        public IFormInfo Clone()
        {
            return null;
        } // Clone(..)

        public Image Icon => null;
        #endregion

        #region IExtensionContextInfo Members

        /// <summary>
        /// Explicit implementation returning the static UniqueName; Name and Description below both
        /// resolve to the same resource text.
        /// </summary>
        string Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.IExtensionContextInfo.UniqueName => UniqueName;

        string Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.IExtensionContextInfo.Name => Resource.OBTELIXPortalDepartmentFormName;

        public string Description => Resource.OBTELIXPortalDepartmentFormName;
        #endregion

        #region IFormListViewInfo Members

        /// <summary>
        /// A new array is built on every read, so a caller that edits it cannot change the
        /// registered category.
        /// </summary>
        public string[] CategoryNames => new [] { "BrimeTro.OBTELIXPortal.Settings" };

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            // Returns null for every category name, known or not.
            return null;
        } // GetCategoryAttributeNames(..)
        #endregion

        #region IFormInfoUserGroup Members
        /// <summary>
        /// Only the administrators group is listed, and a new array is built on each read.
        /// </summary>
        public DS.OID[] UserGroups => new DS.OID[] {
            FIAS.Objects.AdministratorsGroupOID,              
        };
        #endregion

        #region ICommandsInfo Members
        public IActionInfo[] ActionInfos
        {
            get
            {
                // Copying into a fresh list and array hands out a new array rather than the shared
                // base actions array.
                var actions = new System.Collections.Generic.List<IActionInfo>();

                actions.AddRange(BasePropertiesControlActions.ActionInfos);                               

                return actions.ToArray();
            }
        } // ActionInfos
        #endregion
    } // class PortalOBTELIXFormInfo
}
