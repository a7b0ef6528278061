/*
 * Kinds of table change: rows added, deleted or modified, or a whole-table reload.
 */
namespace Dravodor.JalmeZo.ObjectModel.Data
{
	enum EventType
	{
		RowsAdded,
		RowsDeleted,
		RowsModified,
		TableReload
	}
}
