/*
 * Reads the incoming-document partial form's saved values from a PartialFormModel and exposes four
 * of them as read-only control settings for a view. Each public settings property builds its
 * SimpleControlSettings on first read through SimpleControlSettingsBuilder.Create with field type
 * 30. It then disables the settings, fills Property from the matching string getter and keeps the
 * result in a backing field. The form and property keys come from DocumentIncomingPartialFormInfo
 * and match the ones DocumentIncomingPartialObjectController saves in BeforeLoad.
 */
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Models;
using JalmeZo.Web.SimpleControls.Helpers;
using JalmeZo.Web.SimpleControls.Model;

namespace JalmeZo.Web.EDI.Models
{
	public class DocumentIncomingHelper
	{
		/// <summary>
		/// Source of every value read here; all lookups use
		/// DocumentIncomingPartialFormInfo.FormUniqueName as the form key.
		/// </summary>
		private readonly PartialFormModel _PartialFormModel;

		public DocumentIncomingHelper(PartialFormModel partialFormModel)
		{
			_PartialFormModel = partialFormModel;
		}

		public bool DocumentNotDeliveredEDI
		{
			get
			{
				var val = _PartialFormModel.GetPartialPropertyBoolValue(DocumentIncomingPartialFormInfo.FormUniqueName, DocumentIncomingPartialFormInfo.DocumentNotDeliveredEDIProperyName);

				// A missing value counts as true, so a form with no saved flag reports the
				// document as not delivered; a saved false returns false.
				return val == null ? true : (bool)val;
			}
		}

		private string TemplateCode
		{
			// Null from the model becomes an empty string, so the settings below never receive
			// null as their Property.
			get { return _PartialFormModel.GetPartialPropertyStringValue(DocumentIncomingPartialFormInfo.FormUniqueName, DocumentIncomingPartialFormInfo.TemplateCodeProperyName) ?? string.Empty; }
		}

		private string EDRPOUTemplateOwner
		{
			get { return _PartialFormModel.GetPartialPropertyStringValue(DocumentIncomingPartialFormInfo.FormUniqueName, DocumentIncomingPartialFormInfo.EDRPOUTemplateOwnerProperyName) ?? string.Empty; }
		}

		private string FileName
		{
			get { return _PartialFormModel.GetPartialPropertyStringValue(DocumentIncomingPartialFormInfo.FormUniqueName, DocumentIncomingPartialFormInfo.FileNameProperyName) ?? string.Empty; }
		}

		/// <summary>
		/// Unlike the other three file values, this getter is public, so a view can read the raw
		/// receipt file name as well as its settings.
		/// </summary>
		public string FileNameReceipt
		{
			get { return _PartialFormModel.GetPartialPropertyStringValue(DocumentIncomingPartialFormInfo.FormUniqueName, DocumentIncomingPartialFormInfo.FileNameReceiptProperyName) ?? string.Empty; }
		}

		private SimpleControlSettings _TemplateCodeFieldSettings;
		public SimpleControlSettings TemplateCodeFieldSettings
		{
			get
			{
				// Built once per helper: the value is copied into Property at first read, so later
				// changes in the model do not reach the cached settings.
				if (_TemplateCodeFieldSettings != null)
					return _TemplateCodeFieldSettings;

				_TemplateCodeFieldSettings = SimpleControlSettingsBuilder.Create(
					_PartialFormModel,
					DocumentIncomingPartialFormInfo.FormUniqueName
					, DocumentIncomingPartialFormInfo.TemplateCodeProperyName
					, fieldType: 30);

				// Disabled so the template code is shown but cannot be edited; the other three
				// settings here follow the same pattern.
				_TemplateCodeFieldSettings.IsDisabled = true;
				_TemplateCodeFieldSettings.Property = TemplateCode;

				return _TemplateCodeFieldSettings;
			}
		}

		private SimpleControlSettings _EDRPOUTemplateOwnerFieldSettings;
		public SimpleControlSettings EDRPOUTemplateOwnerFieldSettings
		{
			get
			{
				if (_EDRPOUTemplateOwnerFieldSettings != null)
					return _EDRPOUTemplateOwnerFieldSettings;

				_EDRPOUTemplateOwnerFieldSettings = SimpleControlSettingsBuilder.Create(
					_PartialFormModel,
					DocumentIncomingPartialFormInfo.FormUniqueName
					, DocumentIncomingPartialFormInfo.EDRPOUTemplateOwnerProperyName
					, fieldType: 30);

				_EDRPOUTemplateOwnerFieldSettings.IsDisabled = true;
				_EDRPOUTemplateOwnerFieldSettings.Property = EDRPOUTemplateOwner;

				return _EDRPOUTemplateOwnerFieldSettings;
			}
		}

		private SimpleControlSettings _FileNameFieldSettings;
		public SimpleControlSettings FileNameFieldSettings
		{
			get
			{
				if (_FileNameFieldSettings != null)
					return _FileNameFieldSettings;

				_FileNameFieldSettings = SimpleControlSettingsBuilder.Create(
					_PartialFormModel,
					DocumentIncomingPartialFormInfo.FormUniqueName
					, DocumentIncomingPartialFormInfo.FileNameProperyName
					, fieldType: 30);

				_FileNameFieldSettings.IsDisabled = true;
				_FileNameFieldSettings.Property = FileName;

				return _FileNameFieldSettings;
			}
		}

		private SimpleControlSettings _FileNameReceiptFieldSettings;
		public SimpleControlSettings FileNameReceiptFieldSettings
		{
			get
			{
				if (_FileNameReceiptFieldSettings != null)
					return _FileNameReceiptFieldSettings;

				_FileNameReceiptFieldSettings = SimpleControlSettingsBuilder.Create(
					_PartialFormModel,
					DocumentIncomingPartialFormInfo.FormUniqueName
					, DocumentIncomingPartialFormInfo.FileNameReceiptProperyName
					, fieldType: 30);

				_FileNameReceiptFieldSettings.IsDisabled = true;
				_FileNameReceiptFieldSettings.Property = FileNameReceipt;

				return _FileNameReceiptFieldSettings;
			}
		}
	}
}
