
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.UserAndGroupDeleter
{
    /// <summary>
    /// класс хранения аргументов обработчика события генерируемого при перед удалением объекта безопасности
    /// </summary>
    public class DeleteingACLEntityEventArgs : System.ComponentModel.CancelEventArgs
    {
        /// <summary>
        /// конструктор
        /// </summary>
        /// <param name="entityId">идентификатор удаляемой записи</param>
        public DeleteingACLEntityEventArgs(DS.OID entityId, ObjectModel.Data.IProgressInfo progressInfo)
        {
            // Cancel starts false; a handler sets it to veto deleting EntityId. ProgressInfo is
            // stored as given, so handlers can report steps through it.
            EntityId = entityId;
            ProgressInfo = progressInfo;
        }

        /// <summary>
        /// Indicator of current complete progress
        /// </summary>
        public Data.IProgressInfo ProgressInfo
        {
            get;
            set;
        }

        /// <summary>
        /// идентификатор удаляемой записи
        /// </summary>
        public DS.OID EntityId
        {
            get;
            set;
        }
    }
}
