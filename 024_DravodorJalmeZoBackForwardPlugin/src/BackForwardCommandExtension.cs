/*
 * Keeps a browser-style back and forward history of object selections for the object browser view
 * and drives it through two toolbar split buttons. InstallCommands wires up the buttons once and
 * hooks root removal in the objects tree. UpdateCommands then records each new selection into the
 * back list. Clicking a button or one of its drop-down entries calls _Goto, which moves the
 * current selection onto the opposite list and reselects the chosen entry by its location string.
 * While _Goto runs, _GotoInProgress stops UpdateCommands from recording the navigation as a new
 * history step. When a session's root is removed, every entry tied to that session is dropped.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using System.Windows.Forms;
using DS;
using omg.org.CORBA;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree;
using Dravodor.FUIS.ErrorUI;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.FUIS;
using OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

namespace Dravodor.JalmeZo.BackForward.Plugin
{
	/// <summary>
	/// Created by BackForwardCommandExtensionStub.Create. A single instance holds the history for
	/// the one view context it accepts.
	/// </summary>
	internal class BackForwardCommandExtension : ICommandsExtension2
	{
        private IViewSite _ViewSite;
        private ISelectionContext _SelectionContext;
        private ToolStripSplitButton _ButtonBack;
        private ToolStripSplitButton _ButtonForward;
        /// <summary>
        /// Descriptor of the selection seen on the last recorded UpdateCommands. It is the entry
        /// pushed onto the back list when the selection next changes.
        /// </summary>
        private SelectedItemDescriptor _PreviousObject;
        public static string ActionBackName = "ActionBack.Name";
        public static string ActionForwardName = "ActionForward.Name";
        private IToolStripProvider _ToolStripProvider;
        private IActionManager _ActionManager;
        /// <summary>
        /// Descriptor of the latest selection. _Goto puts it onto the opposite list so the user can
        /// return to it.
        /// </summary>
        private SelectedItemDescriptor _CurrentObject;
        /// <summary>
        /// Set only for the duration of _Goto so that the selection change it triggers is not
        /// itself pushed as history.
        /// </summary>
        private bool _GotoInProgress = false;


        /// <summary>
        /// Used as a set, with values left null. It makes repeated InstallCommands calls for the
        /// same context return early.
        /// </summary>
        private Dictionary<ViewContext, object> _InstalledContexts = new Dictionary<ViewContext, object>();
        /// <summary>
        /// Used as a set of session identifiers that own at least one history entry. Ids are added
        /// in _AddItemToButton and removed in Session_Disposing.
        /// </summary>
        private Dictionary<Guid, object> _Sessions = new Dictionary<Guid, object>();
        /// <summary>
        /// A plain click on the forward button goes to the most recent forward entry (index 0). It
        /// returns early when either button is missing or there is no history to move to.
        /// </summary>
        private void _ButtonForward_Click() 
        {
            if (_ButtonForward == null || _ButtonBack == null || _ButtonForward.DropDownItems.Count == 0)
                return;
            this._Goto(0, _CurrentObject, _ButtonForward, _ButtonBack);
            return;

        }
        /// <summary>
        /// Mirror of the forward click. Index 0 is the back entry added most recently, because
        /// _AddItemToButton inserts at the front.
        /// </summary>
        private void _ButtonBack_Click() 
        {
            if (_ButtonBack == null || _ButtonForward == null || _ButtonBack.DropDownItems.Count == 0)
                return;
            this._Goto(0, _CurrentObject, _ButtonBack, _ButtonForward);
            return;

        }

		#region ICommandsExtension2 Members
		/// <summary>
		/// Creates new commands
		/// This function is called several times to create commands for each avialable view and view context
		/// Commands must not be recreated for the same
		/// </summary>
		/// <param name="viewContext"></param>
		/// <param name="viewSite"></param>
		/// <param name="selectionContext"></param>
		/// <param name="toolStripProvider"></param>
		/// <returns>If the context is not supported than false is returned</returns>
		public bool InstallCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, IToolStripProvider toolStripProvider)
		{
            // Only the object browser gets these commands. Returning false tells the host the
            // context is unsupported.
            if (viewContext != ViewContext.ObjectBrowser)
                return false;

            // The host calls this once per view and context, so the first successful call claims
            // the context and later calls succeed without creating buttons again.
            if (_InstalledContexts.ContainsKey(viewContext))
                return true;
            _InstalledContexts[viewContext] = null;

            _ViewSite = viewSite;
            _SelectionContext = selectionContext;
            _ToolStripProvider = toolStripProvider;
            _ActionManager = toolStripProvider.ActionManager;

            IBrowserForm form = _ViewSite.ContextForm as IBrowserForm;
            if (form != null)
            {
                // Removing a session root from the tree must purge that session's entries, because
                // they keep references to the session.
                form.ObjectsTree.BeforeRootRemove += new RootRemoveEventHandler(Session_Disposing);
            }



            ToolStrip toolStrip = toolStripProvider.MainToolStrip;
            if (toolStrip != null)
            {
                // Buttons go in after the first three toolbar items, or at the end when the
                // toolbar is shorter. For example, with 2 items, back lands at 2 and forward at 3.
                int ind = 3;
                if (toolStrip.Items.Count < 3)
                    ind = toolStrip.Items.Count;

                // Reuses a button with this name that is already on the toolbar. A new one is
                // created only when the registered action exists and is marked visible in the
                // toolbar.
                if (toolStrip.Items.ContainsKey(ActionBackName))
                    _ButtonBack = (ToolStripSplitButton)toolStrip.Items[ActionBackName];
                else
                {
                    Dravodor.FUIS.Action ac = _FindFUISActionByName(ActionBackName);
                    if (ac != null && ac.VisibleInToolbar)
                    {
                        _ButtonBack = ac.CreateToolStripSplitButton();
                        toolStrip.Items.Insert(ind++, _ButtonBack);
                    }
                }

                if (toolStrip.Items.ContainsKey(ActionForwardName))
                    _ButtonForward = (ToolStripSplitButton)toolStrip.Items[ActionForwardName];
                else
                {
                    Dravodor.FUIS.Action ac = _FindFUISActionByName(ActionForwardName);
                    if (ac != null && ac.VisibleInToolbar)
                    {
                        _ButtonForward = ac.CreateToolStripSplitButton();                        
                        toolStrip.Items.Insert(ind++, _ButtonForward);
                    }
                }
            }

            return true;
		}
        /// <summary>
        /// Returns null when no action manager was obtained, so callers simply skip creating the
        /// button.
        /// </summary>
        private Dravodor.FUIS.Action _FindFUISActionByName(string name)
        {
            if(_ActionManager == null)
                return null;            
            return _ActionManager.FindFUISAction(name);
        }


       


        #region Not needed function
        public bool GetContextMenuCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, out System.Windows.Forms.ToolStripItem[] contextMenuItems)
		{
			contextMenuItems = null;
			return false;
		}

		/// <summary>
		/// Called on selection changes. It compares the new selection with _PreviousObject and,
		/// when it differs, pushes the old one onto the back list.
		/// </summary>
		public void UpdateCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext)
		{
            if (selectionContext[0] == null || selectionContext[0].Object == null)
                return;


            _CurrentObject = MakeSelectionDescriptor(selectionContext[0]);
          
            // A navigation caused by _Goto only updates _PreviousObject. The history lists were
            // already adjusted by _Goto itself.
            if (_GotoInProgress)
            {
                _PreviousObject = _CurrentObject;
                return;
            }


            // Reselecting the same object with the same container attribute is not a new step. Two
            // empty attribute names count as equal here.
            if (_CurrentObject != null && _PreviousObject != null)
            {
                if (_CurrentObject.ContainerAttributeName == _PreviousObject.ContainerAttributeName && OID.Equals(_CurrentObject.OID, _PreviousObject.OID))
                    return;
            }

            if (_PreviousObject != null && _ButtonBack != null)
            {
                _AddItemToButton(_ButtonBack.DropDownItems, _PreviousObject);
            }
            _SetButtonStatus();


            // A fresh descriptor is built instead of reusing _CurrentObject, so _PreviousObject
            // and _CurrentObject are separate instances.
            _PreviousObject = MakeSelectionDescriptor(selectionContext[0]);
		}

        /// <summary>
        /// Copies what is needed to reselect and display the item later. It returns null for a null
        /// item, and fields keep their defaults when the item has no object. The object is assumed
        /// to implement ISessionHolder.
        /// </summary>
        private SelectedItemDescriptor MakeSelectionDescriptor(ISelectedItem iSelectedItem) {
            if(iSelectedItem == null)
                return null;
            SelectedItemDescriptor des = new SelectedItemDescriptor();
            if (iSelectedItem.Object != null)
            {
                des.OID = iSelectedItem.Object.Id;
                des.DisplayName = iSelectedItem.Object.DisplayName;

                des.LocationString = iSelectedItem.Object.GetLocationString((LocationStringDetection) 1);

                des.CategoryName = iSelectedItem.Object.Category.Name;
                des.Session = ((ISessionHolder)iSelectedItem.Object).Session;
            }

            //used if container attribute is selected
            if (iSelectedItem.ContainerAttribute != null)
                des.ContainerAttributeName = iSelectedItem.ContainerAttribute.Name;

            return des;

        }

        /// <summary>
        /// A button is enabled exactly when its drop-down list has entries.
        /// </summary>
        private void _SetButtonStatus()
        {
            if (_ButtonBack != null)
            {
                _ButtonBack.Enabled = (_ButtonBack.DropDownItems.Count != 0);
            }

            if (_ButtonForward != null)
            {
                _ButtonForward.Enabled = (_ButtonForward.DropDownItems.Count != 0);
            }
        }

        public void Shutdown()
		{
		}



        #endregion		

        /// <summary>
        /// Works out which list the clicked menu entry belongs to and navigates to its position in
        /// that list.
        /// </summary>
        private void item_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = (ToolStripMenuItem)sender;
            if (_ButtonBack != null && item.OwnerItem == _ButtonBack)
            {                
                int index = _ButtonBack.DropDownItems.IndexOf((ToolStripItem)sender);
                this._Goto(index, _CurrentObject, _ButtonBack, _ButtonForward);
                return;
            }
            // Any entry not owned by the back button is treated as a forward entry.
            if (_ButtonBack != null && _ButtonForward != null)
            {
                int index = _ButtonForward.DropDownItems.IndexOf((ToolStripItem)sender);
                this._Goto(index, _CurrentObject, _ButtonForward, _ButtonBack);
                return;
            }

        }


        /// <summary>
        /// Moves to entry index of button2remove and records obj2add at the front of button2add.
        /// Both lists keep the newest entry at index 0.
        /// </summary>
        private void _Goto(int index, SelectedItemDescriptor obj2add, ToolStripSplitButton button2remove, ToolStripSplitButton button2add)
        {
            try
            {
                _GotoInProgress = true;

                // The entry is read before the list is trimmed, because it is removed in the loop
                // below.
                ToolStripMenuItem item = (ToolStripMenuItem)button2remove.DropDownItems[index];


                if (_PreviousObject != null)
                {
                    _AddItemToButton(button2add.DropDownItems, obj2add);
                }

               

                ((IBrowserForm)_ViewSite.ContextForm).ObjectsTree.SelectionLocationString = ((SelectedItemDescriptor)item.Tag).LocationString;

                // Removes index+1 entries from the front, meaning the chosen entry and all newer
                // ones. For example, with back = [C, B, A] and a click on B (index 1), C and B are
                // removed and A remains.
                for (; index >= 0 && button2remove.DropDownItems.Count != 0; index--)
                    button2remove.DropDownItems.RemoveAt(0);
                _SetButtonStatus();

                return;

            }
            catch (COMM_FAILURE) { throw; }
            catch (OBJECT_NOT_EXIST) { throw; }
            catch (Exception err)
            {
                // Communication failures and missing-object errors pass through to the caller. Any
                // other exception is shown to the user instead.
                Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(err, Resources.Name);
            }
            finally {
                // Resetting the flag in finally keeps later selection changes recorded even when
                // navigation throws.
                _GotoInProgress = false;
            }

        }


        /// <summary>
        /// Inserts a menu entry for obj2add at the front of a history list. Entries without a
        /// location string are skipped, because navigation needs one to reselect them.
        /// </summary>
        private void _AddItemToButton(ToolStripItemCollection collection, SelectedItemDescriptor obj2add)
        {
            if(string.IsNullOrEmpty(obj2add.LocationString))
                return;
            // Skips a duplicate of the front entry, but only when both entries carry the same
            // non-empty container attribute name and the same OID.
            if (collection.Count != 0)
            {
                SelectedItemDescriptor first = (SelectedItemDescriptor) collection[0].Tag;
                if (!string.IsNullOrEmpty(first.ContainerAttributeName)
                            && first.ContainerAttributeName == obj2add.ContainerAttributeName
                            && OID.Equals(first.OID, obj2add.OID))
                    return;
            }
            
			// The category is needed for the entry's icon. If it cannot be resolved, no entry is
			// added.
			ICategoryDescriptionHolder[] categories = obj2add.Session.CategoriesManager.FindCategories(new string[]{obj2add.CategoryName});

			if (categories == null || categories.Length == 0 || categories[0] == null)
				return;
			
            // Label is the display name, with "\" and the container attribute name appended when
            // an attribute was selected.
            ToolStripMenuItem item = new ToolStripMenuItem(
            string.IsNullOrEmpty(obj2add.ContainerAttributeName) ? obj2add.DisplayName :
            obj2add.DisplayName + "\\" + obj2add.ContainerAttributeName,            
            IconManager.ImageList.Images[IconManager.GetIconIndex(obj2add.Session, categories[0], IconManager.IconTypes.CategoryObject)]);

            item.ImageTransparentColor = IconManager.BackColor;

            item.Tag = obj2add;
            item.Click += new EventHandler(item_Click);
            collection.Insert(0, item);
            // Caps each list at 20 entries by dropping the oldest, which is the last one.
            if (collection.Count > 20)
                collection.RemoveAt(20);
            _Sessions[obj2add.Session.UniqueInstanceIdentifier] = null;
        }

        /// <summary>
        /// Handles removal of a root from the objects tree. It clears every history entry and
        /// stored selection that belong to that root's session so they are not navigated to later.
        /// </summary>
        private void Session_Disposing(object sender, RootRemoveCancelEventArgs e)
        {
            IJalmeZoSession session = e.RootObjectTreeNode.JalmeZoSession;
                
            if(_ButtonBack != null)
                _DeleteItemsFromButton(session, _ButtonBack);
            if(_ButtonForward != null)
                _DeleteItemsFromButton(session, _ButtonForward);
            _SetButtonStatus();
            // Sessions are compared by UniqueInstanceIdentifier rather than by reference.
            if(_PreviousObject != null && _PreviousObject.Session.UniqueInstanceIdentifier == session.UniqueInstanceIdentifier)
                _PreviousObject = null;
            if (_CurrentObject != null && _CurrentObject.Session.UniqueInstanceIdentifier == session.UniqueInstanceIdentifier)
                _CurrentObject = null;
            _Sessions.Remove(session.UniqueInstanceIdentifier);

        }


        /// <summary>
        /// Strips every entry of the given session from one button's list and disposes its
        /// descriptor.
        /// </summary>
        private void _DeleteItemsFromButton(Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession disposedSession, ToolStripSplitButton button)
        {
            // The index advances only when nothing was removed, since RemoveAt shifts the next
            // entry into slot i.
            for (int i = 0; i < button.DropDownItems.Count; )
            {                
                SelectedItemDescriptor seldesc = (SelectedItemDescriptor)button.DropDownItems[i].Tag;
                if (seldesc.Session.UniqueInstanceIdentifier == disposedSession.UniqueInstanceIdentifier)
                {
                    button.DropDownItems.RemoveAt(i);
                    seldesc.Dispose();
                }
                else
                    i++;
            }
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
        }

        #endregion



        /// <summary>
        /// Snapshot of a selection used as each menu entry's Tag. OID and ContainerAttributeName
        /// identify it, and LocationString is used to reselect it.
        /// </summary>
        private class SelectedItemDescriptor : IDisposable
        {
            public IJalmeZoSession Session = null;
            public string LocationString = string.Empty;
            public string DisplayName = string.Empty;
            public string ContainerAttributeName = string.Empty;
            public string CategoryName = string.Empty;
            public DS.OID OID = ApplicationServer.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;


            #region IDisposable Members

            /// <summary>
            /// Only drops the session reference. GC.SuppressFinalize stops the finalizer from
            /// running again once Dispose has been called.
            /// </summary>
            public void Dispose()
            {
                Session = null;
                GC.SuppressFinalize(this);
            }

            #endregion

            ~SelectedItemDescriptor()
            {
                Dispose();
            }
        }

       
        #region ICommandsExtension2 Members

        /// <summary>
        /// Routes the host's action calls to the matching button handler by action name.
        /// </summary>
        public void ActionPerform(string actionUniqueName)
        {
            if (actionUniqueName == ActionBackName)
                _ButtonBack_Click();
            if (actionUniqueName == ActionForwardName)
                _ButtonForward_Click(); 
        }

        #endregion
    }

	/// <summary>
	/// Registration entry for the plugin. It provides the factory, identity, icon, texts and the
	/// two actions that InstallCommands later looks up by name.
	/// </summary>
	public class BackForwardCommandExtensionStub : ICommandsExtensionInfo
	{
		#region ICommandsExtensionInfo Members
		public ICommandsExtension Create()
		{
            return new BackForwardCommandExtension();
		}

		public Image Icon
		{
			get
			{
                return Dravodor.JalmeZo.BackForward.Plugin.Resources.back;
			}
		}

		public string UniqueName
		{
			get
			{
                return "{9245931E-3D0A-4DF2-AD38-E325B0995B90}";
			}
		}

		public string Name
		{
			get
			{
                return Dravodor.JalmeZo.BackForward.Plugin.Resources.Name;
			}
		}

		public string Description
		{
			get
			{
                return Dravodor.JalmeZo.BackForward.Plugin.Resources.Description;
			}
		}

		public string[] CategoryNames
		{
			get
			{
                // Applies the plugin to the object category named here.
                return new string[] { "JalmeZo.System.Object" };
            }
		}

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }

		/// <summary>
		/// Builds a new array on each read. It holds the back and forward actions under the names
		/// that InstallCommands and ActionPerform compare against.
		/// </summary>
		public IActionInfo[] ActionInfos
		{
			get
			{
				// Put the menu items on the file menu.
                List<IActionInfo> ls = new List<IActionInfo>();

                // Declares the action with an image-only toolbar style and the flag that
                // InstallCommands reads as VisibleInToolbar, placing it under the File menu.
                ActionInfo actBack = new ActionInfo(
                    BackForwardCommandExtension.ActionBackName,
                    Dravodor.JalmeZo.BackForward.Plugin.Resources.BackText,
                    string.Empty,
                    Dravodor.JalmeZo.BackForward.Plugin.Resources.back,
                    -1,
                    ToolStripItemDisplayStyle.Image, true,
                    StandardMenuNames.MenuItemFile, null);
                ls.Add(actBack);


                ActionInfo actForw = new ActionInfo(
                    BackForwardCommandExtension.ActionForwardName,
                    Dravodor.JalmeZo.BackForward.Plugin.Resources.ForwardText,
                    string.Empty,
                    Dravodor.JalmeZo.BackForward.Plugin.Resources.forward,
                    -1,
                    ToolStripItemDisplayStyle.Image, true,
                    StandardMenuNames.MenuItemFile, null);
                ls.Add(actForw);

					
                    return ls.ToArray();

			}
		}
		#endregion
	}
}
