/*
 * Describes the internet mail address form to the plugin host: fixed metadata (in-place context,
 * high priority, icon, name and description from resources), a factory for the form, the single
 * category it applies to and the actions it offers. Nothing is stored; each member returns a
 * constant, a resource value or a newly built object, so the host can read them in any order.
 */
using System.Collections.Generic;
using System.Drawing;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

namespace Dravodor.JalmeZo.InternetMail.Plugin.Address
{
    /// <summary>
    /// Defines context information about internet mail address.
    /// </summary>
    public class InternetMailAddressFormInfo : IFormInfo
    {
        #region IFormInfo implemented methods

        /// <summary>
        /// <see cref="Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IFormInfo.Context"/>
        /// </summary>
        public FormContext Context
        {
            // The form is shown in place rather than in a separate context.
            get { return FormContext.Inplace; }
        }

        /// <summary>
        /// <see cref="Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IFormInfo.Priority"/>
        /// </summary>
        public FormPriority Priority
        {
            // High priority lets the host prefer this form over lower-priority forms for the same
            // category.
            get { return FormPriority.High; }
        }

        /// <summary>
        /// <see cref="Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IFormInfo.CreateInstance"/>
        /// </summary>
        public IForm CreateInstance()
        {
            // Each call builds a new form, so callers never share an instance.
            return new InternetMailAddressForm();
        }

        /// <summary>
        /// <see cref="Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IFormInfo.Clone"/>
        /// </summary>
        public IFormInfo Clone()
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// <see cref="Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IFormInfo.Icon"/>
        /// </summary>
        public Image Icon
        {
            get { return Resources.image_InternalEmail; }
        }

        /// <summary>
        /// <see cref="Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IFormInfo.UniqueName"/>
        /// </summary>
        public string UniqueName
        {
            // Taken from the form's own constant so the info and the form it creates report the
            // same identifier.
            get { return InternetMailAddressForm.UniqueName; }
        }

        /// <summary>
        /// <see cref="Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IFormInfo.Name"/>
        /// </summary>
        public string Name
        {
            get { return Resources.InternetMailAddressFormName; }
        }

        /// <summary>
        /// <see cref="Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IFormInfo.Description"/>
        /// </summary>
        public string Description
        {
            get { return Resources.InternetMailAddressFormDesc; }
        }

        #region IExtensionContextInfo implemented members

        /// <summary>
        /// <see cref="Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.IExtensionContextInfo.CategoryNames"/>
        /// </summary>
        public string[] CategoryNames
        {
            // A new array on each read, so a caller that changes it does not affect later reads.
            get { return new string[] { "JalmeZo.Messaging.Transports.InternetMail.Address.InternalAccount" }; }
        }

        /// <summary>
        /// <see cref="Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.IExtensionContextInfo.GetCategoryAttributeNames"/>
        /// </summary>
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            // Returns null, not an empty array, for every category name, so callers must handle
            // null.
            return null;
        }

        #endregion

        #region ICommandsInfo implemented methods

        /// <summary>
        /// <see cref="Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.ICommandsInfo.ActionInfos"/>
        /// </summary>
        public IActionInfo[] ActionInfos
        {
            get
            {
                // Builds a fresh list on each read so the returned array belongs to the caller.
                List<IActionInfo> infos = new List<IActionInfo>();

                // Only the shared base property actions are offered; this form adds none of its
                // own.
                infos.AddRange(BasePropertiesControlActions.ActionInfos);

                return infos.ToArray();
            }
        }
        #endregion

        #endregion
    }
}
