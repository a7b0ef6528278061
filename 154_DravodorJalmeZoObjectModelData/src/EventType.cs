/*
 * Kinds of table change notification: rows added, deleted or modified, or a full reload.
 */
namespace Dravodor.JalmeZo.ObjectModel.Data
{
    internal enum EventType
    {
        RowsAdded,
        RowsDeleted,
        RowsModified,
        TableReload
    }
}
