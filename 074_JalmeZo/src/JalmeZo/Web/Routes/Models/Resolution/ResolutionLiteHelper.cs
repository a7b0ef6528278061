/*
 * Builds the settings for the lite-mode resolution form. It decides whether the form may be shown
 * and lazily creates the settings for the content, executors and execution-date fields. Initialize
 * must run before CanSeeForm is read, because _RouteOID is assigned only there; otherwise it keeps
 * its default value. Field values come from partial properties stored under
 * ResolutionPreviewBarActionFormInfo.FormUniqueName. In the shown code,
 * ResolutionPreviewBarActionFormController fills them before load and after save, and CanEdit
 * reads the "IsAgreeButtonVisible" flag that the same controller writes.
 */
using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Restriction;
using Dravodor.TemplateLibrary;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Models;
using JalmeZo.Web.Routes.Models.Route;
using JalmeZo.Web.Routes.Models.RoutePoint;
using JalmeZo.Web.SimpleControls.Helpers;
using JalmeZo.Web.SimpleControls.Model;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.HumanResources;
using System.Web.Mvc;
using Restriction = Dravodor.JalmeZo.ObjectModel.Data.Restriction;

namespace JalmeZo.Web.Routes.Models.Resolution
{
    /// <summary>
    /// Класс, содержащий методы-помощники по работе с формой установки резолюции
    /// </summary>
    public class ResolutionLiteHelper : IDisposable
    {
        private readonly IJalmeZoSession _JalmeZoSession;
        private readonly PartialFormModel _PartialFormModel;
        private readonly WebClientSettings _WebClientSettings;
        /// <summary>
        /// Route found for the opening object by Initialize; an empty or unspecified value means no
        /// route exists, which makes _IsValid and CanSeeForm false.
        /// </summary>
        private DS.OID _RouteOID;
        /// <summary>
        /// Created by Initialize only when the form is visible and a route was found; released and
        /// cleared in Dispose.
        /// </summary>
        private WebRouteHelper _WebRouteHelper;
        /// <summary>
        /// Cached settings: each is built on the first read of its property and reused for the life
        /// of this helper.
        /// </summary>
        private SimpleControlSettings _ResolutionContentSettings;
        private SimpleControlSettings _ExecutorsSettings;
        private SimpleControlSettings _ExecutionDateSettings;

        /// <summary>
        /// Создает экземпляр класса
        /// </summary>
        public ResolutionLiteHelper(IJalmeZoSession jalmeZoSession, WebClientSettings webClientSettings,
            PartialFormModel partialFormModel)
        {
            _JalmeZoSession = jalmeZoSession;
            _PartialFormModel = partialFormModel;
            _WebClientSettings = webClientSettings;
        }

        /// <summary>
        /// Определяет, существует ли документ-маршрут для вида резолюции, которую мы хотим отобразить
        /// </summary>
        public void Initialize()
        {
            // Skips the route lookup entirely when the form cannot be shown in lite mode, so
            // _RouteOID stays at its default.
            if (!_CanSeeForm)
                return;

            _RouteOID = WebRouteHelper.GetRouteOID(_JalmeZoSession, _PartialFormModel.OpeningOID.ToOID());
            // With no route, no WebRouteHelper is created and _WebRouteHelper stays null.
            if (!_IsValid)
                return;

            _WebRouteHelper = new WebRouteHelper(_JalmeZoSession, _PartialFormModel) { RouteOID = _RouteOID };
        }

        /// <summary>
        /// Определяет, существует ли маршрут, в котором еть пункт маршрута-резолюция
        /// </summary>
        private bool _IsValid
        {
            get { return !_RouteOID.IsEmptyOrUnspecified(); }
        }

        /// <summary>
        /// Определяет, может ли форма отображаться на клиенте
        /// </summary>
        private bool _CanSeeForm
        {
            // True only in lite mode and only when the opening object is a different object from
            // the form's own object; opening the object itself hides the form.
            get { return _WebClientSettings.LiteMode && !_PartialFormModel.OpeningOID.ToOID().IsEquals(_PartialFormModel.ObjectOID.ToOID()); }
        }

        /// <summary>
        /// Определяет, может ли форма отображаться на клиенте (берет вид рассмотрения, а не исполнения - для тех у кого настроено)
        /// </summary>
        public bool CanSeeForm
        {
            // Both conditions must hold: the form is visible in lite mode and Initialize found a
            // route.
            get { return _CanSeeForm && _IsValid; }
        }

        /// <summary>
        /// Настройки для редактируемого поля резюмэ 
        /// </summary>
        public SimpleControlSettings ResolutionContentSettings
        {
            get
            {
                // The numeric argument passed to the builder here is 30; for the execution-date
                // field it is 64.
                if (_ResolutionContentSettings == null)
                    _ResolutionContentSettings = SimpleControlSettingsBuilder.Create(_PartialFormModel,
                        ResolutionPreviewBarActionFormInfo.FormUniqueName, ResolutionPreviewBarActionFormInfo.ResolutionContent, 30);

                return _ResolutionContentSettings;
            }
        }

        /// <summary>
        /// Настройки для настройки редактируемого поля исполнитель
        /// </summary>
        public SimpleControlSettings ExecutorsSettings
        {
            get
            {
                if (_ExecutorsSettings == null)
                {
                    //получаем описание полей
                    ICategoryDescriptionHolder employeeDictionary = _JalmeZoSession.CategoriesManager.FindCategories(new[] { EmployeeDictionary.Category.Name })[0];
                    // Takes the description of the Employees attribute from the first category
                    // returned for the employee dictionary name; its contained category becomes
                    // the CategoryOID of the reference editor.
                    IAttributeDescriptionHolder attributeDescriptionHolder = employeeDictionary[EmployeeDictionary.Attributes.Employees.Tag];

                    //создаем настройки для сложного редактируемого поля
                    var objectReferenceControlSettings = new ObjectReferenceEditControlSettings
                    {
                        ObjectOID = _PartialFormModel.OpeningOID,
                        CategoryOID = attributeDescriptionHolder.AttributeDescription.ContainedCategoryOID.ToStringRepresentation(),
                        AttributeDescription = attributeDescriptionHolder.AttributeDescription,
                        DictionaryOID = Dravodor.JalmeZo.ExternalModules.BusinessLogic.HumanResources.UserDictionary.OID.ToStringRepresentation()
                    };
                    // Limits selection to users and groups of the actors dictionary for this
                    // session; the restriction is sent to the client as a JS string.
                    TableRestriction restriction = Restriction.UsersAndGroups.GetUserGroupRestriction(
                        Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID,
                        _JalmeZoSession);

                    objectReferenceControlSettings.Restriction = restriction.ToJSString();
                    // Pre-fills the editor with the current Executors partial value; the
                    // controller stores it as a string array of OIDs converted from the point's
                    // executors.
                    object propertyValue = _PartialFormModel.GetPartialPropertyValue(
                        ResolutionPreviewBarActionFormInfo.FormUniqueName,
                        ResolutionPreviewBarActionFormInfo.Executors);
                    objectReferenceControlSettings.Property = propertyValue;
                    // Names the input so that a post back binds into partial properties. For
                    // example, it gives
                    // "PartialProperties[JalmeZo.Web.Routes.Models.Resolution.ResolutionPreviewBarActionFormInfo][Executors]",
                    // since FormUniqueName is the type's full name.
                    objectReferenceControlSettings.PropertyName = string.Format("PartialProperties[{0}][{1}]",
                        ResolutionPreviewBarActionFormInfo.FormUniqueName,
                        ResolutionPreviewBarActionFormInfo.Executors);

                    _ExecutorsSettings = objectReferenceControlSettings;
                }

                return _ExecutorsSettings;
            }
        }


        /// <summary>
        /// Настройки для редактируемого поля Дата исполнения
        /// </summary>
        public SimpleControlSettings ExecutionDateSettings
        {
            get
            {
                if (_ExecutionDateSettings == null)
                    _ExecutionDateSettings = SimpleControlSettingsBuilder.Create(_PartialFormModel,
                        ResolutionPreviewBarActionFormInfo.FormUniqueName,
                        ResolutionPreviewBarActionFormInfo.ExecutionDate, 64);

                return _ExecutionDateSettings;
            }
        }

        /// <summary>
        /// ФИО согласователя
        /// </summary>
        public string[] AgreementExecutors
        {
            // The `as` cast yields null when the value is missing or is not a string array, so
            // callers must handle null.
            get { return _PartialFormModel.GetPartialPropertyValue(ResolutionPreviewBarActionFormInfo.FormUniqueName,
                        ResolutionPreviewBarActionFormInfo.AgreementExecutors) as string[]; }
        }

        /// <summary>
        /// Положения согласователей
        /// </summary>
        public bool[] AgreementExecutorsPosition
        {
            get
            {
                // Null under the same conditions as AgreementExecutors; positions are meant to
                // line up with those names by index.
                return _PartialFormModel.GetPartialPropertyValue(ResolutionPreviewBarActionFormInfo.FormUniqueName, ResolutionPreviewBarActionFormInfo.AgreementExecutorsPosition) as bool[];
            }
        }
        
        /// <summary>
        /// Прав ли текущий пользователь на редактирование
        /// </summary>
        public bool CanEdit
        {
            // The flag is written under BaseRoutePoint.FormUniqueName, not under this form's name;
            // a missing value counts as no edit rights.
            get { return _PartialFormModel.GetPartialPropertyBoolValue(BaseRoutePoint.FormUniqueName, "IsAgreeButtonVisible") ?? false; }
        }

        #region IDisposable Members

        /// <summary>
        /// Освобождает все ссылки
        /// </summary>
        public void Dispose()
        {
            // Releases the route helper and sets the field to null, so a second Dispose finds
            // nothing left to release.
            Disposable.TryDisposeAndClear(ref _WebRouteHelper);
        }

        #endregion
    }
}
