/*
 * Acts as the controller for a reminder's partial form, moving values between the stored reminder
 * object (`_PartialFormModel.ObjectHolder`) and the partial form fields kept under
 * `ReminderPartialFormInfo.FormUniqueName`. BeforeLoad copies each stored property into a form
 * field and falls back to a default when the property is absent. BeforeSave reads the same fields
 * back, checks them, throws `JalmeZoException` on the first problem, and writes the values into
 * the holder, including a computed start time and display name. AfterSave forces some author
 * settings, files the reminder into the acting user's reminders folder when the parent is a
 * document, and saves the holder again only if it changed. Load and save agree only through the
 * shared form name and property names, so renaming a field on one side breaks the other.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules.Forms;
using System;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema.PropertyTags;

namespace JalmeZo.Web.EDMS.Models.Reminders
{

    /// <summary>
    /// Holds no state of its own; every read and write goes through the `_PartialFormModel`
    /// inherited from `BasePartialViewObjectController`.
    /// </summary>
    public class ReminderPartialObjectController : BasePartialViewObjectController
    {
        /// <summary>
        ///     Конструктор
        /// </summary>
        /// <param name="formInfo"></param>
        /// <param name="ApplicationController"></param>
        /// <param name="partialFormModel"></param>
        public ReminderPartialObjectController(IFormInfo formInfo, ApplicationController ApplicationController, PartialFormModel partialFormModel)
            : base(formInfo, ApplicationController, partialFormModel)
        {
        }

        /// <summary>
        ///     отраюотка перед загрузкой данных для отображения в контроллер
        /// </summary>
        public override void BeforeLoad()
        {
            // Runs the base load handling before any reminder value is written into the partial
            // form.
            base.BeforeLoad();
            //получим запись типа регулярной задачи
            IObjectPropertyHolder typeOfRecurrentObjectHolder = _PartialFormModel.ObjectHolder[PropertyTags.TypeOfRecurrent];
            // A missing holder or an unset property leaves the recurrence type field and all the
            // type flags unset here; new objects get a default type further down.
            if (typeOfRecurrentObjectHolder != null && typeOfRecurrentObjectHolder.Exists)
            {
                //если нашли - получим ид
                var oid = typeOfRecurrentObjectHolder.OID;
                // The OID is stored as its string representation because BeforeSave reads this
                // field as a string and parses it back with `ToOID`. In the comparisons that
                // follow, a flag is set to true only for a matching type. No flag is ever set to
                // false, and an unknown type sets only this string.
                _PartialFormModel.SetPartialPropertyValue(ReminderPartialFormInfo.FormUniqueName, ReminderPartialFormInfo.TypeOfRecurrentPropertyName, oid.ToStringRepresentation());
                //проверяем - являетмся ли данная задача однократной
                if (oid.IsEquals(Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema.Objects.OnceOID))
                {
                    _PartialFormModel.SetPartialPropertyValue(ReminderPartialFormInfo.FormUniqueName, ReminderPartialFormInfo.IsOnceTypePropertyName, true);
                }
                //проверяем -является ли данная задача ежедневной
                if (oid.IsEquals(Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema.Objects.DailyOID))
                {
                    _PartialFormModel.SetPartialPropertyValue(ReminderPartialFormInfo.FormUniqueName, ReminderPartialFormInfo.IsDailyTypePropertyName, true);
                }
                //проверяем -является ли данная задача еженедельной
                if (oid.IsEquals(Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema.Objects.WeeklyOID))
                {
                    _PartialFormModel.SetPartialPropertyValue(ReminderPartialFormInfo.FormUniqueName, ReminderPartialFormInfo.IsWeeklyTypePropertyName, true);
                }
                //проверяем -является ли данная задача ежемесячной
                if (oid.IsEquals(Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema.Objects.MonthlyOID))
                {
                    _PartialFormModel.SetPartialPropertyValue(ReminderPartialFormInfo.FormUniqueName, ReminderPartialFormInfo.IsMonthlyTypePropertyName, true);
                }
                //проверяем -является ли данная задача ежеквартальной
                if (oid.IsEquals(Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema.Objects.QuarterOID))
                {
                    _PartialFormModel.SetPartialPropertyValue(ReminderPartialFormInfo.FormUniqueName, ReminderPartialFormInfo.IsQuarterTypePropertyName, true);
                }
                //проверяем - яляется ли данная задача ежегодной
                if (oid.IsEquals(Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema.Objects.YearlyOID))
                {
                    _PartialFormModel.SetPartialPropertyValue(ReminderPartialFormInfo.FormUniqueName, ReminderPartialFormInfo.IsYearlyTypePropertyName, true);
                }
                //проверяем - является ли данная задача регулярной с периодичностью N-дней
                if (oid.IsEquals(Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema.Objects.PeriodInDaysOID))
                {
                    _PartialFormModel.SetPartialPropertyValue(ReminderPartialFormInfo.FormUniqueName, ReminderPartialFormInfo.IsPeriodInDaysTypePropertyName, true);
                }
            }
            //получим дату
            DateTime minDate = DateTime.Now.AddDays(1);
            minDate = (new DateTime(minDate.Year, minDate.Month, minDate.Day, 0, 0, 1));
            IObjectPropertyHolder startTimeObjectHolder = _PartialFormModel.ObjectHolder[PropertyTags.StartTime];
            // A stored start time replaces the default completely, including its time of day.
            if (startTimeObjectHolder != null && startTimeObjectHolder.Exists)
            {
                minDate = startTimeObjectHolder.DateValue;
            }
            // Start and next start get the same value. For every type except Once, BeforeSave
            // takes the start from the next-start field, so this seeds that field with the stored
            // start.
            _PartialFormModel.SetPartialPropertyValue(ReminderPartialFormInfo.FormUniqueName, ReminderPartialFormInfo.StartTimePropertyName, minDate);
            _PartialFormModel.SetPartialPropertyValue(ReminderPartialFormInfo.FormUniqueName, ReminderPartialFormInfo.NextStartTimePropertyName, minDate);
            //день недели
            var dayOfWeek = "1";
            IObjectPropertyHolder dayOfWeekObjectHolder = _PartialFormModel.ObjectHolder[PropertyTags.Day];
            if (dayOfWeekObjectHolder != null && dayOfWeekObjectHolder.Exists)
            {
                // The stored short is turned into text, so a stored 3 becomes "3".
                dayOfWeek = dayOfWeekObjectHolder.ShortValue.ToString();
            }
            _PartialFormModel.SetPartialPropertyValue(ReminderPartialFormInfo.FormUniqueName, ReminderPartialFormInfo.DayOfWeekPropertyName, dayOfWeek);
            //месяц
            var monthOfYear = "1";
            IObjectPropertyHolder monthObjectHolder = _PartialFormModel.ObjectHolder[PropertyTags.Month];
            if (monthObjectHolder != null && monthObjectHolder.Exists)
            {
                monthOfYear = monthObjectHolder.ShortValue.ToString();
            }
            _PartialFormModel.SetPartialPropertyValue(ReminderPartialFormInfo.FormUniqueName, ReminderPartialFormInfo.MonthOfYearPropertyName, monthOfYear);
            //получим дату окончания
            DateTime finishTime = DateTime.MinValue;
            IObjectPropertyHolder finishTimeOjectHolder = _PartialFormModel.ObjectHolder[PropertyTags.FinishTime];
            if (finishTimeOjectHolder != null && finishTimeOjectHolder.Exists)
            {
                finishTime = finishTimeOjectHolder.DateValue;
            }
            _PartialFormModel.SetPartialPropertyValue(ReminderPartialFormInfo.FormUniqueName, ReminderPartialFormInfo.FinishTimePropertyName, finishTime);
            //получим разрешено ли выполнение регулярной задачи
            var active = true;
            IObjectPropertyHolder activeObjectHolder = _PartialFormModel.ObjectHolder[PropertyTags.Enabled];
            if (activeObjectHolder != null && activeObjectHolder.Exists)
            {
                active = activeObjectHolder.BoolValue;
            }
            _PartialFormModel.SetPartialPropertyValue(ReminderPartialFormInfo.FormUniqueName, ReminderPartialFormInfo.ActivePropertyName, active);
            //добавим  документ
            var linkedDocument = String.Empty;
            // This check tests only `Exists`; the linked document is opened just to read its
            // display name. The `using` disposes the opened holder as soon as the name is read,
            // and the field stays empty when no document is linked.
            if (_PartialFormModel.ObjectHolder[Reminder.Attributes.LinkedDocument.Tag].Exists)
            {
                using (IObjectHolder doc = _PartialFormModel.ObjectHolder[Reminder.Attributes.LinkedDocument.Tag].OpenObject())
                {
                    linkedDocument = doc.DisplayName;
                }
            }
            _PartialFormModel.SetPartialPropertyValue(ReminderPartialFormInfo.FormUniqueName, ReminderPartialFormInfo.LinkedDocumentPropertyName, linkedDocument);
            //проверим, существуют ли группа поручения на другое лицо и виза исполнения
            var taskOnAnotherPerson = _PartialFormModel.ObjectHolder.Session.ObjectDataManager.GetExistance(new DS.OID[] { Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Groups.UserGroupSendTaskBehalfAnotherPerson, RoutePoint.ViseOfExecution.Category.OID });
            var groupSendBehalfExists = taskOnAnotherPerson[0];
            var viseExists = taskOnAnotherPerson[1];
            _PartialFormModel.SetPartialPropertyValue(ReminderPartialFormInfo.FormUniqueName, ReminderPartialFormInfo.GroupSendBehalfExistsPropertyName, groupSendBehalfExists);
            _PartialFormModel.SetPartialPropertyValue(ReminderPartialFormInfo.FormUniqueName, ReminderPartialFormInfo.ViseExistsPropertyName, viseExists);
            // For a new object this block writes straight into the holder: the author is set to
            // the acting user, send-to-author is turned on, and the responsible module name is
            // fixed. It also overrides the recurrence type field with Once. Because it runs after
            // the flag block, no `Is...Type` flag is set for the default.
            if (_PartialFormModel.IsNew)
            {
                _PartialFormModel.ObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.Author.Tag].OID = _PartialFormModel.ObjectHolder.Session.ActAsUserOID;
                _PartialFormModel.ObjectHolder[Reminder.Attributes.EDMS_FIELD_SEND_TO_AUTOR.Tag].BoolValue = true;
                _PartialFormModel.ObjectHolder[PropertyTags.ResponsibleExternalModuleName].StringValue = "EDMS.Recurrent tasks";
                _PartialFormModel.SetPartialPropertyValue(ReminderPartialFormInfo.FormUniqueName, ReminderPartialFormInfo.TypeOfRecurrentPropertyName, Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema.Objects.OnceOID.ToStringRepresentation());
            }
            //Получатели
            DS.OID[] recipients = new[] { _PartialFormModel.ObjectHolder.Session.ActAsUserOID };
            var recipientsObjecHolder = _PartialFormModel.ObjectHolder[Reminder.Attributes.Recipients.Tag];
            if ((recipientsObjecHolder != null) && recipientsObjecHolder.Exists)
            {
                // A stored recipient list replaces the default completely.
                recipients = recipientsObjecHolder.OIDs;
            }
            _PartialFormModel.SetPartialPropertyValue(ReminderPartialFormInfo.FormUniqueName, ReminderPartialFormInfo.RecipientsPropertyName, recipients);
            //тип документа
            var typeOfTaskObjectHolder = _PartialFormModel.ObjectHolder[Reminder.Attributes.EDMS_FIELD_DOC_TYPE.Tag];
            // With no stored document type, the type field is left unset, and BeforeSave will then
            // reject the save.
            if (typeOfTaskObjectHolder != null && typeOfTaskObjectHolder.Exists)
            {
                var oidForCompare = typeOfTaskObjectHolder.OID;
                _PartialFormModel.SetPartialPropertyValue(ReminderPartialFormInfo.FormUniqueName, ReminderPartialFormInfo.TypeOfTaskPropertyName, oidForCompare.ToStringRepresentation());
            }
            //срок в днях
            var termInDays = "1";
            // The term is read as an int from the property tag parsed from this hex string, and
            // the same tag is written back in BeforeSave. The field defaults to "1".
            IObjectPropertyHolder termInDaysObjectProperty = _PartialFormModel.ObjectHolder[Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromString("0x6AD70003")];
            if (termInDaysObjectProperty != null && termInDaysObjectProperty.Exists)
            {
                termInDays = termInDaysObjectProperty.IntValue.ToString();
            }
            _PartialFormModel.SetPartialPropertyValue(ReminderPartialFormInfo.FormUniqueName, ReminderPartialFormInfo.TermInDaysPropertyName, termInDays);
            //Содержание
            var content = _PartialFormModel.ObjectHolder[Reminder.Attributes.EDMS_FIELD_DOCUMENT_CONTENT.Tag];
            // Content is copied only when present, so a new reminder starts with an empty content
            // field, and BeforeSave requires it to be filled.
            if ((content != null) && content.Exists)
            {
                _PartialFormModel.SetPartialPropertyValue(ReminderPartialFormInfo.FormUniqueName, ReminderPartialFormInfo.ContentPropertyName, content.StringValue);
            }
        }

        /// <summary>
        ///     отработка после загрузки данных для отображения в контроллер
        /// </summary>
        public override void AfterLoad()
        {
            base.AfterLoad();
            // After base loading, the form is always put into view-and-edit mode, whatever the
            // base set.
            _PartialFormModel.EditMode = EditMode.ViewAndEdit;
        }

        /// <summary>
        ///     отработка перед сохранением данных из контроллера в модель
        /// </summary>
        public override void BeforeSave()
        {
            // The mode is set again here, before any check can throw.
            _PartialFormModel.EditMode = EditMode.ViewAndEdit;
            var typeOfRecurrentString = _PartialFormModel.GetPartialPropertyStringValue(ReminderPartialFormInfo.FormUniqueName, ReminderPartialFormInfo.TypeOfRecurrentPropertyName);
            // A missing recurrence type stops the save at once with a fixed, non-localized
            // message.
            if (String.IsNullOrEmpty(typeOfRecurrentString))
            {
                throw new JalmeZoException("typeOfRecurrent is null");
            }
            OID typeOfRecurrentOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
            try
            {
                // A value `ToOID` cannot parse is rethrown as is, so the save fails with the
                // conversion error.
                typeOfRecurrentOID = typeOfRecurrentString.ToOID();
            }
            catch (Exception ex)
            {
                //Если OID не установлен то ошибка
                throw ex;
            }
            // Once reminders take their start from a separate once-start field. Every other type
            // uses the next-start field, and Daily also reads a time of day from the daily-start
            // field.
            var newTime = _PartialFormModel.GetPartialPropertyDateTimeValue(ReminderPartialFormInfo.FormUniqueName, ReminderPartialFormInfo.OnceStartDateProperyName);
            var nextStartTime = _PartialFormModel.GetPartialPropertyDateTimeValue(ReminderPartialFormInfo.FormUniqueName, ReminderPartialFormInfo.NextStartTimePropertyName);
            var dayOfWeek = _PartialFormModel.GetPartialPropertyStringValue(ReminderPartialFormInfo.FormUniqueName, ReminderPartialFormInfo.DayOfWeekPropertyName);
            var monthOfYear = _PartialFormModel.GetPartialPropertyStringValue(ReminderPartialFormInfo.FormUniqueName, ReminderPartialFormInfo.MonthOfYearPropertyName);
            var dayDailyStart = _PartialFormModel.GetPartialPropertyDateTimeValue(ReminderPartialFormInfo.FormUniqueName, ReminderPartialFormInfo.DailyStartDateProperyName);
            // The recurrence type is written to the holder before the date checks, so it is
            // already changed on the holder if a later check throws.
            _PartialFormModel.ObjectHolder[PropertyTags.TypeOfRecurrent].OID = typeOfRecurrentOID;
            DateTime nextStartDisplayNameGeneration = DateTime.MinValue;
            // For Once, the chosen start must be set and must not be earlier than the current
            // local time.
            if (typeOfRecurrentOID.IsEquals(Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema.Objects.OnceOID))
            {
                if (newTime == null || !newTime.HasValue)
                {
                    throw new JalmeZoException((string)Resources.StartDateNotSpecifiedErrorText);
                }
                nextStartDisplayNameGeneration = newTime.Value;
                if (nextStartDisplayNameGeneration < DateTime.Now)
                {
                    throw new JalmeZoException((string)Resources.DateOfStartMustBeMoreCurrentTime);
                }
            }
            else
            {
                // Every type other than Once requires a next-start date.
                if (nextStartTime == null || !nextStartTime.HasValue)
                {
                    throw new JalmeZoException((string)Resources.NoNextStartDateSpecifiedErrorText);
                }
                nextStartDisplayNameGeneration = nextStartTime.Value;
                if (typeOfRecurrentOID.IsEquals(Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema.Objects.DailyOID))
                {
                    if (dayDailyStart == null || !dayDailyStart.HasValue)
                    {
                        throw new JalmeZoException((string)Resources.StartDateNotSpecifiedErrorText);
                    }
                    // Daily keeps the date of the next start and takes hours, minutes and seconds
                    // from the daily-start value. For example, a next start of 00:00:01 on some
                    // day with a daily start of 09:30:00 gives 09:30:00 on that day.
                    nextStartDisplayNameGeneration = new DateTime(nextStartDisplayNameGeneration.Year, nextStartDisplayNameGeneration.Month, nextStartDisplayNameGeneration.Day, dayDailyStart.Value.Hour, dayDailyStart.Value.Minute, dayDailyStart.Value.Second);
                }
                // The past-time check runs after the Daily time is applied, so the combined date
                // and time must be in the future.
                if (nextStartDisplayNameGeneration < DateTime.Now)
                {
                    throw new JalmeZoException((string)Resources.DateOfNextStartMustBeMoreCurrentTime);
                }
            }
            var newFinishTime = _PartialFormModel.GetPartialPropertyDateTimeValue(ReminderPartialFormInfo.FormUniqueName, ReminderPartialFormInfo.FinishTimeControlPropertyName);
            // The finish time is optional. When it is empty, the stored FinishTime is left as it
            // was.
            if (newFinishTime.HasValue && (newFinishTime != null))
            {
                // A finish time earlier than the computed start is rejected; an equal one is
                // accepted.
                if (newFinishTime.Value < nextStartDisplayNameGeneration)
                {
                    throw new JalmeZoException((string)Resources.FinishDateMustBeMoreDateOfNextStart);
                }
                _PartialFormModel.ObjectHolder[PropertyTags.FinishTime].DateValue = newFinishTime.Value;
            }
            // The display name is built from the validated start and the raw day and month strings
            // before those strings are parsed below.
            _PartialFormModel.ObjectHolder[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName].StringValue = _GenerateDisplayName(typeOfRecurrentOID, nextStartDisplayNameGeneration, dayOfWeek, monthOfYear);
            // StartTime always receives the computed value: the once-start date for Once, and the
            // next start (with the Daily time applied) for the other types.
            _PartialFormModel.ObjectHolder[PropertyTags.StartTime].DateValue = nextStartDisplayNameGeneration;
            // Day and month are stored only for weekly, monthly, quarterly, yearly and
            // period-in-days reminders. An empty or non-numeric string, or one outside the short
            // range, leaves the stored value unchanged.
            if (!typeOfRecurrentOID.IsEquals(Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema.Objects.OnceOID) && !typeOfRecurrentOID.IsEquals(Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema.Objects.DailyOID))
            {
                if (!String.IsNullOrEmpty(dayOfWeek) && short.TryParse(dayOfWeek, out short dayOfWeekShort))
                {
                    _PartialFormModel.ObjectHolder[PropertyTags.Day].ShortValue = dayOfWeekShort;
                }
                if (!String.IsNullOrEmpty(monthOfYear) && short.TryParse(monthOfYear, out short monthOfYearShort))
                {
                    _PartialFormModel.ObjectHolder[PropertyTags.Month].ShortValue = monthOfYearShort;
                }
            }
            var enabled = _PartialFormModel.GetPartialPropertyBoolValue(ReminderPartialFormInfo.FormUniqueName, ReminderPartialFormInfo.ActivePropertyName);
            // Enabled is written only when the form sent a value, so a missing checkbox value
            // keeps the stored flag.
            if (enabled.HasValue && (enabled != null))
            {
                _PartialFormModel.ObjectHolder[PropertyTags.Enabled].BoolValue = enabled.Value;
            }
            //проверяем, указан ли автор
            if (_PartialFormModel.Properties.TryGetValue("Properties[EDMS_FIELD_WORKER]", out var authorValueO))
            {
                _ProccessAuthor(authorValueO);
            }
            else if (_PartialFormModel.Properties.TryGetValue("EDMS_FIELD_WORKER", out var authorValue))
            {
                _ProccessAuthor(authorValue);
            }
            else if (_PartialFormModel.Properties.TryGetValue("Properties[Author]", out var authorValueNew))
            {
                _ProccessAuthor(authorValueNew);
            }
            else if (_PartialFormModel.Properties.TryGetValue("Author", out var authorValueLast))
            {
                _ProccessAuthor(authorValueLast);
            }
            //Получатели
            DS.OID[] recipients = _PartialFormModel.GetPartialPropertyOIDsValue(ReminderPartialFormInfo.FormUniqueName, ReminderPartialFormInfo.RecipientsPropertyName);
            // At least one recipient is required; an empty list throws before anything after this
            // point is written.
            if (recipients != null && recipients.Length > 0)
            {
                _PartialFormModel.ObjectHolder[Reminder.Attributes.Recipients.Tag].OIDs = recipients;
            }
            else
            {
                throw new JalmeZoException((string)Resources.YouMustSpecifyAtLeastOneRecipientErrorText);
            }
            //Тип Документа
            var typeOfTaskString = _PartialFormModel.GetPartialPropertyStringValue(ReminderPartialFormInfo.FormUniqueName, ReminderPartialFormInfo.TypeOfTaskPropertyName);
            // The document type is required and parsed the same way as the recurrence type, with a
            // fixed, non-localized message when missing.
            if (String.IsNullOrEmpty(typeOfTaskString))
            {
                throw new JalmeZoException("typeOfTask is null");
            }
            OID typeOfTaskOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
            try
            {
                typeOfTaskOID = typeOfTaskString.ToOID();
            }
            catch (Exception ex)
            {
                //Если OID не установлен то ошибка
                throw ex;
            }
            _PartialFormModel.ObjectHolder[Reminder.Attributes.EDMS_FIELD_DOC_TYPE.Tag].OID = typeOfTaskOID;
            //Срок в днях
            var termInDaysString = _PartialFormModel.GetPartialPropertyStringValue(ReminderPartialFormInfo.FormUniqueName, ReminderPartialFormInfo.TermInDaysPropertyName);
            // An empty or non-numeric term is saved as 0, unlike the "1" shown on load.
            int termInDays = 0;
            if (!String.IsNullOrEmpty(termInDaysString) && int.TryParse(termInDaysString, out int termInDaysInt))
            {
                termInDays = termInDaysInt;
            }
            _PartialFormModel.ObjectHolder[Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromString("0x6AD70003")].IntValue = termInDays;
            //Содержание
            var content = _PartialFormModel.GetPartialPropertyStringValue(ReminderPartialFormInfo.FormUniqueName, ReminderPartialFormInfo.ContentPropertyName);
            // Empty content rejects the save with a localized message.
            if (String.IsNullOrEmpty(content))
            {
                throw new JalmeZoException((string)Resources.ContentOfTheReminderIsNotSpecifiedErrorText);
            }
            _PartialFormModel.ObjectHolder[Reminder.Attributes.EDMS_FIELD_DOCUMENT_CONTENT.Tag].StringValue = content;
            //если создается на документе или его карточке то в свойство LinkedDocument добавим ИД-документа
            if (_PartialFormModel.IsNew && _PartialFormModel.JalmeZoSession.CategoriesManager.IsOrInheritedFrom(_PartialFormModel.ObjectHolder.Parent.CategoryId, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Document.Category.OID))
            {
                _PartialFormModel.ObjectHolder[Reminder.Attributes.LinkedDocument.Tag].OID = _PartialFormModel.ObjectHolder.Parent.Id;
            }

            // Base saving runs last, only after every check has passed and all values are on the
            // holder.
            base.BeforeSave();
        }

        /// <summary>
        /// Checks the author value and returns normally or throws. `author` starts as the string
        /// form of the unspecified OID and is set to empty only when the value is a `string[]` with
        /// at least one element whose first element is null or empty. For example, `{ "" }` throws
        /// and `{ "x" }` passes. If the cast fails, the exception is swallowed and `author` keeps
        /// its starting value.
        /// </summary>
        private void _ProccessAuthor(object value)
        {
            string author = OIDExtensions.ToStringRepresentation(Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified);
            try
            {
                string[] obj = (string[])value;
                if (obj != null && obj.Length > 0 && String.IsNullOrEmpty(obj[0]))
                {
                    author = String.Empty;
                }
            }
            catch
            {
            }
            if (String.IsNullOrEmpty(author))
            {
                throw new JalmeZoException((string)Resources.YouMustSpecifyTheAuthorErrorText);
            }
            return;
        }

        /// <summary>
        ///     отработка после сохранения данных из контроллера в модель
        /// </summary>
        public override void AfterSave()
        {
            // Runs after the base save, so every change made below needs its own `SaveChanges`,
            // which `hasToSave` tracks.
            base.AfterSave();
            var hasToSave = false;
            // `IsUserInGroups` is asked about a single group, so index 0 is its only answer.
            var userGroupSendTaskBehalfAnotherPerson = _PartialFormModel.JalmeZoSession.IsUserInGroups(new DS.OID[] { Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Groups.UserGroupSendTaskBehalfAnotherPerson });
            var isUserInTaskOnAnotherPersonGroup = userGroupSendTaskBehalfAnotherPerson[0];
            // A user outside the send-on-behalf group always has send-to-author forced on.
            if (!isUserInTaskOnAnotherPersonGroup)
            {
                _PartialFormModel.ObjectHolder[Reminder.Attributes.EDMS_FIELD_SEND_TO_AUTOR.Tag].BoolValue = true;
                hasToSave = true;
            }
            //проверим, существуют ли группа поручения на другое лицо и виза исполнения
            var taskOnAnotherPerson = _PartialFormModel.ObjectHolder.Session.ObjectDataManager.GetExistance(new DS.OID[] { Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Groups.UserGroupSendTaskBehalfAnotherPerson, RoutePoint.ViseOfExecution.Category.OID });
            var groupSendBehalfExists = taskOnAnotherPerson[0];
            var viseExists = taskOnAnotherPerson[1];
            // If either the group or the vise category is missing, the author is reset to the
            // acting user, whatever the form supplied.
            if (!groupSendBehalfExists || !viseExists)
            {
                _PartialFormModel.ObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.Author.Tag].OID = _PartialFormModel.ObjectHolder.Session.ActAsUserOID;
                hasToSave = true;
            }
            // When the parent is a document, the acting user's Reminders property is read. Its OID
            // value is the folder that receives the reminder as a child under the folder's
            // Documents attribute.
            if (_PartialFormModel.JalmeZoSession.CategoriesManager.IsOrInheritedFrom(_PartialFormModel.ObjectHolder.Parent.CategoryId, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Document.Category.OID))
            {
                OID sessionUserOID = _PartialFormModel.ObjectHolder.Session.ActAsUserOID;
                var properties = _PartialFormModel.ObjectHolder.Session.ObjectDataManager.GetProperties(sessionUserOID, new TPropertyTag[] { RemindersEmployee.Attributes.Reminders.Tag });
                // The tag comparison makes sure the first returned property is the one requested
                // before its value is used as a folder OID.
                if (properties != null && Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.Equals(properties[0].PropertyTag, RemindersEmployee.Attributes.Reminders.Tag))
                {
                    var folderOID = properties[0].Value.GetoidVal();
                    // `AddChild` goes through the object data manager rather than the holder, so
                    // it does not set `hasToSave`.
                    _PartialFormModel.JalmeZoSession.ObjectDataManager.AddChild(folderOID, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents.Tag, _PartialFormModel.ObjectHolder.Id);
                }
            }

            // The second save happens only when this method changed the holder itself.
            if (hasToSave)
            {
                _PartialFormModel.ObjectHolder.SaveChanges();
            }
        }

        /// <summary>
        ///     ф-ция генерирует имя объекта в формате PartialFormName (типРегулярности + чч:мм:сс)
        /// </summary>
        /// <param name="typeOfRecurrentOID">принимает ид-регулярности</param>
        /// <param name="startTime">принимает время запуска</param>
        /// <param name="day">принимает день</param>
        /// <param name="month">принимает месяц</param>
        /// <returns></returns>
        private string _GenerateDisplayName(OID typeOfRecurrentOID, DateTime startTime, string day, string month)
        {
            // Every generated name starts with the reminder form name, then ". ", then text built
            // around the recurrence type's own display name.
            var titleOfRecurrent = _PartialFormModel.ObjectHolder.Session.GetObjectDisplayName(typeOfRecurrentOID);
            if (typeOfRecurrentOID.IsEquals(Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema.Objects.OnceOID))
            {
                // Once and Daily both use the `FormatedNameDaily` format. Once passes the full
                // date and time pattern, while Daily passes only the long time pattern, so its
                // name shows the time of day alone.
                return Resources.ReminderPartialFormName + ". " + String.Format((string)Resources.FormatedNameDaily, titleOfRecurrent, startTime.ToString(System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.FullDateTimePattern));
            }
            if (typeOfRecurrentOID.IsEquals(Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema.Objects.DailyOID))
            {
                return Resources.ReminderPartialFormName + ". " + String.Format((string)Resources.FormatedNameDaily, titleOfRecurrent, startTime.ToString(System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern));
            }
            // The weekly day string is parsed and cast to `DayOfWeek`, where 0 is Sunday, so the
            // default "1" gives the culture's name for Monday. A day that does not parse falls
            // through to the plain name at the end.
            if (typeOfRecurrentOID.IsEquals(Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema.Objects.WeeklyOID) && !String.IsNullOrEmpty(day) && int.TryParse(day, out int dayInt))
            {
                return Resources.ReminderPartialFormName + ". " + String.Format((string)Resources.FormatedNameWeekly, titleOfRecurrent, System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetDayName((DayOfWeek)dayInt));
            }
            else if ((typeOfRecurrentOID.IsEquals(Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema.Objects.MonthlyOID)) && !String.IsNullOrEmpty(day))
            {
                // Monthly inserts the day string as given, without parsing it.
                return Resources.ReminderPartialFormName + ". " + String.Format((string)Resources.FormatedNameMonthly, titleOfRecurrent, day);
            }
            else if (typeOfRecurrentOID.IsEquals(Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema.Objects.QuarterOID) && !String.IsNullOrEmpty(day) && !String.IsNullOrEmpty(month))
            {
                return Resources.ReminderPartialFormName + ". " + String.Format((string)Resources.FormatedNameQuarter, titleOfRecurrent, day, month);
            }
            else if (typeOfRecurrentOID.IsEquals(Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema.Objects.YearlyOID) && !String.IsNullOrEmpty(day) && !String.IsNullOrEmpty(month))
            {
                // Yearly needs the month to parse as an int. If it does not, no branch returns and
                // the plain name at the end is used.
                if (int.TryParse(month, out int monthInt))
                {
                    return Resources.ReminderPartialFormName + ". " + String.Format((string)Resources.FormatedNameYearly, titleOfRecurrent, day, monthInt);
                }
            }
            else if (typeOfRecurrentOID.IsEquals(Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema.Objects.PeriodInDaysOID) && !String.IsNullOrEmpty(day))
            {
                // A period of exactly "1" uses the single-day format with no number; any other day
                // string, such as "5", is inserted into the multi-day format.
                if (day == "1")
                {
                    return Resources.ReminderPartialFormName + ". " + String.Format((string)Resources.FormatedNamePeriodInDays, titleOfRecurrent);
                }
                else
                {
                    return Resources.ReminderPartialFormName + ". " + String.Format((string)Resources.FormatedNamePeriodInDaysMoreOneDay, titleOfRecurrent, day);
                }
            }
            // This fallback is reached for an unknown type, and for any type whose day or month
            // condition above failed.
            return Resources.ReminderPartialFormName + ". " + titleOfRecurrent;
        }
    }
}
