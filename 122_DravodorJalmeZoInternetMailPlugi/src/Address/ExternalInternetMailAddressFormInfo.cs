/*
 * Describes an in-place address form to the plugin framework. It reports a fixed context and
 * normal priority, builds the form on request, and takes its icon, name and description from
 * resources. It ties the form to a single category and offers the base property control's actions
 * as its commands.
 */
using System.Collections.Generic;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

namespace Dravodor.JalmeZo.InternetMail.Plugin.Address
{
    /// <summary>
    /// Implments <see cref="IFormInfo"/> for the <see cref="ExternalInternetMailAddressForm"/>
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.ToolboxItem(false)]
    public class ExternalInternetMailAddressFormInfo : IFormInfo, IExtensionContextInfo, ICommandsInfo
    {
        #region IFormInfo Members

        public FormContext Context
        {
            get { return FormContext.Inplace; }
        }

        public FormPriority Priority
        {
            get { return FormPriority.Normal; }
        }

        /// <summary>
        /// Returns a new form on each call; no instance is cached.
        /// </summary>
        public IForm CreateInstance()
        {
            return new ExternalInternetMailAddressForm();
        }

        /// <summary>
        /// Any call to clone this info throws NotSupportedException.
        /// </summary>
        public IFormInfo Clone()
        {
            throw new System.NotSupportedException();
        }

        #endregion

        #region IExtensionContextInfo Members

        public System.Drawing.Image Icon
        {
            get { return Resources.image_ExternalEmail; }
        }

        public string UniqueName
        {
            // Uses the form class's own unique name, so the two cannot drift apart.
            get { return ExternalInternetMailAddressForm.UniqueName; }
        }

        public string Name
        {
            get { return Resources.ExternalInternetMailAddressFormName; }
        }

        public string Description
        {
            get { return Resources.ExternalInternetMailAddressFormDesc; }
        }

        public string[] CategoryNames
        {
            get
            {
                // Builds a new array on each read, so a caller's changes never reach later reads.
                return new string[] 
                {
                    "JalmeZo.Messaging.Transports.InternetMail.Address.ExternalPop3Account"
                };
            }
        }

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            // Returns null for every category, including the one listed above.
            return null;
        }

        #endregion

        #region ICommandsInfo Members

        public IActionInfo[] ActionInfos
        {
            get 
            {
                System.Collections.Generic.List<IActionInfo> list = new List<IActionInfo>();
                // Copies the shared base actions into a new array and adds no actions of its own.
                list.AddRange(BasePropertiesControlActions.ActionInfos);

                return list.ToArray();
            }
        }

        #endregion
    }
}
