/*
 * Embedded in a document card, this form lists the reminders held in the document's Reminders
 * attribute and creates new ones. CreateObject first checks the EDMS_Reminders license value and
 * then picks a parent. That parent is the acting user's reminder folder, opened lazily from the
 * employee's Reminders property and its Documents container, or the document itself when no folder
 * is found. It opens a modal new-object form, links the new reminder to the document and, once a
 * save reaches the server, registers the reminder as a child of the document. The cached folder
 * holder and container stay open until Shutdown disposes them.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;

using DS;

using Dravodor.JalmeZo.EDMS.Plugins.Controllable;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;

using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.InplaceForm;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.PreviewInplaceContainerForm;

using Dravodor.TemplateLibrary;
using Folder = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder;

namespace Dravodor.JalmeZo.EDMS.Plugins.Reminders
{
	[ToolboxItem(false)]
	[Browsable(false)]
	/// <summary>
	/// Внешняя форма встраивачемая в карточку документа для работы с напоминаниями
	/// </summary>
	public class RemindersInplaceContainerForm :
		Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.PreviewInplaceContainerForm.PreviewInplaceContainerForm
	{
		public static string UniqueName = "RemindersInplaceContainerForm_00000004F981B581450543E58EAEF9DE8E783326";

		/// <summary>
		/// Cache for the user's reminder folder, filled on first read of ObjectHolderReminderFolder
		/// and released in Shutdown.
		/// </summary>
		private IObjectHolder _ObjectHolderFolder;
		/// <summary>
		/// Cache for the children container of the folder's Documents property, filled on first
		/// read of ObjectContainerReminder and released in Shutdown.
		/// </summary>
		private IObjectContainer _ObjectContainerReminder;

		public RemindersInplaceContainerForm()
		{
			InitializeComponent();
		}

		#region ContainerAttribute

		public override IAttributeDescriptionHolder ContainerAttribute
		{
			get
			{
				// Before a document is bound there is no category to read, so the form reports no
				// container attribute.
				if (ObjectHolder != null)
				{
					return ObjectHolder.Category[Reminder.Document.Attribute.Reminders.Tag];
				}

				return null;
			}
		}

		#endregion ContainerAttribute

		#region FormUniqueName

		protected override string FormUniqueName
		{
			get
			{
				return UniqueName;
			}
		}

		#endregion FormUniqueName

		#region InitializeActionsButtons

		protected override void InitializeActionsButtons()
		{
			// Icons are applied after the base setup; any action the lookup cannot find keeps
			// whatever image it already has.
			base.InitializeActionsButtons();

			// Настройка иконок
			//
			// Создать объект
			IAction actionCreate = _FindActionByName(Actions.CreateObject);
			if (actionCreate != null)
			{
				actionCreate.Image = Resources.star_yellow_add;
			}

			// Удалить объекты
			IAction actionDelete = _FindActionByName(Actions.DeleteObjectsReferences);
			if (actionDelete != null)
			{
				actionDelete.Image = Resources.star_yellow_delete;
			}

			// Свойства объекта
			IAction actionPreferences = _FindActionByName(Actions.OpenObjects);
			if (actionPreferences != null)
			{
				actionPreferences.Image = Resources.star_yellow_preferences;
			}
		}

		private IAction _FindActionByName(string name)
		{
			// Until the action manager exists every lookup yields null, and each caller checks for
			// that before touching an action.
			if (_ActionManager == null)
			{
				return null;
			}

			return _ActionManager.FindAction(name);
		}

		protected override string DeleteObjectsMessageBoxText
		{
			get
			{
				return Resources.DeleteReminder;
			}
		}

		#endregion

		#region IFormWithLogic

		public override void Shutdown()
		{
			// Both caches are disposed and reset before the base shuts down, so a later read would
			// open them again instead of reusing disposed objects.
			Disposable.TryDisposeAndClear(ref _ObjectHolderFolder);
			Disposable.TryDisposeAndClear(ref _ObjectContainerReminder);

			base.Shutdown();
		}

		public override Control Control
		{
			get { return this; }
		}

		#endregion IFormWithLogic

		#region FormIcon

		public override Icon FormIcon
		{
			get
			{
				return Resources.Reminder;
			}

			set
			{
				base.FormIcon = value;
			}
		}

		#endregion FormIcon

		#region UpdateActionsButtons

		protected override void UpdateActionsButtons()
		{
			base.UpdateActionsButtons();

			// An inactive form leaves the button states exactly as the base set them.
			if (!Activated)
				return;

			IAction actionCreate = _FindActionByName(Actions.CreateObject);
			// For a new document, creation is disabled and the early return also skips hiding
			// MoveToFolder.
			if (IsNew
				&& actionCreate != null)
			{
				actionCreate.Enabled = false;
				return;
			}

			// Otherwise MoveToFolder is hidden and creation is switched back on.
			IAction actionMoveToFolder = _FindActionByName(Actions.MoveToFolder);
			if (actionMoveToFolder != null)
			{
				actionMoveToFolder.Visible = false;
			}

			if (actionCreate != null)
			{
				actionCreate.Enabled = true;
			}
		}

		#endregion UpdateActionsButtons

		#region LicenseAllowed

		private bool _LicenseAllowed
		{
			get
			{
				// With no document or session there is nothing to query, so the license counts as
				// absent.
				if (ObjectHolder == null
					|| Session == null)
				{
					return false;
				}

				bool result;
				// TryParse leaves result false when the value is null or is not "true" or "false",
				// so a missing or malformed license entry blocks creation.
				bool.TryParse(Session.GetLicenseValue("EDMS_Reminders"), out result);
				return result;
			}
		}

		#endregion LicenseAllowed

		#region CreateObject

		public override void CreateObject()
		{
			if (!_LicenseAllowed)
			{
				System.Windows.Forms.MessageBox.Show(Parent,
					Dravodor.JalmeZo.EDMS.Plugins.Controllable.Resources.LicenseViolation,
					Resources.RemindersInplaceContainerForm_Name,
					MessageBoxButtons.OK,
					MessageBoxIcon.Exclamation);
				return;
			}

			IObjectHolder objectHolder = null;
			IAttributeDescriptionHolder objectAttributeHolder = null;

			// When the user has a reminder folder, the new reminder is created inside the folder's
			// Documents container; otherwise it is created directly under this document's
			// Reminders attribute.
			if (ObjectHolderReminderFolder != null)
			{
				objectHolder = ObjectHolderReminderFolder;
				objectAttributeHolder = ObjectContainerReminder.ContainerAttribute;
			}
			else
			{
				objectHolder = ObjectHolder;
				objectAttributeHolder = ContainerAttribute;
			}

			IObjectHolder objectHolderNew;
			// Looks up the Reminder category by its OID and takes the first entry of the result as
			// the category of the new object.
			ICategoryDescriptionHolder cDesc = ObjectHolder.Session.CategoriesManager.GetCategories(new OID[] { Reminder.Category.OID })[0];
			using (
				Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IWindowForm form
					= FormManager.CreateNewForm(
						objectHolder,
						objectAttributeHolder,
						cDesc,
						this,
						false,
						out objectHolderNew)
			)
			{
				// Форму создать не скорее всего не может только из за недостатка прав
				if (form == null)
				{
					// A null form ends creation with an exception instead of a silent return.
					throw new InvalidOperationException(
						"Opened form not supports IWindowForm interface.");
				}

				IPersistComponentSettings persistComponentSettings = form as IPersistComponentSettings;
				if (persistComponentSettings != null)
				{
					// Settings are keyed by this class's full type name, so every form opened from
					// here loads and saves the same stored settings.
					persistComponentSettings.SettingsKey = GetType().FullName;
					persistComponentSettings.LoadComponentSettings();
				}

				if (objectHolderNew != null)
				{
					// The new reminder's LinkedDocument is pointed at the current document before
					// the dialog opens.
					objectHolderNew.AddObjects(objectHolderNew.Category[Reminder.Attributes.LinkedDocument.Tag],
											   new OID[] { ObjectHolder.Id });
				}

				if (objectHolderNew != null)
				{
					// The save handler is attached only while the modal dialog is open and removed
					// right after ShowModal returns, so later saves of the same holder add no
					// further child links.
					objectHolderNew.AfterSave += new AfterSaveObjectHolderEventHandler(ObjectHolderWithForm_AfterSave);
				}
				form.ShowModal();
				if (objectHolderNew != null)
				{
					objectHolderNew.AfterSave -= new AfterSaveObjectHolderEventHandler(ObjectHolderWithForm_AfterSave);
				}

				if (persistComponentSettings != null)
				{
					persistComponentSettings.SaveComponentSettings();
				}
			}
		}

		private void ObjectHolderWithForm_AfterSave(object sender, AfterSaveObjectHolderEventArgs e)
		{
			// Local saves are ignored; only a save that reaches the server adds the child link.
			if (!e.SavingToServer)
				return;

			IObjectHolder objectHolderChild = (sender as IObjectHolder);
			// Adds the saved reminder as a child of the current document under Reminders, so it is
			// listed here even when it was created in the user's folder.
			objectHolderChild.Session.ObjectDataManager.
				AddChild(ObjectHolder.Id,
						 Reminder.Document.Attribute.Reminders.Tag,
						 objectHolderChild.Id);
		}
		#endregion CreateObject

		#region ObjectContainerReminder

		private IObjectContainer ObjectContainerReminder
		{
			get
			{
				if (_ObjectContainerReminder != null)
					return _ObjectContainerReminder;

				// The folder's Documents property supplies the container; without it there is
				// nothing to open.
				IObjectPropertyHolder value = ObjectHolderReminderFolder[Folder.Attributes.Documents.Tag];
				if (value == null)
					return null;

				// Stores the opened container in the cache and returns it in the same step.
				return _ObjectContainerReminder = value.OpenChildrenObjectsContainer();
			}
		}

		#endregion ObjectContainerReminder

		#region ObjectHolderReminderFolder

		private IObjectHolder ObjectHolderReminderFolder
		{
			get
			{
				if (_ObjectHolderFolder != null)
					return _ObjectHolderFolder;

				// The folder is resolved for the user the session acts as, not necessarily the
				// logged-in user.
				OID user = ObjectHolder.Session.ActAsUserOID;
				ObjectProperty[] objectProperties
					= ObjectHolder.Session.ObjectDataManager.GetProperties(user, new TPropertyTag[]{
						RemindersEmployee.Attributes.Reminders.Tag
					});

				// Only the first returned property is checked; if it is absent or carries another
				// tag, no folder is used and CreateObject falls back to the document.
				if (objectProperties == null
					|| !(Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.Equals(objectProperties[0].PropertyTag, RemindersEmployee.Attributes.Reminders.Tag)))
				{
					return null;
				}

				// открываем папку напоминания
				OID objectIdReminders = objectProperties[0].Value.GetoidVal();

				//// необходимые свойства папки напоминаний
				_ObjectHolderFolder = ObjectHolder.Session.OpenObject(objectIdReminders);
				// Resets the fetched attributes to the Documents tag, which is the property
				// ObjectContainerReminder reads.
				_ObjectHolderFolder.ReSetFetchedAttributes(new TPropertyTag[] { Folder.Attributes.Documents.Tag });

				return _ObjectHolderFolder;
			}
		}

		#endregion ObjectHolderReminderFolder

		#region ActionPerform

		public override void ActionPerform(string actionUniqueName)
		{
			// Adds nothing beyond the base handling of actions.
			base.ActionPerform(actionUniqueName);
		}

		#endregion ActionPerform

		#region Component Designer generated code

		private System.ComponentModel.IContainer components;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// RemindersInplaceContainerForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "RemindersInplaceContainerForm";
			this.Size = new System.Drawing.Size(559, 307);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
