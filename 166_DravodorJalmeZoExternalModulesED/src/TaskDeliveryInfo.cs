using System;
using System.Collections.Generic;
using DS;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments
{
    /// <summary>
    /// Информация о папке и пользователе для которого назначена задача
    /// </summary>
    [Serializable]
    public class TaskDeliveryFolder
    {
        /// <summary>
        /// Пустой конструктор. Необходим для Serialize-Deserialize
        /// </summary>
        public TaskDeliveryFolder()
        {
        }

        /// <summary>
        /// Конструктор лдя инициализации полей
        /// </summary>
        /// <param name="userID">Идентификатор пользователя</param>
        /// <param name="folderID">Идентификатор папки</param>
        /// <param name="folderType">Тип папки</param>
        public TaskDeliveryFolder(DS.OID userID, DS.OID folderID, TaskDeliveryFolderType folderType)
        {
            // Parameter order is user, folder, type, while the properties are assigned folder
            // first; callers must pass the user identifier first.
            this.Folder = folderID;
            this.User = userID;
            this.FolderType = folderType;
        }

        /// <summary>
        /// Идентификатор папки задачи 
        /// </summary>
        public DS.OID Folder { get; set; }

        /// <summary>
        /// Идентификатор получателя задачи
        /// </summary>
        public DS.OID User { get; set; }

        /// <summary>
        /// Тип папки задачи
        /// </summary>
        public TaskDeliveryFolderType FolderType { get; set; }

        /// <summary>
        /// Метод получения идентификаторов папок
        /// </summary>
        /// <param name="taskDeliveryFolder">Список папок доставок</param>
        /// <returns>Список идентификаторов папок</returns>
        public static DS.OID[] GetFoldersIDs(TaskDeliveryFolder[] taskDeliveryFolder)
        {
            // An empty or null input gives null, not an empty array, so callers must check for
            // null before reading Length.
            if (taskDeliveryFolder == null || taskDeliveryFolder.Length == 0)
            {
                return (null);
            }

            // The dictionary is used only as a set of distinct folders, compared by the OID
            // equality comparer rather than by reference. Several recipients sharing one folder
            // give that folder once: three entries over two distinct folders return two
            // identifiers.
            Dictionary<DS.OID, Object> folders = new Dictionary<DS.OID, Object>(Converters.OID.EqualityComparer.Instance);
            foreach (TaskDeliveryFolder folder in taskDeliveryFolder)
                folders[folder.Folder] = (null);

            // Key order after CopyTo follows the dictionary and is not guaranteed to match the
            // input order.
            long folderCount = folders.Count;
            DS.OID[] foldersIDs = new DS.OID[folderCount];
            folders.Keys.CopyTo(foldersIDs, 0);
            return (foldersIDs);
        }
    }

    /// <summary>
    /// Структура алгоритма доставки задачи
    /// </summary>
    [Serializable]
    public class TaskDeliveryInfo
    {
        /// <summary>
        /// Информация о задаче
        /// </summary>
        public TaskInformation Task { get; set; }

        /// <summary>
        /// Массив информации о папках, куда необходимо доставить задачу
        /// </summary>
        public TaskDeliveryFolder[] DeliveryFolders { get; set; }
    }
}
