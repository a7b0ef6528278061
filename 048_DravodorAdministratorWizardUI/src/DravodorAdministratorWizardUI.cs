/*
 * Static helpers for an object container view: deleting or moving selected objects to a
 * wastebasket, locating that wastebasket, and opening a creation form. DeleteObject gathers every
 * selected OID by walking the selection from its first index until a negative index. It then
 * deletes them outright or moves them into the folder returned by WasteBasketOID. CreateObject
 * asks the session's form manager for a new form and raises the static OpeningChildForm event with
 * the shared ObjectContainer as sender so a handler can cancel. Otherwise it shows the form. Fixed
 * property tags and OIDs are kept alongside.
 */
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.AdministratorWizard.UI.Users;
using System.Windows.Forms;
using Dravodor.AdministratorWizard.UI;
using String = System.String;

namespace Dravodor.AdministratorWizard.UI
{
	public class DravodorAdministratorWizardUI
	{
		static public class PropertyTags
		{
			public static DS.TPropertyTag PR_DISPLAY_NAME = PropertyTag.FromString("0x3001001E");
			public static DS.TPropertyTag Tag_Locked_Objects = PropertyTag.FromString("0x10021F00");
			public static DS.TPropertyTag External_Modules_Tag = PropertyTag.FromString("0x36471F00");
			public static DS.TPropertyTag Objects = PropertyTag.FromString("0x80591F00");

			public static DS.TPropertyTag StringConnectionToModulTag = PropertyTag.FromString("0x5008001E");

			public static DS.TPropertyTag UniqueName = PropertyTag.FromUInt32(943128607);
			public static DS.TPropertyTag Login = PropertyTag.FromString("0xF034001E");
		}
		static public class OIDs
		{
			public static DS.OID LockedObjectsDictionaryOID = OID.FromString("0000000000000000FFFFABCD00001234567890AB");
			public static DS.OID ExternalModulesDictionaryOID = OID.FromString("0000000092D11C4B8FE6414BA15B3CFC92FB8AE6");
		}

		#region Отсюда убрали
		/// <summary>
		/// isShiftDelete chooses permanent deletion, and otherwise the objects are moved to the
		/// wastebasket. Nothing happens when nothing is selected or the user does not answer Yes.
		/// </summary>
		static public void DeleteObject(JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerControl objectContainerControl, IObjectHolder objectHolder, Boolean isShiftDelete)
		{
			ISelectionProvider selection = objectContainerControl.Selection;
			int index = selection.GetFirstSelectedIndex();
			// Returning on -1 also keeps the do-while loops below from reading an invalid index.
			if (index == -1)
				return;

			if (isShiftDelete)
			{
				DialogResult result = MessageBox.Show(Resources.DoYouWhantToRemoveObjects,
				String.Format(Resources.RemovingObjects,
				objectContainerControl.ContainerAttribute.DisplayName),
				MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
				if (result != DialogResult.Yes)
					return;

				List<DS.OID> selectedOIDList = new List<DS.OID>();
				// A do-while is valid here because index is non-negative on entry, and the loop
				// stops once GetNextSelectedIndex yields a negative value; selected indices 2 and
				// 5 give the OIDs for 2, then 5.
				do
				{
					selectedOIDList.Add(selection.GetObjectOID(index));
					index = selection.GetNextSelectedIndex(index);
				} while (index >= 0);
				objectHolder.Session.ObjectDataManager.DeleteObjects(selectedOIDList.ToArray());
			}
			else
			{
				DialogResult result = MessageBox.Show(Resources.MoveToWasteBasket,
				String.Format(Resources.RemovingObjects,
				objectContainerControl.ContainerAttribute.DisplayName),
				MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
				if (result != DialogResult.Yes)
					return;

				List<DS.OID> selectedOIDList1 = new List<DS.OID>();
				do
				{
					selectedOIDList1.Add(selection.GetObjectOID(index));
					index = selection.GetNextSelectedIndex(index);
				} while (index >= 0);
				DS.TPropertyTag ChildrenTag1;
				ChildrenTag1 = objectContainerControl.ContainerAttribute.Tag;
				// The destination tag must be the documents or folders attribute, and any other
				// container tag falls back to documents.
				if (!(PropertyTag.Equals(ChildrenTag1, Folder.Attributes.Documents.Tag) || PropertyTag.Equals(ChildrenTag1, Folder.Attributes.Folders.Tag)))
					ChildrenTag1 = Folder.Attributes.Documents.Tag;
				// Objects leave the holder under the container's own tag and arrive in the
				// wastebasket under the adjusted tag.
				objectHolder.Session.ObjectDataManager.MoveChildren(objectHolder.Id, objectContainerControl.ContainerAttribute.Tag, WasteBasketOID(objectHolder), ChildrenTag1, selectedOIDList1.ToArray());
			}
		}

		/// <summary>
		/// Looks up the acting user's entry-point folder, then that folder's wastebasket attribute.
		/// If either property is missing, it falls back to the messaging manager's special
		/// wastebasket folder. A null holder throws InvalidOperationException.
		/// </summary>
		static public DS.OID WasteBasketOID(IObjectHolder objectHolder)
		{
			if (objectHolder == null)
				throw new InvalidOperationException();

			IJalmeZoSession session = objectHolder.Session;
			DS.OID objectsFolder = OID.Unspecified;

			// One object and one tag are requested, so the result is read at [0][0].
			IPropertyValueHolder[][] objectHolderProperty = session.GetObjectsProperties(new DS.OID[] { session.ActAsUserOID }, new DS.TPropertyTag[] { JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserEntryPoint });
			if (objectHolderProperty[0][0].Exists)
			{
				DS.OID selfStorageFolder = objectHolderProperty[0][0].Property.GetoidVal();
				IPropertyValueHolder[][] selfStorageFolderProperty = session.GetObjectsProperties(
					new DS.OID[] { selfStorageFolder },
					new DS.TPropertyTag[] { Folder.Attributes.WastebasketFolder.Tag });
				if (selfStorageFolderProperty[0][0].Exists)
				{
					objectsFolder = selfStorageFolderProperty[0][0].Property.GetoidVal();
					return objectsFolder;
				}
			}

			if (OID.IsEmptyOrUnspecified(objectsFolder))
				objectsFolder = objectHolder.Session.Session.MessagingManager.GetSpecialMessagingFolder(SpecialMessagingFolder.WasteBasket);
			return objectsFolder;
		}


		#region Отсюда перенесли
		/// <summary>
		/// Shared static sender for OpeningChildForm; CreateObject never sets it, so handlers see
		/// whatever value was last assigned.
		/// </summary>
		static public object ObjectContainer
		{
			get { return _ObjectContainer; }
			set { _ObjectContainer = value; }
		}
		/// <summary>
		/// Opens a creation form for the container's attribute. Any exception is reported in a message box, and a
		/// null form manager, form or parent ends the call without a message.
		/// </summary>
		static public void CreateObject(IDravodorAdministrativeSession dravodorAdministrativeSession, JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerControl objectContainerControl, IObjectHolder objectHolder)
		{
			try
			{
				IFormManager formManager = dravodorAdministrativeSession.FormManager;
				if (formManager == null)
					return;

				IObjectHolder parentObjectForCreate = null;
				// CreateNewForm also returns the object under which the new one is created, and
				// without both results there is nothing to show.
				IWindowForm windowForm = formManager.CreateNewForm(objectHolder, objectContainerControl.ObjectContainer.ContainerAttribute, null, null, false, out parentObjectForCreate);
				if (windowForm == null || parentObjectForCreate == null)
					return;

				JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.OpeningChildFormEventArgs eventArgs =
				new JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.OpeningChildFormEventArgs(windowForm, parentObjectForCreate);

				// A handler can set Cancel to stop the form from being shown.
				DravodorAdministratorWizardUI.OnOpeningChildForm(eventArgs);
				if (eventArgs.Cancel)
					return;
				OnCreatingFormShown(windowForm, parentObjectForCreate);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, String.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
		}

		static public event JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.OpeningChildFormEventHandler OpeningChildForm;
		/// <summary>
		/// The event is static, so the sender is ObjectContainer rather than an instance.
		/// </summary>
		static public void OnOpeningChildForm(JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.OpeningChildFormEventArgs e)
		{
			if (OpeningChildForm != null)
				OpeningChildForm(ObjectContainer, e);
		}

		/// <summary>
		/// Last step of CreateObject, reached only when no handler cancelled.
		/// </summary>
		static public void OnCreatingFormShown(IWindowForm createdForm, IObjectHolder openedObject)
		{
			createdForm.Show();
		}
		#endregion
		#endregion


		public static object _ObjectContainer;
	}
}
