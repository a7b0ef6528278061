/*
 * Describes a replacement for the standard outbound message form. It names the form it overrides,
 * plus the context, priority and category it applies to, and builds the encrypted variant through
 * CreateInstance. Its actions are the base form's actions, then encrypt and sign buttons in the
 * File menu, then one entry per registered crypto provider in a separate menu. Name, description
 * and icon come from the plugin's resources.
 */
using System.Collections.Generic;
using System.Linq;

using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.Messaging.Plugin;

using System.Drawing;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin
{
    public class OutboundMessageEncryptedFormInfo : IFormInfoOverride, IFormInfo, IExtensionContextInfo, ICommandsInfo, IFormInfoOnlineHelp
    {
        /// <summary>
        /// Only the standard outbound message form is listed, so no other form is replaced by this
        /// one.
        /// </summary>
        public string[] OverridenFromsUniqueNames
        {
            get
            {
                return new string[]
                {
                    OutboundMessageForm.UniqueName
                };
            }
        }

        public FormContext Context
        {
            /// <summary>
            /// Now we react only on the creation of the separate 
            /// outbound message form
            /// </summary>
            get { return FormContext.Inplace; }
        }

        public FormPriority Priority
        {
            get 
            {
                /// <summary>
                /// Just will be the default
                /// </summary>
                return FormPriority.Normal; 
            }
        }

        /// <summary>
        /// Each call builds a new form object; nothing is cached here.
        /// </summary>
        public IForm CreateInstance()
        {
            return new Forms.OutboundMessageEncryptedForm();
        }

        public IFormInfo Clone()
        {
            /// <summary>
            /// Nothing has to be cloned anyway
            /// </summary>
            return null;
        }
        public Image Icon
        {
            get
            {
                return Resource.shield;
            }
        }

        /// <summary>
        /// The unique name is taken from the encrypted form class, so the registration and the form
        /// share one identifier.
        /// </summary>
        public string UniqueName
        {
            get 
            {
                return Forms.OutboundMessageEncryptedForm.UniqueName; 
            }
        }

        public string Name
        {
            get 
            {
                return Resource.OutboundEncryptedFormText; 
            }
        }

        public string Description
        {
            get 
            {
                return Resource.OutboundEncryptedFormDesc;
            }
        }

        /// <summary>
        /// Ties this form to the outbound message category only.
        /// </summary>
        public string[] CategoryNames
        {
            get 
            {
                return new string[] 
                { 
                    OutboundMessage.CategoryName
                };
            }
        }

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            /// <summary>
            /// Nothing has to get
            /// </summary>
            return null;
        }

        public string URL
        {
            get 
            {
                return string.Empty; 
            }
        }

        /// <summary>
        /// A fresh array is built on every read, so it reflects the providers registered at that
        /// moment.
        /// </summary>
        public IActionInfo[] ActionInfos
        {
            get 
            {
                /// <summary>
                /// All infos of the base form must be accepted
                /// </summary>
                List<IActionInfo> result = new List<IActionInfo>();
                // Base actions come first, so the replacement form keeps every command of the
                // standard outbound message form.
                var actions = OutboundMessageFormActions.ActionInfos;
                result.AddRange(actions);
                 // add extended actions
                var actionInfo = new ActionInfo(
                    Forms.OutboundMessageEncryptedForm.ActionEncryptMessageName,  // uniqueAction
                    Resource.EncryptMessageButtonName,                                // text
                    Resource.EncryptMessageButtonName, // toolTip
                    Resource.EncryptMessage,            // icon
                    -1,                                                               // dropDownStateLinkValue
                    ToolStripItemDisplayStyle.Image,
                    true,
                    StandardMenuNames.MenuItemFile, // menu
                    null,
                    true,
                    Shortcut.None,
                    1);
                // The encrypt action goes to the File menu as an icon only, and its unique name
                // comes from the encrypted form's ActionEncryptMessageName constant.
                result.Add(actionInfo);
                // The sign action is built the same way as the encrypt action, differing only in
                // name, caption, icon and last argument.
                actionInfo = new ActionInfo(
                    Forms.OutboundMessageEncryptedForm.ActionDigitalSignMessageName,  // uniqueAction
                    Resource.SignMessageButtonName,                                // text
                    Resource.SignMessageButtonName, // toolTip
                    Resource.EncryptedSignMessage,            // icon
                    -1,                                                               // dropDownStateLinkValue
                    ToolStripItemDisplayStyle.Image,
                    true,
                    StandardMenuNames.MenuItemFile, // menu
                    null,
                    true,
                    Shortcut.None,
                    2);
                result.Add(actionInfo);

                // Providers are read from the shared SecurityPlugins registry at this point; with
                // none registered, only the base, encrypt and sign actions are returned.
                var cryptoProviders = SecurityPlugins.CryptoProviders;

                if (cryptoProviders.Count > 0)
                {
                    foreach (var provider in cryptoProviders)
                    {
                        // Each provider's Name serves as both the action's unique name and its
                        // caption, and its Description serves as the tooltip, so two providers
                        // with the same name yield two actions with one identifier. These actions
                        // go into the "CryptoActions" menu with a shared certificate icon.
                        ActionInfo info = new ActionInfo(
                                provider.Name,  // uniqueAction
                                provider.Name,                                // text
                                provider.Description, // toolTip
                                Resource.certificate,            // icon
                                -1,                                                               // dropDownStateLinkValue
                                ToolStripItemDisplayStyle.Image,
                                false,
                                "CryptoActions", // menu
                                null,
                                true,
                                Shortcut.None,
                                8);
                        result.Add(info);
                    
                    }
                }
                // The result is ordered as base actions, encrypt, sign, then providers in the
                // registry's enumeration order.
                return result.ToArray();
            }
        }
    }
}
