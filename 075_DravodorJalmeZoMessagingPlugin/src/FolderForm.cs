/*
 * Provides the in-place form for a message folder. When the form is activated, it asks the session
 * for the seven special messaging folders and makes the name box read-only if the shown folder is
 * one of them. Deleting the folder removes it from its parent's "Folders" category and then saves
 * the parent right away. The form allows deletion and reports it as interactive, and other
 * commands go to the base control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Folder;
using DS;


namespace Dravodor.JalmeZo.Messaging.Plugin
{
	/// <summary>
	/// Представление группы сообщений.
	/// </summary>
	public class FolderForm : FolderControl
	{
		#region Private Fields

		/// <summary>
		/// The flag is set only when the session returns at least one special folder. Otherwise it
		/// keeps its previous value, which is false before the first activation.
		/// </summary>
		private bool _IsSpecialMessagingFolder;

		private IContainer components;
		#endregion //Private Fields

		public FolderForm()
		{
			InitializeComponent();
		}

		#region Private Methods

		protected override string FormUniqueName
		{
			get
			{
				return FolderFormInfo.UniqueName;
			}
		}

		protected override void ActivateRoutine()
		{
			base.ActivateRoutine();

			// The order of the requested folder kinds does not matter, because the result is used
			// only as a set.
			OID[] arrSpecialOIDs = Session.GetSpecialMessagingFolders(
				SpecialMessagingFolder.Outbox,
				SpecialMessagingFolder.Contacts,
				SpecialMessagingFolder.SentMessages,
				SpecialMessagingFolder.Inbox,
				SpecialMessagingFolder.WasteBasket,
				SpecialMessagingFolder.SuggestedContacts,
				SpecialMessagingFolder.Drafts);

			if ((arrSpecialOIDs != null) && (0 < arrSpecialOIDs.Length))
			{
				// A dictionary is used as a set, and the OID equality comparer makes membership
				// depend on the comparer, not on reference identity. Duplicate OIDs are
				// overwritten harmlessly.
				Dictionary<OID, object> dctSpecialOIDs = new Dictionary<OID, object>(ApplicationServer.Converters.OID.EqualityComparer.Instance);

				for (int cnt = 0; cnt < arrSpecialOIDs.Length; cnt++)
				{
					dctSpecialOIDs[arrSpecialOIDs[cnt]] = null;
				}

				_IsSpecialMessagingFolder = dctSpecialOIDs.ContainsKey(ObjectHolder.Id);
			}

			// This runs on every activation, so a special folder's name cannot be edited in this
			// form.
			_NameTextBox.ReadOnly = _IsSpecialMessagingFolder;
		}

		#endregion //Private Methods

		#region Implemetation IDefaultWindowForm

		public override bool DeleteAllowed
		{
			get
			{
				return true;
			}
		}

		public override bool IsDeleteUserInteractive
		{
			get
			{
				return true;
			}
		}

		protected override ActionStatus DeleteRoutine()
		{
			// The parent must implement ITransactiveEntity for the cast below to work. The removal
			// is written to storage only when SaveChanges runs.
			ObjectHolder.Parent.RemoveObjects(ObjectHolder.Parent.Category["Folders"], new IObjectHolder[] { ObjectHolder });

			((ITransactiveEntity)ObjectHolder.Parent).SaveChanges();

			return ActionStatus.Done;
		}

		#endregion //Implemetation IDefaultWindowForm

		#region LanvavelView.RepresentationServer.View.BasePropertiesControl

		/// <summary>
		/// Выполняет команду.
		/// </summary>
		/// <param name="actionUniqueName">Уникальный идентификатор команды.</param>
		public override void ActionPerform(string actionUniqueName)
		{
			base.ActionPerform(actionUniqueName);
		}
		#endregion



		#region IDisposable

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#endregion //IDisposable

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}
	}
}
