
/*
 * Callback for announcing a task start, given the task OID and the category OID.
 */
namespace Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager
{
    internal interface ITaskEventRaiser
    {
        void RaiseStartTaskEvent( DS.OID taskOID, DS.OID taskCategoryOID );
    }
}
