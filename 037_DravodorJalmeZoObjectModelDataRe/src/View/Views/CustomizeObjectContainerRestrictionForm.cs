/*
 * Runs as a modal dialog that hosts an inplace object container form through FormsSupportEx, so
 * the user can build a search restriction for one object holder. The constructor maps the host id
 * to its container tag and subscribes to FormsSupportEx events. When the inplace form is created,
 * it hides the toolbars and listens for a nested container form. That form is captured on install,
 * and on each activation its open, context-menu and delete actions are blocked. Advanced search is
 * forced and seeded with any preset Expression and SearchInSubObjects. The property setters only
 * store pending values, while the getters read the live search builder. The form also acts as its
 * own selection context, holding the host item selected in OnShown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching.Dom;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;

using DS;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls.SearchBuilder.UI;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Views
{
    /// <summary>
    /// Form for customize object container restriction.
    /// </summary>
    public class CustomizeObjectContainerRestrictionForm : Form, Dravodor.JalmeZo.ObjectModel.DataRepresentation.ISelectionContext
    {
        /// <summary>
        /// Id of the incoming letters category.
        /// </summary>
        public static DS.OID IncomingLetterCategoryId = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000464E9942AD4944EF7B8BEA52E080C8F9E");

        /// <summary>
        /// Created only when the constructor receives a non-null holder, and set to null again in
        /// Dispose.
        /// </summary>
        private FormsSupportEx _FormsSupportEx;
        /// <summary>
        /// The nested container form captured on install. It is null until one is installed, or
        /// when the installed form does not implement IObjectContainerInplaceForm2.
        /// </summary>
        private IObjectContainerInplaceForm2 _ObjectContainerInplaceForm;

        /// <summary>
        /// Becomes the single selected item when the form is shown.
        /// </summary>
        private IObjectHolder _ObjectHolderToHost;
        /// <summary>
        /// Pending value from the Expression setter. It is copied into the search builder only on
        /// activation, and only when it is non-null.
        /// </summary>
        private Expression _Expression;
        private bool _SearchInSubObjects;
        /// <summary>
        /// Null until the first SelectItems call that is not cancelled. Count treats null as zero
        /// items.
        /// </summary>
        private ISelectedItem[] _SelectedItems;

        private IContainer components;
        private Button _OkButton;
        private Button _CancelButton;
        private Panel panel1;

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomizeObjectContainerRestrictionForm"/> class.
        /// </summary>
        /// <param name="objectHolderToHost">The object holder to host.</param>
        /// <param name="containerTag">The containerTag.</param>
        public CustomizeObjectContainerRestrictionForm(IObjectHolder objectHolderToHost, DS.TPropertyTag containerTag)
        {
            this.InitializeComponent();
            // Runs after InitializeComponent so the font reaches the controls it has just created.
            Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.FontApplier.ApplyFont(this);
            
            // With a null holder, no FormsSupportEx is created and no events are hooked, so the
            // dialog shows only its buttons.
            if (objectHolderToHost == null)
                return;

            // Keys are compared with the converters' OID comparer instead of the default equality.
            // The map holds exactly one entry, for the host id.
            Dictionary<DS.OID, DS.TPropertyTag> containerTagsMap = new Dictionary<DS.OID, DS.TPropertyTag>(
                Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
            containerTagsMap[objectHolderToHost.Id] = containerTag;

            // This form is passed twice; it implements ISelectionContext. The one-entry tag map
            // and the address-book records tag are passed as well.
            _FormsSupportEx = new FormsSupportEx(this, objectHolderToHost.Session.ViewSite, null, this,
                containerTagsMap, AddressBookFolder.Attributes.Records.Tag);
            _FormsSupportEx.InplaceFormCreated += new EventHandler(_FormSupportEx_InplaceFormCreated);           
            _FormsSupportEx.InplaceFormActivated += new EventHandler(_FormsSupportEx_InplaceFormActivated); 

            this._ObjectHolderToHost = objectHolderToHost;
        }

        private void _FormSupportEx_InplaceFormCreated(object sender, EventArgs e)
        {
            // The created inplace form is read back through CurrentInplaceForm. Its toolbar and
            // attachments bar are hidden, and it is brought to the front.
            _FormsSupportEx.CurrentInplaceForm.ToolStripVisible = false;

            ((IInplaceForm)_FormsSupportEx.CurrentInplaceForm).Control.BringToFront();
            
            _FormsSupportEx.CurrentInplaceForm.ShowAttachmentsBar = false;

            // This subscription is how the nested container form reaches this class; without it,
            // _ObjectContainerInplaceForm would never be set.
            _FormsSupportEx.CurrentInplaceForm.InstallChildFormInContainerComplette +=
                new InstallFormInContanerEventHandler(CurrentInplaceForm_InstallChildFormInContainerComplette);
        }       

        private void CurrentInplaceForm_InstallChildFormInContainerComplette(object srnder, InstallFormInContanerEventArgs e)
        {
            // Unhooks the cancel handlers from any previously captured container before a new one
            // replaces it.
            this._ClearObjectContainerInplaceForm();

            // The 'as' cast yields null for other form types. In that case activation, the getters
            // and OK all fall back to doing nothing or returning defaults.
            this._ObjectContainerInplaceForm = e.InplaceFormView.InplaceForm as IObjectContainerInplaceForm2;

            if(this._ObjectContainerInplaceForm != null)
            {
                this._ObjectContainerInplaceForm.VirtualFolderStateVisualizationPanelVisible = false;
                this._ObjectContainerInplaceForm.IgnoreFilterRestriction = true;
                this._ObjectContainerInplaceForm.ForceShowFormPreview = false;
            }
        }

        /// <summary>
        /// Activation can happen more than once. Removing each handler before adding it keeps
        /// exactly one subscription per event, whatever the number of activations.
        /// </summary>
        private void _FormsSupportEx_InplaceFormActivated(object sender, EventArgs e)
        {
            if (this._ObjectContainerInplaceForm != null)
            {
                this._ObjectContainerInplaceForm.BeforeOpenSelectedObjects -=
                    new CancelEventHandler(this._ObjectContainerInplaceForm_BeforeSomeAction);
                this._ObjectContainerInplaceForm.BeforeOpenSelectedObjects +=
                    new CancelEventHandler(this._ObjectContainerInplaceForm_BeforeSomeAction);
                this._ObjectContainerInplaceForm.BeforeContextMenuShown -=
                    new CancelEventHandler(this._ObjectContainerInplaceForm_BeforeSomeAction);
                this._ObjectContainerInplaceForm.BeforeContextMenuShown +=
                    new CancelEventHandler(this._ObjectContainerInplaceForm_BeforeSomeAction);
                this._ObjectContainerInplaceForm.BeforeDeleteSelectedObjects -=
                    new CancelEventHandler(this._ObjectContainerInplaceForm_BeforeSomeAction);
                this._ObjectContainerInplaceForm.BeforeDeleteSelectedObjects +=
                    new CancelEventHandler(this._ObjectContainerInplaceForm_BeforeSomeAction);

                // The search panel is shown in advanced mode, with the close and mode-toggle
                // buttons disabled, so the user stays in the advanced search builder.
                this._ObjectContainerInplaceForm.SearchPanelVisible = true;
                
                this._ObjectContainerInplaceForm.ExtendedSearchControl.IsInAdvancedMode = true;
                this._ObjectContainerInplaceForm.SearchCloseButton.Enabled = false;
                this._ObjectContainerInplaceForm.ExtendedSearchControl.ToggleModeButton.Enabled = false;
                this._ObjectContainerInplaceForm.ViewsFilterInfoControlVisible = false;
                this._ObjectContainerInplaceForm.ExtendedSearchControl.VirtualityEnabled = false;

                ExtendedSearchControl searchControl = 
                    this._ObjectContainerInplaceForm.ExtendedSearchControl as ExtendedSearchControl;

                // Presets are applied only when an expression was set. If only SearchInSubObjects
                // was set and Expression is null, the flag is not applied.
                if (searchControl != null && this._Expression != null)
                {
                    searchControl.AdvancedSearchPanelControl.SearchBuilder.Expression = this._Expression;
                    searchControl.AdvancedSearchPanelControl.SearchBuilder.SearchInSubObjects = this._SearchInSubObjects;
                }
            }
        }

        /// <summary>
        /// Gets the expression.
        /// </summary>
        public Expression Expression
        {
            // Reads the live builder expression, not the stored _Expression. It returns null
            // before a container is captured or when the search control is not an
            // ExtendedSearchControl.
            get
            {
                if (this._ObjectContainerInplaceForm == null)
                    return null;

                ExtendedSearchControl extSc = 
                    this._ObjectContainerInplaceForm.ExtendedSearchControl as ExtendedSearchControl;

                if (extSc == null)
                    return null;

                return extSc.AdvancedSearchPanelControl.SearchBuilder.Expression;
            }

            // Only stores the value for the next activation. For example, if Expression is set
            // before ShowDialog, the builder is seeded on activation, but reading it back before a
            // container exists returns null.
            set
            {
                this._Expression = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [search in sub objects].
        /// </summary>
        /// <value><c>true</c> if [search in sub objects]; otherwise, <c>false</c>.</value>
        public bool SearchInSubObjects
        {
            // Same live-read pattern as Expression. It returns false when no container or
            // ExtendedSearchControl is available.
            get
            {
                if (this._ObjectContainerInplaceForm == null)
                    return false;

                ExtendedSearchControl extSc =
                    this._ObjectContainerInplaceForm.ExtendedSearchControl as ExtendedSearchControl;

                if (extSc == null)
                    return false;

                return extSc.AdvancedSearchPanelControl.SearchBuilder.SearchInSubObjects;
            }

            set
            {
                this._SearchInSubObjects = value;
            }
        }

        /// <summary>
        /// Unsubscribes the three cancel handlers and forgets the container, so a replaced
        /// container keeps no reference to this form's handler.
        /// </summary>
        private void _ClearObjectContainerInplaceForm()
        {
            if (this._ObjectContainerInplaceForm != null)
            {
                _ObjectContainerInplaceForm.BeforeOpenSelectedObjects -=
                    new CancelEventHandler(this._ObjectContainerInplaceForm_BeforeSomeAction);
                _ObjectContainerInplaceForm.BeforeContextMenuShown -=
                    new CancelEventHandler(this._ObjectContainerInplaceForm_BeforeSomeAction);
                _ObjectContainerInplaceForm.BeforeDeleteSelectedObjects -=
                    new CancelEventHandler(this._ObjectContainerInplaceForm_BeforeSomeAction);
            }

            this._ObjectContainerInplaceForm = null;
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Form.Shown"></see> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"></see> that contains the event data.</param>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            
            // Runs after base.OnShown and goes through SelectItems, so BeforeSelect may cancel the
            // selection and AfterSelect fires otherwise.
            this.SelectItems(new SelectedItem(this._ObjectHolderToHost, null));
        }

        /// <summary>
        /// Gets a value indicating whether this instance is context active.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is context active; otherwise, <c>false</c>.
        /// </value>
        public bool IsContextActive
        {
            // Always reports the context as active.
            get { return true; }
        }

        #region ISelectionContext Members

        /// <summary>
        /// Gets the item count.
        /// </summary>
        /// <value>The item count.</value>
        public int Count
        {
            get { return this._SelectedItems != null ? this._SelectedItems.Length : 0; }
        }

        /// <summary>
        /// Gets the <see cref="Dravodor.JalmeZo.ObjectModel.DataRepresentation.ISelectedItem"/> at the specified index.
        /// </summary>
        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.ISelectedItem this[int index]
        {
            // The index must be in 0..Count-1. There is no extra check, so the array access throws
            // when it is out of range or before any selection.
            get { return this._SelectedItems[index]; }
        }

        /// <summary>
        /// Select items.
        /// </summary>
        /// <param name="items">The items.</param>
        public void SelectItems(params Dravodor.JalmeZo.ObjectModel.DataRepresentation.ISelectedItem[] items)
        {
            // A BeforeSelect subscriber can set Cancel. The previous selection then stays and
            // AfterSelect is not raised.
            CancelEventArgs e = new CancelEventArgs();
            this.OnBeforeSelect(e);

            if (e.Cancel)
                return;

            // Stores the params array as passed. A call with no arguments yields an empty array,
            // so Count is 0.
            this._SelectedItems = items;

            this.OnAfterSelect();
        }
        
        private void OnAfterSelect()
        {
            if (AfterSelect != null)
                AfterSelect(this, EventArgs.Empty);
        }

        private void OnBeforeSelect(CancelEventArgs cancelEventArgs)
        {
            if (BeforeSelect != null)
                BeforeSelect(this, cancelEventArgs);
        }

        /// <summary>
        /// Selects all.
        /// </summary>
        public void SelectAll()
        {
        }

        /// <summary>
        /// Reloads this instance.
        /// </summary>
        public void Reload()
        {
        }

        /// <summary>
        /// Occurs after the selection has been changed.
        /// </summary>
        public event EventHandler AfterSelect;

        /// <summary>
        /// Occurs before the selection is changed.
        /// </summary>
        public event CancelEventHandler BeforeSelect;

        /// <summary>
        /// Occurs when [context changed].
        /// </summary>
        public event ContextEventHandler ContextChanged
        {
            // Subscribing throws NotSupportedException, and unsubscribing does nothing, so this
            // context never raises ContextChanged.
            add
            {
                throw new NotSupportedException();
            }
            remove
            {

            }
        }

        #endregion

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="T:System.Windows.Forms.Control"></see> and its child controls and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // Clears the helper reference after the designer components are disposed and before
            // the base form is disposed.
            this._FormsSupportEx = null;

            base.Dispose(disposing);
        }

        /// <summary>
        /// Shared by the open, context-menu and delete events. Cancelling every time blocks those
        /// actions inside this dialog.
        /// </summary>
        private void _ObjectContainerInplaceForm_BeforeSomeAction(object sender, CancelEventArgs e)
        {
            e.Cancel = true;
        }

        private void _OkButton_Click(object sender, EventArgs e)
        {
            // Each step of the chain is checked, so the method returns early at the first missing
            // container, search control or builder.
            if (this._ObjectContainerInplaceForm == null || 
                this._ObjectContainerInplaceForm.ExtendedSearchControl == null)
                return;

            ExtendedSearchControl extSc = 
                this._ObjectContainerInplaceForm.ExtendedSearchControl as ExtendedSearchControl;

            if (extSc == null || extSc.AdvancedSearchPanelControl == null 
                || extSc.AdvancedSearchPanelControl.SearchBuilder == null)
                return;

            var searchBuilderControl =
                extSc.AdvancedSearchPanelControl.SearchBuilder as SearchBuilderControl;
            // Called only when the builder is a SearchBuilderControl. It runs before DialogResult
            // is set, while the dialog is still open.
            if (searchBuilderControl != null)
                searchBuilderControl.EnsureThatFillingCompleted();

            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// AcceptButton and CancelButton are wired, so Enter runs _OkButton_Click and Escape closes
        /// the dialog with Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CustomizeObjectContainerRestrictionForm));
            this._OkButton = new Button();
            this._CancelButton = new Button();
            this.panel1 = new Panel();
            this.panel1.SuspendLayout();
            base.SuspendLayout();
            resources.ApplyResources(this._OkButton, "_OkButton");
            this._OkButton.DialogResult = DialogResult.OK;
            this._OkButton.Name = "_OkButton";
            this._OkButton.UseVisualStyleBackColor = true;
            this._OkButton.Click += new EventHandler(this._OkButton_Click);
            resources.ApplyResources(this._CancelButton, "_CancelButton");
            this._CancelButton.DialogResult = DialogResult.Cancel;
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.UseVisualStyleBackColor = true;
            this.panel1.Controls.Add(this._OkButton);
            this.panel1.Controls.Add(this._CancelButton);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            base.AcceptButton = this._OkButton;
            resources.ApplyResources(this, "$this");
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this._CancelButton;
            base.Controls.Add(this.panel1);
            base.MinimizeBox = false;
            base.Name = "CustomizeObjectContainerRestrictionForm";
            this.panel1.ResumeLayout(false);
            base.ResumeLayout(false);
        }
    }
}
