/*
 * Offers a paste entry that, after a Copy, copies a folder from the clipboard into the selected
 * object's container attribute. GetContextMenuCommands stores the selection and container
 * attribute and offers the entry only when the first clipboard object is or inherits the folder
 * category. It enables the entry from the clipboard state and the rights it is given. The click
 * handler copies that first clipboard id alone through CopyObjects, passing a fixed list of three
 * attribute tags.
 */
using System;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using System.Windows.Forms;
using Dravodor.FUIS;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using DS;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;

namespace Dravodor.JalmeZo.Clipboard.Plugin.Extensions
{
    internal class PasteFolderCopy : IClipboardExtension
    {
        /// <summary>
        /// These three tags go as the last argument of CopyObjects in _CopyFolder, where PasteCopy
        /// passes an empty array.
        /// </summary>
        static readonly TPropertyTag[] _EXCLUDED_TAGS = new TPropertyTag[] { ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents.Tag,
                                                                            ApplicationServer.ObjectDataManagment.Views.Schema.ObjectWithViews.Attributes.UserViews.Tag,
                                                                            ExternalModules.BusinessLogic.Schema.Publication.BasePublication.Attributes.Access.Tag };

       
        private IClipboard _Clipboard;
        private ISelectionContext _CurrentSelectionContext;
        private IAttributeDescriptionHolder _ContainerAttribute;
        private Dravodor.FUIS.Action _ActionPaste = new Dravodor.FUIS.Action();
        /// <summary>
        /// Created once in Initialize and returned with every context menu, unlike PasteCopy, which
        /// makes a new item each time.
        /// </summary>
        private ToolStripMenuItem _ItemPaste;

        
        public void Initialize(IClipboard clipboard)
        {
            this._Clipboard = clipboard;

           
            this._ActionPaste.Name = StandardActionNames.ActionEditPaste;
            this._ActionPaste.Image = Resources.paste;
            this._ActionPaste.Text = Resources.PasteFolderCopyText;
            this._ActionPaste.Description = Resources.PasteFolderCopyText;

            this._ActionPaste.Perform += new EventHandler(_ActionPaste_Perform);
            this._ItemPaste = this._ActionPaste.CreateToolStripMenuItem();

          

        }

        #region IClipboardExtension Members

        public bool GetContextMenuCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, out ToolStripItem[] contextMenuItems, bool canIReadCurrentObject, bool canIModifyCurrentObject, IAttributeDescriptionHolder containerAttribute)
        {
            contextMenuItems = null;

            this._CurrentSelectionContext = selectionContext;
            this._ContainerAttribute = containerAttribute;

            // No entry is offered unless the last clipboard action was a Copy.
            if (this._Clipboard.LastEditAction != EditAction.Copy)
            {
                contextMenuItems = null;
                return false;
            }


            if (this._CurrentSelectionContext == null || this._CurrentSelectionContext.Count == 0)
            {
                contextMenuItems = null;
                return false;
            }

            ISelectedItem currentSelectedItem = this._CurrentSelectionContext[0];

            if (currentSelectedItem == null || currentSelectedItem.Object == null)
            {
                contextMenuItems = null;
                return false;
            }

            DS.OID[] clipboardOids;
            // A true result means the clipboard holds no readable ids.
            if (this._Clipboard.GetClipboardOIDs(out clipboardOids))
            {
                contextMenuItems = null;
                return false;
            }

            DS.OID clipboardObjectId = clipboardOids[0];

            using (IObjectHolder clipboardObject = this._CurrentSelectionContext[0].Object.Session.OpenObject(clipboardObjectId))
            {

                ICategoryDescriptionHolder clipboardObjectCategory = clipboardObject.Category;

                if (clipboardObjectCategory == null )
                {
                    contextMenuItems = null;
                    return false;
                }

                // Only folders and categories derived from Folder get this entry. PasteCopy
                // refuses exactly these, so for one clipboard object the two never both offer an
                // entry.
                if (!clipboardObjectCategory.IsOrInheritedFrom(ExternalModules.BusinessLogic.Schema.Folder.Category.OID))
                {
                        contextMenuItems = null;
                        return false;
                }

            }

        

            contextMenuItems = new ToolStripItem[] {this._ItemPaste };




            DS.OID[] clipboardOIDs;
            bool getClipboardOIDsResult = this._Clipboard.GetClipboardOIDs(out clipboardOIDs);

            // Unlike PasteCopy, this needs neither a single selection nor ValidatePaste; it needs
            // clipboard ids, a container attribute and both rights.
            this._ActionPaste.Enabled =  (!getClipboardOIDsResult  &&
                                           containerAttribute != null) &&
                                          canIModifyCurrentObject &&
                                          canIReadCurrentObject;

            return true;
        }

        #endregion

        /// <summary>
        /// LastEditAction and the clipboard are checked again at click time. An empty clipboard
        /// returns early, and the using block still disposes the wait cursor.
        /// </summary>
        private void _ActionPaste_Perform(object sender, EventArgs e)
        {

            using (new SystemWaitCursor())
            {

                if (this._Clipboard.LastEditAction == EditAction.Copy)
                {

                    try
                    {

                        DS.OID[] clipboardOIDs;
                        if (this._Clipboard.GetClipboardOIDs(out clipboardOIDs))
                        {
                            return;
                        }

                        ISelectedItem currentSelectedItem = this._CurrentSelectionContext[0];

                        IJalmeZoSession clipboardObjectSession = currentSelectedItem.Object.Session;

                        // Only the first clipboard id is copied, even when the clipboard lists
                        // several.
                        this._CopyFolder( clipboardObjectSession,
                                          currentSelectedItem.Object.Id,
                                          this._ContainerAttribute.Tag,
                                          clipboardOIDs[0] );
                    }
                    catch (Exception exc)
                    {
                        Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(exc, "JalmeZo");
                    }
                }
            }


        }


        /// <summary>
        /// Calls CopyObjects with one destination and one container tag for the whole source array,
        /// rather than the per-source arrays PasteCopy builds.
        /// </summary>
        private void _CopyFolder(IJalmeZoSession session,
                                 OID destParentOID,
                                 TPropertyTag destContainerTag,
                                 OID sourceFolderID)
        {

            session.ObjectDataManager.CopyObjects(new OID[]{ sourceFolderID }, destParentOID, destContainerTag, _EXCLUDED_TAGS  );

        }
    }
}
