/*
 * Builds the display state for one route point partial form: labels, flags for buttons and fields,
 * control IDs for the notification and lock widgets, and settings for each field row. Every flag
 * is read from the partial property bag of Model, keyed by FormUniqueName plus one of the string
 * constants at the bottom. BaseRoutePointPartialObjectController writes those same keys in its
 * _InitializeForm, so the two lists of keys must stay in step. Field settings are built lazily
 * through a DocumentCardHelper and cached per instance. With no Model, flags read false, strings
 * read empty and field settings read null.
 */
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using static Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteProtector;
using JalmeZo.Web.Models;
using JalmeZo.Web.Routes.Models.Route;
using JalmeZo.Web.SimpleControls.Helpers;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using DS;
using Dravodor.JalmeZo.ExternalModules.EDMS.Routes;
using JalmeZo.Web.DocumentCard.Helpers;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.SimpleControls.Model;
using EDMS_Routes_ExecutionPoint = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.EDMS_Routes_ExecutionPoint;
namespace JalmeZo.Web.Routes.Models.RoutePoint
{
    /// <summary>
    /// Abstract base for route point views; most members are virtual so a derived point type can
    /// replace a label, a flag or a field setting.
    /// </summary>
    public abstract class BaseRoutePoint
    {
        /// <summary>
        /// The form model that every flag, string and control ID is read from; it must be assigned
        /// before any of the control ID properties are read, because those use it without a null
        /// check.
        /// </summary>
        public PartialFormModel Model { get; set; }
        /// <summary>
        /// Label texts come from Resources; a subclass can override a label without touching the
        /// flag logic.
        /// </summary>
        public virtual string AuthorText { get { return Resources.Author; } }
        public virtual string ExecutorText { get { return Resources.Executor; } }
        public virtual string DeadlineText { get { return Resources.Deadline; } }
        public virtual string TypeText { get { return Resources.Type; } }
        public virtual string ReportDateText { get { return Resources.ReportDate; } }
        public virtual string TaskText { get { return Resources.Task; } }
        public virtual string ReportText { get { return Resources.Report; } }
        public virtual string TermInDaysText { get { return Resources.TermInDays; } }
        public virtual string TermInDaysDescription { get { return Resources.TermInDaysDescription; } }

        public bool IsButtonsVisible
        {
            get
            {
                // True as soon as any one of the six flags is true. For example, if only the close
                // button is visible, the result is true. Because the five virtual flags are read
                // through their properties, a subclass override of any of them also changes this
                // result.
                return IsEditControlEnabled || IsAgreeButtonVisible || 
                    IsNotAgreeButtonVisible || IsAcceptToExecutionButtonVisible || IsCloseButtonVisible || IsRevisionButtonVisible;
            }
        }

        public bool IsAgreeButtonVisible
        {
            get
            {
                // Reads the flag the controller stored from the route helper; a key that is
                // missing or holds null reads as false, as every flag read through
                // _GetPropertyBoolValue does.
                return _GetPropertyBoolValue(IS_AGREE_BUTTON_VISIBLE);
            }
        }

        public virtual bool IsNotAgreeButtonVisible
        {
            get
            {
                return _GetPropertyBoolValue(IS_NOT_AGREE_BUTTON_VISIBLE);
            }
        }

        public virtual bool IsAcceptToExecutionButtonVisible
        {
            get
            {
                return _GetPropertyBoolValue(IS_ACCEPT_TO_EXECUTION_BUTTON_VISIBLE);
            }
        }

        public virtual bool IsCloseButtonVisible
        {
            get
            {
                return _GetPropertyBoolValue(IS_CLOSE_BUTTON_VISIBLE);
            }
        }

        public virtual bool IsRevisionButtonVisible
        {
            get
            {
                return _GetPropertyBoolValue(IS_REVISION_BUTTON_VISIBLE);
            }
        }

        public virtual bool IsExecutionExecutorContentVisible
        {
            get
            {
                return _GetPropertyBoolValue(IS_EXECUTION_EXECUTOR_CONTENT_VISIBLE);
            }
        }

        public virtual bool NeedReloadRoutesGrid
        {
            get
            {
                return _GetPropertyBoolValue(NEED_RELOAD_ROUTES_GRID);
            }
        }
        
        public virtual bool IsEditControlEnabled
        {
            get
            {
                return _GetPropertyBoolValue(IS_EDIT_CONTROL_ENABLED);
            }
        }

        public virtual bool CanAccessToPoint
        {
            get
            {
                // The key is NeedBeforeLoadName, whose value is "CanAccessToPoint"; the controller
                // fills it from routeHelper.CanAccessToPoint during BeforeLoad.
                return _GetPropertyBoolValue(NeedBeforeLoadName);
            }
        }

        public virtual bool IsAgreeButtonDisabled
        {
            get
            {
                return _GetPropertyBoolValue(IS_AGREE_BUTTON_DISABLED);
            }
        }

        public virtual string ExaminationDateText
        {
            get
            {
                return Resources.ExaminationDate;
            }
        }

        public virtual string AgreeButtonCustomText
        {
            get
            {
                // The empty string is the default; a subclass overrides this to supply its own
                // button text.
                return string.Empty;
            }
        }

        public virtual string AgreeButtonCustomImage
        {
            get
            {
                return string.Empty;
            }
        }

        public virtual string CloseButtonCustomText
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Ensures _DocumentCardHelper exists and reports whether field settings can be built. It
        /// returns false only when Model is null. The helper is created once and reused, so if
        /// Model is later replaced, the helper stays bound to the model it was first built with.
        /// </summary>
        private bool _LoadDocumentCardHelper()
        {
            if (Model == null)
            {
                return false;
            }
            if (_DocumentCardHelper != null)
            {
                return true;
            }
            // The helper needs both the session and the form model to build field rows.
            _DocumentCardHelper = new DocumentCardHelper(Model.JalmeZoSession, Model);
            return true;
        }

        #region Сведения о поручении

        /// <summary>
        /// Поле "Автор"
        /// </summary>
        public virtual SimpleControlSettings AuthorFieldSettings
        {
            get
            {
                // Built on first read and cached. If _CreateSimpleControlSettings returns null
                // because Model is missing, nothing is cached and the next read tries again.
                if (_AuthorFieldSettings == null)
                {
                    _AuthorFieldSettings = _CreateSimpleControlSettings(Author.Tag, IS_AUTHOR_DISABLED);
                }
                return _AuthorFieldSettings;
            }
        }

        /// <summary>
        /// Поле "Исполнитель"
        /// </summary>
        public virtual SimpleControlSettings ExecutorFieldSettings
        {
            get
            {
                if (_ExecutorFieldSettings == null)
                {
                    _ExecutorFieldSettings = _CreateSimpleControlSettings(Executor.Tag, IS_EXECUTOR_DISABLED);
                }
                return _ExecutorFieldSettings;
            }
        }

        /// <summary>
        /// Поле "Срок исполнения"
        /// </summary>
        public virtual SimpleControlSettings EstimatedFinishDateFieldSettings
        {
            get
            {
                if (_EstimatedFinishDateFieldSettings == null)
                {
                    _EstimatedFinishDateFieldSettings = _CreateSimpleControlSettings(EstimatedFinishDate.Tag, IS_ESTIMATED_TIME_DISABLED);
                }
                return _EstimatedFinishDateFieldSettings;
            }
        }

        /// <summary>
        /// Поле "Тип задания"
        /// </summary>
        public virtual SimpleControlSettings TaskTypeFieldSettings
        {
            get
            {
                if (_TaskTypeFieldSettings == null)
                {
                    // This field is keyed by an EDMS execution-point tag rather than by a
                    // RoutePoint attribute tag, unlike the author, executor and deadline fields.
                    _TaskTypeFieldSettings = _CreateSimpleControlSettings(EDMS_Routes_ExecutionPoint.EDMS_FIELD_DOC_TYPE, IS_TASK_TYPE_DISABLED);
                }
                return _TaskTypeFieldSettings;
            }
        }

        /// <summary>
        /// Поле "Задание"
        /// </summary>
        public virtual SimpleControlSettings ContentFieldSettings
        {
            get
            {
                if (_ContentFieldSettings == null)
                {
                    _ContentFieldSettings = _CreateSimpleControlSettings(Content.Tag, IS_EXECUTION_AUTHOR_CONTENT_DISABLED);
                }
                return _ContentFieldSettings;
            }
        }

        /// <summary>
        /// Поле "Отчет исполнителя"
        /// </summary>
        public virtual SimpleControlSettings ExecutorReportFieldSettings
        {
            get
            {
                if (_ExecutorReportFieldSettings == null)
                {
                    // The disabled state of the executor report comes from the executor-content
                    // flag, not from IS_REPORT_DISABLED.
                    _ExecutorReportFieldSettings = _CreateSimpleControlSettings(EDMS_Routes_ExecutionPoint.EDMS_FIELD_EXECUTOR_REPORT, IS_EXECUTION_EXECUTOR_CONTENT_DISABLED); ;
                }
                return _ExecutorReportFieldSettings;
            }
        }

        /// <summary>
        /// Поле "Дата отчета"
        /// </summary>
        public virtual SimpleControlSettings ReportDateFieldSettings
        {
            get
            {
                if (_ReportDateFieldSettings == null)
                {
                    // The controller stores this flag as the negation of
                    // routeHelper.DateTimePickerReportDateEnabled, so a true value here means the
                    // picker is locked.
                    _ReportDateFieldSettings = _CreateSimpleControlSettings(EDMS_Routes_ExecutionPoint.EDMS_FIELD_REPORT_DATE, DATE_TIME_PICKER_REPORT_DATE_DISABLED);
                }
                return _ReportDateFieldSettings;
            }
        }

        /// <summary>
        /// Поле "Дата рассмотрения"
        /// </summary>
        public virtual SimpleControlSettings ExaminationDateFieldSettings
        {
            get
            {
                if (_ExaminationDateFieldSettings == null)
                {
                    _ExaminationDateFieldSettings = _CreateSimpleControlSettings(EDMS_Routes_ExecutionPoint.ExaminationDate, IS_EXAMINATION_DATE_DISABLED);
                }
                return _ExaminationDateFieldSettings;
            }
        }

        /// <summary>
        /// Cache for the lazily built field settings; each stays null until its property is first
        /// read while Model is set.
        /// </summary>
        private SimpleControlSettings _AuthorFieldSettings;
        private SimpleControlSettings _ExecutorFieldSettings;
        private SimpleControlSettings _EstimatedFinishDateFieldSettings;
        private SimpleControlSettings _TaskTypeFieldSettings;
        private SimpleControlSettings _ContentFieldSettings;
        private SimpleControlSettings _ExecutorReportFieldSettings;
        private SimpleControlSettings _ReportDateFieldSettings;
        private SimpleControlSettings _ExaminationDateFieldSettings;
        private DocumentCardHelper _DocumentCardHelper;

        #endregion

        /// <summary>
        /// Builds one field row for the given tag and applies its disabled flag. It returns null
        /// when there is no Model. When valueName is null, empty or whitespace, IsDisabled keeps
        /// whatever value CreateFieldRowControl gave it.
        /// </summary>
        protected SimpleControlSettings _CreateSimpleControlSettings(TPropertyTag tag, string valueName)
        {
            if (!_LoadDocumentCardHelper())
            {
                return null; 
            }

            var retValue = _DocumentCardHelper.CreateFieldRowControl(tag);
            if (!string.IsNullOrWhiteSpace(valueName))
            {
                retValue.IsDisabled = _GetPropertyBoolValue(valueName);
            }

            return retValue;
        }

        /// <summary>
        /// Reads a nullable bool from the partial property bag under FormUniqueName. A null Model
        /// or a null value both yield false, so an unset key never enables a button.
        /// </summary>
        protected bool _GetPropertyBoolValue(string valueName)
        {
            if (Model == null)
            {
                return false;
            }

            var value = Model.GetPartialPropertyBoolValue(FormUniqueName, valueName);

            return value.GetValueOrDefault();            
        }

        /// <summary>
        /// Returns the model's string value as it is, and an empty string when there is no Model.
        /// </summary>
        private string _GetPropertyStringValue(string valueName)
        {
            if (Model == null)
            {
                return string.Empty;
            }

            var value = Model.GetPartialPropertyStringValue(FormUniqueName, valueName);

            return value;
        }

        #region Уведомление по ознакомлению с результатом
        /// <summary>
        /// Every control ID is Model.Prefix plus a fixed suffix, so several forms on one page get
        /// distinct IDs; for a prefix "p1" this gives "p1-notifyOnCloseButton".
        /// </summary>
        public string NeedNotifyOnClosePointControlID
        {
            get
            {
                return Model.Prefix + "-notifyOnCloseButton";
            }
        }

        public string NeedNotifyOnClosePointHiddenControlID
        {
            get
            {
                return Model.Prefix + "-notifyOnCloseHiddenControl";
            }
        }

        public string NotifyOnAgreeControlID
        {
            get
            {
                return Model.Prefix + "-notifyOnCloseButtonAgree";
            }
        }
        public string NotifyOnAgreeHiddenControlID
        {
            get
            {
                return Model.Prefix + "-notifyOnCloseButtonAgreeHiddenControl";
            }
        }
        public bool NotifyOnAgree
        {
            get
            {
                // The controller fills this key from routeHelper.NotifyByAgree on load, and
                // BeforeSave reads the same key back to build the notification state.
                return _GetPropertyBoolValue(RouteControlPartialFormInfo.NeedNotifyOnCloseByAgreeName);
            }
        }

        public string NotifyOnNotAgreeControlID
        {
            get
            {
                return Model.Prefix + "-notifyOnCloseButtonNotAgree";
            }
        }

        public string NotifyOnNotAgreeHiddenControlID
        {
            get
            {
                return Model.Prefix + "-notifyOnCloseButtonNotAgreeHiddenControl";
            }
        }

        public string NeedNotifyStateSaveNameHiddenControlID
        {
            get
            {
                return Model.Prefix + "-needNotifyStateSaveNameHiddenControl";
            }
        }

        public bool NotifyOnNotAgree
        {
            get
            {
                return _GetPropertyBoolValue(RouteControlPartialFormInfo.NeedNotifyOnCloseByNotAgreeName);
            }
        }

        public bool IsNotificationsEnabled
        {
            get
            {
                return _GetPropertyBoolValue(RouteControlPartialFormInfo.IsNotificationsEnabledName);
            }
        }

        public string NotifyButtonParentDivID
        {
            get
            {
                return Model.Prefix + "-notifyOnCloseButtonDiv";
            }
        }

        public bool DoNotCloseRouteByResultApproval
        {
            get
            {
                return _GetPropertyBoolValue(RouteControlPartialFormInfo.DoNotCloseRouteByResultApprovalName);
            }
        }

        public bool IsDoNotCloseRouteByResultButtonVisible
        {
            get
            {
                return _GetPropertyBoolValue(RouteControlPartialFormInfo.IsDoNotCloseRouteByResultButtonVisibleName);
            }
        }

        public string DoNotCloseRouteByResultButtonID
        {
            get
            {
                return Model.Prefix + "-DoNotCloseRouteByResultButtonID";
            }
        }

        public string DoNotCloseRouteByResultHiddenID
        {
            get
            {
                return Model.Prefix + "-DoNotCloseRouteByResultHiddenID";
            }
        }

        public string LockButtonID
        {
            get
            {
                return Model.Prefix + "-LockButtonID";
            }
        }

        public string LockHiddenID
        {
            get
            {
                return Model.Prefix + "-LockHiddenID";
            }
        }

        public string AttributesForbiddenForModification
        {
            get
            {
                // A comma-separated list; the controller's BeforeSave splits it on ',' before
                // storing it on the route point.
                return _GetPropertyStringValue(RouteControlPartialFormInfo.AttributesForbiddenForModificationName);
            }
        }

        public bool IsFormEnabled
        {
            get
            {
                return _GetPropertyBoolValue(IS_FORM_ENABLED);
            }
        }

        public bool IsRouteActive
        {
            get
            {
                return _GetPropertyBoolValue(IS_ROUTE_ACTIVE);
            }
        }

        public bool IsDesignMode
        {
            get
            {
                return _GetPropertyBoolValue(IS_DESIGN_MODE);
            }
        }

        #endregion

        /// <summary>
        /// Поле "Срок в днях"
        /// </summary>
        public SimpleControlSettings TermInDaysFieldSettings
        {
            get
            {
                // Returns null without a Model, even though the settings come from
                // SimpleControlSettingsBuilder and not from the document card helper.
                if (!_LoadDocumentCardHelper()) return null;
                if (_TermInDaysFieldSettings != null) return _TermInDaysFieldSettings;

                // The value is cached after the first successful build, so later changes to the
                // bag do not refresh IsDisabled or Property.
                _TermInDaysFieldSettings = SimpleControlSettingsBuilder.Create(Model, FormUniqueName, "TermInDays", 30);

                // Term in days shares the deadline's disabled flag, so the term field and the
                // estimated finish date are locked or unlocked together.
                var isDisabled = _GetPropertyBoolValue(IS_ESTIMATED_TIME_DISABLED);
                // Property carries the term value the controller stored from
                // routeHelper.TermInDays, read back as a string.
                var property = _GetPropertyStringValue(TERM_IN_DAYS_PROPERTY);

                _TermInDaysFieldSettings.IsDisabled = isDisabled;
                _TermInDaysFieldSettings.Property = property;

                return _TermInDaysFieldSettings;
            }
        }

        private SimpleControlSettings _TermInDaysFieldSettings;

        /// <summary>
        /// Bag key for the term in days; it is written in _InitializeForm and parsed as an integer
        /// in the controller's _SaveRoutineEstimatedDate.
        /// </summary>
        public const string TERM_IN_DAYS_PROPERTY = "TermInDays";

        /// <summary>
        /// Keys into the partial property bag. Each value must match the key the controller writes,
        /// or the matching property silently reads false.
        /// </summary>
        public const string IS_AGREE_BUTTON_VISIBLE = "IsAgreeButtonVisible";
        public const string IS_NOT_AGREE_BUTTON_VISIBLE = "IsNotAgreeButtonVisible";
        public const string IS_ACCEPT_TO_EXECUTION_BUTTON_VISIBLE = "IsAcceptToExecutionButtonVisible";
        public const string IS_CLOSE_BUTTON_VISIBLE = "IsCloseButtonVisible";
        public const string IS_REVISION_BUTTON_VISIBLE = "IsRevisionButtonVisible";
        public const string IS_EXECUTION_EXECUTOR_CONTENT_VISIBLE = "IsExecutionExecutorContentVisible";
        public const string NEED_RELOAD_ROUTES_GRID = "NeedReloadRoutesGrid";
        public const string IS_EDIT_CONTROL_ENABLED = "IsEditControlEnabled";
        /// <summary>
        /// The constant's name differs from its value; the value "CanAccessToPoint" is the actual
        /// key.
        /// </summary>
        public const string NeedBeforeLoadName = "CanAccessToPoint";
        public const string IS_AGREE_BUTTON_DISABLED = "IsAgreeButtonDisabled";
        public const string IS_AUTHOR_DISABLED = "IsAuthorDisabled";
        public const string IS_EXECUTOR_DISABLED = "IsExecutorDisabled";
        public const string IS_ESTIMATED_TIME_DISABLED = "IsEstimatedTimeDisabled";
        public const string IS_TASK_TYPE_DISABLED = "IsTaskTypeDisabled";
        public const string IS_EXECUTION_AUTHOR_CONTENT_DISABLED = "IsExecutionAuthorContentDisabled";
        public const string IS_EXECUTION_EXECUTOR_CONTENT_DISABLED = "IsExecutionExecutorContentDisabled";
        public const string DATE_TIME_PICKER_REPORT_DATE_DISABLED = "DateTimePickerReportDateDisabled";
        public const string IS_EXAMINATION_DATE_DISABLED = "IsExaminationDateDisabled";
        public const string IS_REPORT_DISABLED = "IsReportDisabled";
        public const string IS_EMPTY_REPORT_DATE = "IsEmptyReportDate";
        public const string IS_FORM_ENABLED = "IsFormEnabled";
        public const string IS_ROUTE_ACTIVE = "IsRouteActive";
        public const string IS_DESIGN_MODE = "IsDesignMode";

        /// <summary>
        /// Namespace for all bag keys; it is built from typeof(BaseRoutePoint), so derived classes
        /// share the same value, "JalmeZo.Web.Routes.Models.RoutePoint.BaseRoutePoint".
        /// </summary>
        public static string FormUniqueName = typeof(BaseRoutePoint).FullName;
    }
}
