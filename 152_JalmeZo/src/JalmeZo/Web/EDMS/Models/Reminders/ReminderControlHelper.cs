/*
 * Builds and caches the control settings and option lists that the reminder partial form renders:
 * recurrence type and flags, start, next-start and finish times, active flag, linked document,
 * author, send-to-author, recipients, task type, term in days and content. Each value is read from
 * the partial form model under the reminder form's unique name plus a property name from
 * ReminderPartialFormInfo. Most getters build their SimpleControlSettings on first access, store
 * it in a backing field and return that same instance afterwards. The constructor stores the form
 * model, builds a DocumentCardHelper over it and resolves the user's group membership, which the
 * send-to-author setting uses later.
 */
using System;
using DS;
using System.IO;
using System.Web;
using System.Collections.Generic;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.SimpleControls.Model;
using JalmeZo.Web.SimpleControls.Helpers;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using PropertyTags = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;
using Dictionaries = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Dictionaries;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Interfaces;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Objects = Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema.Objects;
using Groups = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Groups;
using RoutePoint = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint;

namespace JalmeZo.Web.EDMS.Models.Reminders
{
    /// <summary>
    /// One instance wraps one form model, so every cached setting reflects that model as it was at
    /// first access; later edits to the model are not picked up by an already built setting.
    /// </summary>
    public class ReminderControlHelper
    {
        private readonly JalmeZo.Web.Models.PartialFormModel _PartialFormModel;
        /// <summary>
        /// Built from the same session and form model; used for the author and send-to-author field
        /// rows and for the content attribute descriptions.
        /// </summary>
        private readonly JalmeZo.Web.DocumentCard.Helpers.DocumentCardHelper _DocumentCardHelper;

        public ReminderControlHelper(JalmeZo.Web.Models.PartialFormModel partialFormModel)
        {
            _PartialFormModel = partialFormModel;
            _DocumentCardHelper = new JalmeZo.Web.DocumentCard.Helpers.DocumentCardHelper(_PartialFormModel.JalmeZoSession, _PartialFormModel);

            // The group check takes an array and returns one result per group; with a single group
            // passed in, index 0 is that group's answer. It runs once here, so the value stays
            // fixed for the helper's lifetime.
            UserInGroupGroupSendTaskBehalfAnotherPerson = _PartialFormModel.JalmeZoSession.IsUserInGroups(new[] { Groups.UserGroupSendTaskBehalfAnotherPerson })[0];
        }

        /// <summary>
        /// Assigned only in the constructor; read by SendToAuthorSettings to decide whether its
        /// control is disabled.
        /// </summary>
        public bool UserInGroupGroupSendTaskBehalfAnotherPerson { get; private set; }

        /// <summary>
        /// Drives the defaults below: a new reminder counts as once type, every other recurrence
        /// flag reads false, and the task-type control preselects the first task type.
        /// </summary>
        public bool IsNew
        {
            get { return _PartialFormModel.IsNew; }
        }


        #region Reccureny

        public string TypeOfRecurrent
        {
            get
            {
                string typeOfRecurrent = _PartialFormModel.GetPartialPropertyStringValue(ReminderPartialFormInfo.FormUniqueName, ReminderPartialFormInfo.TypeOfRecurrentPropertyName);
                // A null or empty stored value falls back to the Once OID's string form, so the
                // selector always has a recurrence type.
                if (!string.IsNullOrEmpty(typeOfRecurrent))
                    return typeOfRecurrent;

                return Objects.OnceOID.ToStringRepresentation();
            }
        }

        private Dictionary<string, string> _TypeOfRecurrents;
        /// <summary>
        /// Maps each recurrence OID's string form to its display name, using the same string form
        /// that TypeOfRecurrent returns, so the current choice can be matched to an entry. Seven
        /// OIDs are added; indexer assignment means a repeated key would overwrite rather than
        /// throw. Built on the first read and reused after that.
        /// </summary>
        public Dictionary<string, string> TypeOfRecurrents
        {
            get
            {
                if (_TypeOfRecurrents != null) return _TypeOfRecurrents;

                _TypeOfRecurrents = new Dictionary<string, string>();
                var oids = new List<DS.OID>();

                oids.Add(Objects.OnceOID);
                oids.Add(Objects.DailyOID);
                oids.Add(Objects.WeeklyOID);
                oids.Add(Objects.MonthlyOID);
                oids.Add(Objects.QuarterOID);
                oids.Add(Objects.YearlyOID);
                oids.Add(Objects.PeriodInDaysOID);

                for (int i = 0; i < oids.Count; i++)
                    _TypeOfRecurrents[oids[i].ToStringRepresentation()] = _PartialFormModel.JalmeZoSession.GetObjectDisplayName(oids[i]);

                return _TypeOfRecurrents;
            }
        }

        private SimpleControlSettings _TypeOfRecurrentSettings;
        public SimpleControlSettings TypeOfRecurrentSettings
        {
            get
            {
                if (_TypeOfRecurrentSettings != null)
                    return _TypeOfRecurrentSettings;

                _TypeOfRecurrentSettings = SimpleControlSettingsBuilder.Create(_PartialFormModel,
                                                                               ReminderPartialFormInfo.FormUniqueName,
                                                                               ReminderPartialFormInfo.TypeOfRecurrentPropertyName,
                                                                               DS.ptString8.ConstVal);
                // Hidden, so the control carries the selected recurrence OID string without
                // showing an input of its own.
                _TypeOfRecurrentSettings.Hidden = true;
                return _TypeOfRecurrentSettings;
            }
        }

        public bool IsOnceType
        {
            get
            {
                // A new reminder is treated as once type without consulting the form.
                if (IsNew)
                    return true;

                bool? isOnceType = _PartialFormModel.GetPartialPropertyBoolValue(ReminderPartialFormInfo.FormUniqueName, ReminderPartialFormInfo.IsOnceTypePropertyName);
                // True whenever the form holds any value for the flag, a stored false included;
                // only a missing value yields false.
                if (isOnceType.HasValue && isOnceType.HasValue)
                    return true;
                return false;
            }
        }

        /// <summary>
        /// Same pattern as IsOnceType, except that a new reminder gives false. An existing reminder
        /// gives true whenever the flag has any stored value; this applies to each recurrence flag
        /// below as well.
        /// </summary>
        public bool IsDailyType
        {
            get
            {
                if (IsNew)
                    return false;

                bool? isDailyType = _PartialFormModel.GetPartialPropertyBoolValue(ReminderPartialFormInfo.FormUniqueName, ReminderPartialFormInfo.IsDailyTypePropertyName);
                if (isDailyType.HasValue && isDailyType.HasValue)
                    return true;
                return false;
            }
        }

        public bool IsWeeklyType
        {
            get
            {
                if (IsNew)
                    return false;

                bool? isWeeklyType = _PartialFormModel.GetPartialPropertyBoolValue(ReminderPartialFormInfo.FormUniqueName, ReminderPartialFormInfo.IsWeeklyTypePropertyName);
                if (isWeeklyType.HasValue && isWeeklyType.HasValue)
                    return true;
                return false;
            }
        }

        public bool IsMonthlyType
        {
            get
            {
                if (IsNew)
                    return false;

                bool? isMonthlyType = _PartialFormModel.GetPartialPropertyBoolValue(ReminderPartialFormInfo.FormUniqueName, ReminderPartialFormInfo.IsMonthlyTypePropertyName);
                if (isMonthlyType.HasValue && isMonthlyType.HasValue)
                    return true;
                return false;
            }
        }

        public bool IsQuarterType
        {
            get
            {
                if (IsNew)
                    return false;

                bool? isQuarterType = _PartialFormModel.GetPartialPropertyBoolValue(ReminderPartialFormInfo.FormUniqueName, ReminderPartialFormInfo.IsQuarterTypePropertyName);
                if (isQuarterType.HasValue && isQuarterType.HasValue)
                    return true;
                return false;
            }
        }

        public bool IsYearlyType
        {
            get
            {
                if (IsNew)
                    return false;

                bool? isYearlyType = _PartialFormModel.GetPartialPropertyBoolValue(ReminderPartialFormInfo.FormUniqueName, ReminderPartialFormInfo.IsYearlyTypePropertyName);
                if (isYearlyType.HasValue && isYearlyType.HasValue)
                    return true;
                return false;
            }
        }

        public bool IsPeriodInDaysType
        {
            get
            {
                if (IsNew)
                    return false;

                bool? isPeriodInDaysType = _PartialFormModel.GetPartialPropertyBoolValue(ReminderPartialFormInfo.FormUniqueName, ReminderPartialFormInfo.IsPeriodInDaysTypePropertyName);
                if (isPeriodInDaysType.HasValue && isPeriodInDaysType.HasValue)
                    return true;
                return false;
            }
        }


        private SimpleControlSettings _OnceDatetimeControlSettings;
        /// <summary>
        /// The control is bound to the OnceStartDate property, but its initial value is taken from
        /// StartTime. The daily control below reads the same StartTime, so both start with the same
        /// stored time.
        /// </summary>
        public SimpleControlSettings OnceDatetimeControlSettings
        {
            get
            {
                if (_OnceDatetimeControlSettings != null)
                    return _OnceDatetimeControlSettings;

                _OnceDatetimeControlSettings = SimpleControlSettingsBuilder.Create(_PartialFormModel,
                                                                                   ReminderPartialFormInfo.FormUniqueName,
                                                                                   ReminderPartialFormInfo.OnceStartDateProperyName,
                                                                                   DS.ptTime.ConstVal);
                // UTC date-time format; the daily control uses the plain DateTime format instead.
                _OnceDatetimeControlSettings.Format = (short)AttributeFormat.DateTimeUTC;

                DateTime? startTime = _PartialFormModel.GetPartialPropertyDateTimeValue(ReminderPartialFormInfo.FormUniqueName, ReminderPartialFormInfo.StartTimePropertyName);
                // When no start time is stored, Property keeps whatever the builder gave it.
                if (startTime.HasValue && startTime.HasValue)
                    _OnceDatetimeControlSettings.Property = startTime.Value;

                return _OnceDatetimeControlSettings;
            }
        }

        private SimpleControlSettings _DayliDatetimeControlSettings;
        public SimpleControlSettings DailyDatetimeControlSettings
        {
            get
            {
                if (_DayliDatetimeControlSettings != null)
                    return _DayliDatetimeControlSettings;

                _DayliDatetimeControlSettings = SimpleControlSettingsBuilder.Create(_PartialFormModel,
                                                                               ReminderPartialFormInfo.FormUniqueName,
                                                                               ReminderPartialFormInfo.DailyStartDateProperyName,
                                                                               DS.ptTime.ConstVal);
                _DayliDatetimeControlSettings.Format = (short)AttributeFormat.DateTime;
                DateTime? startTime = _PartialFormModel.GetPartialPropertyDateTimeValue(ReminderPartialFormInfo.FormUniqueName, ReminderPartialFormInfo.StartTimePropertyName);
                if (startTime.HasValue && startTime.HasValue)
                    _DayliDatetimeControlSettings.Property = startTime.Value;

                return _DayliDatetimeControlSettings;
            }
        }

        /// <summary>
        /// Hidden holder for the selected day of week, read back through DayOfWeek.
        /// </summary>
        private SimpleControlSettings _DayOfWeekSettings;
        public SimpleControlSettings DayOfWeekSettings
        {
            get
            {
                if (_DayOfWeekSettings != null)
                    return _DayOfWeekSettings;

                _DayOfWeekSettings = SimpleControlSettingsBuilder.Create(_PartialFormModel,
                                                                         ReminderPartialFormInfo.FormUniqueName,
                                                                         ReminderPartialFormInfo.DayOfWeekPropertyName,
                                                                         DS.ptString8.ConstVal);
                _DayOfWeekSettings.Hidden = true;
                return _DayOfWeekSettings;
            }
        }

        public string DayOfWeek
        {
            get
            {
                string dayOfWeek = _PartialFormModel.GetPartialPropertyStringValue(ReminderPartialFormInfo.FormUniqueName, ReminderPartialFormInfo.DayOfWeekPropertyName);
                if (!string.IsNullOrEmpty(dayOfWeek))
                    return dayOfWeek;

                // Default when the form has no stored day of week.
                return "0";
            }
        }

        private SimpleControlSettings _MonthSettings;
        public SimpleControlSettings MonthSettings
        {
            get
            {
                if (_MonthSettings != null)
                    return _MonthSettings;

                _MonthSettings = SimpleControlSettingsBuilder.Create(_PartialFormModel,
                                                                     ReminderPartialFormInfo.FormUniqueName,
                                                                     ReminderPartialFormInfo.MonthOfYearPropertyName,
                                                                     DS.ptString8.ConstVal);
                _MonthSettings.Hidden = true;
                return _MonthSettings;
            }
        }

        public string Month
        {
            get
            {
                string month = _PartialFormModel.GetPartialPropertyStringValue(ReminderPartialFormInfo.FormUniqueName, ReminderPartialFormInfo.MonthOfYearPropertyName);
                if (!string.IsNullOrEmpty(month))
                    return month;

                // Default when the form has no stored month.
                return "1";
            }
        }

        private SimpleControlSettings _NextStartTimeSettings;
        /// <summary>
        /// Unlike the once and daily controls, this one is bound to and initialised from the same
        /// NextStartTime property.
        /// </summary>
        public SimpleControlSettings NextStartTimeSettings
        {
            get
            {
                if (_NextStartTimeSettings != null)
                    return _NextStartTimeSettings;

                _NextStartTimeSettings = SimpleControlSettingsBuilder.Create(_PartialFormModel,
                                                                             ReminderPartialFormInfo.FormUniqueName,
                                                                             ReminderPartialFormInfo.NextStartTimePropertyName,
                                                                             DS.ptTime.ConstVal);
                _NextStartTimeSettings.Format = (short)AttributeFormat.DateTimeUTC;

                DateTime? startTime = _PartialFormModel.GetPartialPropertyDateTimeValue(ReminderPartialFormInfo.FormUniqueName, ReminderPartialFormInfo.NextStartTimePropertyName);
                if (startTime.HasValue && startTime.HasValue)
                    _NextStartTimeSettings.Property = startTime.Value;

                return _NextStartTimeSettings;
            }
        }

        #endregion

        private SimpleControlSettings _FinishTimeSettings;
        /// <summary>
        /// The control is bound to FinishTimeControl, while its initial value is read from
        /// FinishTime.
        /// </summary>
        public SimpleControlSettings FinishTimeSettings
        {
            get
            {
                if (_FinishTimeSettings != null)
                    return _FinishTimeSettings;

                _FinishTimeSettings = SimpleControlSettingsBuilder.Create(_PartialFormModel,
                                                                          ReminderPartialFormInfo.FormUniqueName,
                                                                          ReminderPartialFormInfo.FinishTimeControlPropertyName,
                                                                         DS.ptTime.ConstVal);
                _FinishTimeSettings.Format = (short)AttributeFormat.DateTimeUTC;

                DateTime? finishTime = _PartialFormModel.GetPartialPropertyDateTimeValue(ReminderPartialFormInfo.FormUniqueName, ReminderPartialFormInfo.FinishTimePropertyName);
                if (finishTime.HasValue && finishTime.HasValue)
                {
                    // DateTime.MinValue is treated as "no finish time": a stored MinValue leaves
                    // Property untouched, so the control starts without that date.
                    if (!finishTime.Value.Equals(DateTime.MinValue))
                        _FinishTimeSettings.Property = finishTime.Value;

                }
                return _FinishTimeSettings;
            }
        }

        private SimpleControlSettings _ActiveSettings;
        public SimpleControlSettings ActiveSettings
        {
            get
            {
                if (_ActiveSettings != null)
                    return _ActiveSettings;

                _ActiveSettings = SimpleControlSettingsBuilder.Create(_PartialFormModel,
                                                                      ReminderPartialFormInfo.FormUniqueName,
                                                                      ReminderPartialFormInfo.ActivePropertyName,
                                                                      DS.ptBoolean.ConstVal);

                bool? Active = _PartialFormModel.GetPartialPropertyBoolValue(ReminderPartialFormInfo.FormUniqueName, ReminderPartialFormInfo.ActivePropertyName);
                // A missing value leaves Property as the builder set it; a stored true or false is
                // copied.
                if (Active.HasValue && Active.HasValue)
                    _ActiveSettings.Property = Active.Value;

                return _ActiveSettings;
            }
        }

        private SimpleControlSettings _LinkedDocumentSettings;
        public SimpleControlSettings LinkedDocumentSettings
        {
            get
            {
                if (_LinkedDocumentSettings != null)
                    return _LinkedDocumentSettings;

                _LinkedDocumentSettings = SimpleControlSettingsBuilder.Create(_PartialFormModel,
                                                                             ReminderPartialFormInfo.FormUniqueName,
                                                                             ReminderPartialFormInfo.LinkedDocumentPropertyName,
                                                                             DS.ptString8.ConstVal);

                string linkedDocumentDescription = _PartialFormModel.GetPartialPropertyStringValue(ReminderPartialFormInfo.FormUniqueName, ReminderPartialFormInfo.LinkedDocumentPropertyName);

                // Copied even when null or empty; the control is then disabled, so the linked
                // document is shown but not editable here.
                _LinkedDocumentSettings.Property = linkedDocumentDescription;
                _LinkedDocumentSettings.IsDisabled = true;
                return _LinkedDocumentSettings;
            }
        }

        #region AuthorField

        private SimpleControlSettings _AuthorFieldSettings;
        public SimpleControlSettings AuthorFieldSettings
        {
            get
            {
                if (_AuthorFieldSettings != null)
                    return _AuthorFieldSettings;

                // The row is built from the route point Author attribute tag, not from a reminder
                // property name.
                _AuthorFieldSettings = _DocumentCardHelper.CreateFieldRowControl(RoutePoint.Attributes.Author.Tag);

                bool? groupSendBehalfExists = _PartialFormModel.GetPartialPropertyBoolValue(ReminderPartialFormInfo.FormUniqueName, ReminderPartialFormInfo.GroupSendBehalfExistsPropertyName);
                bool? viceExists = _PartialFormModel.GetPartialPropertyBoolValue(ReminderPartialFormInfo.FormUniqueName, ReminderPartialFormInfo.ViseExistsPropertyName);
                // Both flags must be present before either is checked; if either is missing, the
                // author field keeps the state it was created with.
                if (groupSendBehalfExists.HasValue && groupSendBehalfExists.HasValue &&
                    viceExists.HasValue && viceExists.HasValue)
                {
                    // Disabled unless both flags are true; for example, GroupSendBehalfExists true
                    // with ViseExists false disables the field.
                    if (!groupSendBehalfExists.Value || !viceExists.Value)
                        _AuthorFieldSettings.IsDisabled = true;
                }

                return _AuthorFieldSettings;
            }
        }

        private SimpleControlSettings _SendToAuthorSettings;
        public SimpleControlSettings SendToAuthorSettings
        {
            get
            {
                if (_SendToAuthorSettings != null)
                    return _SendToAuthorSettings;

                _SendToAuthorSettings = _DocumentCardHelper.CreateFieldRowControl(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Reminder.Attributes.EDMS_FIELD_SEND_TO_AUTOR.Tag);


                bool? groupSendBehalfExists = _PartialFormModel.GetPartialPropertyBoolValue(ReminderPartialFormInfo.FormUniqueName, ReminderPartialFormInfo.GroupSendBehalfExistsPropertyName);
                bool? viceExists = _PartialFormModel.GetPartialPropertyBoolValue(ReminderPartialFormInfo.FormUniqueName, ReminderPartialFormInfo.ViseExistsPropertyName);
                if (groupSendBehalfExists.HasValue && groupSendBehalfExists.HasValue &&
                    viceExists.HasValue && viceExists.HasValue)
                {
                    // Hidden unless both flags are true, for example hidden when
                    // GroupSendBehalfExists is false.
                    if (!groupSendBehalfExists.Value || !viceExists.Value)
                        _SendToAuthorSettings.Hidden = true;
                }
                else
                {
                    // The else branch only returns early. On every path IsDisabled ends up as the
                    // negation of the user's membership in the send-on-behalf group, so a user
                    // outside that group gets a disabled control.
                    _SendToAuthorSettings.IsDisabled = !UserInGroupGroupSendTaskBehalfAnotherPerson;
                    return _SendToAuthorSettings;
                }
                _SendToAuthorSettings.IsDisabled = !UserInGroupGroupSendTaskBehalfAnotherPerson;
                return _SendToAuthorSettings;
            }
        }

        #endregion

        /// <summary>
        /// Recipient settings are derived from the Recipients attribute description of the reminder
        /// category.
        /// </summary>
        public SimpleControlSettings RecipientsSettings
        {
            get
            {
                if (_RecipientsSettings != null)
                    return _RecipientsSettings;

                // The category name matches ReminderPartialFormInfo.CategoryNames; the lookup
                // takes one name and its first result is used.
                ICategoryDescriptionHolder catHolder = _PartialFormModel.JalmeZoSession.CategoriesManager.FindCategories(new[] { "JalmeZo.EDMS.Reminder" })[0];
                // Returning null here does not set the cache, so every later read repeats the
                // lookup until the category and attribute are found.
                if (catHolder == null)
                    return null;

                IAttributeDescriptionHolder attDesc = catHolder[Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Reminder.Attributes.Recipients.Tag];
                if (attDesc == null)
                    return null;

                // The null second description is cast so that the overload taking
                // AttributeDescription2 is chosen.
                _RecipientsSettings = SimpleControlSettingsBuilder.Create(_PartialFormModel,
                                                                           ReminderPartialFormInfo.FormUniqueName,
                                                                           ReminderPartialFormInfo.RecipientsPropertyName,
                                                                           attDesc.AttributeDescription,
                                                                           (AttributeDescription2)null);
                return _RecipientsSettings;
            }
        }

        private SimpleControlSettings _RecipientsSettings;

        public string TypeOfTask
        {
            get
            {
                string TypeOfTask = _PartialFormModel.GetPartialPropertyStringValue(ReminderPartialFormInfo.FormUniqueName, ReminderPartialFormInfo.TypeOfTaskPropertyName);
                if (!string.IsNullOrEmpty(TypeOfTask))
                    return TypeOfTask;

                // An absent value is normalised to an empty string, so callers never see null.
                return String.Empty;
            }
        }

        private Dictionary<string, string> _TypeOfTasks;
        /// <summary>
        /// Maps the string form of each task type OID to its display name. The task types are the
        /// children of the task types dictionary reached through its TaskTypes property, restricted
        /// to those whose ShowInTaskMaster property equals 1.
        /// </summary>
        public Dictionary<string, string> TypeOfTasks
        {
            get
            {
                if (_TypeOfTasks != null) return _TypeOfTasks;

                _TypeOfTasks = new Dictionary<string, string>();

                var propertiesVersionTamplate = new PropertyRestrictionHelper(PropertyTags.TaskSubsystem_TaskType.ShowInTaskMaster,
                                                                                1/*check exist*/,
                                                                                DS.relopEQ.ConstVal);

                var tableAggregateRestrictionByTaskSubTypeObjectTypes = new TableRestrictionHelper(DS.resProperty.ConstVal, new[] { propertiesVersionTamplate });

                var childOidsByTaskTypesDictionary = _PartialFormModel.JalmeZoSession.ObjectDataManager.GetChildren(new[] { Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Dictionaries.TaskTypesDictionary },
                                                                new[] { PropertyTags.TaskSubsystem_TaskTypeDictionary.TaskTypes },
                                                                (DS.TableRestriction)tableAggregateRestrictionByTaskSubTypeObjectTypes);
                // A null or empty result leaves the dictionary empty; the empty dictionary is
                // still cached, so the query is not repeated.
                if (childOidsByTaskTypesDictionary != null && childOidsByTaskTypesDictionary.Length > 0)
                {
                    for(int i = 0; i < childOidsByTaskTypesDictionary.Length; i++)
                        _TypeOfTasks[childOidsByTaskTypesDictionary[i].ToStringRepresentation()] = _PartialFormModel.JalmeZoSession.GetObjectDisplayName(childOidsByTaskTypesDictionary[i]);
                }

                return _TypeOfTasks;
            }
        }

        private SimpleControlSettings _TypeOfTaskSettings;
        public SimpleControlSettings TypeOfTaskSettings
        {
            get
            {
                if (_TypeOfTaskSettings != null)
                    return _TypeOfTaskSettings;

                _TypeOfTaskSettings = SimpleControlSettingsBuilder.Create(_PartialFormModel,
                                                                         ReminderPartialFormInfo.FormUniqueName,
                                                                         ReminderPartialFormInfo.TypeOfTaskPropertyName,
                                                                         DS.ptString8.ConstVal);
                _TypeOfTaskSettings.Hidden = true;
                // For a new reminder the first key enumerated from TypeOfTasks becomes the preset
                // value. An empty dictionary skips the loop and leaves Property unset.
                if (IsNew)
                    if (TypeOfTasks != null)
                        foreach (var typeKey in TypeOfTasks)
                        {
                            _TypeOfTaskSettings.Property = typeKey.Key;
                            break;
                        }

                return _TypeOfTaskSettings;
            }
        }
        
        #region TermInDaysField

        private SimpleControlSettings _TermInDaysFieldSettings;
        /// <summary>
        /// Term in days is held as a string property rather than a number.
        /// </summary>
        public SimpleControlSettings TermInDaysFieldSettings
        {
            get
            {
                if (_TermInDaysFieldSettings != null)
                    return _TermInDaysFieldSettings;

                _TermInDaysFieldSettings = SimpleControlSettingsBuilder.Create(_PartialFormModel,
                                                                          ReminderPartialFormInfo.FormUniqueName,
                                                                          ReminderPartialFormInfo.TermInDaysPropertyName,
                                                                          DS.ptString8.ConstVal);

                var _TermInDaysField = _PartialFormModel.GetPartialPropertyStringValue(ReminderPartialFormInfo.FormUniqueName, ReminderPartialFormInfo.TermInDaysPropertyName);

                // Both empty and "0" count as unset: "5" is copied into the control, while "0"
                // leaves it without a value.
                if (!string.IsNullOrEmpty(_TermInDaysField) && _TermInDaysField != "0")
                    _TermInDaysFieldSettings.Property = _TermInDaysField;

                return _TermInDaysFieldSettings;
            }
        }

        #endregion

        #region TheContentField

        private SimpleControlSettings _ContentSettings;

        public SimpleControlSettings ContentFieldSettings
        {
            get
            {
                if (_ContentSettings != null)
                    return _ContentSettings;

                // Both attribute descriptions come from the document card helper for the content
                // attribute tag and are passed together to the builder.
                Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeDescription attDesc = _DocumentCardHelper.GetAttributeDescription(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Reminder.Attributes.EDMS_FIELD_DOCUMENT_CONTENT.Tag);
                var attDesc2 = _DocumentCardHelper.GetAttributeDescription2(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Reminder.Attributes.EDMS_FIELD_DOCUMENT_CONTENT.Tag);

                _ContentSettings = SimpleControlSettingsBuilder.Create(_PartialFormModel,
                                                                          ReminderPartialFormInfo.FormUniqueName,
                                                                          ReminderPartialFormInfo.ContentPropertyName,
                                                                          attDesc,attDesc2);
                string content = _PartialFormModel.GetPartialPropertyStringValue(ReminderPartialFormInfo.FormUniqueName, ReminderPartialFormInfo.ContentPropertyName);
                // A stored non-empty content overrides whatever the builder set; an empty value
                // leaves it as built.
                if (!string.IsNullOrEmpty(content))
                {
                    _ContentSettings.Property = content;
                }
                return _ContentSettings;
            }
        }
        #endregion
    }
}
