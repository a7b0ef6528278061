using System;
using System.Collections.Generic;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Task = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Documents.Task;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Tasks
{
    // процедура удаляет задачи из папки "Архив задач" кроме задач для пользователей

    /// <summary> Удалить задачи из папки "Архив задач" кроме задач для пользователей </summary>
    internal class RemoveTasksFromArchive
    {
        /// <summary> Версия процедуры </summary>
        private static readonly TPropertyTag _TAG_TASK_ARCHIVE_CLEANUP_VERSION = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromUInt32(1123024899);

        /// <summary> Объект для работы с объектами </summary>
        private IObjectDataManager _Obj;

        /// <summary> когда процедуру нужно остановить </summary>
        private volatile bool _StopRequested;

        /// <summary> конструктор </summary>
        /// <param name="obj">Объект для работы с объектами</param>
        public RemoveTasksFromArchive(IObjectDataManager obj)
        {
            _Obj = obj ?? throw new ArgumentNullException("obj");
        }

        /// <summary> Попросить процедуру остановиться </summary>
        public void Stop()
        {
            _StopRequested = true;
        }

        /// <summary> выполнить процедуру </summary>
        public void Execute()
        {
            // The folder keeps a version tag; once it equals _TASK_ARCHIVE_CLEANUP_VERSION the
            // purge is skipped, so raising that constant makes the purge run once more.
            ObjectProperty[] tagVersion = _Obj.GetProperties(Task.TaskArchiveFolder, new TPropertyTag[] { _TAG_TASK_ARCHIVE_CLEANUP_VERSION });
            if (tagVersion == null) //по идее теги для папки создаются при каждом старте преоцедуры (это в регистрации ВП). поэтому папка должна существовать
            {
                //а вдруг тег не создан?
                return;
            }

            // Only the first returned property is checked; a tag mismatch there means the tag is
            // absent and the purge has not finished yet.
            if (tagVersion[0].PropertyTag.IsEquals(_TAG_TASK_ARCHIVE_CLEANUP_VERSION) && tagVersion[0].Value.GetlVal() == _TASK_ARCHIVE_CLEANUP_VERSION)
            {// процедура была выполнена

                return;
            }

            //задачи, не являющиеся уведомлениями
            PropertyRestrictionHelper propertyRH_1 = new PropertyRestrictionHelper(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_DOC_TYPE, Task.TaskType.Notification, DS.relopNE.ConstVal);
            TableRestrictionHelper tableRestrictionHelper = new TableRestrictionHelper(DS.resAND.ConstVal, propertyRH_1);


            string strLogExtra = String.Empty;
            Int32 count = 0;
            bool bReturnBecauseStopRequested = false;

            // Only notification-type tasks are kept, by the filter built above; every other child
            // link of the archive folder is collected here in one call.
            OID[] oids = _Obj.GetChildren(new OID[] { Task.TaskArchiveFolder }, new TPropertyTag[] { MessagesFolder.PR_CONTAINER_CONTENTS }, tableRestrictionHelper);
            if (oids != null && oids.Length > 0)
            {
                var blockList = new List<OID>(_BLOCK_COUNT);
                foreach (OID oid in oids)
                {
                    // The stop flag is checked before each link is added, so at most one partly
                    // filled block is removed after a stop request.
                    if (_StopRequested)//нужно завершить работу
                    {
                        strLogExtra = " (task will continue next day)";//в след день процедуру продолжат
                        bReturnBecauseStopRequested = true;
                        break;
                    }
                    blockList.Add(oid);

                    // Links are removed in blocks of _BLOCK_COUNT, so with 120 links there are two
                    // calls of 50 and one of 20 after the loop.
                    if (blockList.Count >= _BLOCK_COUNT)
                    {
                        _Obj.RemoveChildren(Task.TaskArchiveFolder, MessagesFolder.PR_CONTAINER_CONTENTS, blockList.ToArray());
                        count += blockList.Count;
                        TraceSources.Main.Instance.TraceInformation("RemoveTasksFromArchive removed {0} tasks", count);
                        blockList.Clear();
                    }
                }

                // This removes the leftover links from the last, short block, including the block
                // cut short by a stop request.
                if (blockList.Count > 0)
                {
                    _Obj.RemoveChildren(Task.TaskArchiveFolder, MessagesFolder.PR_CONTAINER_CONTENTS, blockList.ToArray());
                    count += blockList.Count;
                    TraceSources.Main.Instance.TraceInformation("RemoveTasksFromArchive removed {0} tasks", count);
                }
            }

            // The version tag is written only after a full pass; after a stop it stays unset, so
            // the next run fetches the remaining links and goes on.
            if (!bReturnBecauseStopRequested)
            {//устанавливаем в тег , что закончили процедуру
                var objprop = ObjectPropertyBuilder.Create(_TASK_ARCHIVE_CLEANUP_VERSION, _TAG_TASK_ARCHIVE_CLEANUP_VERSION);

                _Obj.SetProperties(Task.TaskArchiveFolder, new ObjectProperty[] { objprop });
            }

            TraceSources.Main.Instance.TraceInformation("RemoveTasksFromArchive done, totally removed {0} links to tasks" + strLogExtra, count);
        }

        /// <summary>
        /// Stored in the folder's version tag; compared with it at start to tell whether the purge
        /// already ran.
        /// </summary>
        private const int _TASK_ARCHIVE_CLEANUP_VERSION = 1;

        /// <summary> количество документов в одном блоке </summary>
        private const int _BLOCK_COUNT = 50;
    }
}
