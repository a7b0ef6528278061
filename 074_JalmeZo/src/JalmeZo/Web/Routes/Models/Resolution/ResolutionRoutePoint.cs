/*
 * Supplies the model and controller for the resolution route-point form. ResolutionRoutePoint
 * extends the approval point with cached control settings, element IDs built from Model.Prefix,
 * and boolean flags it reads back from partial properties.
 * ResolutionRoutePointPartialObjectController writes those flags in _InitializeForm under
 * BaseRoutePoint.FormUniqueName, using the same names the model passes to _GetPropertyBoolValue.
 * It defaults the creation date before load and copies the SendToAuthor choice into a hidden
 * object property before save. After save, when the start-route flag is true, it fills the
 * resolution fields through FillRosolutionViceData and starts the route for the linked document.
 */
using System;
using System.Collections.Generic;
using DS;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
using JalmeZo.Web.Routes.Models.Route;
using JalmeZo.Web.SimpleControls.Model;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Coordination.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ObjectModel.Data.Restriction;
using Dravodor.JalmeZo.ObjectModel.Data;
using JalmeZo.Web.Routes.Models.Approval;
using JalmeZo.Web.Routes.Models.RoutePoint;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using static Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;
using EDMS_RoutePointPartialObjectController = JalmeZo.Web.Routes.Models.RoutePoint.BaseRoutePointPartialObjectController;
using EDMS_Schema = Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using EDMS_Resolution = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Resolution;
using Dravodor.JalmeZo.EDMS.Plugins.Data.Routes;
using Dravodor.JalmeZo.EDMS.Plugins.Interfaces.Routes;
using Dravodor.JalmeZo.EDMS.Plugins.Interfaces.Routes.Resolution;
using Dravodor.JalmeZo.DigitalSignature;
using JalmeZo.Web.Models;
using Restriction = Dravodor.JalmeZo.ObjectModel.Data.Restriction;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using CA_Task = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_Task;
using EDMS_Routes_VisePoint = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.EDMS_Routes_VisePoint;

namespace JalmeZo.Web.Routes.Models.Resolution
{
    using Route = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Route;
    using RoutePoint = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint;

    /// <summary>
    /// Пункт маршрута-резолюция
    /// </summary>
    public class ResolutionRoutePoint : ApprovalRoutePoint
    {
        /// <summary>
        /// Cached control settings, built on the first read; IsFormEnabled and related flags are
        /// sampled only at that moment.
        /// </summary>
        private SimpleControlSettings _ContentFieldSettings;
        private SimpleControlSettings _CreationDateFieldSettings;
        private SimpleControlSettings _ExecutorFieldSettings;
        private ObjectContainerSettings _NextPointsObjectContainerSettings;

        /// <summary>
        /// Контрол отображающий поле Резолюция
        /// </summary>
        public override SimpleControlSettings ContentFieldSettings
        {
            get
            {
                if (_ContentFieldSettings == null)
                {
                    // Takes the base settings and adjusts them; later changes to IsFormEnabled are
                    // not reflected once cached.
                    _ContentFieldSettings = base.ContentFieldSettings;
                    _ContentFieldSettings.IsDisabled = !IsFormEnabled;
                }

                return _ContentFieldSettings;
            }
        }

        /// <summary>
        /// Контрол отображающий поле дата создания
        /// </summary>
        public SimpleControlSettings CreationDateFieldSettings
        {
            get
            {
                if (_CreationDateFieldSettings == null)
                {
                    // Uses the resolution creation-date attribute; BeforeLoad of the controller
                    // guarantees it has a value when the form loads.
                    _CreationDateFieldSettings = _CreateSimpleControlSettings(EDMS_Schema.Resolution.Attributes.EDMS_FIELD_DATE_CREATION.Tag, "");
                    _CreationDateFieldSettings.Format = 1001;
                    _CreationDateFieldSettings.IsDisabled = !IsFormEnabled;
                }
                return _CreationDateFieldSettings;
            }
        }

        /// <summary>
        /// Контрол отображающий поле Исполнитель
        /// </summary>
        public override SimpleControlSettings ExecutorFieldSettings
        {
            get
            {
                if (_ExecutorFieldSettings == null)
                {
                    _ExecutorFieldSettings = base.ExecutorFieldSettings;

                    // Disabled when the form is disabled or the author value may not change.
                    // Example: on an active route CanChangeAuthorValue is false, so the field is
                    // disabled even when the form is enabled.
                    _ExecutorFieldSettings.IsDisabled = !IsFormEnabled || !CanChangeAuthorValue;

                    // The restriction is only applied when the base returned a reference-edit
                    // control; other setting types are kept unchanged.
                    if (_ExecutorFieldSettings is ObjectReferenceEditControlSettings)
                    {
                        // An AND of two conditions: the employee has active-user status, and they
                        // are a user or group allowed by the CanSetResolution group. The result is
                        // serialised for the client-side lookup.
                        TableRestriction restriction =
                            new TableRestriction(resAND.ConstVal, new object[] {
                                EmployeeState.ACTIVE_USER_STATUS_RESTRICT.GetTableRestriction(),
                                Restriction.UsersAndGroups.GetUserGroupRestriction(
                                    EDMS_Schema.Groups.CanSetResolution,
                                    Model.JalmeZoSession) });

                        ((ObjectReferenceEditControlSettings)_ExecutorFieldSettings).Restriction =
                            restriction.ToJSString();
                    }
                }

                return _ExecutorFieldSettings;
            }
        }

        /// <summary>
        /// Нужно ли отображать кнопку добавления исполнителей
        /// </summary>
        public bool IsAddExecutorsButtonVisible
        {
            // Hidden in design mode even when the form is enabled.
            get { return IsFormEnabled && !IsDesignMode; }
        }

        /// <summary>
        /// Нужно ли отображать кнопку старт маршрута
        /// </summary>
        public bool IsStartRouteButtonVisible
        {
            // Filled by the controller's _InitializeForm from
            // routeHelper.IsStartRouteButtonVisible.
            get { return _GetPropertyBoolValue("IsStartRouteButtonVisible"); }
        }

        /// <summary>
        /// Имеет ли настрека возможность изменять задачу отправлять на контролера
        /// </summary>
        protected virtual bool CanChangeAuthorValue
        {
            // Virtual so derived points can change the rule; by default the author value can
            // change only while the route is not active.
            get { return !IsRouteActive; }
        }

        /// <summary>
        /// Контроллер вспомогательного контейнера списка следующих пунктов
        /// </summary>
        public ObjectContainerSettings NextPointsObjectContainerSettings
        {
            get
            {
                // The ?? assignment builds the container settings once and returns the same
                // instance afterwards. The settings list the NextRoutePoints children of the
                // current object, with multi-select checkboxes and no header, buttons or search
                // panel.
                return _NextPointsObjectContainerSettings ?? (_NextPointsObjectContainerSettings =
                    new ObjectContainerSettings
                    {
                        ObjectOID = Model.ObjectOID,
                        Tag = RoutePoint.Attributes.NextRoutePoints.Tag.ToStringRepresentation(),
                        ShowHeader = false,
                        ShowButtons = false,
                        ShowCheckbox = true,
                        SingleSelect = false,
                        DontPushState = true,
                        DontUseReaded = false,
                        ShowSearchPanel = false,
                        RowAdditionalData = "data-dontshowlinkeddocument=true",
                        ColumnSettings = new[]
                                             {
                                                 new ObjectContainerColumnSettings
                                                     {
                                                         // NextPOintColumnSettings builds a new array on each
                                                         // read, but because of the cache it is read once per
                                                         // model.
                                                         Columns = NextPOintColumnSettings,
                                                         ShowCheckbox = true
                                                     }
                                             }
                    });
            }
        }

        /// <summary>
        /// Настройки колонок таблицы "Следующие пункты"
        /// </summary>
        private ColumnSettings[] NextPOintColumnSettings
        {
            get
            {
                // Builds six columns: a narrow 24-wide untitled category column, then executor,
                // type, finish deadline, content and report date, each 240 wide.
                var columns = new List<ColumnSettings>();
                columns.AddRange(new[]
                                     {
                                         new ColumnSettings
                                             {
                                                 Tag = PropertyTags.ObjectCategoryOID.ToStringRepresentation(),
                                                 Width = "24"
                                             },
                                         new ColumnSettings
                                             {
                                                 Tag = CA_Task.EDMS_FIELD_EXECUTOR.ToStringRepresentation(),
                                                 Width = "240",
                                                 Title = Resources.Executor
                                             },
                                         new ColumnSettings
                                             {
                                                 Tag = CA_Task.EDMS_FIELD_DOC_TYPE.ToStringRepresentation(),
                                                 Width = "240",
                                                 Title = Resources.Type
                                             },
                                         new ColumnSettings
                                             {
                                                 Tag = CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE.ToStringRepresentation(),
                                                 Width = "240",
                                                 Title = Resources.FinishDeadlineDate
                                             },
                                         new ColumnSettings
                                             {
                                                 Tag = CA_Task.EDMS_FIELD_DOCUMENT_CONTENT.ToStringRepresentation(),
                                                 Width = "240",
                                                 Title = Resources.Content
                                             },
                                         new ColumnSettings
                                             {
                                                 Tag = CA_Task.EDMS_FIELD_REPORT_DATE.ToStringRepresentation(),
                                                 Width = "240",
                                                 Title = Resources.ReportDate
                                             }
                                     });

                return columns.ToArray();
            }
        }

        /// <summary>
        /// Имя кнопки aњaтобавления исполнителя
        /// </summary>
        public string AddExecutorsButtonID
        {
            // Every element ID is prefixed with Model.Prefix. For example, prefix "p1" gives
            // "p1_AddExecutorsButton", while the hidden-control IDs below have no underscore, e.g.
            // "p1StartRouteHiddenControl".
            get { return Model.Prefix + "_AddExecutorsButton"; }
        }

        /// <summary>
        /// Имя кнопки удаления исполнителя
        /// </summary>
        public string DeleteExecutorsButtonID
        {
            get { return Model.Prefix + "_DeleteExecutorsButton"; }
        }

        /// <summary>
        /// ID контрола чекбокса "Отправить автору"
        /// </summary>
        public string SendToAuthorCheckBoxID
        {
            get { return Model.Prefix + "_SendToAuthorCheckBox"; }
        }

        /// <summary>
        /// Документ к которому привязан маршрут
        /// </summary>
        public DS.OID LinkedDocumentOID
        {
            get
            {
                // Opens the point object anew on every read and disposes it afterwards; it returns
                // Unspecified when the LinkedDocument attribute is absent.
                using (IObjectHolder routePointObject = Model.JalmeZoSession.OpenObject(Model.ObjectOID.ToOID()))
                {
                    if (!routePointObject[RoutePoint.Attributes.LinkedDocument.Tag].Exists)
                        return Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;

                    return routePointObject[RoutePoint.Attributes.LinkedDocument.Tag].OID;
                }
            }
        }

        /// <summary>
        /// Маршрут к которому привязан пункт
        /// </summary>
        public DS.OID RouteOID
        {
            get
            {
                // Same pattern as LinkedDocumentOID, but for the Route attribute; each read opens
                // the object again.
                using (IObjectHolder routePointObject = Model.JalmeZoSession.OpenObject(Model.ObjectOID.ToOID()))
                {
                    if (!routePointObject[RoutePoint.Attributes.Route.Tag].Exists)
                        return Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;

                    return routePointObject[RoutePoint.Attributes.Route.Tag].OID;
                }
            }
        }

        /// <summary>
        /// ID контрола выбора нужно ли начинать маршрут
        /// </summary>
        public string StartRouteHiddenControlID
        {
            get { return Model.Prefix + "StartRouteHiddenControl"; }
        }

        /// <summary>
        /// Доступно ли отправить задачу контролеру
        /// </summary>
        public bool SendToAuthorEnabled
        {
            // Written by the controller as IsFormEnabled AND SendTaskBehalfAnotherPersonMember AND
            // NOT IsRouteActive.
            get { return _GetPropertyBoolValue("SendToAuthorEnabled"); }
        }

        /// <summary>
        /// Видима ли чекбокс отправить контроллеру?
        /// </summary>
        public bool SendToAuthorVisible
        {
            // Written by the controller from routeHelper.CanChangeAuthorValue.
            get { return _GetPropertyBoolValue("SendToAuthorVisible"); }
        }

        /// <summary>
        /// Огтправлять ли задачу автору?
        /// </summary>
        public bool SendToAuthor
        {
            // Written by the controller from the hidden SendToAuthor property, or true when that
            // property is absent.
            get { return _GetPropertyBoolValue("SendToAuthor"); }
        }

        /// <summary>
        /// Идентификатор контрола хранения хидден согласования;
        /// </summary>
        public string SendToAuthorHiddenControlID
        {
            get { return Model.Prefix + "SendToAuthorHiddenControl"; }
        }

        /// <summary>
        /// Новый ли объект?
        /// </summary>
        public bool IsNew
        {
            get {
                // Если объект новый или помечен для записи в память, то сразу возвращаем существующий ответ
                if (Model.IsNew || Model.SaveToMemory)
                    return true;

                // Иначе анализируем, что представляет собой текущий объект OID документа и отвечаем, если данный объект всторонний, то так как документ уже сохранен ы базе, то объект не новый
                using (IObjectHolder routePointObject = Model.JalmeZoSession.OpenObject(Model.ObjectOID.ToOID()))
                {
                    // When the parent holder is an IObjectHolderExtender, the object counts as new
                    // while saving to the server is not allowed; any other parent gives false.
                    var holderExtender = routePointObject.Parent as IObjectHolderExtender;
                    if (holderExtender != null)
                        return !holderExtender.AllowSavingToServer;
                }
                return false;
            }
        }
    }

    /// <summary>
    /// Контроллер для формы пункта маршрута "Резолюция"
    /// </summary>
    public class ResolutionRoutePointPartialObjectController : EDMS_RoutePointPartialObjectController
    {
        /// <summary>
        /// Hidden property tag on the point object that stores the SendToAuthor choice. It is
        /// written in BeforeSave and read in _InitializeForm and FillRosolutionViceData.
        /// </summary>
        public static DS.TPropertyTag _SendToAuthorHiddenTag = PropertyTag.FromString("0x8091000B"); // отправлять ли задачу контролеру

        public ResolutionRoutePointPartialObjectController(IFormInfo formInfo,
            ApplicationController ApplicationController, PartialFormModel partialFormModel)
            : base(formInfo, ApplicationController, partialFormModel)
        {
        }

	    /// <summary>
	    /// Вызывается перед загрузкой объекта
	    /// </summary>
        public override void BeforeLoad()
        {
            // Sets the creation date to local now only when none is stored, before base.BeforeLoad
            // runs, so the base load already sees a value.
            if (!_PartialFormModel.ObjectHolder[EDMS_Resolution.Attributes.EDMS_FIELD_DATE_CREATION.Tag].Exists)
                _PartialFormModel.ObjectHolder[EDMS_Resolution.Attributes.EDMS_FIELD_DATE_CREATION.Tag].DateValue =
                    DateTime.Now;

			base.BeforeLoad();
        }

	    /// <summary>
	    /// Инициализирует информацию для формы с помощью хелпера пункта маршрута
	    /// </summary>
	    /// <param name="routeHelper">Объект, предоставляющий информацию о пункте маршрута</param>
		protected override void _InitializeForm(WebRoutePointHelper routeHelper)
		{
			// Base initialisation runs first; the flags below are then added to the same partial
			// property set.
			base._InitializeForm(routeHelper);

            _PartialFormModel.SetPartialPropertyValue(BaseRoutePoint.FormUniqueName,
                                                     "IsStartRouteButtonVisible",
                                                     routeHelper.IsStartRouteButtonVisible);

            // Example: enabled form, member flag true and inactive route give true; activating the
            // route turns it false.
            bool sendToAuthorEnabled = routeHelper.IsFormEnabled &&
                                       routeHelper.SendTaskBehalfAnotherPersonMember &&
                                       !routeHelper.IsRouteActive;

            _PartialFormModel.SetPartialPropertyValue(BaseRoutePoint.FormUniqueName,
                                                      "SendToAuthorEnabled",
                                                      sendToAuthorEnabled);

            bool canChangeAuthorValue = routeHelper.CanChangeAuthorValue;
            _PartialFormModel.SetPartialPropertyValue(BaseRoutePoint.FormUniqueName,
                                                      "SendToAuthorVisible",
                                                      canChangeAuthorValue);
            
            // A stored value wins; otherwise the default is true, matching the ?? true fallback in
            // BeforeSave.
            if (_PartialFormModel.ObjectHolder[_SendToAuthorHiddenTag].Exists)//если у объекта уже задано получать ли контроллеру
                _PartialFormModel.SetPartialPropertyValue(BaseRoutePoint.FormUniqueName,
                                                          "SendToAuthor",
                                                          _PartialFormModel.ObjectHolder[_SendToAuthorHiddenTag].BoolValue);
            else
                _PartialFormModel.SetPartialPropertyValue(BaseRoutePoint.FormUniqueName,
                                                          "SendToAuthor",
                                                          true);

            //если нет следующих точек, то запрещаем действие Согласен
            if (!_PartialFormModel.ObjectHolder[RoutePoint.Attributes.NextRoutePoints.Tag].Exists)
                _PartialFormModel.SetPartialPropertyValue(BaseRoutePoint.FormUniqueName,
                                                          "IsAgreeButtonDisabled",
                                                          true);
		}

        /// <summary>
        /// Вызывается перед сохранением объекта
        /// </summary>
        public override void BeforeSave()
        {
            base.BeforeSave();

            // Copies the client's choice into the object before the base save is persisted by the
            // caller; a missing value is saved as true.
            bool sendToAuthorValue = _PartialFormModel.GetPartialPropertyBoolValue(BaseRoutePoint.FormUniqueName, "SendToAuthor") ?? true;
            _PartialFormModel.ObjectHolder[_SendToAuthorHiddenTag].BoolValue = sendToAuthorValue;
        }

        /// <summary>
        /// Вызывается после сохранения объекта
        /// </summary>
        public override void AfterSave()
        {
            base.AfterSave();

            // Comparing the nullable value with true treats a missing start-route flag as false.
            if (_PartialFormModel.GetPartialPropertyBoolValue(BaseRoutePoint.FormUniqueName, RouteControlPartialFormInfo.StartRoutePropertyName) == true)
            {
                // Reopens the saved point by OID, so _StartRoute works on the stored data rather
                // than the form's holder.
                using (IObjectHolder routePointObject = _PartialFormModel.JalmeZoSession.OpenObject(_PartialFormModel.ObjectOID.ToOID()))
                {
                    _StartRoute(routePointObject);
                }
            }
        }

        /// <summary>
        /// Запускает маршрут
        /// </summary>
        /// <param name="routePointObjectHolder">Контейнер с данными о пункте маршрута</param>
        private static void _StartRoute(IObjectHolder routePointObjectHolder)
        {
            // Without a Route attribute nothing is filled and no route is started.
            if (!routePointObjectHolder[RoutePoint.Attributes.Route.Tag].Exists)
                return;

            using (IObjectHolder routeObject = routePointObjectHolder[RoutePoint.Attributes.Route.Tag].OpenObject())
            {
                // Both the route's points and its linked document must exist; otherwise the method
                // returns before any data is written.
                if (!routeObject[Route.Attributes.RoutePoints.Tag].Exists ||
                    !routeObject[Route.Attributes.LinkedDocument.Tag].Exists)
                    return;

                // Fills the resolution data before starting; its boolean result is not used here.
                FillRosolutionViceData(routePointObjectHolder);

                using (WebRouteManager webRouteManager = new WebRouteManager(routePointObjectHolder.Session))
                {
                    DS.OID linkedDocument = routeObject[Route.Attributes.LinkedDocument.Tag].OID;
                    // Starts the route for its linked document, using the route object's id.
                    webRouteManager.StartRoute(linkedDocument, routeObject.Id);
                }
            }
        }

        /// <summary>
        /// Заполнение ключевых полей Резолюции
        /// </summary>
        public static bool FillRosolutionViceData(IObjectHolder routePointObjectHolder)
        {
            // Acts only when SendToAuthor was explicitly saved as false; an absent or true value
            // returns false without changes.
            if (!routePointObjectHolder[_SendToAuthorHiddenTag].Exists ||
                 routePointObjectHolder[_SendToAuthorHiddenTag].BoolValue)
                return false;

            // Marks the point as agreed and stamps its finish date with the session's UTC time
            // converted to local time.
            routePointObjectHolder[EDMS_Routes_VisePoint.CoordinationResult].OID = Result.AgreeOID;
            routePointObjectHolder[RoutePoint.Attributes.FinishDate.Tag].DateValue =
                routePointObjectHolder.Session.Session.UTCTime.ToLocalTime();

            // Existing content is kept; the method still returns true because the result and date
            // were already written.
            if (routePointObjectHolder[RoutePoint.Attributes.Content.Tag].Exists)
                return true;
            
            //резолюцию из следующих пунктов
            using (IObjectContainer container = routePointObjectHolder[RoutePoint.Attributes.NextRoutePoints.Tag].OpenChildrenObjectsContainer())
            {
                // With no content, a default resolution text is generated from the next route
                // points container.
                routePointObjectHolder[RoutePoint.Attributes.Content.Tag].StringValue = ResolutionPointHelper.DefaultResolutionText(container);
            }

            return true;
        }
    }
}
