/*
 * Makes sure the localization settings object exists under the system dictionaries in the object
 * hierarchy, with its localized display name, by describing it to a validator from the object data
 * manager and then running that validator.
 */
using System;

using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Localization.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DataValidation;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

namespace Dravodor.JalmeZo.ApplicationServer.Localization
{
    internal class DataValidator
	{
		public DataValidator(IObjectDataManager obj)
		{
			_Obj = obj ?? throw new ArgumentNullException("obj");
		}

        public void Validate()
        {
            // The objects must be added before Validate is called, and the validator is disposed
            // once it has run.
            using (IValidator validator = _Obj.CreateDataValidator())
            {
                validator.AddValidatableObjects(new ObjectData(
                    Objects.SystemDictionariesOID, PropertyTags.ObjectHierarchy,
                    LocalizationSettings.Category.ObjectOID, LocalizationSettings.Category.CategoryOID,
                    new DS.ObjectProperty[]{
                        ObjectPropertyBuilder.Create(Resource.LocalizationSettings, PropertyTags.DisplayName)
                    }
                ));
                validator.Validate();
            }
        }

		private IObjectDataManager _Obj;
	}
}
