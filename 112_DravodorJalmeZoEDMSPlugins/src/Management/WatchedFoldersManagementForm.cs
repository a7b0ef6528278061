/*
 * In-place container form for a library's watched folders, plus the info class that registers it.
 * Before the object selection dialog opens, it finds the ObjectContainerSelectionForm2 inside that
 * dialog. It narrows the dialog's tree to the documents library storage, walking from storage to
 * libraries to folders, and sets the current object's Id as the selected root. The selection
 * helper is pointed at the same storage. ContainerAttribute makes the container edit the
 * WatchedFolders attribute of the held object's category.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerSelectionForm2;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.PreviewInplaceContainerForm;
using DocumentsLibrary = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentsLibrary;
using DocumentsLibraryStorage = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentsLibraryStorage;
using DS;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree;
using Dravodor.JalmeZo.EDMS.Plugins.Properties;
using Library = Dravodor.JalmeZo.ExternalModules.EmailNotifications.Schema.Library.Library;
namespace Dravodor.JalmeZo.EDMS.Plugins.Management {
	[ToolboxItem(false), Browsable(false)]
    public partial class WatchedFoldersManagementForm : PreviewInplaceContainerForm
    {
        public WatchedFoldersManagementForm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Each lookup step returns quietly when its result is null, and those returns also skip
        /// the base handler. The base handler therefore runs only after the selection form has been
        /// found and configured.
        /// </summary>
        protected override void _ObjectModelSelectionFormHelper_OnBeforeSelectionFormShow(object sender, EventArgs e)
        {
            IDefaultWindowForm defaultWindow = sender as IDefaultWindowForm;
            if (defaultWindow == null) return;

            IInplaceFormCollectionContainer inplaceFormCollectionContainer = defaultWindow.InplaceFormCollectionContainer;
            if (inplaceFormCollectionContainer == null) return;
            IInplaceFormView inplaceFormViewObjectContainerSelectionForm2 = inplaceFormCollectionContainer.GetFormView(ObjectContainerSelectionForm2.UniqueName);
            if (inplaceFormViewObjectContainerSelectionForm2 == null) return;
            ObjectContainerSelectionForm2 objectContainerSelectionForm2 = inplaceFormViewObjectContainerSelectionForm2.InplaceForm as ObjectContainerSelectionForm2;
            if (objectContainerSelectionForm2 == null) return;
            _InitializeForm(objectContainerSelectionForm2);

            base._ObjectModelSelectionFormHelper_OnBeforeSelectionFormShow(sender, e);
        }

        /// <summary>
        /// ClearAllRoot before AddRoot leaves storage as the only root; the two tags give the path
        /// from storage through its Libraries attribute to each library's Folders.
        /// </summary>
        private void _InitializeForm(ObjectContainerSelectionForm2 objectContainerSelectionForm2)
        {
            objectContainerSelectionForm2.DefaultContainerContentsTag = DocumentsLibrary.Attributes.Folders.Tag;
            // The custom site is built around the tree's default site, which is passed to it.
            objectContainerSelectionForm2.ObjectsTreeViewControl.TreeViewSite = new CustomTreeViewSite(objectContainerSelectionForm2.ObjectsTreeViewControl.DefaultTreeViewSite);
            objectContainerSelectionForm2.ClearAllRoot();
            objectContainerSelectionForm2.AddRoot(DocumentsLibraryStorage.Objects.OID,
                                                  DocumentsLibraryStorage.Attributes.Libraries.Tag,
                                                  DocumentsLibrary.Attributes.Folders.Tag);
            // Expands the first root node only if the tree exists, has nodes and that node is
            // still collapsed, so an empty tree is left untouched.
            if (objectContainerSelectionForm2.ObjectsTreeViewControl != null &&
                objectContainerSelectionForm2.ObjectsTreeViewControl.TreeView != null &&
                objectContainerSelectionForm2.ObjectsTreeViewControl.TreeView.Nodes.Count > 0 &&
                !objectContainerSelectionForm2.ObjectsTreeViewControl.TreeView.Nodes[0].IsExpanded)
            {
                objectContainerSelectionForm2.ObjectsTreeViewControl.TreeView.Nodes[0].Expand();
            }
            // Set last, after the root exists, to the Id of the object this form is showing.
            objectContainerSelectionForm2.SelectedRoot = base.ObjectHolder.Id;
        }

        protected override void _AdditionalConfigurationObjectModelSelectionFormHelper(ObjectModelSelectionFormHelper objectModelSelectionFormHelper)
        {
            base._AdditionalConfigurationObjectModelSelectionFormHelper(objectModelSelectionFormHelper);
            // Runs after the base configuration, so this dictionary OID overrides whatever the
            // base set.
            objectModelSelectionFormHelper.DictionaryOID = DocumentsLibraryStorage.Objects.OID;
        }

        public override IAttributeDescriptionHolder ContainerAttribute
        {
            get
            {
                // Without an object holder there is no category to read, so there is no container
                // attribute.
                if (ObjectHolder == null) return null;
                return ObjectHolder.Category[Library.Attributes.WatchedFolders.Tag];
            }
        }

        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);
        }
    }


    /// <summary>
    /// Registers the watched folders form as an in-place container form, with a fixed unique name
    /// and one attribute name for its category.
    /// </summary>
    public class WatchedFoldersManagementFormInfo : IFormInfo
	{
        public FormContext Context => FormContext.InplaceContainer;

        public FormPriority Priority => (FormPriority)100;

        public IForm CreateInstance()
		{
			return new WatchedFoldersManagementForm();
		}

		public IFormInfo Clone()
		{
			return null;
		}

		public System.Drawing.Image Icon => null;

        /// <summary>
        /// Returns the same resource string as Name.
        /// </summary>
        public string Description => Resource.WatchedFoldersManagementFormName;

        public string[] CategoryNames => new string[] { "JalmeZo.Email notifications.Library" };

        /// <summary>
        /// Returns the same single attribute name whatever category name is passed.
        /// </summary>
        public string[] GetCategoryAttributeNames(string categoryName)
		{
			return new string[] { "Watched folders" };
		}

		/// <summary>
		/// A fixed string rather than the form's type name, unlike the routing form's info class.
		/// </summary>
		public static readonly string UniqueName = "WatchedFoldersManagementForm";

        string IExtensionContextInfo.UniqueName => UniqueName;

        public string Name => Resource.WatchedFoldersManagementFormName;

        /// <summary>
        /// Builds a new array on each read, holding only the object-container in-place form
        /// actions.
        /// </summary>
        public IActionInfo[] ActionInfos
        {
            get
            {
                var actionInfos = new List<IActionInfo>();
                actionInfos.AddRange(ObjectContainerInplaceFormActions.ActionInfos);
                return actionInfos.ToArray();
            }
        }
    }
}
