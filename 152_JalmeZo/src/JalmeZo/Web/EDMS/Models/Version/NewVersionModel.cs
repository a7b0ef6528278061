/*
 * Opens a document from the session and wraps it in a NewDataVersionHelper that is initialized at
 * construction and used to create a new version. Two lazily built ObjectContainerSettings describe
 * selectable lists of the project's attachments and of the user's attachments. Each list is seeded
 * with the OIDs currently held in the helper's matching container. CreateVersion hands the chosen
 * OIDs and a description to the helper, and Dispose releases the helper and then the document.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
using System;
using JalmeZo.Web.Extenders;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.Versioning.Plugin.Data;

namespace JalmeZo.Web.EDMS.Models.Version
{
    public class NewVersionModel : IDisposable
    {
        #region Конструкторы

        /// <summary>
        /// Конструктор модели
        /// </summary>
        /// <param name="jalmeZoSession">JalmeZo-сессия</param>
        /// <param name="documentOID">OID документа</param>
        public NewVersionModel(IJalmeZoSession jalmeZoSession, DS.OID documentOID)
        {
            // The opened object holder is owned by this model and released in Dispose.
            Document = jalmeZoSession.OpenObject(documentOID);
            // The helper wraps the same holder, so it must be created after Document is set.
            _VersionHelper = new NewDataVersionHelper(Document);
            // Всегда инициализировать помощник, так как, если будет вызыван метод Init, то при вызоже метода VersionHelper.Init() будет вызван exception
            _VersionHelper.Initialize();
        }

        #endregion Конструкторы

        #region Свойства
        /// <summary>
        /// Объект документа
        /// </summary>
        public IObjectHolder Document { get; private set; }

        /// <summary>
        /// Информация о последней версии
        /// </summary>
        public string VersionText
        {
            get
            {
                // Read straight from the helper with no null check, so the helper must still be
                // live; after Dispose it is null and this read throws NullReferenceException.
                return _VersionHelper.VersionText;
            }
        }

        #endregion Свойства

        #region Свойства объектных контейнеров

        /// <summary>
        /// Вложения проекта документа
        /// </summary>
        public ObjectContainerSettings ProjectAttachmentsObjectContainerSettings
        {
            get
            {
                // Built once and cached; while the helper is null it is not built and the property
                // returns null.
                if (_ProjectAttachmentsObjectContainerSettings == null && _VersionHelper != null)
                {
                    // An empty default, so ToSplitString still receives an array when the helper
                    // has no project container.
                    DS.OID[] detachedAttachmentsOIDs = new DS.OID[0];
                    if (_VersionHelper.ProjectContainer != null)
                    {
                        // Takes the container's current OIDs with the same arguments that the user
                        // list below uses.
                        detachedAttachmentsOIDs = _VersionHelper.ProjectContainer.GetObjectOIDs(0, true);
                    }
                    // A multi-select list with checkboxes and no search panel. DontOpenObjects is
                    // set here but not in the user-attachments settings, and DetachedOIDs come
                    // from the project container.
                    _ProjectAttachmentsObjectContainerSettings = new ObjectContainerSettings
                    {
                        PrefixID = "ProjectAttachmentsSelectContianer",
                        DetachedOIDs = detachedAttachmentsOIDs.ToSplitString(),
                        ShowCheckbox = true,
                        SingleSelect = false,
                        DontOpenObjects = true,
                        DontUseReaded = true,
                        ShowSearchPanel = false,
                        ColumnSettings = new[]
                        {
                            new ObjectContainerColumnSettings
                            {
                                // Two columns: the object category at width 24 and the display
                                // name at width 240.
                                Columns = new []
                                {
                                    new ColumnSettings { Tag = PropertyTags.ObjectCategoryOID.ToStringRepresentation(), Width = "24" }, 
                                    new ColumnSettings { Tag = PropertyTags.DisplayName.ToStringRepresentation(), Width = "240", Title = "Длиное имя"}
                                },
                                ShowCheckbox = true,
                                AutoSize = true
                            }
                        }
                    };
                }
                return _ProjectAttachmentsObjectContainerSettings;
            }
        }

        /// <summary>
        /// Создание версии
        /// </summary>
        /// <param name="userSelectedAttachmentsOIDs">Выбранные вложения новой версии</param>
        /// <param name="projectSelectedAttacmentsOIDs">Выбранные вложения модели редактирования, которые уже хранятся на сервере</param>
        /// <param name="versionDescription">Описание изменений</param>
        internal void CreateVersion(DS.OID[] projectSelectedAttacmentsOIDs, DS.OID[] userSelectedAttachmentsOIDs, string versionDescription)
        {
            // Rebuilds the helper from Document when Dispose has cleared it.
            if (_VersionHelper == null)
            {
                _VersionHelper = new NewDataVersionHelper(Document);
            }
            // Project-selected OIDs are passed first and user-selected second, in the same order
            // as this method's parameters.
            _VersionHelper.CreateVersion(projectSelectedAttacmentsOIDs, userSelectedAttachmentsOIDs, versionDescription);
        }

        /// <summary>
        /// Вложения пользователя с возможностью выбора, по которым добавить вложение как вложение версии
        /// </summary>
        public ObjectContainerSettings UsersAttachmentsObjectContainerSettings
        {
            get
            {
                // The same cache-once pattern as the project list; it returns null while the
                // helper is null.
                if (_UsersAttachmentsObjectContainerSettings == null && _VersionHelper != null)
                {
                    // Empty unless the helper has a user container, in which case its OIDs replace
                    // it below.
                    DS.OID[] attachedAttachmentsOIDs = new DS.OID[0];
                    if (_VersionHelper.UserContainer != null)
                    {
                        attachedAttachmentsOIDs = _VersionHelper.UserContainer.GetObjectOIDs(0, true);
                    }
                    // Differs from the project list: DontOpenObjects is left unset, a row click
                    // calls the showRoutePointByAttach script function, and an owner column is
                    // added.
                    _UsersAttachmentsObjectContainerSettings = new ObjectContainerSettings
                    {
                        PrefixID = "UsersAttachmentsSelectContianer",
                        DetachedOIDs = attachedAttachmentsOIDs.ToSplitString(),
                        ShowCheckbox = true,
                        SingleSelect = false,
                        DontUseReaded = true,
                        ShowSearchPanel = false,
                        RowClickJSFunction = "showRoutePointByAttach",
                        ColumnSettings = new[]
                        {
                            new ObjectContainerColumnSettings
                            {
                                // Three columns: the category at 24, the display name at 240, and
                                // the object owner from the access-control schema at 240.
                                Columns = new ColumnSettings[]
                                {
                                    new ColumnSettings { Tag = PropertyTags.ObjectCategoryOID.ToStringRepresentation(), Width = "24" },
                                    new ColumnSettings { Tag = PropertyTags.DisplayName.ToStringRepresentation(), Width = "240", Title = "Длиное имя"},
                                    new ColumnSettings { Tag = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ObjectOwnerOID.ToStringRepresentation(), Width = "240", Title = "Владелец"}
                                },
                                ShowCheckbox = true,
                                AutoSize = true
                            }
                        }
                    };
                }
                return _UsersAttachmentsObjectContainerSettings;
            }
        }
        #endregion Свойства объектных контейнеров

        #region Внутренние свойства
        /// <summary>
        /// Контейнер, содержащий объекты вложений
        /// </summary>
        private ObjectContainerSettings _ProjectAttachmentsObjectContainerSettings;

        /// <summary>
        /// Контейнер, содержащий объекты вложений
        /// </summary>
        private ObjectContainerSettings _UsersAttachmentsObjectContainerSettings;

        /// <summary>
        /// Помощник по версиям
        /// </summary>
        private NewDataVersionHelper _VersionHelper
        {
            get;
            set;
        }
        #endregion

        public void Dispose()
        {
            // The helper is disposed before the document it was built on, and each reference is
            // nulled, so a second Dispose call does nothing.
            if (_VersionHelper != null)
            {
                _VersionHelper.Dispose();
                _VersionHelper = null;
            }
            if (Document != null)
            {
                Document.Dispose();
                Document = null;
            }
            
        }

    }
}
