/*
 * Offers a paste entry that, after a Copy, copies clipboard objects into the selected object's
 * container attribute. GetContextMenuCommands stores the selection and container attribute, and
 * returns no entry unless the first clipboard object passes its category filters. It also sets the
 * action's enabled state from access rights and ValidatePaste. The click handler later reuses
 * those stored values to call CopyObjects. ValidatePaste is static and takes a flag that its trace
 * message reports as PasteCopy or PasteLink.
 */
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using System.Windows.Forms;
using Dravodor.FUIS;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;


namespace Dravodor.JalmeZo.Clipboard.Plugin.Extensions
{
    internal class PasteCopy : IClipboardExtension
    {
        private IClipboard _Clipboard;
        private ISelectionContext _CurrentSelectionContext;
        private IAttributeDescriptionHolder _ContainerAttribute;

        /// <summary>
        /// One action per extension instance. A fresh menu item is made from it for each context
        /// menu, and its Enabled flag is reset on every call.
        /// </summary>
        private Dravodor.FUIS.Action _ActionPaste = new Dravodor.FUIS.Action();


        public void Initialize(IClipboard clipboard)
        {
            this._Clipboard = clipboard;
            
            this._ActionPaste.Name = StandardActionNames.ActionEditPaste;
            this._ActionPaste.Image = Resources.paste;
            this._ActionPaste.Text = Resources.PasteCopyText;
            this._ActionPaste.Description = Resources.PasteCopyText;

            this._ActionPaste.Perform += new EventHandler(_ActionPaste_Perform);
        }

        /// <summary>
        /// Starts from true, and any of three rules can turn it false; none turns it back.
        /// containerAttribute must not be null, because its Tag is read on every path.
        /// </summary>
        public static bool ValidatePaste(IObjectHolder destinationObjectHolder, IAttributeDescriptionHolder containerAttribute, bool fromCopy)
        {
            bool result = true;

            System.Diagnostics.Trace.TraceInformation("=== Inpit into ValidatePaste, from {0}\n", (fromCopy) ? "PasteCopy" : "PasteLink");

            
            // This rule compares the destination category for exact equality, not inheritance.
            if ( OID.Equals(destinationObjectHolder.CategoryId, ApplicationServer.AccessControl.Schema.Categories.CategoryGroupOID))
            {
                // Userul sa nu faca paste in containerele de useri 

                if ( PropertyTag.Equals(containerAttribute.Tag, ApplicationServer.AccessControl.Schema.PropertyTags.UserContainer) ||
                        PropertyTag.Equals(containerAttribute.Tag, ApplicationServer.AccessControl.Schema.PropertyTags.GroupContainer))
                {

                    result = false;
                }
            }

            // Parent-category containers refuse copies but accept the link path.
            if ( PropertyTag.Equals(containerAttribute.Tag, PropertyTags.ParentCategories)    )
            {
                if (fromCopy)
                {
                    result = false;
                }
            }


            // Inheritance counts here: a destination whose category derives from the category
            // category refuses a link into its attributes container but accepts a copy.
            if (destinationObjectHolder.Category.IsOrInheritedFrom(Categories.CategoryCategoryOID) )
            {
                if (PropertyTag.Equals(containerAttribute.Tag, PropertyTags.AttributesContainer))
                {

                    if (!fromCopy)
                    {
                        result = false;
                    }
                }
            }


            return result;

        }

        #region IClipboardExtension Members

        public bool GetContextMenuCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, out ToolStripItem[] contextMenuItems, bool canIReadCurrentObject, bool canIModifyCurrentObject, IAttributeDescriptionHolder containerAttribute)
        {
            contextMenuItems = null;

            this._CurrentSelectionContext = selectionContext;
            this._ContainerAttribute = containerAttribute;

            // The entry appears only when Copy was the last clipboard action.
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
            // A true result means no ids could be read from the clipboard.
            if (this._Clipboard.GetClipboardOIDs(out clipboardOids))
            {
                contextMenuItems = null;
                return false;
            }

            // Only the first id's category decides whether the entry is offered.
            DS.OID clipboardObjectId = clipboardOids[0];

            using (IObjectHolder clipboardObject = this._CurrentSelectionContext[0].Object.Session.OpenObject(clipboardObjectId))
            {

                ICategoryDescriptionHolder clipboardObjectCategory = clipboardObject.Category;

                if (clipboardObjectCategory == null )
                {
                    contextMenuItems = null;
                    return false;
                }

                // Route, folder, documents library, document and department objects, including
                // derived categories, get no entry here. Folders are offered by PasteFolderCopy
                // instead.
                if (clipboardObjectCategory.IsOrInheritedFrom(ExternalModules.BusinessLogic.Routes.Schema.Route.Category.OID))
                {
                    contextMenuItems = null;
                    return false;
                }

                if (clipboardObjectCategory.IsOrInheritedFrom(ExternalModules.BusinessLogic.Schema.Folder.Category.OID))
                {
                    contextMenuItems = null;
                    return false;
                }
                if ( clipboardObjectCategory.IsOrInheritedFrom( ExternalModules.BusinessLogic.Schema.DocumentsLibrary.Category.OID) )
                {
                    contextMenuItems = null;
                    return false;
                }
                if (clipboardObjectCategory.IsOrInheritedFrom(ExternalModules.BusinessLogic.Schema.Document.Category.OID))
                {
                    contextMenuItems = null;
                    return false;
                }
                if (clipboardObjectCategory.IsOrInheritedFrom(ExternalModules.BusinessLogic.Schema.Department.Category.OID))
                {
                    contextMenuItems = null;
                    return false;
                }

            }

            ToolStripMenuItem item = this._ActionPaste.CreateToolStripMenuItem();
            contextMenuItems = new ToolStripItem [] { item };
 



            DS.OID[] clipboardOIDs;
            bool getClipboardOIDsResult = this._Clipboard.GetClipboardOIDs(out clipboardOIDs);

            // containerAttribute is tested before ValidatePaste, so && never passes it a null
            // attribute. The paste also needs exactly one selected object and both rights.
            this._ActionPaste.Enabled =  (!getClipboardOIDsResult  &&
                                          this._CurrentSelectionContext.Count == 1 &&
                                          containerAttribute != null ) &&
                                          canIModifyCurrentObject &&
                                          canIReadCurrentObject && 
                                          ValidatePaste(this._CurrentSelectionContext[0].Object, containerAttribute, true);

            return true;
        }

        #endregion

        /// <summary>
        /// Reads the clipboard again at click time, so it copies whatever ids are there then. It
        /// uses the selection and container attribute stored by the last GetContextMenuCommands.
        /// </summary>
        private void _ActionPaste_Perform(object sender, EventArgs e)
        {

            try
            {

                using (new SystemWaitCursor())
                {

                    if (this._Clipboard.LastEditAction == EditAction.Copy)
                    {

                        DS.OID[] clipboardOIDs;
                        this._Clipboard.GetClipboardOIDs(out clipboardOIDs);


                        // Example: clipboard ids A and B, with destination D and tag T, give
                        // sources [[A],[B]], destinations [D,D] and tags [T,T]. The three arrays
                        // line up by index.
                        List<DS.OID[]> objectIds2Copy = new List<DS.OID[]>();

                        DS.OID[] destinationsOIDs = new DS.OID[clipboardOIDs.Length];
                        DS.TPropertyTag[] tags = new DS.TPropertyTag[clipboardOIDs.Length];

                        for (int i = 0; i < clipboardOIDs.Length; i++)
                        {
                            tags[i] = this._ContainerAttribute.Tag;
                            destinationsOIDs[i] = this._CurrentSelectionContext[0].Object.Id;

                            objectIds2Copy.Add(new DS.OID[] { clipboardOIDs[i] });
                        }

                     
                        // Every clipboard id is copied, while the category filters above looked
                        // only at the first. An empty array is passed as the last argument, where
                        // PasteFolderCopy passes three tags.
                        this._CurrentSelectionContext[0].Object.Session.ObjectDataManager.CopyObjects(objectIds2Copy.ToArray(), destinationsOIDs, tags , new DS.TPropertyTag[] {});
                        
                    }
                    
                }
            }
            catch (Exception ex)
            {
                // Errors from reading or copying are shown in a dialog, with the message resolved
                // through the first selected object's session.
                Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(Dravodor.JalmeZo.ObjectModel.DataRepresentation.Exceptions.ExceptionHelper.GetExceptionMessage(ex, this._CurrentSelectionContext[0].Object.Session), ex.ToString(), Dravodor.JalmeZo.Clipboard.Plugin.Resources.Caption);
            }


                    
        }

     
      
    }
}
