/*
 * Windows Forms user control that lists the attachments of a loaded object holder in an embedded
 * object container grid, and lets the user open, drag out, drop in and save them. LoadObject or
 * InitNewObject calls _Initialize, which opens the holder's attachments child container and passes
 * it to _LoadObjectContainer. That method resets the fetched attributes, applies the
 * hidden-attachment restriction and binds a ContainerEventsController. Grid events are then wired
 * through _Advise: choosing rows opens attachments, and mouse moves start a drag. The single
 * _AttachmentsCollection is shared by the column value provider, the container events controller
 * and the Save, Dirty and Shutdown logic. Shutdown must run before a new container is loaded, and
 * the ObjectContainer setter does this itself.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Runtime;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Attachment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.FUIS.ErrorUI;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Exceptions;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Message = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment
{
	/// <summary>
	/// Summary description for AttachmentContainerView.
	/// </summary>
	[ToolboxItem(false),Browsable(false)]
	public class AttachmentContainerView : UserControl, IAttachmentContainerView, Dravodor.JalmeZo.ObjectModel.DataRepresentation.IPersistObject, Dravodor.JalmeZo.ObjectModel.DataRepresentation.ISelectionContext2, Dravodor.JalmeZo.ObjectModel.DataRepresentation.ISelectionContext
	{
		#region member


		/// <summary>
		/// Wraps the grid's default column value provider together with the attachments collection;
		/// the constructor installs it as the grid's ColumnValueProvider.
		/// </summary>
		private readonly AttachmentColumnValueProvider _AttachmentColumnValueProvider;

		/// <summary>
		/// Holds restriction tag values to restrict container to not hidden attachements
		/// </summary>
        static readonly DS.TableRestriction _AttachmentExists;

		/// <summary>
		/// Delta for drag and drop begin point
		/// </summary>
		private const int _DragDropDelta = 10;

		/// <summary>
		/// Inner List of attachments
		/// </summary>
		AttachmentsCollection _AttachmentsCollection;

        /// <summary>
        /// Set by _Initialize, cleared by Shutdown, and passed back into _Initialize by
        /// ReloadByIgnoreHiddenAttach. While it is null, the lock check in the drop handler
        /// receives null.
        /// </summary>
        private Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder _ObjectHolder;

        /// <summary>
        /// Controller for observing attachments container content
        /// </summary>
        private ContainerEventsController _ContainerEventsController;

		/// <summary>
		/// Container instance, that is connected with this instance.
		/// </summary>
        private Dravodor.JalmeZo.ObjectModel.Data.IObjectContainer _ObjectContainer;

		/// <summary>
		/// Iterator for the attachment contaier.
		/// </summary>
		private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment.AttachmentsContainerIterator _ContainerIterator;

		/// <summary>
		/// View-level dirty flag; the Dirty property ORs it with each attachment's own Dirty flag.
		/// </summary>
		private bool _Dirty;

        private Dravodor.JalmeZo.ObjectModel.DataRepresentation.IViewSite _ViewSite;

        private Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.ViewContext _ViewContext;

		/// <summary>
		/// Position of the mouse when it has been pressed for drag and drop begin
		/// </summary>
		private System.Drawing.Point _DragDropStartPosition;

		/// <summary>
		/// last mouse down on item
		/// </summary>
		private int _DraggedItemIndex = -1;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Grid showing the attachments
		/// </summary>
		private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerControl _ObjectContainerControl;
		
		#endregion member

        /// <summary>
        /// When true, _LoadObjectContainer applies a default TableRestriction instead of
        /// _AttachmentExists.
        /// </summary>
        private bool _IgnoreHiddenAttach;

		#region .ctor

		/// <summary>
		/// Initializes the <see cref="AttachmentContainerView"/>.
		/// </summary>
		static AttachmentContainerView()
		{
            DS.ExistRestriction re = new DS.ExistRestriction(Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_CONTENT_ID);
            DS.TableRestriction existRest;
            existRest.RestrictionType = (byte)DS.resNOT.ConstVal;
            existRest.Restriction = new object[] { re };
            
            // Builds NOT(exists PR_ATTACH_HIDDEN), which matches attachments that have no hidden
            // property at all.
            DS.ExistRestriction hiddenExistRestriction = new DS.ExistRestriction(Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_HIDDEN);
            DS.TableRestriction hiddenRest;
            hiddenRest.RestrictionType = (byte)DS.resNOT.ConstVal;
            hiddenRest.Restriction = new object[] { hiddenExistRestriction };

            // Matches attachments whose PR_ATTACH_HIDDEN is present and equal to false.
            DS.PropertyRestriction hiddenRestriction = new DS.PropertyRestriction();
            hiddenRestriction.PropertyTag = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_HIDDEN;
            hiddenRestriction.relop = (byte)DS.relopEQ.ConstVal;
            hiddenRestriction.PropertyValue = new DS.ObjectProperty();
            hiddenRestriction.PropertyValue.PropertyTag = hiddenRestriction.PropertyTag;
            hiddenRestriction.PropertyValue.Value.SetbVal(false);

            // OR of the two cases: an attachment passes when its hidden flag is false or missing.
            // One with hidden set to true fails both branches and is filtered out.
            DS.TableRestriction notHiddenRest;
            notHiddenRest.RestrictionType = (byte)DS.resOR.ConstVal;
            notHiddenRest.Restriction = new object[] { hiddenRestriction, hiddenRest };
            
            // The shared static filter is an AND with one operand, so it has the same meaning as
            // the OR above. _LoadObjectContainer applies it unless IgnoreHiddenAttach is set.
            _AttachmentExists.RestrictionType = (byte)DS.resAND.ConstVal;
            _AttachmentExists.Restriction = new object[] { notHiddenRest };
		}

		/// <summary>
		/// Constructor
		/// </summary>
        public AttachmentContainerView()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            // Must follow InitializeComponent, because ObjectContainerView returns the grid
            // created there, and must precede the provider, which takes the collection.
            _AttachmentsCollection = new AttachmentsCollection(this);

            // The grid's original provider is kept inside the new one, so the grid keeps its
            // default column values while the collection is available to the new provider.
            _AttachmentColumnValueProvider = new AttachmentColumnValueProvider(this.ObjectContainerView.DefaultColumnValueProvider, _AttachmentsCollection);
			this.ObjectContainerView.ColumnValueProvider = _AttachmentColumnValueProvider;
		}
		#endregion .ctor

        #region interface ISuspiciousFileChecker

        /// <summary>
        /// Used in the OpenAttachment method
        /// </summary>
        public ISuspiciousFileChecker SuspiciousFileChecker { get; set; }

        #endregion interface ISuspiciousFileChecker

		/// <summary>
		/// Gets or sets the form manager.
		/// </summary>
		/// <value>The form manager.</value>
        public IFormManager FormManager
		{
			// Form manager and parent form are stored on the attachments collection, not on this
			// control, so they apply to every attachment the collection handles.
			get { return this._AttachmentsCollection.FormManager; }
			set { this._AttachmentsCollection.FormManager = value; }
		}

		/// <summary>
		/// Gets or sets the parent form.
		/// </summary>
		/// <value>The parent form.</value>
		public IForm ParentForm
		{
			get { return this._AttachmentsCollection.ParentForm; }
			set { this._AttachmentsCollection.ParentForm = value; }
		}

		/// <summary>
		/// InplaceFormHolder to Enable if Form added
		/// see #1421
		/// </summary>
		/// <value>The inplace form holder.</value>
		internal InplaceFormCollectionContainerControl.InplaceFormHolder InplaceFormHolder { get; set; }

		#region object selection

		/// <summary>
		/// Unadvises object.
		/// </summary>
		void _Unadvise()
		{
			// Removing a delegate that was never added does nothing in .NET, so this is harmless
			// before the first _Advise. That is why callers can always unadvise, then advise,
			// without doubling handlers.
			this.ObjectContainerView.SelectedObjectsChoosed -= new System.ComponentModel.CancelEventHandler(this.Selection_SelectedObjectsChoosed);

            // Selection events are forwarded only when the grid also implements ISelectionContext;
            // otherwise this control never raises BeforeSelect, AfterSelect or ContextChanged.
            Dravodor.JalmeZo.ObjectModel.DataRepresentation.ISelectionContext selectionContext = ObjectContainerView as Dravodor.JalmeZo.ObjectModel.DataRepresentation.ISelectionContext;
            if (selectionContext != null)
            {
                selectionContext.AfterSelect -= new EventHandler(this.selectionContext_AfterSelect);
                selectionContext.BeforeSelect -= new System.ComponentModel.CancelEventHandler(this.selectionContext_BeforeSelect);
                selectionContext.ContextChanged -= new Dravodor.JalmeZo.ObjectModel.DataRepresentation.ContextEventHandler(this.selectionContext_ContextChanged);
            }

			this.ObjectContainerView.DataGridView.DataError -= new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.DataGridView_DataError);

			this.ObjectContainerView.DataGridView.MouseDown -= new System.Windows.Forms.MouseEventHandler(this.DataGridView_MouseDown);
			this.ObjectContainerView.DataGridView.MouseUp -= new System.Windows.Forms.MouseEventHandler(this.DataGridView_MouseUp);
			this.ObjectContainerView.DataGridView.MouseMove -= new System.Windows.Forms.MouseEventHandler(this.DataGridView_MouseMove);
		}

        /// <summary>
        /// Re-raises the grid's event with this control as sender, so the same CancelEventArgs
        /// carries any Cancel set by outside handlers back to the grid.
        /// </summary>
        private void selectionContext_BeforeSelect(object sender, CancelEventArgs e)
        {
            OnBeforeSelect(e);
        }

        private void selectionContext_AfterSelect(object sender, EventArgs e)
        {
            OnAfterSelect(e);
        }

		/// <summary>
		/// Advises object.
		/// </summary>
		void _Advise()
		{
			// Hooks rows being chosen (opening), data errors, and the three mouse events that
			// drive drag-out.
			this.ObjectContainerView.SelectedObjectsChoosed += new System.ComponentModel.CancelEventHandler(this.Selection_SelectedObjectsChoosed);

			Dravodor.JalmeZo.ObjectModel.DataRepresentation.ISelectionContext selectionContext = ObjectContainerView as Dravodor.JalmeZo.ObjectModel.DataRepresentation.ISelectionContext;
			if( selectionContext != null)
			{
                selectionContext.AfterSelect += new System.EventHandler(this.selectionContext_AfterSelect);
                selectionContext.BeforeSelect += new System.ComponentModel.CancelEventHandler(this.selectionContext_BeforeSelect);
                selectionContext.ContextChanged += new Dravodor.JalmeZo.ObjectModel.DataRepresentation.ContextEventHandler(this.selectionContext_ContextChanged);
			}

			this.ObjectContainerView.DataGridView.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.DataGridView_DataError);

			this.ObjectContainerView.DataGridView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DataGridView_MouseDown);
			this.ObjectContainerView.DataGridView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.DataGridView_MouseUp);
			this.ObjectContainerView.DataGridView.MouseMove += new System.Windows.Forms.MouseEventHandler(this.DataGridView_MouseMove);
		}

        private void selectionContext_ContextChanged(object sender, Dravodor.JalmeZo.ObjectModel.DataRepresentation.ContextEventArgs e)
        {
            OnContextChanged(e);
        }

		/// <summary>
		/// Handles opening attachment.
		/// </summary>
		private void Selection_SelectedObjectsChoosed(object sender, CancelEventArgs e)
		{
			// The CancelEventArgs is not used; choosing always leads to an open attempt for the
			// iterated attachments.
			OpenSelectedAttachments();
		}

        /// <summary>
        /// Having any DataError handler attached stops the DataGridView from showing its default
        /// error dialog, so grid data errors are dropped silently here.
        /// </summary>
        void DataGridView_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }
        #endregion object selection

        /// <summary>
        /// The selection and open helpers in this file all raise their event only when at least one
        /// handler is attached; args pass through unchanged.
        /// </summary>
        protected virtual void OnBeforeSelect(CancelEventArgs e)
        {
            if (BeforeSelect != null)
            {
                BeforeSelect(this, e);
            }
        }

        protected virtual void OnAfterSelect(EventArgs e)
        {
            if (AfterSelect != null)
            {
                AfterSelect(this, e);
            }
        }

        protected virtual void OnContextChanged(ContextEventArgs e)
        {
            if (ContextChanged != null)
            {
                ContextChanged(this, e);
            }
        }

		#region attachment operations

		/// <summary>
		/// Gets the container iterator.
		/// </summary>
		/// <value>The container container.</value>
		internal AttachmentsContainerIterator ContainerIterator
		{
			get
			{
				// The iterator is created on first use with this view and reused afterwards;
				// Dispose releases it.
				if( _ContainerIterator == null )
				{
					_ContainerIterator = new AttachmentsContainerIterator( this );
				}
				return _ContainerIterator;
			}
		}

        /// <summary>
        /// Each attachment goes through the suspicious-file check, then BeforeOpenAttachment, then
        /// Open, then AfterOpenAttachment, in list order.
        /// </summary>
        internal void OpenAttachment(IEnumerable<IAttachment> attachsToOpen)
        {
            foreach (IAttachment attachment in attachsToOpen)
            {
                // Without a checker, every attachment skips straight to the BeforeOpenAttachment
                // event.
                if (SuspiciousFileChecker != null)
                {
                    string fileExtension;
                    if (!SuspiciousFileChecker.CheckFile(attachment, out fileExtension))
                    {
                        if (SuspiciousFileChecker.ShowDialog(this, fileExtension) != DialogResult.OK)
                        {
                            // Rejecting the warning dialog ends the whole loop. With three
                            // attachments where the second is flagged and rejected, only the first
                            // is opened and the third is never tried.
                            return;
                        }
                    }
                }
                CancelAttachmentEventArgs cancelArgs = new CancelAttachmentEventArgs(attachment);
                OnBeforeOpenAttachment(cancelArgs);
                // A cancel from a BeforeOpenAttachment handler skips only this attachment; the
                // loop continues with the next one.
                if (cancelArgs.Cancel)
                    continue;

                attachment.Open();
                OnAfterOpenAttachment(new AttachmentEventArgs(attachment));
            }
        }

		/// <summary>
		/// Opens selected attachments.
		/// </summary>
		internal void OpenSelectedAttachments()
		{
			
			try
			{
				using (new Dravodor.FUIS.SystemWaitCursor())
				{
					// With no selected row the method returns at once, without iterating or
					// opening anything.
					int index = this.ObjectContainerView.Selection.GetFirstSelectedIndex();
					if (index == -1) return;

                    //preload handled in container iterator
                    List<IAttachment> attachsToOpen = new List<IAttachment>();
                    // The iterator's callback fills a list first, so all attachments are gathered
                    // before any suspicious-file dialog or open handler runs.
                    ContainerIterator.Iterate(delegate(IAttachment attach)
                    {
                        attachsToOpen.Add(attach);
                    }
                        );
                    OpenAttachment(attachsToOpen);
				}
			}
			catch (Exception e)
			{
                // Any failure while gathering or opening is caught here and shown in an exception
                // dialog under the attachments form name, under the wait cursor. Attachments
                // opened before the failure stay open.
                ExceptionForm.ShowException(
                    ExceptionHelper.GetExceptionMessage(e, null),
                    e.ToString(),
                    Resources.AttachmentsFormName);
			}
		}

        protected virtual void OnAfterOpenAttachment(AttachmentEventArgs e)
        {
            if (AfterOpenAttachment != null)
            {
                AfterOpenAttachment(this, e);
            }
        }

		#endregion attachment operations

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
        internal Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder ObjectHolder
		{
			get { return this._ObjectHolder; }
		}

		#region content initialization

        internal IViewSite ViewSite
        {
            get { return _ViewSite; }
            set { _ViewSite = value; }
        }

        internal ViewContext ViewContext
        {
            get { return _ViewContext; }
            set { _ViewContext = value; }
        }

		/// <summary>
		/// init all the data
		/// </summary>
        private void _Initialize(Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder objectHolder)
		{
            // A null holder leaves the current holder, container and event wiring untouched.
            if (objectHolder == null)
                return;

			this._ObjectHolder = objectHolder;

            Dravodor.JalmeZo.ObjectModel.Data.IObjectHolderExtender extender = _ObjectHolder as Dravodor.JalmeZo.ObjectModel.Data.IObjectHolderExtender;
			// If the holder lacks IObjectHolderExtender, it is still stored, but no container is
			// loaded and no events are advised.
			if (extender == null)
				return;

			// Makes the child container include attachments not yet saved, so newly added ones
			// appear in the grid.
			extender.IncludeUnsavedObjectsInContainers = true;

            DS.TPropertyTag proptag = Message.PR_MESSAGE_ATTACHMENTS;
            Dravodor.JalmeZo.ObjectModel.Data.IObjectPropertyHolder propertyHolder = objectHolder[proptag];

			#region precautionary security check

			// The holder must expose the message-attachments attribute; otherwise an
			// InvalidOperationException names the missing tag.
			if(propertyHolder.Attribute == null)
            {
                throw new InvalidOperationException(string.Format(Resources.AttributeNotFound, Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.ToString(proptag)));
            }
			#endregion

			//Get the container of the attribute
            Dravodor.JalmeZo.ObjectModel.Data.IObjectContainer container = propertyHolder.OpenChildrenObjectsContainer();
			// Clears whatever fetch list the container came with; _LoadObjectContainer then sets
			// its own list.
			container.FetchedAttributes.Clear();

			_LoadObjectContainer(container);

			// Advise runs only after the container is loaded. Calling _Initialize again (see
			// ReloadByIgnoreHiddenAttach) removes the handlers first, so they are added only once.
			this._Unadvise();
			this._Advise();
		}

        private void _LoadObjectContainer(Dravodor.JalmeZo.ObjectModel.Data.IObjectContainer pContainer)
		{
			#region Unregister events of old container

			//unregister events of old view
			ObjectContainerView.ObjectContainer = null;
            // Detaches the grid and disposes the previous controller and container before
            // replacing them, so the old container's events cannot reach the shared collection.
            Dravodor.TemplateLibrary.Disposable.TryDisposeAndClear<ContainerEventsController>(ref _ContainerEventsController);
			Dravodor.TemplateLibrary.Disposable.TryDisposeAndClear(ref _ObjectContainer);
			#endregion

			//assign new container
			_ObjectContainer = pContainer;
			// A null container is still assigned to the grid below; in that case no restriction is
			// set and no controller is created.
			if (_ObjectContainer != null)
			{
                // Limits fetched columns to modification time, creation time, size, owner, long
                // file name and read-only flag.
                _ObjectContainer.ReSetFetchedAttributes(
                    Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectModificationTime,
                    Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCreationTime,
                    Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectSize,
                    Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ObjectOwnerOID,
                    Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_LONG_FILENAME,
                    Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_READONLY);

                if (_ContainerEventsController != null)
                {
                    _ContainerEventsController.Dispose();
                }
                // The controller watches the new container and keeps _AttachmentsCollection in
                // step with its content.
                _ContainerEventsController = new ContainerEventsController(_ObjectContainer, _AttachmentsCollection);

                // The restriction is chosen at load time. Changing IgnoreHiddenAttach has no
                // effect on the grid until the container is loaded again.
                if (!IgnoreHiddenAttach)
                {
                    ObjectContainerView.RestrictObjectContainer(_AttachmentExists);
                }
                else
                {
                    ObjectContainerView.RestrictObjectContainer(new DS.TableRestriction());
                }
			}

			// Assigned last, so the grid sees the container only after attributes and restriction
			// are set.
			ObjectContainerView.ObjectContainer = _ObjectContainer;
 		}
		#endregion content initialization

		#region drag and drop

		/// <summary>
		/// Handles the DragDrop event of the AttachmentContainerView control.
		/// </summary>
		private void AttachmentContainerView_DragDrop(object sender, DragEventArgs e)
		{
			// Returns at once when DocumentLockedInformer.Show returns true for the holder.
			if( DocumentLockedInformer.Show(this.ObjectHolder, null) ) return;

			using (new Dravodor.FUIS.SystemWaitCursor())
			{
				// Only Copy drops proceed; DragEnter sets Copy only for file or file-group data.
				if( e.Effect != DragDropEffects.Copy )return;

				try
				{
					// see #1421
					if (InplaceFormHolder != null)
					{
						// A disabled inplace form holder is made visible before the add, so an
						// added form has a visible host.
						if (this.InplaceFormHolder.Enabled == false)
						{
							this.InplaceFormHolder.SetVisibleState(true);
						}
					}

					// The collection receives the raw IDataObject and turns it into attachments;
					// any exception it throws is shown in a dialog and not rethrown.
					this.Attachments.Add(e.Data);
				}
				catch(Exception ex)
				{
                    Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(ex, Resources.FormText);			
				}
			}
		}

		/// <summary>
		/// Handles the DragEnter event of the AttachmentContainerView control.
		/// </summary>
		private void AttachmentContainerView_DragEnter(object sender, DragEventArgs e)
		{
			// A row drag started from this grid keeps _DraggedItemIndex at zero or above during
			// DoDragDrop, so this view refuses its own items. A read-only view refuses all drops.
			if( this._DraggedItemIndex >= 0 || this.ReadOnly ) return;

			// Accepts dropped files and file-group descriptor data, which carry file contents
			// instead of paths; any other format gets no effect and cannot be dropped.
			if( e.Data.GetDataPresent( DataFormats.FileDrop) || e.Data.GetDataPresent( "FileGroupDescriptor" ) )
			{
				e.Effect = DragDropEffects.Copy;
			}
			else
			{
				e.Effect = DragDropEffects.None;
			}
		}

		/// <summary>
		/// Handles the MouseUp event of the DataGridView control.
		/// </summary>
		private void DataGridView_MouseUp(object sender, MouseEventArgs e)
		{
			// Releasing the button cancels a drag that has not yet passed the movement threshold.
			_DraggedItemIndex = -1;
		}

        /// <summary>
        /// Starts dragging the selected attachments
        /// </summary>
        /// <param name="sender">DataGridView</param>
        /// <param name="e">Mouse event</param>
		private void DataGridView_MouseMove(object sender, MouseEventArgs e)
		{
            // Make shure that a drag and drop operation is startet only once.
			if( !( this._DraggedItemIndex >= 0 && e.Button == MouseButtons.Left ) ) return;

			// Both axes must stay under 10 pixels to suppress the drag. From a press at (100,100),
			// a move to (105,108) does nothing, while (112,100) starts the drag.
			if( (Math.Abs( this._DragDropStartPosition.X - e.X ) < _DragDropDelta) &&
				(Math.Abs( this._DragDropStartPosition.Y - e.Y ) < _DragDropDelta)) return;

			try
			{
                // DoDragDrop blocks until the drop ends; the iterator builds the data object for
                // the selected attachments.
                this.DoDragDrop(ContainerIterator.MakeDataObject(true), DragDropEffects.Copy);
			}
			finally
			{
				// Reset in finally so a failed or finished drag cannot start again on the next
				// mouse move.
				this._DraggedItemIndex = -1;
			}
		}

		/// <summary>
		/// Handles the MouseDown event of the DataGridView control.
		/// </summary>
		private void DataGridView_MouseDown(object sender, MouseEventArgs e)
		{
            // Drag and drop only with the left button possible
            if (e.Button != MouseButtons.Left)
                return;

            // Returns only when the hit is outside cells and also has no row. A row-header hit
            // (row 0 or more) still arms a drag, while a column header (row -1) does not.
            DataGridView.HitTestInfo info = this.ObjectContainerView.DataGridView.HitTest(e.X, e.Y);

            // Not at grid
			if( ( info.Type != DataGridViewHitTestType.Cell && info.RowIndex < 0 ) ) 
				return;

			this._DraggedItemIndex = info.RowIndex;
			this._DragDropStartPosition = e.Location;
		}

		#endregion drag and drop

		#region events

		/// <summary>
		/// sets the <see cref="IAttachmentContainerView"/> dirty, and raises the <see cref="DirtyChanged"/> event
		/// </summary>
		/// <param name="dirty"></param>
		internal void SetDirtyAndRaiseEvent(bool dirty)
		{
			// Raises DirtyChanged every time, even when the value is unchanged.
			this._Dirty = dirty;
			this.OnDirtyChanged(EventArgs.Empty);
		}

		protected virtual void OnDirtyChanged(System.EventArgs e)
		{
			if ( this.DirtyChanged != null )
			{
				this.DirtyChanged(this, e);
			}
		}


		/// <summary>
		/// Raises the <see cref="BeforeAddAttachment"/> event.
		/// </summary>
		/// <param name="e">The <see cref="CancelAttachmentEventArgs"/> instance containing the event data.</param>
		internal void RaiseOnBeforeAddAttachment(CancelAttachmentEventArgs e)
		{
			if (this.BeforeAddAttachment != null)
			{
				this.BeforeAddAttachment(this, e);
			}
		}

		/// <summary>
		/// Raises the <see cref="AfterAddAttachment"/> event.
		/// </summary>
		/// <param name="e">The <see cref="AttachmentEventArgs"/> instance containing the event data.</param>
		internal void RaiseOnAfterAddAttachment(AttachmentEventArgs e)
		{
			// Marks the view dirty before handlers run, so AfterAddAttachment handlers already see
			// Dirty as true.
			this.SetDirtyAndRaiseEvent(true);
			
			if (this.AfterAddAttachment != null)
			{
				this.AfterAddAttachment(this, e);
			}
		}

		/// <summary>
		/// Raises the <see cref="BeforeRemoveAttachment"/> event.
		/// </summary>
		internal void RaiseBeforeRemoveAttachment(CancelAttachmentEventArgs e)
		{
			if (this.BeforeRemoveAttachment != null)
			{
				this.BeforeRemoveAttachment(this, e);
			}
		}

		/// <summary>
		/// Raises the <see cref="AfterRemoveAttachment"/> event.
		/// </summary>
		internal void RaiseAfterRemoveAttachment(AttachmentEventArgs e)
		{
			// Removal marks the view dirty before AfterRemoveAttachment is raised, just as adding
			// does.
			this.SetDirtyAndRaiseEvent(true);
			if (this.AfterRemoveAttachment != null)
			{
				this.AfterRemoveAttachment(this,e);
			}
		}

		#endregion

		#region IAttachmentContainerView Members

		public bool ReadOnly
		{
			// Read-only state lives on the attachments collection; DragEnter also checks it to
			// refuse drops.
			get { return this._AttachmentsCollection.IsReadOnly; }
			set { this._AttachmentsCollection.IsReadOnly = value; }
		}

		public void Reload()
		{
			// Reloads the grid only; it does not rebuild the container or reapply the restriction.
			this.ObjectContainerView.Reload();
		}

		public void Shutdown()
		{
            // Clearing the holder first means the view no longer refers to the previous object
            // during the teardown that follows.
            _ObjectHolder = null;

			//reset object container of grid view
			this.ObjectContainerView.ObjectContainer = null;
			// The restriction and sort are reset so the next container starts unfiltered and
			// unsorted until _LoadObjectContainer restricts it again.
			this.ObjectContainerView.RestrictObjectContainer(null);
			this.ObjectContainerView.Sort(null, null);
			
			// Reports not dirty to listeners, whatever the attachments' state was.
			this.SetDirtyAndRaiseEvent(false);
			
			//unadvise events
			this._Unadvise();

			if (_AttachmentsCollection != null)
			{
				// Cleared before the collection is emptied, so DirectClear runs on a writable
				// collection.
				this.ReadOnly = false;
			    try
			    {
                    // Lock release runs only when the collection is attached to a container and
                    // holds at least one attachment.
                    if (this._AttachmentsCollection._AttachedToContainer && this._AttachmentsCollection.Count > 0)
                    {
                        foreach (IAttachment attachment in _AttachmentsCollection)
                        {
                            DS.OID lockObjectInfo;
                            // Releases only locks held by the acting user; locks held by others
                            // are left in place.
                            if (attachment.ObjectHolder.Session.ObjectDataManager.TryGetLockObjectInfo(attachment.ObjectHolder.Id, out lockObjectInfo))
                            {
                                if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(lockObjectInfo, attachment.ObjectHolder.Session.ActAsUserOID))
                                {
                                    try
                                    {
                                        // A failed unlock leaves Locked unchanged for that
                                        // attachment and moves on; a failure anywhere in the loop
                                        // ends lock release but not Shutdown.
                                        attachment.ObjectHolder.Session.ObjectDataManager.UnlockObject(attachment.ObjectHolder.Id);
                                        attachment.Locked = false;
                                    }
                                    catch { }
                                }
                            }
                        }
                    }
			    }
			    catch {}

				// Empties the collection, whether or not every unlock succeeded.
				_AttachmentsCollection.DirectClear();
			}

            // Releases the controller before the container it observes, and leaves both fields
            // null.
            Dravodor.TemplateLibrary.Disposable.TryDisposeAndClear<ContainerEventsController>(ref _ContainerEventsController);
            Dravodor.TemplateLibrary.Disposable.TryDisposeAndClear<Dravodor.JalmeZo.ObjectModel.Data.IObjectContainer>(ref _ObjectContainer);
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
        public Dravodor.JalmeZo.ObjectModel.Data.IObjectContainer ObjectContainer
		{
			get
			{
				return _ObjectContainer;
			}
			set
			{
                // Setting a container always tears down the current one first, including lock
                // release and clearing the collection; the previous holder is cleared too.
                Shutdown();

				this._Unadvise();
				this._Advise();

				_LoadObjectContainer(value);
			}
		}

		public Control Control
		{
			// Returns this same instance, so hosts embed the view directly.
			get { return this; }
		}

		[Browsable(false)]
		public IObjectContainerView ObjectContainerView
		{
			get { return this._ObjectContainerControl; }
		}

		[Browsable(false)]
		public IAttachmentsCollection Attachments
		{
			get { return _AttachmentsCollection; }
		}

		#endregion

		#region events

		/// <summary>
		/// Raises the <see cref="BeforeOpenAttachment"/> event.
		/// </summary>
		/// <param name="e">The <see cref="CancelAttachmentEventArgs"/> instance containing the event data.</param>
		protected virtual void OnBeforeOpenAttachment(CancelAttachmentEventArgs e)
		{
			if (this.BeforeOpenAttachment != null)
			{
				this.BeforeOpenAttachment(this, e);
			}
		}

		public event CancelAttachmentEventHandler BeforeOpenAttachment;

		public event AttachmentEventHandler AfterOpenAttachment;

		public event CancelAttachmentEventHandler BeforeRemoveAttachment;

		public event AttachmentEventHandler AfterRemoveAttachment;

		public event CancelAttachmentEventHandler BeforeAddAttachment;

		public event AttachmentEventHandler AfterAddAttachment;

		public event CancelAttachmentEventHandler BeforeSaveAttachment;

		public event AttachmentEventHandler AfterSaveAttachment;

		#endregion events

		#region overwrite methods

		/// <summary>
		/// Clean Up any Resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				Shutdown();

			    Dravodor.TemplateLibrary.Disposable.TryDisposeAndClear<AttachmentsContainerIterator>(ref _ContainerIterator);
				Dravodor.TemplateLibrary.Disposable.TryDisposeAndClear<IContainer>(ref components);
                Dravodor.TemplateLibrary.Disposable.TryDisposeAndClear<ContainerEventsController>(ref _ContainerEventsController);
                Dravodor.TemplateLibrary.Disposable.TryDisposeAndClear<Dravodor.JalmeZo.ObjectModel.Data.IObjectContainer>(ref _ObjectContainer);
                Dravodor.TemplateLibrary.Disposable.TryDisposeAndClear<AttachmentsCollection>(ref _AttachmentsCollection);
			}

			base.Dispose(disposing);
		}

		#endregion overwrite methods

		#region ISelectionContext Members

		public bool IsContextActive
		{
			get
			{
				// A grid that is not a selection context reports inactive, a Count of 0, null
				// items, and ignores SelectItems, SelectAll and Reload.
				Dravodor.JalmeZo.ObjectModel.DataRepresentation.ISelectionContext selectionContext = ObjectContainerView as Dravodor.JalmeZo.ObjectModel.DataRepresentation.ISelectionContext;
				return ( ( selectionContext != null ) && ( selectionContext.IsContextActive ) );
			}
		}

		public int Count
		{
			get
			{
				Dravodor.JalmeZo.ObjectModel.DataRepresentation.ISelectionContext selectionContext = ObjectContainerView as Dravodor.JalmeZo.ObjectModel.DataRepresentation.ISelectionContext;
				return ( selectionContext != null ) ? selectionContext.Count : 0;
			}
		}

        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.ISelectedItem this[int index]
		{
			get
			{
				Dravodor.JalmeZo.ObjectModel.DataRepresentation.ISelectionContext selectionContext = ObjectContainerView as Dravodor.JalmeZo.ObjectModel.DataRepresentation.ISelectionContext;
				return ( selectionContext != null ) ? selectionContext[index] : null;
			}
		}

		public void SelectItems(params Dravodor.JalmeZo.ObjectModel.DataRepresentation.ISelectedItem[] items)
		{
			Dravodor.JalmeZo.ObjectModel.DataRepresentation.ISelectionContext selectionContext = ObjectContainerView as Dravodor.JalmeZo.ObjectModel.DataRepresentation.ISelectionContext;
			if( selectionContext != null)
			{
				selectionContext.SelectItems(items);
			}
		}

		public void SelectAll()
		{
			Dravodor.JalmeZo.ObjectModel.DataRepresentation.ISelectionContext selectionContext = ObjectContainerView as Dravodor.JalmeZo.ObjectModel.DataRepresentation.ISelectionContext;
			if( selectionContext != null)
			{
				selectionContext.SelectAll();
			}
		}

		void Dravodor.JalmeZo.ObjectModel.DataRepresentation.ISelectionContext.Reload()
		{
			Dravodor.JalmeZo.ObjectModel.DataRepresentation.ISelectionContext selectionContext = ObjectContainerView as Dravodor.JalmeZo.ObjectModel.DataRepresentation.ISelectionContext;
			if( selectionContext != null)
			{
				selectionContext.Reload();
			}
		}

        public event EventHandler AfterSelect;

        public event CancelEventHandler BeforeSelect;

        public event Dravodor.JalmeZo.ObjectModel.DataRepresentation.ContextEventHandler ContextChanged;
        #endregion ISelectionContext Members

        #region IRecord Members

        /// <summary>
        /// Saves only dirty attachments, in collection order, and returns Done even when handlers
        /// cancel some or all of them.
        /// </summary>
        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.ActionStatus Save()
		{
			foreach (IAttachment objItem in this.Attachments) 
			{
				CancelAttachmentEventArgs e = new CancelAttachmentEventArgs(objItem);
				// Raised for every attachment, dirty or not, so handlers can veto each one by
				// setting Cancel.
				if (this.BeforeSaveAttachment != null)
				{
					this.BeforeSaveAttachment(this, e);
				}

				if (!e.Cancel)
				{
                    string strName = objItem.LongFileName;

					// Clean attachments are skipped and get no AfterSaveAttachment.
					if (objItem.Dirty)
					{
						objItem.Save();

                        #region unlock attachment
                        // An attachment still open in an editor keeps its lock after saving; a
                        // closed one is unlocked if the acting user holds the lock.
                        if (!objItem.Opened)
                        {
                            DS.OID lockObjectInfo;
                            //Hier die LockInfo holen, wenn noch immer gelockt holen und freigeben
                            if (objItem.ObjectHolder.Session.ObjectDataManager.TryGetLockObjectInfo(objItem.ObjectHolder.Id, out lockObjectInfo))
                            {

                                // The lock owner must equal the session's acting user; if the
                                // unlock throws, the exception is dropped and Locked stays as it
                                // was.
                                if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(lockObjectInfo, objItem.ObjectHolder.Session.ActAsUserOID))
                                {
                                    //Eigentumsverhältnis vorhanden ok lock aufheben
                                    try
                                    {
                                        objItem.ObjectHolder.Session.ObjectDataManager.UnlockObject(objItem.ObjectHolder.Id);
                                        objItem.Locked = false;
                                    }
                                    catch { }
                                }
                            }
                        }
                        #endregion unlock attachment
                        

						// Raised only for attachments that were actually saved.
						if (this.AfterSaveAttachment != null)
						{
							this.AfterSaveAttachment(this, new AttachmentEventArgs(objItem));
						}
					}

				}
			}
			// Dirty state is not reset here; SaveCompleted clears the view flag afterwards.
			return Dravodor.JalmeZo.ObjectModel.DataRepresentation.ActionStatus.Done;
		}

		public void SaveCompleted()
		{
			this.SetDirtyAndRaiseEvent(false);
		}

		public bool Dirty
		{
			get
			{
                // With no container, or one lacking a container attribute, the view reports clean
                // even if _Dirty is set.
                if (this._ObjectContainer == null)
                    return false;

                if (this._ObjectContainer.ContainerAttribute == null)
                    return false;

				// Starts from the view flag, then stops at the first dirty attachment. With the
				// flag false and attachments clean, clean, dirty, it returns true after three
				// checks.
				bool hasDirtyAttachments = this._Dirty;

				foreach (IAttachment objItem in this.Attachments)
				{
					if (objItem.Dirty)
					{
						hasDirtyAttachments |= true;
						break;
					}
				}

				return hasDirtyAttachments;
			}
		}

		public bool IsNewObject
		{
			// Throws NotSupportedException on every read.
			get { throw new NotSupportedException(); }
		}

        public void InitNewObject(Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder newObject, Dravodor.JalmeZo.ObjectModel.Data.IAttributeDescriptionHolder contextContainerAttribute, Dravodor.JalmeZo.ObjectModel.DataRepresentation.IObjectSite objectSite)
		{
			// Both entry points ignore the attribute and site arguments and go through the same
			// _Initialize path.
			this._Initialize(newObject);
		}

        public void LoadObject(Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder loadedObject, Dravodor.JalmeZo.ObjectModel.Data.IAttributeDescriptionHolder contextContainerAttribute, Dravodor.JalmeZo.ObjectModel.DataRepresentation.IObjectSite objectSite)
		{
			this._Initialize(loadedObject);
		}

		public bool CanSave
		{
			get { return true; }
		}

		public bool DeleteAllowed
		{
			// Deletion is never offered, and Delete always returns Failed.
			get { return false; }
		}

		public Dravodor.JalmeZo.ObjectModel.DataRepresentation.ActionStatus Delete()
		{
			return Dravodor.JalmeZo.ObjectModel.DataRepresentation.ActionStatus.Failed;
		}

		public void DeleteCompleted()
		{
		}

		public event System.EventHandler DirtyChanged;
		#endregion

		#region ISelectionContext2 Members

		public Dravodor.JalmeZo.ObjectModel.DataRepresentation.ISelectionContext ActiveSelectionContext
		{
			// This control is its own active selection context, while the selection provider is
			// the grid's own Selection.
			get { return this;	}
		}

		public Dravodor.JalmeZo.ObjectModel.DataRepresentation.ISelectionProvider ActiveSelectionProvider
		{
			get { return this.ObjectContainerView.Selection;	}
		}

		#endregion

        #region IgnoreHiddenAttachments

        /// <summary>
        /// Will show hidden attachments too. Changing the value will clear <see cref="Attachments"/> collection.
        /// </summary>
        public bool IgnoreHiddenAttach
        {
            get { return _IgnoreHiddenAttach; }
            set
            {
                // Empties the current list at once but loads nothing; call
                // ReloadByIgnoreHiddenAttach to refill it with the new restriction.
                _AttachmentsCollection.DirectClear();
                _IgnoreHiddenAttach = value;
            }
        }

        public void ReloadByIgnoreHiddenAttach()
        {
            // Rebuilds the container from the stored holder, so _LoadObjectContainer picks the
            // restriction again. With no holder stored, nothing happens.
            _Initialize(_ObjectHolder);
        }
        #endregion IgnoreHiddenAttachments

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			this._ObjectContainerControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerControl();
			this.SuspendLayout();
			// 
			// _ObjectContainerControl
			// 
			this._ObjectContainerControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this._ObjectContainerControl.Location = new System.Drawing.Point(0, 0);
			this._ObjectContainerControl.Name = "_ObjectContainerControl";
			this._ObjectContainerControl.Size = new System.Drawing.Size(497, 346);
			this._ObjectContainerControl.TabIndex = 0;
			// 
			// AttachmentContainerView
			// 
			this.AllowDrop = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._ObjectContainerControl);
			this.Name = "AttachmentContainerView";
			this.Size = new System.Drawing.Size(497, 346);
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.AttachmentContainerView_DragDrop);
			this.DragEnter += new System.Windows.Forms.DragEventHandler(this.AttachmentContainerView_DragEnter);
			this.ResumeLayout(false);
		}

		#endregion
    }
}
