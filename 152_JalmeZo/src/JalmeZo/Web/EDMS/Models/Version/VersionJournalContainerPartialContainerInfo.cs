/*
 * Describes a container shown at the bottom of documents in the "Document with version" category.
 * It displays the versions journal attribute through the EDMS controller's VersionJournalControl
 * action. Its name and description come from the Version Resource class, and its tag and attribute
 * name both come from the versions-management schema's VersionsJournal attribute. Unlike the
 * resolution and tasks-panel containers, it does not implement IFormInfoUserGroup and names no
 * user groups.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules.Containers;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Modules.ToolBar;
using System;

namespace JalmeZo.Web.EDMS.Models.Version
{
    public class VersionJournalContainerPartialContainerInfo : IPartialContainerInfo, IToolBarInfo, JalmeZo.Web.Modules.IControllerFormInfo
    {
        #region Имя формы

        /// <summary>
        /// Static full type name, returned by UniqueName; renaming or moving the class changes it.
        /// </summary>
        public static string FormUniqueName = typeof(VersionJournalContainerPartialContainerInfo).FullName;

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

        #endregion IPartialFormInfo

        #region IBaseFormInfo

        /// <summary>
        /// Имя формы
        /// </summary>
        public string Name
        {
            // Resolved through the Version Resource's ResourceManager on each read, using
            // Resource.Culture when it is set.
            get { return Resource.VersionContainerControlName; }
        }

        /// <summary>
        /// Описание формы
        /// </summary>
        public string Description
        {
            get { return Resource.VersionContainerControlDescription; }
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
            get { return "/Content/Temp/JalmeZo.Web.EDMS.Content.images.newVersion_16.png"; }
        }

        /// <summary>
        /// Позиция на форме
        /// </summary>
        public int PositionIndex
        {
            // The same ordering value, 6, as the resolution container.
            get { return 6; }
        }

        #endregion IBaseFormInfo

        #region ICategoryInfoCollection

        public string[] CategoryNames
        {
            get
            {
                return new string[]
                {
                    "JalmeZo.Business logic.Document with version"
                };
            }
        }

        #endregion ICategoryInfoCollection

        #region IFormInfo

        public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel partialFormModel)
        {
            // Returns null; no form controller object is built for this container.
            return null;
        }

        #endregion IFormInfo

        #region IPartialContainerInfo

        /// <summary>
        /// Тег контейнера
        /// </summary>
        public string ContainerTag
        {
            // Both the tag and the name come from the same schema attribute, so they cannot drift
            // apart, whereas the resolution and tasks-panel containers hard-code the attribute
            // name.
            get { return Dravodor.JalmeZo.ApplicationServer.VersionsManagement.Schema.Object.Attributes.VersionsJournal.Tag.ToStringRepresentation(); }
        }

        /// <summary>
        /// Наименование атрибута, отображаемого контейнером
        /// </summary>
        public string ContainerAttributeName
        {
            get { return Dravodor.JalmeZo.ApplicationServer.VersionsManagement.Schema.Object.Attributes.VersionsJournal.Name; }
        }

        public string ControllerName
        {
            get { return "EDMS"; }
        }

        public string ActionName
        {
            // With ControllerName this gives the EDMS controller's VersionJournalControl action.
            get { return "VersionJournalControl"; }
        }

        public bool ShowInLoad
        {
            get { return false; }
        }

        #endregion IPartialContainerInfo
    }
}
