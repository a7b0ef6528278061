/*
 * Describes a container shown at the bottom of documents in the "Document with tasks panel"
 * routing category. It displays the EDMS_FIELD_DOCUMENT_EXECUTION attribute through the EDMS
 * controller's TasksPanelControl action. Its name and description come from the TasksPanel
 * Resource class, its view and toolbar addresses are empty, it builds no controller object, and
 * UserGroups names a single route-view group.
 */
using DS;
using static Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema.Executions;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.WorkTask;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules.Containers;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Modules.ToolBar;

namespace JalmeZo.Web.EDMS.Models.TasksPanel
{
    public class TasksPanelPartialFormInfo : IPartialContainerInfo, IToolBarInfo, IFormInfoUserGroup, JalmeZo.Web.Modules.IControllerFormInfo
    {
        #region Имя формы

        /// <summary>
        /// Static full type name, returned by UniqueName; renaming or moving the class changes it.
        /// </summary>
        public static string FormUniqueName = typeof(TasksPanelPartialFormInfo).FullName;

        #endregion Имя формы

        #region IToolBarInfo

        /// <summary>
        /// Адрес тулбара
        /// </summary>
        public string ToolBarUrl
        {
            get { return string.Empty; }
        }

        #endregion IToolBarInfo

        #region IPartialFormInfo

        /// <summary>
        /// Адрес View формы
        /// </summary>
        public string URL
        {
            // Empty view address; rendering is named through ControllerName and ActionName
            // instead.
            get { return string.Empty; }
        }

        /// <summary>
        /// Позиция на форме
        /// </summary>
        public PositionEnum Position
        {
            get { return PositionEnum.Bottom; }
        }

        /// <summary>
        /// Позиция на форме
        /// </summary>
        public int PositionIndex
        {
            // Ordering value 8, against 6 for the resolution and version journal containers in
            // this document.
            get { return 8; }
        }

        #endregion IPartialFormInfo

        #region IBaseFormInfo

        /// <summary>
        /// Имя формы
        /// </summary>
        public string Name
        {
            // Looked up through Resource on each read, so the text follows Resource.Culture, or
            // the current UI culture when that is null.
            get { return Resource.TasksPanelContainerControlName; }
        }

        /// <summary>
        /// Описание формы
        /// </summary>
        public string Description
        {
            get { return Resource.TasksPanelContainerControlDescription; }
        }

        /// <summary>
        /// Уникальное имя формы
        /// </summary>
        public string UniqueName
        {
            get { return FormUniqueName; }
        }

        /// <summary>
        /// Иконка формы
        /// </summary>
        public string Icon
        {
            get { return "/Content/Temp/JalmeZo.Web.EDMS.Content.Images.node_16x16.png"; }
        }

        #endregion IBaseFormInfo

        #region ICategoryInfoCollection

        public string[] CategoryNames
        {
            get
            {
                // A new one-element array on each read.
                return new string[]
                {
                    "JalmeZo.EDMS.Routing documents.Document with tasks panel"
                };
            }
        }

        #endregion ICategoryInfoCollection

        #region IFormInfo

        public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel partialFormModel)
        {
            // Returns null; no form controller object is created for this container.
            return null;
        }

        #endregion IFormInfo

        #region IPartialContainerInfo

        /// <summary>
        /// Тег контейнера
        /// </summary>
        public string ContainerTag
        {
            // The tag is derived from the schema attribute, while ContainerAttributeName below
            // repeats the attribute's name as a literal; the two are not linked in code.
            get { return DocumentWithTasksPanel.Attributes.EDMS_FIELD_DOCUMENT_EXECUTION.Tag.ToStringRepresentation(); }
        }

        /// <summary>
        /// Наименование атрибута, отображаемого контейнером
        /// </summary>
        public string ContainerAttributeName
        {
            get { return "EDMS_FIELD_DOCUMENT_EXECUTION"; }
        }

        public string ControllerName
        {
            get { return "EDMS"; }
        }

        public string ActionName
        {
            // With ControllerName this gives the EDMS controller's TasksPanelControl action.
            get { return "TasksPanelControl"; }
        }

        public bool ShowInLoad
        {
            get { return false; }
        }

        /// <summary>
        /// Группы
        /// </summary>
        public OID[] UserGroups
        {
            get 
            {
                // A one-element array built on each read, holding GroupRouteViewAllRoutesOID from
                // the routes schema's group objects.
                return new OID[]
                {
                    Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Groups.Objects.GroupRouteViewAllRoutesOID
                };
            }
        }

        #endregion IPartialContainerInfo
    }
}
