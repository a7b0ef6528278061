/*
 * Drives the preview area of the new-version dialog: it hosts inplace forms in the dialog's
 * preview group box through a FormsSupport and overlays an EmptyControl carrying warning text when
 * nothing can be previewed. It presents the users' attachment view as its own ISelectionContext,
 * delegating members to it and re-raising its BeforeSelect, AfterSelect and ContextChanged.
 * Selecting in either attachment view clears the other's selection; selecting in the projects view
 * also shuts the open form down and shows the dialog's no-form message. Dispose detaches every
 * handler and releases FormsSupport, after which Dialog is null and the selection members cannot
 * be used.
 */
using System;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ObjectModel.Data;
using System.ComponentModel;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.VersionsManagement.NewVersionDialog.Helpers
{
	public class PreviewHelper :

		IObjectSite,
		ISelectionContext
	{
		/// <summary>
		/// Overlay on the preview box: visible with a message label when a warning applies, hidden
		/// so an installed form shows through otherwise.
		/// </summary>
		private EmptyControl _EmptyControl;
		private FormsSupport _FormsSupport;

		public PreviewHelper(ICreateVersionDialog dialog)
		{
			Dialog = dialog;
	
			_EmptyControl = new EmptyControl();
			_EmptyControl.Visible = false;

			// Docked to fill the group box so the overlay covers the same area forms are installed
			// into.
			Dialog.PreviewGroupBox.Controls.Add(_EmptyControl);
			_EmptyControl.Dock = DockStyle.Fill;
			_EmptyControl.Visible = false;


			// Subscribes only when the view implements ISelectionContext; Dispose repeats the same
			// cast to unsubscribe.
			ISelectionContext userSelectionContext = Dialog.UsersAttachmentContainerView as ISelectionContext;
			if (userSelectionContext != null)
			{
				userSelectionContext.BeforeSelect += new CancelEventHandler(Users_BeforeSelect);
				userSelectionContext.AfterSelect += new EventHandler(Users_AfterSelect);
				userSelectionContext.ContextChanged += new ContextEventHandler(Users_ContextChanged);
			}

			// The projects view gets no ContextChanged handler, so only the users view's context
			// changes are forwarded.
			ISelectionContext projectSelectionContext = Dialog.ProjectsAttachmentContainerView as ISelectionContext;
			if (projectSelectionContext != null)
			{
				projectSelectionContext.BeforeSelect += new CancelEventHandler(Projects_BeforeSelect);
				projectSelectionContext.AfterSelect += new EventHandler(Projects_AfterSelect);
			}

			// Create forms support .
			_FormsSupport = new FormsSupport(this, Dialog.Session.ViewSite, this, Dialog.PreviewGroupBox);
			// This object is passed twice, matching the IObjectSite and ISelectionContext it
			// implements, so hosted forms see the mapped selection from the indexer below.
			_FormsSupport.BeforeInstallForm += new BeforeInstallFormEventHandler(_FormsSupport_BeforeInstallForm);

			FormsSupport.InplaceFromShutdownMode = ShutdownMode.SaveChanges;

			//Show warning message about empty folder
			_ShowWarningInFormsContainer(Resources.NoFiles);
		}

		public ICreateVersionDialog Dialog { private set; get; }

		public IFormsSupport FormsSupport
		{
			get
			{
				return _FormsSupport;
			}
		}

		/// <summary>
		/// The attachments inplace form is cancelled before installation, so it never appears in
		/// the preview.
		/// </summary>
		void _FormsSupport_BeforeInstallForm(object sender, BeforeInstallFormEventArgs e)
		{
			if (e.FormInfo.UniqueName == AttachmentsInplaceForm.UniqName)
			{
				e.Cancel = true;
			}
		}

		private void Users_ContextChanged(object sender, ContextEventArgs e)
		{
			OnContextChanged(e);
		}



		#region Private methods

		private void OnContextChanged(ContextEventArgs e)
		{
			if (ContextChanged != null)
			{
				ContextChanged(this, e);
			}
		}
		/// <summary>
		/// Selection lives in one view at a time; with more than one row selected no single file
		/// can be previewed, so a warning covers the form, while exactly zero or one row hides the
		/// overlay.
		/// </summary>
		private void Users_AfterSelect(object sender, EventArgs e)
		{
			//Rest selection in another container
			ISelectionProvider selectedProvider = Dialog.ProjectsAttachmentContainerView.ObjectContainerView.Selection;
			if (selectedProvider != null)
			{
				selectedProvider.ResetSelection();
			}
		
			ISelectionProvider userSelectionProvider = Dialog.UsersAttachmentContainerView.ObjectContainerView.Selection;
			if (userSelectionProvider.GetSelectedRowCount() > 1)
			{
				_ShowWarningInFormsContainer(Resources.TooManyFilesSelected);
			}
			else
			{
				_ShowWarningInFormsContainer(string.Empty);
			}
			
			OnAfterSelect(EventArgs.Empty);
		}

		/// <summary>
		/// The count is read before the new selection applies, so zero currently selected rows
		/// shows the prompt; e is then forwarded so subscribers may cancel the selection.
		/// </summary>
		private void Users_BeforeSelect(object sender, CancelEventArgs e)
		{
			if (Dialog.UsersAttachmentContainerView.ObjectContainerView.Selection.GetSelectedRowCount() == 0)
			{
				_ShowWarningInFormsContainer(Resources.SelectFileToPreview);
			}
			else
			{
				_ShowWarningInFormsContainer(string.Empty);
			}
			
			OnBeforeSelect(e);
		}

		/// <summary>
		/// Unlike the users handler, this raises no AfterSelect of its own; it only clears the
		/// other view and replaces any form with the no-form message.
		/// </summary>
		private void Projects_AfterSelect(object sender, EventArgs e)
		{
			//Rest selection in another container
			ISelectionProvider selectedProvider = Dialog.UsersAttachmentContainerView.ObjectContainerView.Selection;
			if (selectedProvider != null)
			{
				selectedProvider.ResetSelection();
			}

			//close the form if it was openned
			_ShutdownForm();
			_ShowWarningInFormsContainer(Dialog.NoFormMessage);
		}

		private void Projects_BeforeSelect(object sender, CancelEventArgs e)
		{
		}

		/// <summary>
		/// Raises the <see cref="AfterSelect"/> event.
		/// </summary>
		/// <param name="e">The event data.</param>
		private void OnAfterSelect(EventArgs e)
		{
			if (AfterSelect != null)
			{
				AfterSelect(this, e);
			}
		}

		/// <summary>
		/// Raises the <see cref="BeforeSelect"/> event.
		/// </summary>
		/// <param name="e">The event data.</param>
		private void OnBeforeSelect(CancelEventArgs e)
		{
			if (BeforeSelect != null)
			{
				BeforeSelect(this, e);
			}
		}

		/// <summary>
		/// Null or empty text hides the overlay; any other text shows it with that message.
		/// </summary>
		private void _ShowWarningInFormsContainer(string message)
		{
			if (!string.IsNullOrEmpty(message))
			{
				_EmptyControl.Visible = true;
				_EmptyControl.LabelMessage.Text = message;
			}
			else
			{
				_EmptyControl.Visible = false;
			}
		}

		private void _ShutdownForm()
		{
			_FormsSupport.ShutdownInplaceForm(ShutdownMode.SaveChanges);

		}
		#endregion

		#region IDisposable Members

		/// <summary>
		/// The form event is detached before shutdown, and TryDisposeAndClear nulls the field, so
		/// together with the Dialog check a second Dispose does nothing.
		/// </summary>
		public void Dispose()
		{
			if (_FormsSupport != null)
			{
				// Removing with a new delegate works because delegates compare equal by target and
				// method.
				_FormsSupport.BeforeInstallForm -= new BeforeInstallFormEventHandler(_FormsSupport_BeforeInstallForm);
				_ShutdownForm();
				Disposable.TryDisposeAndClear(ref _FormsSupport);
			}
			if (Dialog != null)
			{
				ISelectionContext projectSelectionContext = Dialog.ProjectsAttachmentContainerView as ISelectionContext;
				if (projectSelectionContext != null)
				{
					projectSelectionContext.BeforeSelect -= new CancelEventHandler(Projects_BeforeSelect);
					projectSelectionContext.AfterSelect -= new EventHandler(Projects_AfterSelect);
				}

				ISelectionContext userSelectionContext = Dialog.UsersAttachmentContainerView as ISelectionContext;
				if (userSelectionContext != null)
				{
					userSelectionContext.BeforeSelect -= new CancelEventHandler(Users_BeforeSelect);
					userSelectionContext.AfterSelect -= new EventHandler(Users_AfterSelect);
					userSelectionContext.ContextChanged -= new ContextEventHandler(Users_ContextChanged);
				}	
			}
			Dialog = null;
		}
		#endregion

		#region IObjectSite Members

		/// <summary>
		/// Saving from the preview is refused: the user sees a warning and the caller gets Failed.
		/// </summary>
		public ActionStatus SaveObject()
		{
			MessageBox.Show(Resources.CannotSaveChanges, Resources.SavingChangesCaption,
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
			return ActionStatus.Failed;
		}

		public ActionStatus DeleteObject()
		{
			throw new System.NotSupportedException();
		}

		#endregion
		#region ISelectionContext Members

		/// <summary>
		/// Reports inactive when the users view does not implement ISelectionContext.
		/// </summary>
		public bool IsContextActive
		{
			get
			{
				ISelectionContext userSelectionContext = Dialog.UsersAttachmentContainerView as ISelectionContext;
				return userSelectionContext != null && userSelectionContext.IsContextActive;
			}
		}

		public int Count
		{
			get
			{
				ISelectionContext userSelectionContext = Dialog.UsersAttachmentContainerView as ISelectionContext;
				return userSelectionContext == null ? 0 : userSelectionContext.Count;
			}
		}

		/// <summary>
		/// Each selected item is mapped to a new SelectedItem for its object's ACLParent, with null
		/// as the second argument; null comes back when the view lacks the interface or has no item
		/// at that index.
		/// </summary>
		public ISelectedItem this[int index]
		{
			get
			{
				ISelectionContext userSelectionContext = Dialog.UsersAttachmentContainerView as ISelectionContext;
				if (userSelectionContext != null)
				{
					ISelectedItem selItem = userSelectionContext[index];
					if (selItem != null)
					{
						return new SelectedItem(
							selItem.Object.ACLParent, null);
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Items pass to the users view unchanged, unlike the indexer, which maps them to ACLParent
		/// objects, so what is read back differs from what was set.
		/// </summary>
		public void SelectItems(params ISelectedItem[] items)
		{
			ISelectionContext userSelectionContext = Dialog.UsersAttachmentContainerView as ISelectionContext;
			if (userSelectionContext != null)
			{
				userSelectionContext.SelectItems(items);
			}
		}

		public void SelectAll()
		{
			ISelectionContext userSelectionContext = Dialog.UsersAttachmentContainerView as ISelectionContext;
			if (userSelectionContext != null)
			{
				userSelectionContext.SelectAll();
			}
		}

		public void Reload()
		{
			ISelectionContext userSelectionContext = Dialog.UsersAttachmentContainerView as ISelectionContext;
			if (userSelectionContext != null)
			{
				userSelectionContext.Reload();
			}
		}

		/// <summary>
		/// These three events fire only from users-view handlers; projects-view selection never
		/// raises them.
		/// </summary>
		public event EventHandler AfterSelect;

		public event CancelEventHandler BeforeSelect;

		public event ContextEventHandler ContextChanged;

		#endregion
	}
}
