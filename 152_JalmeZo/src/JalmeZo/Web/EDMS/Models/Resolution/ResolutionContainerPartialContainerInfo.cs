/*
 * Describes a container shown at the bottom of forms for objects in the "Object with resolutions"
 * category. Its name and description come from resources, its tag from the resolution document
 * schema's Resolutions attribute, and its rendering route from the EDMS controller's
 * ResolutionContainerControl action. Its view and toolbar addresses are empty, its controller
 * factory returns null, and it names three user groups through UserGroups.
 */
using DS;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules.Containers;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Modules.ToolBar;
using System;

namespace JalmeZo.Web.EDMS.Models.Resolution
{
    public class ResolutionContainerPartialContainerInfo : IPartialContainerInfo, IToolBarInfo, IFormInfoUserGroup, JalmeZo.Web.Modules.IControllerFormInfo
    {
        #region Имя формы
        /// <summary>
        /// Static and computed once from the type's full name; UniqueName returns it, so renaming
        /// or moving the class changes the form's identifier.
        /// </summary>
        public static string FormUniqueName = typeof(ResolutionContainerPartialContainerInfo).FullName;
        #endregion Имя формы

        #region IToolBarInfo
        /// <summary>
        /// Адрес тулбара
        /// </summary>
        public string ToolBarUrl
        {
            // Empty string: no toolbar address is supplied for this container.
            get { return string.Empty; }
        }
        #endregion IToolBarInfo

        #region IPartialFormInfo
        /// <summary>
        /// Адрес View формы
        /// </summary>
        public string URL
        {
            // Empty view address; this class names a controller action through ControllerName and
            // ActionName rather than a view path.
            get { return string.Empty; }
        }
        /// <summary>
        /// Позиция на форме
        /// </summary>
        public PositionEnum Position
        {
            get { return PositionEnum.Bottom; }
        }
        #endregion IPartialFormInfo

        #region IBaseFormInfo
        /// <summary>
        /// Имя формы
        /// </summary>
        public string Name
        {
            get { return Resources.ResolutionContainerName; }
        }
        /// <summary>
        /// Описание формы
        /// </summary>
        public string Description
        {
            get { return Resources.ResolutionContainerDescription; }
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
            get { return "/Content/Temp/JalmeZo.Web.EDMS.Content.Images.Resolution_16x16.png"; }
        }
        /// <summary>
        /// Позиция на форме
        /// </summary>
        public int PositionIndex
        {
            get { return 6; }
        }
        #endregion IBaseFormInfo

        #region ICategoryInfoCollection
        public string[] CategoryNames
        {
            // A new array is built on each read, so a caller that changes it does not affect later
            // reads.
            get { return new string[] { "JalmeZo.EDMS.Object with resolutions" }; }
        }
        #endregion ICategoryInfoCollection

        #region IFormInfo
        /// <param name="applicationController">Контроллер приложения, в котором будет создана форма</param>
        /// <param name="partialFormModel">Объект, с которым связана форма</param>
        /// <returns>Созданный контроллер формы</returns>
        public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel partialFormModel)
        {
            // Returns null: no form controller object is created for this container.
            return null;
        }
        #endregion IFormInfo

        #region IPartialContainerInfo
        /// <summary>
        /// Тег контейнера
        /// </summary>
        public string ContainerTag
        {
            // The tag is the string form of the schema's Resolutions attribute tag;
            // ContainerAttributeName below is a separate literal and is not derived from it.
            get { return Dravodor.JalmeZo.ExternalModules.EDMS.Schema.ResolutionDocument.Attributes.Resolutions.Tag.ToStringRepresentation(); }
        }
        /// <summary>
        /// Наименование атрибута, отображаемого контейнером
        /// </summary>
        public string ContainerAttributeName
        {
            get { return "EDMS_RESOLUTION"; }
        }
        public string ControllerName
        {
            // Together with ActionName this gives the EDMS controller's ResolutionContainerControl
            // action.
            get { return "EDMS"; }
        }
        public string ActionName
        {
            get { return "ResolutionContainerControl"; }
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
                // A new array on each read, holding the Registers, CanSetResolution and
                // CanPrepareResolution entries of Groups.
                return new OID[]
                {
                    Groups.Registers,
                    Groups.CanSetResolution,
                    Groups.CanPrepareResolution
                };
            }
        }
        #endregion IPartialContainerInfo
    }
}
