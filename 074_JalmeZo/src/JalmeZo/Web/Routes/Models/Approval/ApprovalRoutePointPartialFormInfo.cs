using JalmeZo.Web.Controllers;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Routes.Models.Execution;
using JalmeZo.Web.Modules.ToolBar;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Coordination.Schema;

namespace JalmeZo.Web.Routes.Models.Approval
{

    /// <summary>
    /// Класс, содержащий информацию о форме "Точка маршрута - Согласование" .
    /// </summary>
    public class ApprovalRoutePointPartialFormInfo : IPartialFormInfo, IFormInfoOverride, IToolBarInfo
    {
        /// <summary>
        /// Название формы, используемое для загрузки формы.
        /// </summary>
        /// <returns></returns>
        public static string FormUniqueName = typeof(ApprovalRoutePointPartialFormInfo).FullName;

        #region Implementation of IFormInfo

        /// <summary>
        /// Пусть до файла формы
        /// </summary>
        public string URL
        {
            // Path of the view for the approval route point.
            get { return "~/Views/Approval/_Show.cshtml"; }
        }

        public PositionEnum Position
        {
            get { return PositionEnum.Left; }
        }

        /// <summary>
        /// Индекс позиции формы.
        /// </summary>
        /// <value></value>
        /// <returns>Возвращает значение, показывающее индекс позиции формы.Если положение не имеет значения, то возвращается -1.</returns>
        public int PositionIndex
        {
            // Position index among the left-hand forms; -1 would mean the position does not
            // matter.
            get { return 1; }
        }

        /// <summary>
        /// Имя формы, используемое для вывода на экран
        /// </summary>
        public string Name
        {
            get { return Resources.ApprovalRoutePointPartialName; }
        }

        /// <summary>
        /// Описание формы, используемое при сообщении об ошибках
        /// </summary>
        public string Description
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Уникальное имя формы, используемое для загрузки формы
        /// </summary>
        public string UniqueName
        {
            get { return FormUniqueName; }
        }

        /// <summary>
        /// Иконка формы, используемая для вывода в заголовке формы
        /// </summary>
        public string Icon
        {
            get { return "/Content/Temp/JalmeZo.Web.DocumentCard.Content.Images.Dictionary_Document_16.png"; }
        }

        /// <summary>
        /// Категории с которыми форма работает, если форма не характерна ни к одной из категорий, то атрибут не указывается
        /// </summary>
        public string[] CategoryNames
        {
            get
            {
                // Must match the approval category name exactly for this form to be chosen.
                return new[]
                {
                    "JalmeZo.EDMS.Approval.Approval",
                };
            }
        }

        /// <summary>
        ///     Создать объект PartialFormController.
        /// </summary>
        /// <returns></returns>
        public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel partialFormModel)
        {
            return new AprovalRoutePointPartialObjectController(this, applicationController, partialFormModel);

        }

        /// <summary>
        /// Replaces the standard object properties form and the execution route point form for
        /// approval objects.
        /// </summary>
        public string[] OverridenFromsUniqueNames
        {
            get
            {
                return new string[]
                {
                    ObjectForm.Models.ObjectProperties.ObjectPropertiesPartialFormInfo.FormUniqueName,
                    ExecutionRoutePointPartialFormInfo.FormUniqueName,
                };
            }
        }
        #endregion

        #region IToolBarInfo Members
        /// <summary>
        /// Путь до файла кнопок на тулбар
        /// </summary>
        public string ToolBarUrl
        {
            // Toolbar view shared with the other route point forms.
            get { return "~/Plugin/JalmeZo.Web.Routes.dll/JalmeZo.Web.Routes.Views.RoutePoint._RoutePointToolBar.cshtml"; }
        }
        #endregion

    }

}
