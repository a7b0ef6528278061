using System.Web.Mvc;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.EDMS.Plugins.Interfaces.Routes;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules;
using JalmeZo.Web.Modules.DocumentCard;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Routes.Models.RoutePoint;
using JalmeZo.Web.Routes.Models.Route;
using IFormInfo = JalmeZo.Web.Modules.Forms.IFormInfo;

namespace JalmeZo.Web.Routes.Models.Resolution
{
    /// <summary>
    /// Класс, описывающий представление резолюции.
    /// </summary>
    public class ResolutionPreviewBarActionFormInfo : ILiteViewPartialDocumentCardInfo, IFormInfoOverride
    {
        #region Constants

        /// <summary>
        /// Название формы
        /// </summary>
        public static string FormUniqueName = typeof (ResolutionPreviewBarActionFormInfo).FullName;

        /// <summary>
        /// Содержимое резолюции.
        /// </summary>
        public static string ResolutionContent = "ResolutionContent";

        /// <summary>
        /// Исполнитель.
        /// </summary>
        public static string Executors = "Executors";

        /// <summary>
        /// Дата исполнения.
        /// </summary>
        public static string ExecutionDate = "ExecutionDate";

        /// <summary>
        /// Согласователи резюме
        /// </summary>
        public static string AgreementExecutors = "AgreementExecutors";

        /// <summary>
        /// Позиции согласователей
        /// </summary>
        public static string AgreementExecutorsPosition = "AgreementExecutorsPosition";

        #endregion

        #region IFormInfo Members

        /// <summary>
        /// Возвращает локализованное имя формы.
        /// </summary>
        public string Name
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Возвращает локализованное описание формы.
        /// </summary>
        public string Description
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Возвращает уникальное имя формы.
        /// </summary>
        public string UniqueName
        {
            // Form properties are keyed by this full type name, so renaming or moving the class
            // breaks the stored values.
            get { return FormUniqueName; }
        }

        /// <summary>
        /// Возвращает путь к иконке формы.
        /// </summary>
        public string Icon
        {
            get
            {
                return "";
            }
        }

        /// <summary>
        /// Возвращает массив имен категорий, для объектов которых может использоваться форма.
        /// </summary>
        /// <remarks>
        /// Пустой массив означает, что форма может использоваться для любых объектов.
        /// </remarks>
        public string[] CategoryNames
        {
            get
            {
                // Limits the form to route-document objects; an empty array here would allow every
                // category.
                return new[] { "JalmeZo.Business logic.Routes.Document" };
            }
        }

        /// <summary>
        /// Создает контроллер для формы.
        /// </summary>
        /// <param name="applicationController">Контроллер всего приложения.</param>
        /// <param name="objectModel">Модель объекта.</param>
        /// <returns>Контроллер формы.</returns>
        public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel objectModel)
        {
            // A new controller is created for each call; it shares this info object and the given
            // model.
            return new ResolutionPreviewBarActionFormController (this, applicationController, objectModel);
        }

        /// <summary>
        /// Возвращает путь URL к представлению формы.
        /// </summary>
        public string URL
        {
            get
            {
                return "~/Views/Resolution/_ResolutionPreviewControl.cshtml";
            }
        }

        /// <summary>
        /// Предпочтительное отображение формы.
        /// </summary>
        public PositionEnum Position
        {
            get
            {
                return PositionEnum.Lite;
            }
        }

        /// <summary>
        /// Возвращает числовой индекс, определяющий порядок формы относительно других форм, у которых тоже установлено значение этого свойства.
        /// </summary>
        public int PositionIndex
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Возвращает имена форм, которые перекрывает данная
        /// </summary>
        public string[] OverridenFromsUniqueNames
        {
            get
            {
                // This form replaces the general route preview form, so only one of the two is
                // shown.
                return new[] { typeof(RoutePreviewBarActionFormInfo).FullName };
            }
        }

        #endregion
    }

    /// <summary>
    /// Контроллер для формы действий "Решение" в строке предпросмотра
    /// </summary>
    internal class ResolutionPreviewBarActionFormController : BasePartialViewObjectController
    {
        public ResolutionPreviewBarActionFormController(IFormInfo formInfo, ApplicationController ApplicationController, PartialFormModel partialFormModel)
            : base(formInfo, ApplicationController, partialFormModel)
        {

        }

        /// <summary>
        /// Вызывается перед загрузкой формы
        /// </summary>
        public override void BeforeLoad()
        {
            base.BeforeLoad();

            // Partial properties are filled before load so the view reads current route point
            // data.
            _ReloadResolutionPointState();
        }

        /// <summary>
        /// Вызывается после сохранения формы
        /// </summary>
        public override void AfterSave()
        {
            base.AfterSave();

            // Reloading after save makes the panel show what the server stored, not what was
            // posted.
            _ReloadResolutionPointState();
        }

        /// <summary>
        /// Перезагружает состояние резолюции
        /// </summary>
        private void _ReloadResolutionPointState()
        {
            // Does nothing unless the opened object is a resolution point, so other route types
            // keep the values they already have.
            if (!WebRouteHelper.IsResolutionPoint(_PartialFormModel.JalmeZoSession, _PartialFormModel.OpeningOID.ToOID()))
                return;

            using (ResolutionWebRoutePointHelper webRoutePointHelper =
                new ResolutionWebRoutePointHelper(_PartialFormModel.JalmeZoSession, _PartialFormModel.OpeningOID.ToOID()))
            {
                // UpdateControlsState must run before the button flags and field values are read
                // from the helper.
                webRoutePointHelper.UpdateControlsState();
                _PartialFormModel.SetPartialPropertyValue(BaseRoutePoint.FormUniqueName,
                    "IsAgreeButtonVisible",
                    webRoutePointHelper.IsAgreeButtonVisible);
                _PartialFormModel.SetPartialPropertyValue(BaseRoutePoint.FormUniqueName,
                    "IsNotAgreeButtonVisible",
                    webRoutePointHelper.IsNotAgreeButtonVisible);
                _PartialFormModel.SetPartialPropertyValue(ResolutionPreviewBarActionFormInfo.FormUniqueName,
                    ResolutionPreviewBarActionFormInfo.ResolutionContent, webRoutePointHelper.Content);
                // Executor OIDs are stored as strings, matching what the executors edit control
                // posts back.
                _PartialFormModel.SetPartialPropertyValue(ResolutionPreviewBarActionFormInfo.FormUniqueName,
                    ResolutionPreviewBarActionFormInfo.Executors,
                    Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToStrings(webRoutePointHelper.ExecutorsOIDs));
                _PartialFormModel.SetPartialPropertyValue(ResolutionPreviewBarActionFormInfo.FormUniqueName,
                    ResolutionPreviewBarActionFormInfo.ExecutionDate,
                    webRoutePointHelper.ExecutionDate);

                // The agreement data is refreshed separately and only before the two approver
                // arrays are read.
                webRoutePointHelper.UpdateAgrementInfo();
                _PartialFormModel.SetPartialPropertyValue(ResolutionPreviewBarActionFormInfo.FormUniqueName,
                    ResolutionPreviewBarActionFormInfo.AgreementExecutors,
                    webRoutePointHelper.AgreementExecutors);
                _PartialFormModel.SetPartialPropertyValue(ResolutionPreviewBarActionFormInfo.FormUniqueName,
                    ResolutionPreviewBarActionFormInfo.AgreementExecutorsPosition,
                    webRoutePointHelper.AgreementExecutorsPosition);
            }
        }
    }
}
