/*
 * Registers the outgoing document form with the plugin host. The host gets its display context and
 * priority, a factory for new DocumentFormOutgoing instances, one category name with one attribute
 * name, the two user groups allowed to open it, and a help address. Its toolbar and menu actions
 * are the inplace container's standard actions followed by one send action. The registered
 * identity string is the form type's full name, so the public field and the interface property
 * always report the same value.
 */
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ExternalModules.EDI.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;

namespace Dravodor.JalmeZo.EDI.Plugin
{
    //--------------------------------
    public class DocumentFormOutgoingInfo : IFormInfo, IExtensionContextInfo, ICommandsInfo, IFormInfoUserGroup, IFormInfoOnlineHelp
    {
        /// <summary>
        /// Built from the form type's full name, so renaming DocumentFormOutgoing or moving it to
        /// another namespace changes the identity the host sees.
        /// </summary>
        public static readonly string UniqueName = typeof(DocumentFormOutgoing).FullName;

        #region IFormInfo Members

        /// <summary>
        /// Shown as a tab page; the incoming document view opens as a window instead. It is the
        /// embedded container form of the send records it names, so the window makes no generic
        /// list of them beside it.
        /// </summary>
        public FormContext Context
        {
            get { return FormContext.InplaceContainer; }
        }

        public FormPriority Priority
        {
            get { return FormPriority.Normal; }
        }

        public IForm CreateInstance()
        {
            return new DocumentFormOutgoing();
        }

        public IFormInfo Clone()
        {
            return null;
        }

        public Image Icon
        {
            get { return null; }
        }

        #endregion

        #region IExtensionContextInfo Members

        /// <summary>
        /// Implemented explicitly because a class cannot declare both a static field and an
        /// instance property called UniqueName; callers reach this only through the interface.
        /// </summary>
        string IExtensionContextInfo.UniqueName
        {
            get { return DocumentFormOutgoingInfo.UniqueName; }
        }

        string IExtensionContextInfo.Name
        {
            get { return Resource.DocumentFormName; }
        }

        /// <summary>
        /// Returns the same resource string as the interface Name, so the description adds nothing
        /// beyond the name.
        /// </summary>
        public string Description
        {
            get { return Resource.DocumentFormName; }
        }

        public string[] CategoryNames
        {
            get { return new string[] { "JalmeZo.EDI.Outgoing.Document" }; }
        }
        //--------------------------------
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return new string[] { "PTAH send records" };
        }

        #endregion

        #region IFormInfoUserGroup Members

        /// <summary>
        /// A new array is built on every read, holding the EDI operators group and then the
        /// administrators group.
        /// </summary>
        public DS.OID[] UserGroups
        {
            get
            {
                return new DS.OID[]
					{
						Groups.EDIOperators, 
						Objects.AdministratorsGroupOID
					};
            }
        }

        #endregion

        #region IFormInfoOnlineHelp Members

        public string URL
        {
            get { return "https://help.example/"; }
        }

        #endregion

        #region ICommandsInfo Members

        public IActionInfo[] ActionInfos
        {
            get
            {
                System.Collections.Generic.List<IActionInfo> items =
                    new System.Collections.Generic.List<IActionInfo>();

                // The standard inplace-container actions go in first, so the send action always
                // comes after them in the returned array.
                items.AddRange(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerInplaceFormActions.ActionInfos);

                // This entry is identified by DocumentFormOutgoing.ActionSendName; the numeric
                // arguments and flags are passed to ActionInfo as they stand.
                ActionInfo actionSendDocument = new ActionInfo(
                    DocumentFormOutgoing.ActionSendName,
                    Resource.SendDocument,
                    Resource.SendDocumentDescr,
                    Resource.ImageSendDocument,
                    3,
                    ToolStripItemDisplayStyle.ImageAndText, true,
                    StandardMenuNames.MenuItemFile, null, true,
                    System.Windows.Forms.Shortcut.None, 3);
                items.Add(actionSendDocument);

                // Each read builds a new list and array, so a caller that changes the returned
                // array does not affect later reads.
                return items.ToArray();
            }
        }

        #endregion
    }
    //--------------------------------

}
