/*
 * Adds a context menu action to inplace forms that opens the parent-changing dialog for the
 * selected object. The host creates the extension through the info class, whose ActionInfos
 * declares the action. InstallCommands turns the registered action into a menu item, and
 * UpdateCommands picks the container attribute and session and sets the item's visibility and
 * enabled state. GetContextMenuCommands hands the item out and records the view site, and
 * ActionPerform opens the dialog. The dialog gets whatever state those calls last stored, so
 * UpdateCommands and GetContextMenuCommands must run before the action is performed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Collections;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

namespace Dravodor.JalmeZo.ChangeParentForObjects.Plugin.CommandExtension
{
    public class ChangeParentForObjectsCommandExtension : ICommandsExtension2
    {

        private IJalmeZoSession _JalmeZoSession;
        private IViewSite _ViewSite;
        private ISelectionContext _CurrentSelectionContext;
        private ToolStripMenuItem _ActionChangeParentForObjects;
        private IAttributeDescriptionHolder _AttributeDescriptionHolder;
        private IActionManager _ActionManager;

        private Dictionary<ViewContext, object> _InstalledContexts = new Dictionary<ViewContext, object>();

        /// <summary>
        /// This key links the declared action, the lookup in InstallCommands and the dispatch in
        /// ActionPerform, so all three must use the same string.
        /// </summary>
        public static string ActionChangeParentForObjectsName = "ActionChangeParentForObjects.Name";

        /// <summary>
        /// UpdateCommands disables the action when either of these two objects is selected under
        /// the AttributesContainer attribute.
        /// </summary>
        DS.OID _DepartmentDictionaryOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000000F2D25111C72C4CC290187F45BD552F1B");
        DS.OID _EmployeeDictionary = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000000BDA8D091A0AD462B8264065C6FFB760A");

        private void ActionChangeParentForObjects_Perform()
        {
            // Shown modally and disposed once closed, the dialog gets the session, attribute and
            // selection last stored by UpdateCommands and the view site stored by
            // GetContextMenuCommands.
            using (ChangeParentForObjectsForm form = new ChangeParentForObjectsForm(this._JalmeZoSession, this._ViewSite, this._AttributeDescriptionHolder, this._CurrentSelectionContext))
                form.ShowDialog();
        }

        public bool InstallCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, IToolStripProvider toolStripProvider)
        {
            // Any other view context installs nothing and reports false.
            if (viewContext != ViewContext.InplaceForm)
                return false;

            this._CurrentSelectionContext = selectionContext;
            this._ActionManager = toolStripProvider.ActionManager;
            IAction action = this._FindActionByName(CommandExtension.ChangeParentForObjectsCommandExtension.ActionChangeParentForObjectsName);
            // If the manager has no action with this name, the menu item stays null and every
            // later method skips it.
            if (action != null)
                this._ActionChangeParentForObjects = action.CreateToolStripMenuItem();

            return true;
        }

        public bool GetContextMenuCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, out ToolStripItem[] contextMenuItems)
        {
            this._ViewSite = viewSite;
            contextMenuItems = null;
            // Without a menu item the out array stays null, yet the method still returns true.
            if (_ActionChangeParentForObjects != null)
            {
                contextMenuItems = new ToolStripItem[] { _ActionChangeParentForObjects };
                this._CurrentSelectionContext = selectionContext;
            }
            return true;
        }

        private IAction _FindActionByName(string name)
        {
            if (this._ActionManager == null)
                return null;
            return this._ActionManager.FindAction(name);
        }

        public void UpdateCommands(Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.ViewContext viewContext, Dravodor.JalmeZo.ObjectModel.DataRepresentation.IViewSite viewSite, Dravodor.JalmeZo.ObjectModel.DataRepresentation.ISelectionContext selectionContext) {
            if (this._ActionChangeParentForObjects != null) {
                // The item starts disabled, so every early return below leaves it unusable.
                this._ActionChangeParentForObjects.Enabled = false;
            }
            if (selectionContext == null || selectionContext.Count == 0 || selectionContext[0] == null || selectionContext[0].Object == null) {
                if (this._ActionChangeParentForObjects != null) {
                    this._ActionChangeParentForObjects.Visible = false;
                }
                return;
            }
            if (selectionContext[0].ContainerAttribute == null) {
                // With no explicit container attribute, the category must offer exactly one
                // multi-container attribute for contents; with none, or with two or more, the item
                // is hidden.
                IAttributeDescriptionHolder[] containers = selectionContext[0].Object.Category.GetMultiContainerAttributes(Dravodor.JalmeZo.ObjectModel.Data.AttributesQueryContext.Contents, null);
                if (containers.Length != 1) {
                    if (this._ActionChangeParentForObjects != null) {
                        this._ActionChangeParentForObjects.Visible = false;
                    }
                    return;
                }
                this._AttributeDescriptionHolder = containers[0];
            }
            else {
                this._AttributeDescriptionHolder = selectionContext[0].ContainerAttribute;
            }

            // The dialog later works with the session of the selected object.
            this._JalmeZoSession = selectionContext[0].Object.Session;
            if (this._ActionChangeParentForObjects != null) {
                this._ActionChangeParentForObjects.Visible = true;
                this._ActionChangeParentForObjects.Enabled = true;
            }
            IObjectHolder selectedObject = selectionContext[0].Object;
            TPropertyTag _selectedAttributeTag = this._AttributeDescriptionHolder.Tag;
            // The item stays visible but is disabled for the two dictionary objects under
            // AttributesContainer and for any object under ParentCategories.
            if ((Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(selectedObject.Id, this._DepartmentDictionaryOID) && (PropertyTag.Equals(_selectedAttributeTag, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.AttributesContainer))) || (Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(selectedObject.Id, this._EmployeeDictionary) && PropertyTag.Equals(_selectedAttributeTag, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.AttributesContainer)) || PropertyTag.Equals(_selectedAttributeTag, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.ParentCategories)) {
                if (this._ActionChangeParentForObjects != null) {
                    this._ActionChangeParentForObjects.Enabled = false;
                }
            }
        }

        public void Dispose()
        {
            // Only the session reference is cleared, and the menu item and the other stored state
            // remain.
            this._JalmeZoSession = null;
        }

        #region ICommandsExtension Members


        public void ActionPerform(string actionUniqueName)
        {
            // Any other action name is ignored.
            if (actionUniqueName == ActionChangeParentForObjectsName)
            {
                ActionChangeParentForObjects_Perform();
            }
        }

        #endregion

        #region ICommandsExtension Members


        public void Shutdown()
        {
            // Nothing for this extension.
        }

        #endregion
    }

    public class ChangeParentForObjectsCommandExtensionInfo : ICommandsExtensionInfo
    {
        #region IExtensionContextInfo Members

        /// <summary>
        /// Returns a new extension on each call, so each instance keeps its own stored selection,
        /// view site and menu item.
        /// </summary>
        public ICommandsExtension Create()
        {
            return new ChangeParentForObjectsCommandExtension();
        }

        #endregion

        #region Image Members

        public Image Icon
        {
            get { return null; }
        }

        #endregion

        #region INameDescriptionHolder Members

        public string UniqueName
        {

            get { return "ChangeParentForObjects"; }
        }

        public string Name
        {
            get { return "ChangeParentForObjects"; }
        }

        public string Description
        {
            get { return ""; }
        }
        #endregion
        #region ICommandsInfo Members

        public string[] CategoryNames
        {
            get { return new string[] { "JalmeZo.System.Object" }; }
        }

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }

        public IActionInfo[] ActionInfos
        {
            get
            {
                // Each read builds a new one-element array holding the action declared under the
                // shared name, with its resource text and image, placed under the File menu name.
                List<IActionInfo> actions = new List<IActionInfo>();

                ActionInfo ccp_MenuFuse = new ActionInfo(
                    ChangeParentForObjectsCommandExtension.ActionChangeParentForObjectsName,
                    Resource.SettingOfParentForObjects,
                    string.Empty,
                    Resource.up_plus,
                    -1,
                    ToolStripItemDisplayStyle.ImageAndText,
                    false,
                    StandardMenuNames.MenuItemFile,
                    null,
                    false,
                    Shortcut.None,
                    -1);
                actions.Add(ccp_MenuFuse);

                return actions.ToArray();
            }
        }

        #endregion
    }
}
