
/*
 * Builds ITask instances from an OID, a category OID and property values. TaskProperties exposes
 * the related property tags.
 */
namespace Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager
{
    internal interface ITaskFactory
    {
        DS.TPropertyTag[] TaskProperties { get; }
        ITask LoadTask( DS.OID id, DS.OID taskCategoryID, DS.ObjectProperty[] props );
    }
}
