
/*
 * Creates a new event carrying acting information.
 */
namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment
{
    internal interface IEventUserRoleSupply
    {
        DS.Events._Event CreateNewEventWithActingInfo();
    }
}
