namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType
{
	using DS;
	using Dravodor.JalmeZo.ApplicationServer.Converters;
	using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;
	using OID = DS.OID;
	using static Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.ObjectWithDigitalSignatures.Attributes;
	using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
	using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
	using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
	using static Dravodor.JalmeZo.ApplicationServer.VersionsManagement.Schema.Object.Attributes;
	using Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema;
	using static Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.Document.Attributes;
	using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Document.Attributes;
	using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
	using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentWithAutomaticNumbering.Attributes;
	using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes;
	using Dravodor.JalmeZo.ObjectModel.Data;
	using Dravodor.JalmeZo.ObjectModel.Data.Views;
	using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
	using Dravodor.TemplateLibrary;
	using System;
	using System.Configuration;
	using System.Windows.Forms;
	using System.Runtime.CompilerServices;
	using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

	/// <summary>
	/// Вспомогательный класс для поддержки вызова форм настройки информации в типах документов.
	/// </summary>
	public static class DocumentSettingsHelper
	{
		#region OpenFormsSettings()

		/// <summary>
		/// Открывает форму настроек информации для типа документов.
		/// </summary>
		/// <param name="jalmeZoSession"> Сессия. </param>
		/// <param name="formManager"> Менеджер форм. </param>
		/// <param name="objectOID"> Тип документа, для которого открывается форма. </param>
		/// <param name="parentForm"> Родительская форма, по типу которой хранятся настройки окна. </param>
		/// <returns> Возвращает <code>true</code>, если объект был успешно сохранен. </returns> 
		public static bool ShowFieldSettingForm(IJalmeZoSession jalmeZoSession, IFormManager formManager, OID objectOID,
			IForm parentForm)
		{
			IObjectHolder openedObject;
			// Opens the type in the field-allocation context. openedObject is the holder whose
			// saves decide the result.
			IWindowForm openedForm = formManager.OpenFormEx(
				jalmeZoSession,
				null,
				objectOID,
				null,
				parentForm,
				false,
				FormContext.SettingsProvider,
				out openedObject);
			openedForm.Form.StartPosition = FormStartPosition.CenterParent;

			// Загружаем настройки окна.
			IPersistComponentSettings settingsContainer = openedForm as IPersistComponentSettings;
			// Window settings are kept per parent form type, so every dialog opened from the same
			// kind of parent shares one size and position. With no parent, nothing is loaded or
			// saved.
			if (settingsContainer != null && parentForm != null)
			{
				Type parentType = parentForm.GetType();
				settingsContainer.SettingsKey = parentType.FullName;
				settingsContainer.LoadComponentSettings();
			}
			

			// Subscribed only for the modal session. Because the handler is a static method, the
			// removal below matches it even with a new delegate instance.
			openedObject.AfterSave += new AfterSaveObjectHolderEventHandler(openedObject_AfterSave);
			// Reset on each call. The flag is static, so it holds only the latest call's result.
			_FormSaved = false;
			openedForm.ShowModal();
			openedObject.AfterSave -= new AfterSaveObjectHolderEventHandler(openedObject_AfterSave);

			// Сохраняем настройки окна.
			if (settingsContainer != null && parentForm != null)
				settingsContainer.SaveComponentSettings();

			return _FormSaved;
		}

		private static bool _FormSaved;

		private static void openedObject_AfterSave(object sender, AfterSaveObjectHolderEventArgs e)
		{
			// Any successful save during the session makes the result true, even if a later save
			// fails.
			if (e.Succeeded == true)
				_FormSaved = true;
		}

		#endregion
	}
}
