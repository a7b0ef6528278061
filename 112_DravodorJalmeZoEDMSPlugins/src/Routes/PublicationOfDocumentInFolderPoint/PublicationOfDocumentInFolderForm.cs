/*
 * Route point control for publishing a document in a folder: it edits one folder reference on the
 * point object and blocks saving until a folder is chosen. On activation it fills the picker,
 * copies the stored folder into both the picker and a baseline field, subscribes to value changes
 * and validates. Each change is passed on together with that baseline, which is refreshed after a
 * save, and Shutdown unsubscribes. Validation also locks the picker once the point or route is
 * closed, active or started.
 */
using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Routes;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;

namespace Dravodor.JalmeZo.EDMS.Plugins.Routes.PublicationOfDocumentInFolderPoint
{
	[System.ComponentModel.ToolboxItem(false)]
	[System.ComponentModel.Browsable(false)]
	public partial class PublicationOfDocumentInFolderForm : RoutePointControl
    {
		#region Поля и конструкторы
		/// <summary>
		/// This baseline is handed to ProcessObjectReferenceValueChanged on each change. It stays
		/// Unspecified when the point has no stored folder.
		/// </summary>
		private DS.OID _FolderInitialValueOID = OID.Unspecified;
		public PublicationOfDocumentInFolderForm()
		{
			InitializeComponent();
		}
		#endregion

		#region RouteController implemenataion

		#region Методы для инициализации формы
		protected override void ActivateRoutine()
		{
			//Вызов базового метода нужен что бы проставить признак Activated
			base.ActivateRoutine();

			_LoadControlsValues();
		}

		private void _LoadControlsValues()
		{
			// Заполнение контрола выборки

			InitializeControls();

			// A new point attaches the handler before the stored value is written to the picker,
			// so any change event from that assignment reaches the handler. An existing point
			// attaches it only afterwards.
			if (IsNew)
			{
				_AdviseOnValueChangedEvents();
			}
            
			IObjectPropertyHolder folderProperty = ObjectHolder[PublicationOfDocumentInFolder.Attributes.Folder.Tag];
			if (folderProperty != null && folderProperty.Exists)
			{
				_Folder.Value = _FolderInitialValueOID = folderProperty.OID;
            }
			else
			{
				_Folder.Value = null;
				_FolderInitialValueOID = OID.Unspecified;
			}

			if(!IsNew)
			{
				// Отменяет возможность реагировать контролем на изменения значения 
				// контрола выборки,до заполнения контрола, т.к. эти события вызываются
				// при заполнении контрола выборки и ведут к преждевременному вызову проверки формы.
				_AdviseOnValueChangedEvents();
			}

            // Validating once after loading sets the error icon and the enabled state for the
            // loaded value without waiting for a user change.
            _ValidateForm();
		}

		protected virtual void InitializeControls()
		{
			ICategoryDescriptionHolder folderCategoryDescriptionHolder =
				ObjectHolder.Session.CategoriesManager.FindCategories(new string[] { "JalmeZo.Business logic.Folder" })[0];
            
			if (folderCategoryDescriptionHolder != null)
			{
				_Folder.Attribute = folderCategoryDescriptionHolder[Folder.Attributes.Folders.Tag];
				_Folder.FormManager = FormManager;
			}			
		}
		#endregion

		private void _Folder_OnValueChanged(object sender, EventArgs e)
		{
			this.ProcessObjectReferenceValueChanged(_FolderInitialValueOID, _Folder, PublicationOfDocumentInFolder.Attributes.Folder.Tag);
			 _ValidateForm();
		}

		private bool _ValidateForm()
		{
			bool result = true;
			_ErrorProvider.SetError(_Folder, string.Empty);
			if (ObjectHolder == null) { return true; }

			// Once the point or route is closed, active or started, the folder is locked and the
			// form counts as valid, so a missing folder no longer blocks saving.
			if (IsPointClosed || IsRouteClosed || IsPointActive || IsPointWasStarted)
			{
				_Folder.Enabled = false;
				return true;
			}
			_Folder.Enabled = true;

			if (_Folder.Value == null)
			{
				_ErrorProvider.SetError(_Folder, Resources.FieldFolderMustBeSpecified);
				_ErrorProvider.SetIconPadding(_Folder, -60);
				result = false;
			}
			

			return result;
		}

		#region Методы для подключения событий элементов формы
		private void _AdviseOnValueChangedEvents()
		{
			_Folder.OnValueChanged += _Folder_OnValueChanged;
		}
		#endregion
		
		#region Методы для отключении событий элементов формы
		private void _UnadviseOnValueChangedEvents()
		{
			_Folder.OnValueChanged -= _Folder_OnValueChanged;
		}
		#endregion

		public override void SaveCompleted()
		{
			base.SaveCompleted();

			if (!Activated) return;

			// A non-null saved choice becomes the new baseline. If the picker is empty, the
			// previous baseline is kept.
			if (_Folder.Value != null)
			{
				_FolderInitialValueOID = (DS.OID)_Folder.Value;
			}

			_ValidateForm();
		}

		#region RouteController Members

		public override bool CanSave
		{
			get
			{
				// A form that was never activated never blocks saving. Otherwise a missing folder
				// returns false before the base check is consulted.
				if (!Activated)
				{
					return true;
				}

				if (!_ValidateForm())
				{
					return false;
				}

				return base.CanSave;
			}
		}

		public override void Shutdown()
		{
			base.Shutdown();

			_UnadviseOnValueChangedEvents();
		}

		#endregion
		#endregion

		#region ActionHolder Members
		public override void ActionPerform(string actionUniqueName)
		{
			base.ActionPerform(actionUniqueName);
		}

		#endregion
	}
}
