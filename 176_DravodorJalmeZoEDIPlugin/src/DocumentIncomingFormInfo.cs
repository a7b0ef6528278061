/*
 * Registers the incoming document form with the plugin host as a separate window with normal
 * priority, and creates a new DocumentIncomingForm for each request. It reports one category, the
 * same two user groups as the outgoing form and a help address. It defines two actions, approve
 * then reject, whose names are DocumentIncomingForm's constants. That form's ActionPerform matches
 * those names to run acceptance or rejection, and its UpdateActionsButtons finds them by the same
 * names to change their visibility. No standard container actions are included, and no category
 * attribute names are given.
 */
using System.Drawing;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ExternalModules.EDI.Schema;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
namespace Dravodor.JalmeZo.EDI.Plugin
{
    //--------------------------------
    public class DocumentIncomingFormInfo : IFormInfo, IExtensionContextInfo, ICommandsInfo, IFormInfoUserGroup, IFormInfoOnlineHelp
    {

        /// <summary>
        /// Same full-name string as DocumentIncomingForm.UniqueName, so the form and its
        /// registration report one identity.
        /// </summary>
        public static readonly string UniqueName = typeof(DocumentIncomingForm).FullName;

        #region IFormInfo Members

        public FormContext Context
        {
            get { return FormContext.Window; }
        }

        public FormPriority Priority
        {
            get { return FormPriority.Normal; }
        }

        public IForm CreateInstance()
        {
            return new DocumentIncomingForm();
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
        /// Explicit because a static field named UniqueName already exists in this class; the
        /// interface reaches the same value.
        /// </summary>
        string IExtensionContextInfo.UniqueName
        {
            get { return DocumentIncomingFormInfo.UniqueName; }
        }

        string IExtensionContextInfo.Name
        {
            get { return Resource.DocumentFormName; }
        }

        /// <summary>
        /// Returns the same resource string as the interface Name.
        /// </summary>
        public string Description
        {
            get { return Resource.DocumentFormName; }
        }

        public string[] CategoryNames
        {
            get { return new string[] { "JalmeZo.EDI.Incoming.Document" }; }
        }
        //--------------------------------
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            // Returns null, not an empty array, for every category.
            return null;
        }

        #endregion

        #region IFormInfoUserGroup Members

        public DS.OID[] UserGroups
        {
            get
            {
                // A new array is built on every read, holding the EDI operators group and then the
                // administrators group.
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

                // The approve entry uses one resource for both its title and its description; its
                // name constant is what DocumentIncomingForm matches when performing the action
                // and looks up when changing its visibility.
                ActionInfo actionApprove = new ActionInfo(
                    DocumentIncomingForm.ActionApproveName,
                    Resource.ApproveDocument,
                    Resource.ApproveDocument,
                    Resource.ImageApproveDocument,
                    3,
                    ToolStripItemDisplayStyle.ImageAndText, true,
                    StandardMenuNames.MenuItemFile, null, true,
                    System.Windows.Forms.Shortcut.None, 3);
                items.Add(actionApprove);

                // The reject entry is added after approve, so the array always lists approve first
                // and reject second; its numeric arguments are passed as they stand.
                ActionInfo actionReject = new ActionInfo(
                    DocumentIncomingForm.ActionRejectName,
                    Resource.RejectDocument,
                    Resource.RejectDocumentDescr,
                    Resource.ImageRejectDocument,
                    4,
                    ToolStripItemDisplayStyle.ImageAndText, true,
                    StandardMenuNames.MenuItemFile, null, true,
                    System.Windows.Forms.Shortcut.None, 4);
                items.Add(actionReject);

                // Each read builds a new list and array, so changes a caller makes to the result
                // do not carry over to later reads.
                return items.ToArray();
            }
        }

        #endregion
    }
    //--------------------------------
}
