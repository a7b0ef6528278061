/*
 * Shows the current object's attached files in a list view with an extra card item beside it, and
 * previews the selected attachment in a docked panel. ReloadAttachmentsPreview clears the list,
 * and _LoadAttachmentsInternal then queries the attachments, drops hidden ones and fills the list
 * on the control's thread. A selection change restarts a 450 ms timer. When it fires,
 * _DoChangeSelectedIndex either shows a question panel for large files or hands the item to
 * _ProcessLoadFileInPreview, which renders it as an object or as a temporary file. The shared
 * _InSelectedIndexChanged flag stops selection changes made by this code from starting another
 * preview. Double-click and the context menu work through the attachments in-place form,
 * activating it quietly first, and the delete events are passed through to the object site.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Reflection;
	using System.Windows.Forms;
	using System.Windows.Forms.Layout;

	using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
	using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
	using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
	using Dravodor.JalmeZo.ApplicationServer.Converters;
	using Dravodor.JalmeZo.ApplicationServer.IO;
	using Dravodor.JalmeZo.Messaging.MailMessageAdapting;
	using Dravodor.JalmeZo.Preview;

	using Dravodor.TemplateLibrary;
	using Dravodor.TemplateLibrary.IO;
	using Dravodor.FUIS;
	using Dravodor.FUIS.ErrorUI;
	using Dravodor.FUIS.Util;

	using Dravodor.JalmeZo.ObjectModel.Data;
	using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
	using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
	using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
	using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
	using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment;

    using DS;

	using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
	using System.ComponentModel;
	using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
	using Attachment = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment;
	using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
	using StreamCopy = Dravodor.JalmeZo.ApplicationServer.Converters.StreamCopy;

	public partial class InplaceFormCollectionContainerControl:UserControl,
		IInplaceFormCollectionContainer,
		IObjectSite3,
		IObjectSite4,
		IForm2
	{
		/// <summary />
		public event EventHandler BeforeDelete
		{
			// While no object site is attached, a subscription is dropped and not kept for later.
			// A site that does not implement IObjectSite3 throws NotSupportedException.
			add {
				if (_ObjectSite == null)
					return;

				IObjectSite3 objectSite3 = _ObjectSite as IObjectSite3;
				if (objectSite3 == null)
					throw new NotSupportedException();
				objectSite3.BeforeDelete += value;
			}
			// Removal follows the same rules as add: nothing happens without a site, and a site
			// without IObjectSite3 throws.
			remove {
				if (_ObjectSite == null)
					return;

				IObjectSite3 objectSite3 = _ObjectSite as IObjectSite3;
				if (objectSite3 == null)
					throw new NotSupportedException();
				objectSite3.BeforeDelete -= value;
			}
		}

		/// <summary />
		public event EventHandler AfterDelete
		{
			// Same forwarding as BeforeDelete: ignored without a site, and NotSupportedException
			// for a site lacking IObjectSite3.
			add
			{
				if (_ObjectSite == null)
					return;

				IObjectSite3 objectSite3 = _ObjectSite as IObjectSite3;
				if (objectSite3 == null)
					throw new NotSupportedException();
				objectSite3.AfterDelete += value;
			}
			remove
			{
				if (_ObjectSite == null)
					return;

				IObjectSite3 objectSite3 = _ObjectSite as IObjectSite3;
				if (objectSite3 == null)
					throw new NotSupportedException();
				objectSite3.AfterDelete -= value;
			}
		}

        /// <summary />
        public event EventHandler AfterDeleteCompleted
        {
            // Same forwarding as BeforeDelete: ignored without a site, and NotSupportedException
            // for a site lacking IObjectSite3.
            add
            {
                if (_ObjectSite == null)
                    return;

                IObjectSite3 objectSite3 = _ObjectSite as IObjectSite3;
                if (objectSite3 == null)
                    throw new NotSupportedException();
                objectSite3.AfterDeleteCompleted += value;
            }
            remove
            {
                if (_ObjectSite == null)
                    return;

                IObjectSite3 objectSite3 = _ObjectSite as IObjectSite3;
                if (objectSite3 == null)
                    throw new NotSupportedException();
                objectSite3.AfterDeleteCompleted -= value;
            }
        }

		/// <summary />
		public bool PreviewVisible
		{
			// Reading this property has a side effect: when the preview host is missing or hidden,
			// it resets both splitter-moving flags to false before returning false.
			get
			{
				if (_FilePreviewHandlerHostControl == null)
				{
					_SplitterMoving = false;
					_SplitterMovingVertical = false;
					return false;
				}
				if (!_FilePreviewHandlerHostControl.Visible)
				{
					// Visible is false in this branch, so both flags become false.
					_SplitterMoving = _FilePreviewHandlerHostControl.Visible;
					_SplitterMovingVertical = _FilePreviewHandlerHostControl.Visible;
				}
				return _FilePreviewHandlerHostControl.Visible;
			}
		}

		/// <summary />
		public bool EmptyPreviewVisible
		{
			// Works the same way for the question panel: a missing or hidden panel clears both
			// splitter-moving flags.
			get
			{
				if (_QuestionFilePreviewControl == null)
				{
					_SplitterMoving = false;
					_SplitterMovingVertical = false;
					return false;
				}
				if (!_QuestionFilePreviewControl.Visible)
				{
					_SplitterMoving = _QuestionFilePreviewControl.Visible;
					_SplitterMovingVertical = _QuestionFilePreviewControl.Visible;
				}
				return _QuestionFilePreviewControl.Visible;
			}
		}

		/// <summary />
		public bool ToolStripVisible
		{
			// Until MainToolStrip exists, the stored field is reported. Afterwards, the tool
			// strip's own Visible value wins.
			get { return MainToolStrip != null ? MainToolStrip.Visible : _ToolStripVisible; }
			set
			{
				_ToolStripVisible = value;
				if (MainToolStrip != null)
					MainToolStrip.Visible = _ToolStripVisible;
			}

		}

        /// <summary>
        /// The clearing steps run in every case, so holders from the previous object are disposed.
        /// A reload follows only when there is a current object and shutdown is false.
        /// </summary>
        private void _UpdateChildControlsPositions(bool shutdown)
        {
            _DocumentCardListViewClear();

            _HidePreviewPanel(shutdown);

            // _AttachmentsListViewClear goes through item tags and runs whether or not there is a
            // current object; on shutdown, attachments are not reloaded.
            _AttachmentsListViewClear();

            if (CurrentObject == null)
                return;

            if (shutdown)
                return;

            ReloadAttachmentsPreview();
        }

		/// <summary>
		/// Resizing re-checks whether the attachments strip should be shown and whether the card
		/// item is needed.
		/// </summary>
		private void InplaceFormCollectionContainerControl_SizeChanged(object sender, EventArgs e)
		{
			_UpdateAttachmentsListViewSize();
		}

		/// <summary />
		public void _VisibleStateForAttachmentListViewDocumentCardListView(bool visibleState)
		{
			// Both lists show only if visibleState and ShowAttachmentsBar are both true; for
			// example, visibleState true with the bar switched off hides both.
			_AttachmentsListView.Visible = visibleState && ShowAttachmentsBar;
			_DocumentCardListView.Visible = visibleState && ShowAttachmentsBar;
		}


		/// <summary>
		/// Resizes nothing. With no attachments it hides both lists. With attachments and an empty
		/// card list it shows both lists and adds the single card item.
		/// </summary>
		private void _UpdateAttachmentsListViewSize()
		{
			if (_AttachmentsListView == null || _DocumentCardListView == null)
				return;

			if (_AttachmentsListView.Items.Count == 0)
			{
				_VisibleStateForAttachmentListViewDocumentCardListView(false);
				return;
			}
			// A card item is already present, so returning here keeps frequent callers such as
			// SizeChanged from adding a second card.
			if (_DocumentCardListView.Items.Count != 0)
				return;

			_VisibleStateForAttachmentListViewDocumentCardListView(true);

			int idxICon = IconManager.GetIconIndex(CurrentObject.Session, CurrentObject.Category, IconManager.IconTypes.CategoryObject);

			_DocumentCardListView.Items.Add(Resource.Card, idxICon);
		}

		/// <summary />
		public bool ShowAttachmentsBar
		{
			get { return _ShowAttachmentsBar; }
			set
			{
				// The field must be stored first, because the helper reads ShowAttachmentsBar.
				_ShowAttachmentsBar = value;
				_VisibleStateForAttachmentListViewDocumentCardListView(value);
			}
		}

		private bool HasAttachments
		{
			get
			{
				// A list view that has not been created yet counts as having no attachments.
				if (_AttachmentsListView == null)
					return false;
				return _AttachmentsListView.Items.Count != 0;

			}
		}

		private void _DocumentCardListViewClear()
		{
			if (_DocumentCardListView != null)
				_DocumentCardListView.Clear();
		}

		/// <summary>
		/// Item tags hold query holders that the container was told not to dispose, so the list
		/// owns them and must dispose them before Clear drops the items. _AttachmentsListView must
		/// already exist here.
		/// </summary>
		private void _AttachmentsListViewClear()
		{
			foreach (ListViewItem item in _AttachmentsListView.Items)
			{
				Disposable.TryDispose(item.Tag as IObjectHolder);
			}
			_AttachmentsListView.Clear();
		}

		/// <summary />
		public void ReloadAttachmentsPreview()
		{
			// The stored index is used once and then reset to -1, so later reloads fall back to
			// the default selection rules.
			_AttachmentsListViewClear();
			_LoadAttachmentsInternal(_StoredSelectedIndex);
			_StoredSelectedIndex = -1;
		}

		/// <summary>
		/// Any exception in the query or fill is swallowed, so a failed load leaves the list as it
		/// was cleared, with no items.
		/// </summary>
		private void _LoadAttachmentsInternal(int selectedIndex)
		{
			List<AttachmentNameInfo> attachmentInfos = new List<AttachmentNameInfo>();
			try
			{
				// Without an attached-files property the method returns before the strip
				// visibility is re-evaluated.
				IObjectPropertyHolder objectPropertyHolder = CurrentObject[Document.Attributes.AttachedFiles.Tag];

				if (objectPropertyHolder == null)
					return;

				using (IObjectContainer container = objectPropertyHolder.OpenChildrenObjectsContainer())
				{
					// The queried holders outlive this using block as list item tags, so the
					// container must not dispose them.
					container.AutoDisposeQueryObjects = false;

					// Attachments are listed in object-creation-time order.
					DS.SortOrder sortOrder = new DS.SortOrder() { Order = 0, SortProperty = new DS.PropertySort() };
					sortOrder.SortProperty.SetPropertyTag(PropertyTags.ObjectCreationTime);
					container.SortOrders.Add(sortOrder);

					(container as IFetchedAttributes).ReSetFetchedAttributes(
					                                     	new TPropertyTag[]
                                                            {
                                                            	PropertyTags.DisplayName,
                                                            	Attachment.PR_ATTACH_LONG_FILENAME,
                                                            	Attachment.PR_ATTACH_FILENAME,
                                                            	Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message.PR_MESSAGE_SIZE_LONG,
                                                            	Attachment.PR_ATTACH_HIDDEN,
                                                            	Attachment.PR_ATTACH_METHOD,
                                                            	Attachment.PR_ATTACH_DATA_OBJ,
																Attachment.PR_ATTACH_CONTENT_ID
															});
					foreach (IObjectHolder item in container.QueryObjects(0, false))
					{
						IObjectPropertyHolder objPropHolder = item[Attachment.PR_ATTACH_HIDDEN];

						// An attachment is kept when IgnoreHiddenAttach is set, or when its hidden
						// flag is absent or false. Only an existing, true hidden flag excludes it.
						if (IgnoreHiddenAttach || objPropHolder == null || !objPropHolder.Exists || !objPropHolder.BoolValue)
							attachmentInfos.Add(new AttachmentNameInfo(item));
					}
				}

				// Filling touches controls, so when the synchronization control has been created
				// the work is marshalled through SynchronizeInvoker. Otherwise it runs on the
				// calling thread.
				if (SynchronizeContextControl.Created)
					SynchronizeInvoker.Invoke(SynchronizeContextControl,
						() =>
						{
							_FillAttachmentsList(selectedIndex, attachmentInfos);
						}
						);
				else
					_FillAttachmentsList(selectedIndex, attachmentInfos);
			}
			catch
			{
			}
		}

		private void _GetUserPropertyEnablePreviewFile()
		{
			// Copies the user's EnablePreviewFile setting into the one-shot flag that
			// _FillAttachmentsList consumes.
			_ForceSelectFirstAttachemnt = CurrentObject.Session.UserSettingsManager.Settings.EnablePreviewFile;
		}

		private void _FillAttachmentsList(int selectedIndex, List<AttachmentNameInfo> attachmentInfos)
		{
			foreach (AttachmentNameInfo attachmentInfo in attachmentInfos)
			{
				// The Tag keeps the holder, both for previewing and for disposal in
				// _AttachmentsListViewClear.
				ListViewItem lvi = new ListViewItem(attachmentInfo.SizeFormattedName, attachmentInfo.ImageIndex);
				lvi.Tag = attachmentInfo.Attachment;
				_AttachmentsListView.Items.Add(lvi);
			}

			// Must run after the items are added, so the empty check sees them and the card item
			// is created.
			_UpdateAttachmentsListViewSize();

			// Example with 3 attachments. Index -1 with the force flag set selects item 0, and the
			// flag is cleared so only that load auto-selects. Index 1 selects item 1. Index 5, or
			// -1 without the flag, selects the card item instead.
			if (selectedIndex < 0 && _ForceSelectFirstAttachemnt)
			{
				if (_AttachmentsListView.Items.Count != 0)
					_AttachmentsListView.Items[0].Selected = true;
				else if (_DocumentCardListView.Items.Count != 0)
					_DocumentCardListView.Items[0].Selected = true;
				_ForceSelectFirstAttachemnt = false;
			}
			else if (selectedIndex >= 0 && selectedIndex < _AttachmentsListView.Items.Count)
				_AttachmentsListView.Items[selectedIndex].Selected = true;
			else if (_DocumentCardListView.Items.Count != 0)
				_DocumentCardListView.Items[0].Selected = true;
		}

		/// <summary>
		/// Each change restarts the timer, so quick arrow-key moves preview only the item where
		/// selection settles. The timer is created lazily on the first change.
		/// </summary>
		private void _AttachmentsListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (_InSelectedIndexChanged)
				return;

			if (_AttachmentsListViewSelectedIndexTimer == null)
			{
				_AttachmentsListViewSelectedIndexTimer = new Timer() { Interval = 450 };
				_AttachmentsListViewSelectedIndexTimer.Tick += _AttachmentsListViewSelectedIndexTimer_Tick;
			}
			_AttachmentsListViewSelectedIndexTimer.Stop();
			_AttachmentsListViewSelectedIndexTimer.Start();
		}

		private void _AttachmentsListViewSelectedIndexTimer_Tick(object sender, EventArgs e)
		{
			// The timer is stopped first so it does not tick again while the preview loads.
			_AttachmentsListViewSelectedIndexTimer.Stop();
			_DoChangeSelectedIndex();
		}

		/// <summary>
		/// Container layout engine
		/// </summary>
		public override LayoutEngine LayoutEngine
		{
			get
			{
				return LayoutEngineEx.Instance;
			}
		}


		private void _DoChangeSelectedIndex()
		{
			if (_InSelectedIndexChanged)
				return;

			// With the flag set, the selection changes made below and by _ProcessLoadFileInPreview
			// do not re-enter through the handler.
			_InSelectedIndexChanged = true;

			try
			{
				if (_AttachmentsListView.SelectedItems.Count == 0)
					return;

				// Attachment and card selections are kept exclusive: choosing a file deselects the
				// card.
				foreach (ListViewItem item in _DocumentCardListView.Items)
				{
					item.Selected = false;
				}

				IObjectHolder objectHolder = _AttachmentsListView.SelectedItems[0].Tag as IObjectHolder;

				// When permission is required, a file larger than MinimumFileSize shows the
				// question panel unless its Id is already in _LoadedPreviewFiles. Only the key's
				// presence matters, since the stored value is null.
				if (CurrentObject.Session.UserSettingsManager.Settings.RequestPermissionToPreviewFile)
				{
					long minLength = CurrentObject.Session.UserSettingsManager.Settings.MinimumFileSize;
					object previewLoaded = null;
					if (!_LoadedPreviewFiles.TryGetValue(objectHolder.Id, out previewLoaded))
					{
						long size = 0;
						IObjectPropertyHolder objectSize = objectHolder[PropertyTags.ObjectSize];
						// Without an ObjectSize property, the size is measured by copying the
						// binary data to a temporary file and reading its length. Any failure
						// leaves size at 0.
						if (objectSize.Exists)
							size = objectSize.LongValue;
						else
							try
							{
								string tempDir = TempFolder.CreateTempFolder("Dravodor-On-Line", "Preview_Size");
								// GetFileName removes directory parts from the display name, so
								// the file lands in tempDir. An empty name falls back to a GUID.
								string displayFileName = string.IsNullOrEmpty(objectHolder.DisplayName) ? null : Path.GetFileName(objectHolder.DisplayName);
								string fileNameTemp = string.IsNullOrEmpty(displayFileName) ? Path.Combine(tempDir, Guid.NewGuid().ToString()) : Path.Combine(tempDir, displayFileName);
								using (FileStream ms = File.Create(fileNameTemp))
								{
									IObjectPropertyHolder obj = objectHolder[Attachment.PR_ATTACH_DATA_BIN];
									if (obj != null && obj.Exists)
									{
										using (Stream ws = obj.OpenStream(BinaryStreamAccessMode.Read, true))
										{
											StreamCopy.Perform(ws, ms, 128*1024);
										}
									}
								}
								FileInfo info = new FileInfo(fileNameTemp);
								size = info.Length;
								Directory.Delete(tempDir, true);
							}
							catch
							{
							}

						// Example: with MinimumFileSize 1048576, a 3000000-byte file shows the
						// question, while a 500-byte file or one exactly at the limit goes
						// straight to preview.
						if (size > minLength)
						{
							// The panel is created once, so the link handler is attached only
							// once.
							if (_QuestionFilePreviewControl == null)
							{
								_QuestionFilePreviewControl = new QuestionFilePreviewControl();
								_QuestionFilePreviewControl.QuestionLabel.LinkClicked += QuestionLabel_LinkClicked;
								Controls.Add(_QuestionFilePreviewControl);
							}
							// The Tag records which attachment the question is about, for
							// QuestionLabel_LinkClicked.
							_QuestionFilePreviewControl.Tag = objectHolder;

							// The preview-mode action is hidden while the question shows.
							// _ProcessLoadFileInPreview makes it visible again.
							FUIS.Action actFilePreviewMode = _FindFUISActionByName(StandardActionNames.ActionFilePreviewMode);
							if (actFilePreviewMode != null)
								actFilePreviewMode.Visible = false;

							if (_Splitter != null)
								_Splitter.Visible = true;

							_QuestionFilePreviewControl.Visible = true;

							if (_FilePreviewHandlerHostControl != null)
								_FilePreviewHandlerHostControl.Visible = false;

							// With a bottom-docked splitter the in-place forms tab control is
							// hidden, matching the same rule in _ProcessLoadFileInPreview.
							if (_Splitter != null)
								if (_Splitter.Dock == DockStyle.Bottom)
								{
									if (_InplaceFormsTabControl != null)
										_InplaceFormsTabControl.Visible = false;
								}

							// Invalidate followed by Update repaints the panel immediately, before
							// the handler returns.
							_QuestionFilePreviewControl.Invalidate();
							_QuestionFilePreviewControl.Update();
							return;
						}
					}
				}

				// Reached when no permission is required, the file was already approved, or its
				// size does not exceed the limit.
				_ProcessLoadFileInPreview(objectHolder);
			}
			finally
			{
				// Cleared in finally so that an early return or exception does not leave selection
				// handling switched off.
				_InSelectedIndexChanged = false;
			}
		}

		/// <summary>
		/// Shows the preview host first. Then, unless this holder is already shown, it unloads the
		/// old preview and loads the new one. Referenced and embedded attachments, and
		/// non-attachment objects, open as objects; everything else is written to a temporary file.
		/// </summary>
		private void _ProcessLoadFileInPreview(IObjectHolder objectHolder)
		{
			if (_FilePreviewHandlerHostControl == null)
			{
				_FilePreviewHandlerHostControl = new FilePreviewHandlerHostControl();

				Controls.Add(_FilePreviewHandlerHostControl);
			}

			FUIS.Action actFilePreviewMode00 = _FindFUISActionByName(StandardActionNames.ActionFilePreviewMode);
			if (actFilePreviewMode00 != null)
				actFilePreviewMode00.Visible = true;

			if (_Splitter != null)
				_Splitter.Visible = true;

			_FilePreviewHandlerHostControl.Visible = true;
			if (_QuestionFilePreviewControl != null)
			{
				_QuestionFilePreviewControl.Visible = false;
			}

			if (_Splitter != null)
				if (_Splitter.Dock == DockStyle.Bottom)
				{
					if (_InplaceFormsTabControl != null)
						_InplaceFormsTabControl.Visible = false;
				}

			_ActionFilePreviewModeInMenu();

			// The Tag holds the holder now on display and is compared by reference, so reselecting
			// the same item does no reload. A null holder only shows the panel.
			if (_FilePreviewHandlerHostControl.Tag == objectHolder || objectHolder == null)
				return;

			using (new SystemWaitCursor())
			{
				// If the current preview refuses to unload, selection moves back to the previously
				// previewed item so the list matches the panel.
				if (!UnloadPreview())
				{
					if (_AttachmentsListViewPreviousSelectedIndex >= 0)
						_AttachmentsListView.Items[_AttachmentsListViewPreviousSelectedIndex].Selected = true;
					return;
				}

				// An attachment with no method property is treated as by-value and ends up in the
				// file branch.
				AttachMethod attchMethod = AttachMethod.ByValue;
				if (objectHolder.Category.IsOrInheritedFrom(Attachment.CategoryOID))
				{
					IObjectPropertyHolder prop = objectHolder[Attachment.PR_ATTACH_METHOD];
					if (prop != null && prop.Exists)
					{
						attchMethod = (AttachMethod)prop.IntValue;
					}

					// Only these four methods open PR_ATTACH_DATA_OBJ as an object. Any other
					// method leaves the file branch to handle the data.
					switch (attchMethod)
					{
						case AttachMethod.ByReference:
						case AttachMethod.ByResolvedReference:
						case AttachMethod.ByReferenceOnly:
						case AttachMethod.EmbeddedMessage:
							IObjectPropertyHolder objectData = objectHolder[Attachment.PR_ATTACH_DATA_OBJ];
							if (objectData != null && objectData.Exists)
							{
								_PreviewObject = objectData.OpenObject(new IAttributeDescriptionHolder[0]);
							}
							break;
					}
				}
				else
					_PreviewObject = objectHolder.Clone();
				// A null _PreviewObject means the data is previewed as a file written to a
				// temporary folder.
				if (_PreviewObject == null)
				{
					// The loading label is repainted at once because the copy below runs
					// synchronously.
					_FilePreviewHandlerHostControl.LabelInfo.Visible = true;
					_FilePreviewHandlerHostControl.LabelInfo.Text = Resource.LoadingFile;
					_FilePreviewHandlerHostControl.Invalidate();
					_FilePreviewHandlerHostControl.Update();
					string tempFolder = TempFolder.CreateTempFolder("Dravodor-On-Line", "INPL");
					string tmpFileName = string.Empty;

					// Only the extension of the attachment's file name is kept, e.g. "report.pdf"
					// becomes "<guid>.pdf". With no name, Path.GetTempFileName supplies a file
					// without that extension.
					string filePath = new AttachmentNameInfo(objectHolder).FileName;
					filePath = FilePathNormalizer.NormalizePath(filePath);

					if (!string.IsNullOrEmpty(filePath))
					{
						string ext = Path.GetExtension(filePath);
						tmpFileName = Path.Combine(tempFolder, Guid.NewGuid().ToString() + ext);
					}
					else
						tmpFileName = Path.GetTempFileName();

					// The binary property is first requested from the object data manager. Only
					// element 0 of the result is examined.
					ObjectProperty[] propertyAndSize_Context = CurrentObject.Session.ObjectDataManager.GetProperties(
						objectHolder.Id, new TPropertyTag[] { Attachment.PR_ATTACH_DATA_BIN });

					if (propertyAndSize_Context != null)
					{
						byte[] data = new byte[0];
						// A matching tag means the value carries the bytes. Otherwise the value
						// may be an error, and for one specific error code the data is streamed in
						// 256 KB chunks through UpdateBinaryStream.
						if (propertyAndSize_Context[0].PropertyTag.IsEquals(Attachment.PR_ATTACH_DATA_BIN))
						{
							data = propertyAndSize_Context[0].Value.GetbinVal();
							File.WriteAllBytes(tmpFileName, data);
						}
						else
						{
							if (propertyAndSize_Context[0].Value.Discriminator == 10) // uh, it is the error
							{
								if (propertyAndSize_Context[0].Value.GetlErr() == -2147220731)
								{
									int BUFFSIZE = 2 * 128 * 1024; // 256kb

									// A PropertyNotExist during streaming leaves the temporary
									// file as far as it was written. Any other error code below
									// leaves an empty file.
									try
									{
										using (FileStream ms = File.Create(tmpFileName))
										{
											using (Stream os = CurrentObject.Session.ObjectDataManager.UpdateBinaryStream(
												objectHolder.Id, Attachment.PR_ATTACH_DATA_BIN, BinaryStreamAccessMode.Read).WrapStream())
											{
												StreamCopy.Perform(os, ms, BUFFSIZE);
											}
										}
									}
									catch (PropertyNotExist)
									{
									}
								}
								else
									File.Create(tmpFileName).Dispose();
							}
							else
								File.Create(tmpFileName).Dispose();
						}
					}
					else
					{
						// With no server result, the data is copied from the holder's own
						// property, as in the size measurement above.
						using (FileStream ms = File.Create(tmpFileName))
						{
							IObjectPropertyHolder obj = objectHolder[Attachment.PR_ATTACH_DATA_BIN];
							if (obj != null && obj.Exists)
							{
								using (Stream ws = obj.OpenStream(BinaryStreamAccessMode.Read, true))
								{
									StreamCopy.Perform(ws, ms, 128 * 1024);
								}
							}
						}
					}
					File.SetAttributes(tmpFileName, FileAttributes.ReadOnly);

					_FilePreviewHandlerHostControl.FilePath = tmpFileName;
					_FilePreviewHandlerHostControl.ShowPreview();
				}
				else
				{
					// FormsSupport is created once and reused. It takes the control's _ViewSite,
					// or the session's ViewSite when that is null.
					if (_PreviewFormsSupport == null)
					{
						_PreviewFormsSupport = new FormsSupport(_PreviewObjectContext, _ViewSite ?? CurrentObject.Session.ViewSite, null, _FilePreviewHandlerHostControl);
					}
					_PreviewObjectContext.SelectObject(_PreviewObject);
				}

				// The Tag is set only after loading finishes, so a load that throws is attempted
				// again on the next selection.
				_FilePreviewHandlerHostControl.Tag = objectHolder;
			}
			// This index is what a failed unload, and the double-click handler, restore selection
			// to.
			if (_AttachmentsListView.SelectedIndices != null && _AttachmentsListView.SelectedIndices.Count > 0)
			{
				_AttachmentsListViewPreviousSelectedIndex = _AttachmentsListView.SelectedIndices[0];
			}
		}

		/// <summary>
		/// Approving the question records the holder Id, so later selections of the same attachment
		/// skip the question, and then loads the preview under the reentrancy guard.
		/// </summary>
		private void QuestionLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			IObjectHolder objectHolder = _QuestionFilePreviewControl.Tag as IObjectHolder;
			if (_InSelectedIndexChanged)
				return;

			_InSelectedIndexChanged = true;

			try
			{
				_LoadedPreviewFiles[objectHolder.Id] = null;
				_ProcessLoadFileInPreview(objectHolder);
			}
			finally
			{
				_InSelectedIndexChanged = false;
			}
		}

		private void _AttachmentsListView_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			try
			{
				// Stopping the debounce timer keeps the double-click from also starting a preview
				// of the clicked item.
				if (_AttachmentsListViewSelectedIndexTimer != null)
				{
					_AttachmentsListViewSelectedIndexTimer.Stop();
				}

				if (e.Button != MouseButtons.Left)
				{
					return;
				}

				_CheckAttachmentInplaceFormActivation();

				// The attachment Id is taken before selection is restored below, because restoring
				// changes SelectedItems.
				DS.OID attachmentId = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
				if (AttachmentsInplaceForm != null)
				{
					IObjectHolder obj = _AttachmentsListView.SelectedItems[0].Tag as IObjectHolder;
					if (obj != null)
						attachmentId = obj.Id;
				}

				// Selection returns to the previously previewed item, or is cleared, under the
				// guard flag, so no new preview starts.
				if (_AttachmentsListViewPreviousSelectedIndex >= 0)
				{
					_InSelectedIndexChanged = true;
					try
					{
						_AttachmentsListView.Items[_AttachmentsListViewPreviousSelectedIndex].Selected = true;
					}
					finally
					{
						_InSelectedIndexChanged = false;
					}
				}
				else if (_AttachmentsListView.SelectedItems.Count != 0)
				{
					_InSelectedIndexChanged = true;
					try
					{
						foreach (ListViewItem item in _AttachmentsListView.Items)
						{
							item.Selected = false;
						}
					}
					finally
					{
						_InSelectedIndexChanged = false;
					}
				}

				// Nothing is opened when there is no attachments form or the clicked item has no
				// holder.
				if (attachmentId.IsEmptyOrUnspecified()) return;

				using (new SystemWaitCursor())
				{
					if (AttachmentsInplaceForm != null)
					{
						var attachment = AttachmentsInplaceForm.AttachmentContainerView.Attachments[attachmentId];
						var suspiciousFileChecker = AttachmentsInplaceForm.SuspiciousFileChecker;
						string reason;
						// The attachment opens when there is no checker, the check passes, or the
						// user answers OK to the checker's dialog.
						if (suspiciousFileChecker != null && !suspiciousFileChecker.CheckFile(attachment, out reason))
						{
							if (suspiciousFileChecker.ShowDialog(this, reason) != DialogResult.OK)
								return;
						}
						attachment.Open();
					}
				}
			}
			catch (Exception ex)
			{
				// Any failure while opening is shown to the user instead of propagating.
				ExceptionForm.ShowException(ex, Resource.FormManagerFormOpening);
			}
		}

		private void _CheckAttachmentInplaceFormActivation()
		{
			QuietActivation(AttachmentsInplaceFormView);
		}

		/// <summary>
		/// Borrows the attachments form's context menu for the list view. The clicked item is
		/// selected in that form, and the CreateNew and Paste entries are hidden.
		/// </summary>
		private void _AttachmentsListView_OnShowContextMenu(object sender, EventArgs e)
		{
			if (_AttachmentsListView.ContextMenuSelectedItem == null)
				return;
			if (AttachmentsInplaceForm == null)
				return;
			_CheckAttachmentInplaceFormActivation();

			IObjectHolder attObj = _AttachmentsListView.ContextMenuSelectedItem.Tag as IObjectHolder;

			InplaceFormHolder activeInplaceFormHolder = _ActiveInplaceFormHolder;
			bool reactivate = false;
			// If another form is active, the attachments form is made active while the menu is
			// built. The finally block swaps activation back, even if building the menu throws.
			if (activeInplaceFormHolder.InplaceForm != AttachmentsInplaceForm)
			{
				activeInplaceFormHolder.InplaceForm.Deactivate();
				AttachmentsInplaceFormView.InplaceForm.Activate();
				reactivate = true;
			}

			try
			{
				AttachmentsInplaceForm.SelectItems(new ISelectedItem[] {new Dravodor.JalmeZo.ObjectModel.DataRepresentation.SelectedItem(attObj, null)});
				foreach (ToolStripItem item in AttachmentsInplaceForm.ActionsContextMenuStrip.Items)
				{
					if (item.Name == Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment.Actions.CreateNew ||
						item.Name == Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment.Actions.Paste)
					{
						item.Visible = false;
					}
				}
				_AttachmentsListView.ContextMenuStrip = AttachmentsInplaceForm.ActionsContextMenuStrip;
			}
			finally
			{
				if (reactivate)
				{
					AttachmentsInplaceFormView.InplaceForm.Deactivate();
					activeInplaceFormHolder.InplaceForm.Activate();
				}
			}
		}

		// тихо активирует форму вложений чтобы она провела инициализацию. После чего восстанавливает активность той формы которая была активна
		// проблема синхронизации экземпляра формы и представлений вынудила сделать этот шедевр оптимизации
		private void QuietActivation(IInplaceFormView formViewToActivate)
		{
			if (formViewToActivate == null)
				return;
			// A form view that was already activated once is skipped. The finally block
			// reactivates the current holder even if Activate or Deactivate throws.
			if (formViewToActivate.WasActivated)
				return;
			try
			{
				formViewToActivate.InplaceForm.Activate();
				formViewToActivate.InplaceForm.Deactivate();
			}
			finally
			{
				if (_ActiveInplaceFormHolder != null) _ActiveInplaceFormHolder.Activate();
			}
		}

		private IInplaceFormView AttachmentsInplaceFormView
		{
			get
			{
				// The first view registered under the attachments form's unique name is used. The
				// result is null when none is registered.
				IInplaceFormView[] views = FindFormView(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment.AttachmentsInplaceForm.UniqName);
				if (views != null && views.Length > 0)
				{
					return views[0];
				}
				return null;
			}
		}

		private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment.AttachmentsInplaceForm AttachmentsInplaceForm
		{
			get
			{
				// The form is cached after the first successful lookup. While no view exists, each
				// access searches again.
				if (_AttachmentsInplaceForm == null)
				{
					IInplaceFormView view = AttachmentsInplaceFormView;
					if (view != null)
					{
						_AttachmentsInplaceForm = view.InplaceForm as Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment.AttachmentsInplaceForm;
					}
				}
				return _AttachmentsInplaceForm;
			}
		}

	}
}
