/*
 * Keeps the attachment and document-card list views of an in-place form container in step with
 * attachment add and remove events, unloads the file preview, and switches between an empty
 * placeholder control and the tab control that hosts the forms. Attachment events add or remove
 * list items tagged with a cloned object holder, and selection then moves to a neighbouring item,
 * or to the first document card when the list empties. ActionPerform routes standard action names
 * to private handlers, and the read-only flag is pushed onto each holder in priority order. The
 * nested InplaceFormHolder creates one form from its form info, wraps the form's control in a tab
 * page tagged with the holder, registers its actions with the action manager and positions the
 * page in the tab control by display index. Dispose detaches the event handlers and disposes the
 * owned action, command and tab components.
 */
using System;
using Dravodor.JalmeZo.ObjectModel.Data;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.EmptyForm;
using Dravodor.FUIS;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Attachment;
using Dravodor.FUIS.WindowsFormsPatches;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.TemplateLibrary;


using SourceGrid;
using FUIS = Dravodor.FUIS;
using TemplatesLib = Dravodor.TemplateLibrary;
using Attachment = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment.Attachment;


namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms
{
    /// <summary>
    /// Control содержащий коллекцию Inplace-форм.
    /// </summary>
    public partial class InplaceFormCollectionContainerControl :
        UserControl,
        IInplaceFormCollectionContainer
    {
        #region AttachmentEvent processing
        private void AttachmentContainerView_AfterAddAttachment(object sender, AttachmentEventArgs e)
        {
            // The item text and image index come from the attachment's object holder, and Tag
            // keeps a clone of that holder, so the remove handler must match items by Id rather
            // than by reference.
            AttachmentNameInfo attachmentNameInfo = new AttachmentNameInfo(((IBaseAttachment)e.Attachment).ObjectHolder);
            var item = _AttachmentsListView.Items.Add(attachmentNameInfo.SizeFormattedName, attachmentNameInfo.ImageIndex);
            item.Tag = ((IBaseAttachment)e.Attachment).ObjectHolder.Clone();
            // Switches the list views' visible state on once the attachment list holds items, then
            // recomputes the list size.
            if (_AttachmentsListView.Items.Count > 0)
            {
                _VisibleStateForAttachmentListViewDocumentCardListView(true);
            }
            _UpdateAttachmentsListViewSize();
        }

        /// <summary>
        /// Removes the list item whose tagged holder has the same Id as the removed attachment. If
        /// that item was selected, the item that took its place, or the one before it, becomes
        /// selected. Example: with items A, B, C and B selected at index 1, removing B selects C,
        /// which is now at index 1; removing C at index 2 instead selects B at index 1.
        /// </summary>
        private void AttachmentContainerView_AfterRemoveAttachment(object sender, AttachmentEventArgs e)
        {
            bool selectNextItem = false;
            int deletedIndex = 0;
            foreach (ListViewItem item in _AttachmentsListView.Items)
            {
                // Items whose Tag is not an object holder are skipped; the comparison uses
                // OID.Equals on the Ids.
                IObjectHolder holder = item.Tag as IObjectHolder;
                if ((holder != null) && OID.Equals(holder.Id, ((IBaseAttachment) e.Attachment).ObjectHolder.Id))
                {
                    // The selected item's index is captured before Remove, because the neighbour
                    // selection below needs the position the item held.
                    if ( (_AttachmentsListView.SelectedItems.Count != 0) && (item == _AttachmentsListView.SelectedItems[0]) )
                    {
                        selectNextItem = true;
                        deletedIndex = item.Index;
                    }
                    // The remembered previous selection is cleared, since the indexes of the
                    // remaining items shift after a removal.
                    _AttachmentsListViewPreviousSelectedIndex = -1;
                    _AttachmentsListView.Items.Remove(item);
                    // Only the first matching item is removed.
                    break;
                }
            }
            
            // With no attachments left, selection falls back to the first document card, the list
            // views are switched off and the parent is repainted; no neighbour selection is
            // attempted.
            if ( _AttachmentsListView.Items.Count == 0 )
            {
                if ( _DocumentCardListView.Items.Count != 0 )
                {
                    _DocumentCardListView.Items[0].Selected = true;
                }
                _VisibleStateForAttachmentListViewDocumentCardListView(false);
                Parent.Refresh();
                return;
            }

            if ( selectNextItem )
            {
                // The item after the deleted one has slid into deletedIndex; if the deleted item
                // was the last one, the item before it is selected instead.
                if ( deletedIndex < _AttachmentsListView.Items.Count )
                {
                    _AttachmentsListView.Items[deletedIndex].Selected = true;  
                }
                else if( _AttachmentsListView.Items[deletedIndex - 1] != null )
                {
                    _AttachmentsListView.Items[deletedIndex - 1].Selected = true; 
                }
            }
        }


        #endregion

        /// <summary>
        /// Releases the current preview in a fixed order: clear the preview object context, dispose
        /// the preview object, unload the host control's preview, then delete the folder holding
        /// the preview file. Returns false, with nothing released, when the context refuses to
        /// deselect the object; returns true otherwise, including when there is no host control.
        /// </summary>
        internal bool UnloadPreview()
        {            
            if (!_PreviewObjectContext.SelectObject(null))
            {
                return false;
            }

            // Runs only after the context has accepted deselection, so the object is no longer
            // selected when it is released.
            Disposable.TryDisposeAndClear(ref _PreviewObject);

            if (_FilePreviewHandlerHostControl == null)
            {
                return true;
            }

            // Unloading comes before deletion so the file is not removed while the host still
            // shows it.
            _FilePreviewHandlerHostControl.UnloadPreview();

            // Delete file

            if (!string.IsNullOrEmpty(_FilePreviewHandlerHostControl.FilePath))
            {
                // Resetting the attributes to Normal clears a read-only flag that would make the
                // recursive directory delete fail; errors in either step are swallowed so
                // unloading still reports success.
                try
                {
                    File.SetAttributes(_FilePreviewHandlerHostControl.FilePath, FileAttributes.Normal);
                }
                catch
                {
                }
                try
                {
                    // Deletes the whole directory containing the preview file, recursively, not
                    // just the file itself.
                    Directory.Delete(Path.GetDirectoryName(_FilePreviewHandlerHostControl.FilePath), true);
                }
                catch
                {
                }

            }

            // The path is cleared even when deletion failed, so a later unload skips the delete
            // step.
            _FilePreviewHandlerHostControl.FilePath = string.Empty;
            return true;
        }

        /// <summary>
        /// Selecting a document card deselects each attachment item and hides the preview panel.
        /// The _InSelectedIndexChanged flag makes reentrant calls return at once, and finally
        /// resets it even when a step throws.
        /// </summary>
        void _DocumentCardListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_InSelectedIndexChanged)
            {
                return;
            }
            _InSelectedIndexChanged = true;
            try
            {
                foreach (ListViewItem item in _AttachmentsListView.Items)
                {
                    item.Selected = false;
                }
                // Passing false means the empty placeholder appears only when there are no known
                // forms.
                _HidePreviewPanel(false);
                _AttachmentsListViewPreviousSelectedIndex = -1;
            }
            finally
            {
                _InSelectedIndexChanged = false;
            }
        }

        /// <summary>
        /// Coords
        /// </summary>
        public Size BeforeMinimizeTabControlSize { get; set; }

        /// <summary>
        /// Размер формы.
        /// </summary>
        public Size PreviewInplaceFormsTabControlSize
        {
            get
            {
                // While the preview is visible and the top-docked splitter has been dragged, the
                // cached size takes the tab control's current height (splitter docked top) or
                // width (any other dock), keeping the other dimension; otherwise the last cached
                // size is returned unchanged.
                if (PreviewVisible && _SplitterMoving)
                {
                    if (_Splitter.Dock == DockStyle.Top)
                        _PreviewInplaceFormsTabControlSizeLast = new Size(_PreviewInplaceFormsTabControlSizeLast.Width, _InplaceFormsTabControl.Size.Height);
                    else
                        _PreviewInplaceFormsTabControlSizeLast = new Size(_InplaceFormsTabControl.Size.Width, _PreviewInplaceFormsTabControlSizeLast.Height);
                }
                return _PreviewInplaceFormsTabControlSizeLast;
            }
        }

        /// <summary>
        /// Hides each preview-related element that exists (host control, question control,
        /// preview-mode action, splitter, view tool strip), each checked for null first, then lets
        /// the tab control's visibility follow; shutdown is passed on to force the placeholder.
        /// </summary>
        private void _HidePreviewPanel(bool shutdown)
        {
            if(_FilePreviewHandlerHostControl!=null)
                _FilePreviewHandlerHostControl.Visible = false;

            if (_QuestionFilePreviewControl != null)
            {
                _QuestionFilePreviewControl.Visible = false;
            }
            
            var fuisAction = _FindFUISActionByName(StandardActionNames.ActionFilePreviewMode);
            if (fuisAction != null)
                fuisAction.Visible = false;
            if( _Splitter != null )
                _Splitter.Visible = false;
            if(_ViewToolStrip!=null)
                _ViewToolStrip.Visible = false;

            _UpdateInplaceFormsTabControlVisibility(shutdown);
        }

        /// <summary>
        /// Shows the empty placeholder instead of the tab control when there are no known forms or
        /// on shutdown, and the reverse otherwise; a layout pass runs only when a visibility swap
        /// may have changed the layout.
        /// </summary>
        private void _UpdateInplaceFormsTabControlVisibility(bool shutdown)
        {
            bool performLayout = false;

            #region Show/Hide empty-form / tab-control

            if (_KnownFormInfos.Count == 0 || shutdown)
            {
                performLayout = true;
                // Layout is suspended while the placeholder is added or shown and the tab control
                // is hidden, so the swap is laid out in one pass.
                SuspendLayout();
                // show empty-form

                if (_EmptyControl == null)
                {
                    // Created once and reused; both the constructor argument and ShowInformation
                    // mean "there are no forms", which is false when the placeholder is shown only
                    // because of shutdown.
                    _EmptyControl = new EmptyControl(_KnownFormInfos.Count == 0);
                    _EmptyControl.Dock = DockStyle.Fill;
                    _EmptyControl.Size = Size;
                    Controls.Add(_EmptyControl);
                }
                else
                {
                    _EmptyControl.Visible = true;
                    _EmptyControl.ShowInformation = (_KnownFormInfos.Count == 0);
                }

                // hide tab-control
                if (_InplaceFormsTabControl != null)
                    _InplaceFormsTabControl.Visible = false;
                ResumeLayout();
            }
            else
            {
                // hide empty-form
                if (_EmptyControl != null)
                {
                    _EmptyControl.Visible = false;
                    // Hiding an existing placeholder restores the tab control's toolbar and menu
                    // and always forces a layout pass.
                    _ShowTabControlToolBarAndMenu(true);
                    performLayout = true;
                }
                // show tab-control
                if (_InplaceFormsTabControl != null)
                {
                    // A layout pass is needed only when the tab control was hidden before.
                    if (!_InplaceFormsTabControl.Visible)
                        performLayout = true;
                    _InplaceFormsTabControl.Visible = true;
                }
            }

            #endregion

            if (performLayout)
                PerformLayout();
        }

        /// <summary>
        /// Gets or sets связанный вложенный документ.
        /// </summary>
        public DS.OID? EmbbededLinkObjectOID { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The patch is applied after base.OnLoad, once both list views belong to a loaded
            // control.
            FUIS.WindowsFormsPatches.Control.Unflick(_AttachmentsListView);
            FUIS.WindowsFormsPatches.Control.Unflick(_DocumentCardListView);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Form infos are uninstalled before any handler or component below is released, so
                // they are still in place during the uninstall.
                UnInstallFormInfos(null);
                // Releasing resources...

                if (_AttachmentsListViewSelectedIndexTimer != null)
                {
                    // The Tick handler is removed before the timer is disposed, so the timer's
                    // event no longer refers back to this control.
                    _AttachmentsListViewSelectedIndexTimer.Tick -= _AttachmentsListViewSelectedIndexTimer_Tick;
                    _AttachmentsListViewSelectedIndexTimer.Dispose();
                }

                SizeChanged -= InplaceFormCollectionContainerControl_SizeChanged;
                DirtyChanged -= InplaceFormCollectionContainerControl_DirtyChanged;
                SizeChanged -= InplaceFormCollectionContainerControl_SizeChanged;
                DirtyChanged -= InplaceFormCollectionContainerControl_DirtyChanged;

                if (_DocumentCardListView != null)
                {
                    _DocumentCardListView.SelectedIndexChanged -= 
                        _DocumentCardListView_SelectedIndexChanged;
                }
                if (_AttachmentsListView != null)
                {
                    _AttachmentsListView.SelectedIndexChanged -=
                        _AttachmentsListView_SelectedIndexChanged;
                    _AttachmentsListView.MouseDoubleClick -= _AttachmentsListView_MouseDoubleClick;
                    _AttachmentsListView.OnQueryContextMenu -= _AttachmentsListView_OnShowContextMenu;
                }

                // These fields are set to null after disposal, so a second Dispose(true) skips
                // them.
                if (_CommandsExtSupport != null)
                {
                    _CommandsExtSupport.Dispose();
                    _CommandsExtSupport = null;
                }
               
                if (_ActionManager != null)
                {
                    _ActionManager.Dispose();
                    _ActionManager = null;
                }

                _InplaceFormsTabControl.Dispose();
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        private bool _IsVerticalSplitterMoved
        {
            // Set by _Splitter_SplitterMoving when the splitter is docked left.
            get { return _SplitterMovingVertical; }
        }

        /// <summary>
        /// Records which way the splitter has been dragged: docked left sets the vertical flag,
        /// docked top sets _SplitterMoving, which the preview size getter reads. Other dock styles
        /// set neither flag.
        /// </summary>
        private void _Splitter_SplitterMoving(object sender, SplitterEventArgs e)
        {
            if (_Splitter.Dock == DockStyle.Left)
                _SplitterMovingVertical = true;
            if (_Splitter.Dock == DockStyle.Top)
                _SplitterMoving = true;
        }


        #region IInplaceFormCollectionContainer Members

        /// <summary>
        /// Gets объект обработки событий.
        /// </summary>
        public IObjectSite ObjectSite
        {
            get
            {
                return _ObjectSite;
            }
        }

        /// <summary>
        /// Gets or sets значение, показывающее, является ли контрол в режиме "только чтение".
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                return _ReadOnly;
            }
            set
            {
                // Setting the flag immediately re-applies the read-only state to each form holder.
                _ReadOnly = value;
                _UpdateFormsReadonlyState();
            }
        }

        private void _UpdateFormsReadonlyState()
        {
            foreach (InplaceFormHolder inplaceFormHolder in FormsByPriority)
            {
                _ApplyPersistReadonlyState(inplaceFormHolder);
            }
        }

        /// <summary>
        /// A form becomes read-only when the container is read-only, or when its container
        /// attribute may not be modified by the session's acting user. This method only ever sets
        /// ReadOnly to true and never back to false. Holders that are null or whose form lacks
        /// IPersistObjectReadonly are skipped.
        /// </summary>
        private void _ApplyPersistReadonlyState(InplaceFormHolder inplaceFormHolder)
        {
            if (inplaceFormHolder == null)
                return;

            IPersistObjectReadonly persistObjectReadonly = inplaceFormHolder.InplaceForm as IPersistObjectReadonly;
            if (persistObjectReadonly == null)
                return;

            if (ReadOnly)
            {
                persistObjectReadonly.ReadOnly = true;
                return;
            }

            IInplaceContainerInfo inplaceContainerInfo = inplaceFormHolder.FormInfo as IInplaceContainerInfo;
            if ((inplaceContainerInfo != null) && (inplaceContainerInfo.ContainerAttribute != null))
            {
                // Descriptions are requested for a one-element array, so [0] is the entry for this
                // attribute; a null entry is treated as modifiable.
                AttributeDescription2 attributeDescription = CurrentObject.Session.CategoriesManager.GetAttributesDescription2(new IAttributeDescriptionHolder[] { inplaceContainerInfo.ContainerAttribute })[0];
                if ((attributeDescription != null) && (!attributeDescription.CanModify(CurrentObject.Session.ActAsUserOID)))
                {
                    persistObjectReadonly.ReadOnly = true;
                    return;
                }
            }
            
            return;
        }

        /// <summary>
        /// Gets ExternalForm, относительно которой можно синхронизировать позиционирование Inplace-формы.
        /// </summary>
        public System.Windows.Forms.Control SynchronizeContextControl
        {
            get
            {
                // Picks the control to synchronize positioning with: this control when there is no
                // current object, otherwise the session's context form if it is a created control,
                // then this control if its handle exists, and finally the parent.
                if (CurrentObject == null) 
                    return this;

                System.Windows.Forms.Control contextForm = CurrentObject.Session.ViewSite.ContextForm as System.Windows.Forms.Control;
                if (contextForm != null && contextForm.Created) 
                    return contextForm;
                if (Created)
                    return this;

                return Parent;
            }
        }

        /// <summary>
        /// Gets or sets Inplace-форма может быть активна на экране.
        /// </summary>
        public bool InplaceFormActivationAllowed { get; set; }

        public IFormInfo ActiveFormInfo
        {
            get
            {
                // Returns the form info of the selected tab by matching its holder's unique name
                // against the priority list; null when the tab control has no handle, nothing is
                // selected, the form is missing or no name matches.
                if (!_InplaceFormsTabControl.Created)
                    return null;

                TabPage selectorPage = _InplaceFormsTabControl.SelectedTab;
                if (selectorPage == null)
                    return null;
                // Each tab page built by a holder carries that InplaceFormHolder in Tag.
                InplaceFormHolder inplaceFormHolder = (InplaceFormHolder) selectorPage.Tag;
                if (inplaceFormHolder.InplaceForm == null)
                    return null;

                string uniqueName = inplaceFormHolder.FormUniqueName;
                if (_FormsByPriority == null)
                    return null;

                foreach (InplaceFormHolder contextInfo in _FormsByPriority)
                {
                    if (contextInfo.FormUniqueName == uniqueName)
                        return contextInfo.FormInfo;
                }
                return null;
            }
        }

        /// <summary>
        /// Gets or sets значение, показывающее, учитывать ли скрытые аттачи при перемещении, перекрете, отправке их.
        /// </summary>
        public bool IgnoreHiddenAttach
        {
            get { return _IgnoreHiddenAttach; }
            set { _IgnoreHiddenAttach = value; }
        }

        #endregion

        /// <summary>
        /// выполняет заданное действие
        /// </summary>
        /// <param name="actionUniqueName">имя действия</param>        
        public void ActionPerform(string actionUniqueName)
        {
            // Dispatches by exact name comparison, and unknown names are ignored. The personal
            // design-mode item and the personal design-mode action both run the same handler.
            if (actionUniqueName == StandardActionNames.ActionSaveObject)
            {
                _ActionSaveObject_Perform();
                return;
            }
            else if (actionUniqueName == StandardActionNames.ActionSaveObjectAndCloseForm)
            {
                _ActionSaveAndCloseObject_Perform();
                return;
            }
            else if (actionUniqueName == StandardActionNames.ActionDeleteObject)
            {
                _ActionDeleteObject_Perform();
                return;
            }
            else if (actionUniqueName == StandardActionNames.ActionCloseForm)
            {
                _ActionCloseForm_Perform();
                return;
            }
            else if (actionUniqueName == StandardActionNames.ActionFilePreviewMode)
            {
                _ActionFilePreviewMode_Perform();
                return;
            }
            else if ( actionUniqueName == StandardActionNames.ActionPersonalDesignModeItem )
            {
                _ActionPersonalDesignMode_Perform();
                return;
            }
            else if (actionUniqueName == StandardActionNames.ActionGlobalDesignMode)
            {
                _ActionGlobalDesignMode_Perform();
                return;
            }
            else if (actionUniqueName == StandardActionNames.ActionPersonalDesignMode)
            {
                _ActionPersonalDesignMode_Perform();
                return;
            }
        }

        /// <summary>
        /// ApplyResources supplies the layout values not written here, such as docking and sizes.
        /// The order of Controls.Add sets the z-order, which docking follows when the children are
        /// laid out.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InplaceFormCollectionContainerControl));
            this._MainToolStrip = new System.Windows.Forms.ToolStrip();
            this._TabPagesImageList = new System.Windows.Forms.ImageList(this.components);
            this._InplaceFormsTabControl = new InplaceFormCollectionContainerControl.TabControlEx();
            this._AttachmentsListView = new AttachmentsListViewWithPreview();
            this._DocumentCardListView = new AttachmentsListViewWithPreview();
            this._Splitter = new System.Windows.Forms.Splitter();
            this.SuspendLayout();
            // 
            // _MainToolStrip
            // 
            resources.ApplyResources(this._MainToolStrip, "_MainToolStrip");
            this._MainToolStrip.Name = "_MainToolStrip";
            // 
            // _TabPagesImageList
            // 
            this._TabPagesImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            resources.ApplyResources(this._TabPagesImageList, "_TabPagesImageList");
            this._TabPagesImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // _InplaceFormsTabControl
            // 
            this._InplaceFormsTabControl.AllowDrop = false;
            this._InplaceFormsTabControl.ImageList = this._TabPagesImageList;
            resources.ApplyResources(this._InplaceFormsTabControl, "_InplaceFormsTabControl");
            this._InplaceFormsTabControl.Multiline = true;
            this._InplaceFormsTabControl.Name = "_InplaceFormsTabControl";
            this._InplaceFormsTabControl.SelectedIndex = 0;
            this._InplaceFormsTabControl.TabStop = false;
            this._InplaceFormsTabControl.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this._InplaceFormsTabControl_Selecting);
            this._InplaceFormsTabControl.Selected += new System.Windows.Forms.TabControlEventHandler(this._InplaceFormsTabControl_Selected);
            // 
            // _AttachmentsListView
            // 
            resources.ApplyResources(this._AttachmentsListView, "_AttachmentsListView");
            this._AttachmentsListView.BackColor = System.Drawing.SystemColors.Control;
            this._AttachmentsListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._AttachmentsListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this._AttachmentsListView.HideSelection = false;
            this._AttachmentsListView.InplaceFormCollectionContainerControl = null;
            this._AttachmentsListView.MultiSelect = false;
            this._AttachmentsListView.Name = "_AttachmentsListView";
            this._AttachmentsListView.TabStop = false;
            this._AttachmentsListView.UseCompatibleStateImageBehavior = false;
            this._AttachmentsListView.View = System.Windows.Forms.View.SmallIcon;
            // 
            // _DocumentCardListView
            // 
            this._DocumentCardListView.BackColor = System.Drawing.SystemColors.Control;
            this._DocumentCardListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._DocumentCardListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this._DocumentCardListView.HideSelection = false;
            this._DocumentCardListView.InplaceFormCollectionContainerControl = null;
            resources.ApplyResources(this._DocumentCardListView, "_DocumentCardListView");
            this._DocumentCardListView.MultiSelect = false;
            this._DocumentCardListView.Name = "_DocumentCardListView";
            this._DocumentCardListView.TabStop = false;
            this._DocumentCardListView.UseCompatibleStateImageBehavior = false;
            this._DocumentCardListView.View = System.Windows.Forms.View.List;
            // 
            // _Splitter
            // 
            resources.ApplyResources(this._Splitter, "_Splitter");
            this._Splitter.Name = "_Splitter";
            this._Splitter.TabStop = false;
            this._Splitter.SplitterMoving += new System.Windows.Forms.SplitterEventHandler(this._Splitter_SplitterMoving);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this._DocumentCardListView);
            this.Controls.Add(this._AttachmentsListView);
            this.Controls.Add(this._Splitter);
            this.Controls.Add(this._MainToolStrip);
            this.Controls.Add(this._InplaceFormsTabControl);
            this.Name = "InplaceFormCollectionContainerControl";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Holder класса, реализуещего IInplaceform для одной TabPage.
        /// </summary>
        internal partial class InplaceFormHolder :
            IInplaceFormView,
            IDisposable
        {
            /// <summary>
            /// Back-reference to the owning container, used to register commands, look up priority
            /// order and read the design-mode flag.
            /// </summary>
            private readonly InplaceFormCollectionContainerControl _InplaceFormCollectionContainerControl;
            /// <summary>
            /// Null when the form exposes no control; DisplayIndex and RefreshIcon check for that
            /// before touching the page.
            /// </summary>
            private readonly TabPageEx _FormPage;
            private IInplaceForm _Form;
            private IPersistObject _PersistObject;
            private readonly ImageList _TabPagesImageList;
            private readonly TabControl _InplaceFormsTabControl;
            private readonly IFormInfo _FormInfo;

            /// <summary>
            /// Starts hidden; Enabled reports true only for Visible.
            /// </summary>
            private VisibleState _VisibleState = VisibleState.Hidden;

            private bool _HiddenAtRuntime;
            private bool _CantBeHiddenAtRuntime;
            /// <summary>
            /// В процессе активации.
            /// </summary>
            private volatile bool _Activating;

            private bool _LoadSettingsDone;
            private bool _WasActivated;

            private bool _FormPageNotCreated;
            private object _LockRoot = new object();
            private bool _LoadObjectComplete;

            /// <summary>
            /// Creates the form from formInfo and rejects it with ArgumentException unless it
            /// implements both IInplaceForm and IPersistObject. The tab page is built only when the
            /// form exposes a control, which is then docked to fill the page. A form that also
            /// implements ICommandsExtension is appended to the container's command support.
            /// </summary>
            public InplaceFormHolder(IFormInfo formInfo, InplaceFormCollectionContainerControl inplaceFormCollectionContainerControl, ImageList tabPagesImageList, TabControl inplaceFormsTabControl)
            {
                if (inplaceFormsTabControl == null)
                    throw new ArgumentNullException("inplaceFormsTabControl");
                if (formInfo == null)
                    throw new ArgumentNullException("formInfo");

                IInplaceForm form = formInfo.CreateInstance() as IInplaceForm;
                if (form == null)
                {
                    throw new ArgumentException("Form not implement IInplaceForm interface.", "formInfo");
                }
                _PersistObject = form as IPersistObject;
                if (_PersistObject == null)
                {
                    throw new ArgumentException("Form not implement IPersistObject interface.", "formInfo");
                }

                _InplaceFormsTabControl = inplaceFormsTabControl;
                _TabPagesImageList = tabPagesImageList;

                _FormInfo = formInfo;
                _InplaceFormCollectionContainerControl = inplaceFormCollectionContainerControl;
                _Form = form;

                if (_Form.Control != null)
                {
                    // Creation TabPage with empty content
                    _FormPage = new TabPageEx(formInfo.Name, this);

                    // Tag links the page back to this holder; ActiveFormInfo reads it from the
                    // selected tab.
                    _FormPage.Tag = this;
                    _Form.Control.Dock = DockStyle.Fill;
                    _FormPage.Controls.Add(_Form.Control);
                }

                ICommandsExtension commandsExtention = _Form as ICommandsExtension;
                if (commandsExtention != null)
                {
                    _InplaceFormCollectionContainerControl.Append(commandsExtention);
                }
                // The tab icon is taken from the created form, not from formInfo.
                Icon = InplaceForm.FormIcon; 
            }

            /// <summary>
            /// Registers one action per action info with the manager, using the form info's list
            /// or, when it has none, the standard object-container actions. Names in the user's
            /// hidden actions are created hidden. Actions already known to the manager are left
            /// untouched and not rewired, and nothing happens unless the manager is the concrete
            /// ActionManager.
            /// </summary>
            void _InstallActions(IActionManager actionManager, IJalmeZoSession jalmeZoSession)
            {
                if (actionManager == null)
                    return;

                // Used as a set: only the keys matter, and duplicate names collapse into one
                // entry.
                Dictionary<string, object> hiddenActions = new Dictionary<string, object>();
                if (jalmeZoSession.UserSettingsManager.Settings.HiddenActions != null && jalmeZoSession.UserSettingsManager.Settings.HiddenActions.Length > 0)
                {
                    for (int i = 0; i < jalmeZoSession.UserSettingsManager.Settings.HiddenActions.Length; i++)
                    {
                        string actionName = jalmeZoSession.UserSettingsManager.Settings.HiddenActions[i];
                        hiddenActions[actionName] = null;
                    }
                }

                IActionInfo[] actionInfos = null;
                if ((FormInfo == null) || (FormInfo.ActionInfos == null) ||
                    (FormInfo.ActionInfos.Length == 0))
                {
                    actionInfos = ObjectContainerInplaceFormActions.ActionInfos;
                }
                else
                {
                    actionInfos = FormInfo.ActionInfos;
                }
                
                ActionManager am = null;
                if (actionManager is ActionManager)
                    am = actionManager as ActionManager;
                if (am == null)
                    return;

                Dictionary<string, FUIS.Action> allActions = new Dictionary<string, Dravodor.FUIS.Action>();

                for (int i = 0; i < actionInfos.Length; i++)
                {
                    bool hidden = false;
                    if (hiddenActions.ContainsKey(actionInfos[i].Name))
                        hidden = true;

                    FUIS.Action action = null;
                    //действие в менеджере действия уже можеть существовать
                    action = am.FindFUISAction(actionInfos[i].Name);
                    if (action == null )
                    {
                        action = ActionCreator.CreateActionByActionInfo(actionInfos[i], hidden);
                        if (actionInfos[i].SubActions != null && actionInfos[i].SubActions.Length > 0)
                        {
                            //в поддействия могут входить уже существующие действия, поэтому прежде, чем создавать действия
                            //поддействия проверить является ли необходимое действие еществующим

                            List<Dravodor.FUIS.Action> childActions = new List<Dravodor.FUIS.Action>();
                            // A sub-action is attached only when it was created earlier in this
                            // same loop, so a parent must follow its children in actionInfos; the
                            // child is made visible and moved out of the manager into
                            // ChildActions. Example: infos [Open, Menu{Open}] create Open first,
                            // then Menu takes Open as its child and removes it from the manager.
                            // Sub-actions not found are skipped.
                            for (int j = 0; j < actionInfos[i].SubActions.Length; j++)
                            {                                
                                string childActionName = actionInfos[i].SubActions[j].Name;

                                Dravodor.FUIS.Action childAction = null;
                                if (allActions.TryGetValue(childActionName, out childAction))
                                {
                                    childAction.Visible = true;
                                    childActions.Add(childAction);

                                    //удалить действие из менеджера действий
                                    am.RemoveAction(childAction);
                                }
                            }

                            if (childActions.Count > 0)
                                action.ChildActions = childActions.ToArray();
                        }

                        allActions[action.Name] = action;

                        // Tag carries the form so that Action_Perform can route the action back to
                        // it.
                        action.Tag = InplaceForm;
                        action.Perform += new EventHandler(Action_Perform);
                        am.AppendAction(action);
                    }
                }

                hiddenActions.Clear();
                hiddenActions = null;
            }

            /// <summary>
            /// Routes a performed action to its form: the action's Tag must be an IInplaceForm that
            /// is also a BasePropertiesControl, which then runs the action by name. Any broken link
            /// in that chain throws JalmeZoException.
            /// </summary>
            private void Action_Perform(object sender, EventArgs e)
            {
                FUIS.Action action = sender as Dravodor.FUIS.Action;
                if (action == null)
                    throw new JalmeZoException("InplaceFormCollectionContainerControl. action == null");
                if (action.Tag == null)
                    throw new JalmeZoException("InplaceFormCollectionContainerControl. action.Tag == null");

                IInplaceForm inplaceForm = action.Tag as IInplaceForm;
                if (inplaceForm == null)
                    throw new JalmeZoException("InplaceFormCollectionContainerControl. inplaceForm == null");

                BasePropertiesControl basePropertiesControl = inplaceForm as BasePropertiesControl;
                if (basePropertiesControl == null)
                    throw new JalmeZoException("InplaceFormCollectionContainerControl. basePropertiesControl == null");

                basePropertiesControl.ActionPerform(action.Name);
            }
            #region Coords
            public int DisplayIndex
            {
                get
                {
                    // While the holder is enabled and has a page, its position among the tab pages
                    // is used; otherwise the holder's position in the container's priority list is
                    // returned.
                    int result = -1;
                    if (Enabled && (FormPage != null))
                    {
                        result = _InplaceFormsTabControl.TabPages.IndexOf(FormPage);
                    }
                    if (result >= 0)
                    {
                        return result;
                    }

                    // форма находится в скрытом состоянии - поэтому возвращаем позицию по приоритету
                    result = _InplaceFormCollectionContainerControl.FormsByPriority.IndexOf(this);
                    return result;
                }
                // Moves the page by removing it and inserting it at the new index; disabled
                // holders and holders without a page ignore the request, and negative values
                // throw. Example: with pages A, B, C, setting C's index to 0 removes C and inserts
                // it before A, giving C, A, B.
                set
                {
                    if (!Enabled)
                        return;
                    if (value < 0)
                        throw new IndexOutOfRangeException();
                    if (DisplayIndex == value)
                        return;
                    if (FormPage == null)
                        return;

                    // Remove Form from TabControl
                    _InplaceFormsTabControl.TabPages.Remove(FormPage); // performLayout вроде бы не нужен

                    _AddPageToTabControlByDisplayIndex(value);
                }
            }

            private void _AddPageToTabControlByDisplayIndex(int displayIndex)
            {
                // Indexes at or past the end append the page. Example: with two pages left after
                // the removal, a value of 5 adds the page last.
                if (displayIndex >= _InplaceFormsTabControl.TabPages.Count)
                {
                    _InplaceFormsTabControl.TabPages.Add(FormPage);
                }
                else
                {
                    // Reading Handle forces the native tab control to be created before Insert
                    // runs.
                    IntPtr h = _InplaceFormsTabControl.Handle;

                    _InplaceFormsTabControl.TabPages.Insert(displayIndex, FormPage);
                }
            }

            internal bool HiddenAtRuntime
            {
                get
                {
                    return _HiddenAtRuntime;
                }
                set
                {
                    _HiddenAtRuntime = value;
                    RefreshIcon();
                }
            }

            /// <summary>
            /// Required to be called from UI thread.
            /// </summary>
            public void RefreshIcon()
            {
                if (FormPage == null)
                    return;
                // In design mode the icon shows whether the form cannot be hidden or is hidden at
                // runtime; outside design mode the image key is the form's unique name.
                if (InplaceFormCollectionContainerControl.FormDesignMode)
                {
                    FormPage.ImageKey = CantBeHiddenAtRuntime ? DesignModeImageNames.CannotHide : (HiddenAtRuntime ? DesignModeImageNames.Unvisible : DesignModeImageNames.Visible);
                }
                else
                {
                    FormPage.ImageKey = FormUniqueName;
                }
            }

            internal bool CantBeHiddenAtRuntime
            {
                get
                {
                    // Main-view forms always report that they cannot be hidden at runtime,
                    // whatever the stored flag holds.
                    if (FormInfo.Priority == FormPriority.MainView)
                        return true;
                    else
                        return _CantBeHiddenAtRuntime;
                }
                set
                {
                    _CantBeHiddenAtRuntime = value;
                    RefreshIcon();
                }
            }

            #endregion
            /// <summary>
            /// Gets InplaceFormCollectionContainerControl, которому принадлежит данный holder.
            /// </summary>
            internal InplaceFormCollectionContainerControl InplaceFormCollectionContainerControl
            {
                get { return _InplaceFormCollectionContainerControl; }
            }

            public bool Installed { get; private set; }

            public IFormInfo FormInfo
            {
                get { return _FormInfo; }
            }
            public string FormUniqueName
            {
                get
                {
                    return _FormInfo.UniqueName;
                }
            }

            public IInplaceForm InplaceForm
            {
                get
                {
                    return _Form;
                }
            }
            public IPersistObject PersistObject
            {
                get
                {
                    return _PersistObject;
                }
            }

            public TabPage FormPage
            {
                get
                {
                    return _FormPage;
                }
            }

            public bool Enabled
            {
                get
                {
                    return _VisibleState == VisibleState.Visible;
                }
                set
                {
                    // _ChangeVisibleState receives the old and the new flag before _VisibleState
                    // is updated, so it still sees the state being left.
                    _ChangeVisibleState(Enabled, value);
                    _VisibleState = value ? VisibleState.Visible : VisibleState.Hidden;
                }
            }
        }
    }
}
