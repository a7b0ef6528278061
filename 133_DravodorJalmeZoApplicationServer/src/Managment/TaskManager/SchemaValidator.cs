/*
 * Declares the expected object tree for recurring tasks and has the object data manager's
 * validator check stored data against it. Validate opens a validator, sets its category and
 * property modes, registers ten ObjectData entries, runs the check and disposes the validator. The
 * entries cover the recurring-tasks object, its recurrence-type dictionary, seven recurrence types
 * and a storage object. Each entry carries a localized display name from Resource.
 */
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DataValidation;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using System;
using System.Diagnostics;

namespace Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager
{
    sealed class SchemaValidator
    {
        private readonly IObjectDataManager _Obj;

        public SchemaValidator(IObjectDataManager obj)
        {
            _Obj = obj ?? throw new ArgumentNullException(nameof(obj));
        }

        public void Validate()
        {
            // The using block disposes the validator even when Validate throws.
            using (IValidator Validator = _Obj.CreateDataValidator())
            {
                // The start message goes to the general Trace listeners, while the finish message
                // goes through TraceSourceTasks, so the two can appear in different outputs.
                Trace.WriteLine(Resource.TaskManagerValidationStart);
                // Both validation modes are set before any object is registered or checked.
                Validator.CategoryValidationMode = CategoryValidationMode.EqualityOrInheritance;
                Validator.PropertiesValidationMode = PropertiesValidationMode.AtObjectCreation;
                // Each entry's first argument is the third argument of an earlier entry, except
                // the first, which sits under SystemDictionariesOID. RecurrentTasksOID parents the
                // dictionary and storage entries. RecurrentDictionaryOID parents the seven
                // recurrence types: Daily, Weekly, Monthly, Quarter, Yearly, Once and
                // PeriodInDays. All seven use the DictionaryValueTypeOfRecurrent tag and
                // CategoryTypeOfRecurrentOID. A new recurrence type follows the same shape, with a
                // matching Resource string.
                Validator.AddValidatableObjects(new ObjectData(
                    ObjectDataManagment.Schema.Objects.SystemDictionariesOID,
                    ObjectDataManagment.Schema.PropertyTags.ObjectHierarchy,
                    Schema.Objects.RecurrentTasksOID,
                    Schema.Categories.CategoryRecurrentTasksOID,
                    ObjectPropertyBuilder.Create(Resource.ReccurentTasksDisplayName, ObjectDataManagment.Schema.PropertyTags.DisplayName)),

                    new ObjectData(
                    Schema.Objects.RecurrentTasksOID,
                    Schema.PropertyTags.Objects,
                    Schema.Objects.RecurrentDictionaryOID,
                    Schema.Categories.CategoryDictionaryTypeOfRecurrentOID,
                    ObjectPropertyBuilder.Create(Resource.DictionaryTypeOfRecurrentsDisplayName, ObjectDataManagment.Schema.PropertyTags.DisplayName)),

                    new ObjectData(
                    Schema.Objects.RecurrentDictionaryOID,
                    Schema.PropertyTags.DictionaryValueTypeOfRecurrent,
                    Schema.Objects.DailyOID,
                    Schema.Categories.CategoryTypeOfRecurrentOID,
                    ObjectPropertyBuilder.Create(Resource.DailyDisplayName, ObjectDataManagment.Schema.PropertyTags.DisplayName)),

                    new ObjectData(
                    Schema.Objects.RecurrentDictionaryOID,
                    Schema.PropertyTags.DictionaryValueTypeOfRecurrent,
                    Schema.Objects.WeeklyOID,
                    Schema.Categories.CategoryTypeOfRecurrentOID,
                    ObjectPropertyBuilder.Create(Resource.WeeklyDisplayName, ObjectDataManagment.Schema.PropertyTags.DisplayName)),

                    new ObjectData(
                    Schema.Objects.RecurrentDictionaryOID,
                    Schema.PropertyTags.DictionaryValueTypeOfRecurrent,
                    Schema.Objects.MonthlyOID,
                    Schema.Categories.CategoryTypeOfRecurrentOID,
                    ObjectPropertyBuilder.Create(Resource.MonthlyDisplayName, ObjectDataManagment.Schema.PropertyTags.DisplayName)),

                    new ObjectData(
                    Schema.Objects.RecurrentDictionaryOID,
                    Schema.PropertyTags.DictionaryValueTypeOfRecurrent,
                    Schema.Objects.QuarterOID,
                    Schema.Categories.CategoryTypeOfRecurrentOID,
                    ObjectPropertyBuilder.Create(Resource.QuarterDisplayName, ObjectDataManagment.Schema.PropertyTags.DisplayName)),

                    new ObjectData(
                    Schema.Objects.RecurrentDictionaryOID,
                    Schema.PropertyTags.DictionaryValueTypeOfRecurrent,
                    Schema.Objects.YearlyOID,
                    Schema.Categories.CategoryTypeOfRecurrentOID,
                    ObjectPropertyBuilder.Create(Resource.YearlyDisplayName, ObjectDataManagment.Schema.PropertyTags.DisplayName)),

                    new ObjectData(
                    Schema.Objects.RecurrentDictionaryOID,
                    Schema.PropertyTags.DictionaryValueTypeOfRecurrent,
                    Schema.Objects.OnceOID,
                    Schema.Categories.CategoryTypeOfRecurrentOID,
                    ObjectPropertyBuilder.Create(Resource.OnceDisplayName, ObjectDataManagment.Schema.PropertyTags.DisplayName)),

                    new ObjectData(
                    Schema.Objects.RecurrentTasksOID,
                    Schema.PropertyTags.Objects,
                    Schema.Objects.RecurrentStorageOID,
                    Schema.Categories.CategoryRecurrentStorageOID,
                    ObjectPropertyBuilder.Create(Resource.RecurrentStorageDisplayName, ObjectDataManagment.Schema.PropertyTags.DisplayName)),

                    new ObjectData(
                    Schema.Objects.RecurrentDictionaryOID,
                    Schema.PropertyTags.DictionaryValueTypeOfRecurrent,
                    Schema.Objects.PeriodInDaysOID,
                    Schema.Categories.CategoryTypeOfRecurrentOID,
                    ObjectPropertyBuilder.Create(Resource.PeriodInDaysDisplayName, ObjectDataManagment.Schema.PropertyTags.DisplayName))


                    );
                // Runs only after every entry has been registered.
                Validator.Validate();
                // Written only if Validate returns without throwing.
                TraceSourceTasks.Instance.TraceInformation(Resource.TaskManagerValidationFinish);
            }
        }
    }
}
