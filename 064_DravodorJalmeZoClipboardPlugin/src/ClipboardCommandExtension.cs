/*
 * Adds Copy and Cut commands and a Paste submenu to the object browser's context menu, and passes
 * object identities through the system clipboard as text. Copy or Cut writes the ids of every
 * selected object as comma-separated text. It then records which of the two ran last and notifies
 * the extensions that also implement IClipboardExtension2. Each time the context menu opens,
 * access rights for the first selected object are re-read and Cut and Copy are enabled or
 * disabled. Each of the five registered paste extensions may then add entries beneath the Paste
 * item. InstallCommands must run first in the object browser view, because it stores the selection
 * context and the action manager that the menu items come from.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.Clipboard.Plugin
{
    /// <summary>
    /// Each extension receives this instance as its IClipboard in Initialize, and later reads
    /// LastEditAction and GetClipboardOIDs from it when building its menu entries.
    /// </summary>
    internal class ClipboardCommandExtension : ICommandsExtension2, ICommandsExtension, IClipboard
    {

        /// <summary>
        /// Built from the host's copy and cut actions in InstallCommands. They stay null if the
        /// action manager has no such action, and every use checks for that.
        /// </summary>
        private ToolStripMenuItem _ActionCopy;
        private ToolStripMenuItem _ActionCut;
        /// <summary>
        /// Replaced by InstallCommands and UpdateCommands. Only its first item drives rights and
        /// statuses, while a copy or cut writes the ids of all items.
        /// </summary>
        private ISelectionContext _CurrentSelectionContext;
        /// <summary>
        /// Set only after the clipboard text has been written. It is kept per instance, so another
        /// program changing the clipboard text does not reset it.
        /// </summary>
        private EditAction _LastEditAction;

        /// <summary>
        /// Cached by _InitAccessRights for the first selected object, then handed to every
        /// extension in GetContextMenuCommands.
        /// </summary>
        private bool _CanIReadCurrentObject;
        private bool _CanIModifyCurrentObject;
        private IActionManager _ActionManager;


        private void _RegisterExtension()
        {
            // Extensions are initialized in this order, and their entries are appended to the
            // Paste submenu in the same order.
            this._Extensions.AddRange(new IClipboardExtension[] {  new Extensions.PasteLink(),
                                                                    new Extensions.PasteCopy(),
                                                                    new Extensions.PasteView(),
                                                                    new Extensions.PasteRouteCopy(),
                                                                    new Extensions.PasteFolderCopy()});

            foreach (IClipboardExtension extension in this._Extensions)
            {
                // Passing this instance lets each extension query LastEditAction and the clipboard
                // ids later.
                extension.Initialize(this);
            }
        }

        /// <summary>
        /// PasteCopy and PasteFolderCopy offer no entry unless this is Copy.
        /// </summary>
        public EditAction LastEditAction
        {
            get { return  _LastEditAction; }
        }

      private Dictionary<ViewContext, Object> _InstalledContexts = new Dictionary<ViewContext, object>();
      private List<IClipboardExtension> _Extensions = new List<IClipboardExtension>();
     
      public ClipboardCommandExtension()
      {
          this._RegisterExtension();
      }


        /// <summary>
        /// Only extensions that also implement IClipboardExtension2 are told about a copy; the
        /// others are skipped.
        /// </summary>
        private void _NotifyCopy()
        {

            foreach (IClipboardExtension extension in this._Extensions)
            {
                IClipboardExtension2 extension2 = extension as IClipboardExtension2;
                if (extension2 != null)
                {
                    extension2.NotifyCopy(this._CurrentSelectionContext);
                }
            }
        }

      private void _NotifyCut()
      {

          foreach (IClipboardExtension extension in this._Extensions)
          {
              IClipboardExtension2 extension2 = extension as IClipboardExtension2;
              if (extension2 != null)
              {
                  extension2.NotifyCut(this._CurrentSelectionContext);
              }
          }
      }
      
        /// <summary>
        /// The clipboard is written before LastEditAction changes, so if writing throws, the
        /// previous mode is kept.
        /// </summary>
        private void _ActionCut_Perform()
        {
            this._SetClipboardOIDs();
            this._LastEditAction = EditAction.Cut;
            this._NotifyCut();
            
        }

        private void _ActionCopy_Perform()
        {

            this._SetClipboardOIDs();
            this._LastEditAction = EditAction.Copy;
            this._NotifyCopy();
        }

        /// <summary>
        /// Both Cut and Copy are disabled when there is no first selected object. Otherwise rights
        /// are re-read for that object on every call.
        /// </summary>
        private void _SetActionStatuses()
        {
            if (_CurrentSelectionContext == null ||
                _CurrentSelectionContext[0] == null ||
                _CurrentSelectionContext[0].Object == null)
            {
                if (this._ActionCut != null)
                {
                    this._ActionCut.Enabled = false;
                }
                if (this._ActionCopy != null)
                {
                    this._ActionCopy.Enabled = false;
                }
                return;
            }

            ISelectedItem currentSelectedItem = _CurrentSelectionContext[0];
                
            DS.OID[] objectIds = null;
            this.GetClipboardOIDs(out objectIds);
                                                        
            Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.IManager accessManager = currentSelectedItem.Object.Session.ObjectDataManager.AccessControlManager;

            OID currentObjectId = currentSelectedItem.Object.Id;
            
            // This refresh also updates the rights later passed to the paste extensions, so it has
            // to run before they are asked for entries.
            this._InitAccessRights(accessManager, currentObjectId);



            bool canIReadCurrentObject = this._CanIReadCurrentObject;
            if (this._ActionCopy != null)
            {
                // Copy needs a selection whose first item has no container attribute and that the
                // user can read.
                this._ActionCopy.Enabled = ( this._CurrentSelectionContext.Count > 0 &&
                    currentSelectedItem.ContainerAttribute == null ) && canIReadCurrentObject;
            }

            if (this._ActionCopy != null && this._ActionCut != null)
            {
                // Cut is stricter than Copy: it also needs the category check and delete rights on
                // the first object. Because && stops at the first false, delete rights are only
                // queried when the earlier conditions hold.
                this._ActionCut.Enabled = this._ActionCopy.Enabled && 
                                            canIReadCurrentObject && 
                                            this._ValidateSelectionCategoryForCut(currentSelectedItem.Object) &&
                                            accessManager.CanIDeleteObjects(new OID[] { currentObjectId })[0];
            }
        }
      
      private IAction _FindActionByName(string name)
      {
          if (this._ActionManager == null)
          {
              return null;
          }
          return this._ActionManager.FindAction(name);
      }

      /// <summary>
      /// Blocks Cut for seven category ids by exact comparison, so an object whose category merely
      /// inherits from one of them still passes.
      /// </summary>
      private bool _ValidateSelectionCategoryForCut(IObjectHolder objectHolder)
        {
            bool result = true;

            OID objectCategoryId = objectHolder.CategoryId;

            if ( ApplicationServer.Converters.OID.Equals(objectCategoryId, ApplicationServer.ObjectDataManagment.Categories.Schema.Categories.CategoryCategoryOID) ||
                    ApplicationServer.Converters.OID.Equals(objectCategoryId, ExternalModules.BusinessLogic.Schema.DocumentType.Category.OID)    ||
                    ApplicationServer.Converters.OID.Equals(objectCategoryId, ApplicationServer.ObjectDataManagment.Categories.Schema.Categories.CategoryAttributeOID) ||
                    ApplicationServer.Converters.OID.Equals(objectCategoryId, ApplicationServer.AccessControl.Schema.Categories.CategoryActorsDictionaryOID) ||
                    ApplicationServer.Converters.OID.Equals(objectCategoryId, ApplicationServer.AccessControl.Schema.Categories.CategoryGroupOID) ||
                    ApplicationServer.Converters.OID.Equals(objectCategoryId, ApplicationServer.AccessControl.Schema.Categories.CategoryUserOID) ||
                    ApplicationServer.Converters.OID.Equals(objectCategoryId, ExternalModules.BusinessLogic.Schema.Employee.Category.OID)               )
                    
            {
                result = false;
            }

            return result;
        }


        /// <summary>
        /// Each query sends a one-element array and reads element 0, so both flags describe only
        /// the first selected object.
        /// </summary>
        private void _InitAccessRights(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.IManager accessManager, OID currentObjectId)
        {
            this._CanIModifyCurrentObject = accessManager.CanIModifyObjects(new OID[] { currentObjectId })[0];
            
            this._CanIReadCurrentObject = accessManager.CanIReadObjects(new OID[] { currentObjectId } )[0];
        }


        /// <summary>
        /// Example: ids A and B give "A,B,", while a single id A gives "A" with no separator. The
        /// trailing comma becomes an empty piece that GetClipboardOIDs skips.
        /// </summary>
        private void _SetClipboardOIDs()
        {
            string objectIdsStr = String.Empty;
            string separator = (this._CurrentSelectionContext.Count == 1) ? String.Empty : ",";
            
            for (int i = 0; i < this._CurrentSelectionContext.Count; i++)
            {
                objectIdsStr += ApplicationServer.Converters.OID.ToString(this._CurrentSelectionContext[i].Object.Id) + separator;
            }

                     
           // Replaces whatever text was on the system clipboard.
           System.Windows.Forms.Clipboard.SetText(objectIdsStr, TextDataFormat.Text);

           // Re-evaluated right after writing so the Cut and Copy items match the current
           // selection.
           this._SetActionStatuses();
                    
        }

     

        /// <summary>
        /// Returns true when no id was read, so callers treat false as "the clipboard holds ids".
        /// Only trimmed pieces of exactly 40 characters are parsed; any other clipboard text yields
        /// an empty array and true.
        /// </summary>
        public bool GetClipboardOIDs(out OID[] objectIds)
        {
            string clipboardStr = System.Windows.Forms.Clipboard.GetText(TextDataFormat.Text);
            
            bool result = true;
            string[] oidsStrs = clipboardStr.Split(new char[] { ',' });

            List<OID> oids = new List<OID>();

            try
            {
                for (int i = 0; i < oidsStrs.Length; i++)
                {
                    string currentOIDStr = oidsStrs[i].Trim();
                    if (!String.IsNullOrEmpty(currentOIDStr) &&
                        currentOIDStr.Length == 40 )
                    {
                        oids.Add(ApplicationServer.Converters.OID.FromString(currentOIDStr));
                    }
                }

                // If FromString throws, the catch leaves result at its initial true, while
                // objectIds still receives the ids parsed before the failure.
                result = (oids.Count == 0);
            }
            catch
            {
            }

            objectIds = oids.ToArray();

            return result;

        }

        /// <summary>
        /// For every view other than the object browser, it installs nothing and returns false.
        /// </summary>
        public bool InstallCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, IToolStripProvider toolStripProvider)
        {
            if (viewContext != ViewContext.ObjectBrowser)
            {
                return false;
            }

            this._CurrentSelectionContext = selectionContext;
            this._ActionManager = toolStripProvider.ActionManager;

            IAction actionCopy = this._FindActionByName(StandardActionNames.ActionEditCopy);

            if (actionCopy != null)
            {
                // Each action yields one menu item here, and the same two items are reused in
                // every later context menu.
                this._ActionCopy = actionCopy.CreateToolStripMenuItem();
            }

            IAction actionCut = this._FindActionByName(StandardActionNames.ActionEditCut);

            if (actionCut != null)
            {
                this._ActionCut = actionCut.CreateToolStripMenuItem();
            }
  
            return true;
        }

        /// <summary>
        /// The menu lists Cut and Copy first, then a Paste item that carries the extensions'
        /// entries as a submenu. It returns false with null items only when no selection context
        /// has been installed.
        /// </summary>
        public bool GetContextMenuCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, out ToolStripItem[] contextMenuItems)
        {
           this._SetActionStatuses();

           if (this._CurrentSelectionContext == null) 
            {
                contextMenuItems = null;
                return false;
            }

            List<ToolStripItem> items = new List<ToolStripItem>();

            if (this._ActionCut != null)
            {
                items.Add(this._ActionCut);
            }

            if (this._ActionCopy != null)
            {
                items.Add(this._ActionCopy);
                
            }

            ToolStripMenuItem itemPaste = new ToolStripMenuItem();

            itemPaste.Image = Resources.paste;
            itemPaste.Name = StandardActionNames.ActionEditPaste;
            itemPaste.Text = Resources.PasteText;
            
            DS.OID[] clipboardOids = null;
            // Paste is labelled and enabled only when the clipboard holds at least one id and the
            // first selected item has an object. Only the first clipboard id is opened to get its
            // name.
            if (!GetClipboardOIDs(out clipboardOids) &&
                selectionContext[0] != null &&
                selectionContext[0].Object != null)
            {

                using (IObjectHolder clipboardObject = selectionContext[0].Object.Session.OpenObject(clipboardOids[0]))
                {
                    // Fetches just the category's display attribute, or the DisplayName tag when
                    // the category has none, before DisplayName is read.
                    clipboardObject.ReSetFetchedAttributes(new TPropertyTag[] { (clipboardObject.Category.DisplayAttribute != null) ? clipboardObject.Category.DisplayAttribute.Tag : ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName });
                    string clipboardObjectDisplayName = clipboardObject.DisplayName;

                    // Names of 15 or more characters are cut to 15 and marked with two dots.
                    // "Quarterly Report 2" (18 characters) shows as " {Quarterly Repor..}", while
                    // "Memo" shows as " {Memo}".
                    itemPaste.Text += " {" + clipboardObjectDisplayName.Substring(0, (clipboardObjectDisplayName.Length >=15) ? 15 : clipboardObjectDisplayName.Length ) + ((clipboardObjectDisplayName.Length >=15) ? "..}" : "}");
                    itemPaste.Enabled = true;
                }
            }
            else
            {
                itemPaste.Enabled = false;
            }
                                    
            Dravodor.JalmeZo.ObjectModel.Data.IAttributeDescriptionHolder containerAttribute = null;
           
            
            // The container attribute comes from the selected item if it has one. Otherwise it
            // comes from the object's category, but only when the category has exactly one
            // multi-container attribute for contents; zero or several leave it null.
            if (selectionContext[0] != null &&
                selectionContext[0].Object != null    )
            {
                if (this._CurrentSelectionContext[0].ContainerAttribute == null)
                {
                    Dravodor.JalmeZo.ObjectModel.Data.IAttributeDescriptionHolder[] containerAttributes =
                    this._CurrentSelectionContext[0].Object.Category.GetMultiContainerAttributes( AttributesQueryContext.Contents, null);
                    if (containerAttributes.Length == 1)
                    {
                        containerAttribute = containerAttributes[0];
                    }
                }
                else
                {
                    containerAttribute = this._CurrentSelectionContext[0].ContainerAttribute;
                }
            }
            

            // A failing extension is skipped silently, so the others still add their entries.
            foreach (IClipboardExtension currentExtension in _Extensions)
            {
                try
                {
                    ToolStripItem[] items2 = null;

                    if (currentExtension.GetContextMenuCommands(viewContext,
                                                                viewSite, 
                                                                selectionContext,
                                                                out items2,
                                                                this._CanIReadCurrentObject,
                                                                this._CanIModifyCurrentObject,
                                                                containerAttribute ) )
                    {
                        if (items2 != null && items2.Length > 0)
                        {
                            // Extension entries go under the Paste item rather than into the
                            // top-level menu.
                            itemPaste.DropDownItems.AddRange(items2);
                        }
                    }
                }
                catch
                {
                }
            }
            items.Add(itemPaste);

            contextMenuItems = (items.ToArray());

           
            return true;
        }

        /// <summary>
        /// Only swaps the selection; statuses are recomputed when the next context menu is built.
        /// </summary>
        public void UpdateCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext)
        {
            this._CurrentSelectionContext = selectionContext;
        }

        
        public void Shutdown()
        {
            this._InstalledContexts.Clear();
        }

        public void Dispose()
        {
        }

        #region IClipboard Members


        /// <summary>
        /// Names other than copy and cut are ignored; pasting runs through the extensions' own
        /// actions.
        /// </summary>
        public void ActionPerform(string actionUniqueName)
        {
            if (actionUniqueName == StandardActionNames.ActionEditCopy)
            {
                this._ActionCopy_Perform();
            }
            else if (actionUniqueName == StandardActionNames.ActionEditCut)
            {
                this._ActionCut_Perform();
            }
        }

        #endregion


    }        
}
