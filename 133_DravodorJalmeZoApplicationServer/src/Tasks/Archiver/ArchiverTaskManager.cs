/*
 * Runs an archiver task: it reads the task's settings from its object properties, packs matching
 * files of a source folder into a time-stamped zip and can delete the source files. Execute admits
 * only tasks in the archiver category and hands the OID to _Execute. _Execute fetches all five
 * settings in one call and fills defaults for the optional ones before configuring a FileArchiver.
 * A missing or nonexistent source folder ends the run with no archive, and the trace error is
 * written only for the nonexistent case.
 */
using System;
using System.IO;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema;
using Dravodor.JalmeZo.Archiver;

namespace Dravodor.JalmeZo.ApplicationServer.Tasks.Archiver
{
    class ArchiverTaskManager : ITaskExecutor2
    {
        public ISession Session { get; set; }

        public void Execute(DS.OID taskOID)
        {
            if (!Session.ObjectDataManager.CategoriesManager.IsObjectBelongsToCategory(taskOID, Categories.CategoryArchiverOID, true))
                throw new TaskNotSupportedException(taskOID);

            _Execute(taskOID);
        }

        private void _Execute(DS.OID taskOID)
        {
            // The returned array is read by position, so indexes 0 to 4 stand for the tags in the
            // order requested here; reordering this tag list means changing every index below.
            DS.ObjectProperty[] properties = Session.ObjectDataManager.GetProperties(taskOID, new DS.TPropertyTag[] { PropertyTags.PathToFolderAddedToArchive, PropertyTags.PathToStoreArchive, PropertyTags.ArchivedFilesExtension, PropertyTags.DeleteSourceFilesAfterArchiving, PropertyTags.ArchiveFileName });
            if (properties == null || properties.Length == 0)
                return;

            // The source folder is the only required setting; without it the task returns quietly.
            if (!properties[0].PropertyTag.IsEquals(PropertyTags.PathToFolderAddedToArchive))
                return;

            //
            // каталог, в котором находятся архивируемые файлы
            string pathToFolderAddedToArchive = properties[0].Value.GetstrVal();
            if (!Directory.Exists(pathToFolderAddedToArchive))
            {
                TraceSourceTasks.Instance.TraceError(string.Format("Path '{0}' to archive folder is not exist. Please check you task. Task OID: '{1}'", pathToFolderAddedToArchive, taskOID.ToStringRepresentation()));
                return;
            }

            //
            // каталог, куда собственно сложить будущий архив
            string pathToStoreArchive = string.Empty;
            if (properties[1].PropertyTag.IsEquals(PropertyTags.PathToStoreArchive))
            {
                pathToStoreArchive = properties[1].Value.GetstrVal();
            }

            //
            // фильтр для архивируемых файлов
            string archivedFilesExtension = string.Empty;
            if (properties[2].PropertyTag.IsEquals(PropertyTags.ArchivedFilesExtension))
            {
                // The stored value is an extension without the wildcard, so "txt" or " txt "
                // becomes "*.txt"; when the property is not set, every file matches.
                archivedFilesExtension = "*." + properties[2].Value.GetstrVal().Trim();
            }
            else
            {
                archivedFilesExtension = "*.*";
            }

            //
            // имя архива
            string date = System.DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss");

            string archiveName = string.Empty;
            if (properties[4].PropertyTag.IsEquals(PropertyTags.ArchiveFileName))
            {
                // For a name of "backup" this yields "backup_" followed by the local time to the
                // second and ".zip", so runs in different seconds write to different files.
                archiveName = string.Format("{0}_{1}.zip", properties[4].Value.GetstrVal(), date);
            }
            else
            {
                archiveName = string.Format("archive_{0}.zip", date);
            }

            //
            // после архивации - удалять файлы или нет - по умолчанию - не удалять
            bool deleteSourceFilesAfterArchiving = false;
            // Source files are kept unless the task explicitly stores true in this property.
            if (properties[3].PropertyTag.IsEquals(PropertyTags.DeleteSourceFilesAfterArchiving))
            {
                deleteSourceFilesAfterArchiving = properties[3].Value.GetbVal();
            }

            //
            // делаем архив
            using (FileArchiver fa = new FileArchiver())
            {
                fa.WaitToFinishPack = true;
                fa.FileMask = archivedFilesExtension;
                fa.DeleteSourcefiles = deleteSourceFilesAfterArchiving;

                //
                // если явно не указана папка для сохранения архива,
                // сохраняем в папку инстанса сервера
                if (string.IsNullOrEmpty(pathToStoreArchive))
                {
                    pathToStoreArchive = Session.ServerSettings.InstanceFolderPath;
                }

                fa.Pack(pathToFolderAddedToArchive, Path.Combine(pathToStoreArchive, archiveName));
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            
        }

        #endregion
    }
}
