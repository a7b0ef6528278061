/*
 * Runs server tasks chosen by their identifier. Execute tests the task OID against a fixed chain
 * of checks: two identifiers held in this class, then membership in the old-messages removal
 * category, then identifiers from other schemas. It starts the first matching task on the session,
 * and an OID that matches none throws TaskNotSupportedException. Only the moving-documents task is
 * kept in a field, so Stop can reach it, while the other tasks are created and discarded inside
 * Execute.
 */
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Published;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.ServerTasks;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.ServerTasks.Tasks;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.ServerTasks.OldMessagesRemover;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Mailing;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.ServerTasks
{
    class TaskManager : DisposableMarshalByRefObject, ITaskExecutor, ITaskExecutorStoppable
    {
        private readonly DS.OID UpdateNumerators = OID.FromString("00000004EF737B13D1D1419B97F95A84751AEF1A");
        private readonly DS.OID RepublishingFoldersOID = OID.FromString("00000000E89C0BCD6C75468190AC38D7B3568000");

        /// <summary> Информация о сеансе </summary>
        ISession _Session;
        /// <summary> Контроллер опубликованных папок </summary>
        PublishedFolderController _PublishedFolderController;
        /// <summary> Перенос документов і подпапки </summary>
        MovingDocumentsToSubfolders.MovingDocumentsToSubfoldersTask _MovingDocumentsToSubfoldersTask;

        public TaskManager(FD.IUserSession oldSession, PublishedFolderController publishedFolderController)
        {
            // The cast throws InvalidCastException if the passed session does not implement
            // ISession, so a wrong session fails at construction.
            _Session = (ISession)oldSession;
            _PublishedFolderController = publishedFolderController;
        }

        /// <summary>
        /// Выполняет задание
        /// </summary>
        /// <param name="taskOID">Идентификатор задания</param>
        public void Execute(DS.OID taskOID)
        {
            if (OID.Equals(taskOID, UpdateNumerators))
            {
                new Tasks.UpdateNumeratorsTask(_Session).Execute();
            }
            else if (OID.Equals(taskOID, RepublishingFoldersOID))
            {
                _PublishedFolderController.RepublishingFolders();
            }
            else if (_Session.ObjectDataManager.CategoriesManager.IsObjectBelongsToCategory(taskOID, Schema.TaskRemovingOldMessages.Category.OID, false))
            {
                // The category check comes before the remaining OID comparisons. Any task in the
                // old-messages removal category is therefore handled here, even if its OID also
                // equals one tested further down.
                int MessagesLifetime = 0;
                var prop = _Session.ObjectDataManager.GetProperties(taskOID, new DS.TPropertyTag[] { Schema.TaskRemovingOldMessages.Attributes.MessagesLifetime.Tag });
                // The lifetime counts as set only when properties came back and the first one
                // carries the requested tag. Otherwise the error is traced and Execute returns
                // without running the remover and without throwing.
                if (prop != null && PropertyTag.Equals(prop[0].PropertyTag, Schema.TaskRemovingOldMessages.Attributes.MessagesLifetime.Tag))
                    MessagesLifetime = prop[0].Value.GetlVal();
                else
                {
                    Dravodor.JalmeZo.ExternalModules.BusinessLogic.TraceSources.Main.Instance.TraceError(Resource.WrongDayCountSet);
                    return;
                }

                new OldMessagesRemover.OldMessagesRemoverController(_Session, MessagesLifetime).Execute();
            }
            else if (OID.Equals(taskOID, Routes.Schema.Tasks.RouteConverterTaskOID))
            {
                new RouteConverter.RouteConverterTask(_Session).Execute();
            }
            else if (OID.Equals(taskOID, MovingDocumentsToSubfolders.MovingDocumentsToSubfolders.Objects.MovingDocumentsToSubfoldersTaskOID))
            {
                // The field is replaced on every run of this task, so Stop reaches the most recent
                // instance, including one that has already finished.
                _MovingDocumentsToSubfoldersTask = new MovingDocumentsToSubfolders.MovingDocumentsToSubfoldersTask(_Session);
                _MovingDocumentsToSubfoldersTask.Execute();
            }
            else if (DS.OIDExtensions.IsEquals(taskOID, Routes.Schema.Tasks.TemporaryWorkflowsRemovingTaskID))
            {
                new Routes.SystemTasks.RemoveTempWorkflowsTask(_Session).Execute();
            }
            else if (DS.OIDExtensions.IsEquals(taskOID, MailLibrary.MailLibrary.Objects.DeletingOldEmailsWithSavingTaskOID))
            {
                new DeletingOldEmailsWithSavingTask(_Session).Execute();
            }
            else
            {
                throw new TaskNotSupportedException(taskOID);
            }
        }

        /// <summary>
        /// Остановить выполнение задачи
        /// </summary>
        public void Stop()
        {
            // The field stays null until the moving-documents task has run once on this instance,
            // and until then Stop does nothing. Stop never affects the other tasks.
            if (_MovingDocumentsToSubfoldersTask != null)
            {
                _MovingDocumentsToSubfoldersTask.Stop();
            }
        }
    }
}
