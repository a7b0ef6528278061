
/*
 * A contract for turning a refused create or delete inside a container property into a readable
 * message for one object category.
 */
namespace Dravodor.JalmeZo.ObjectModel.Data.AccessControl
{
    interface IErrorMessageSupplier
    {
        DS.OID ObjectCategory { get; }

        bool TryDetectMessageCreation(string objectName, DS.TPropertyTag containerTag, out string message);
        bool TryDetectMessageDeletion(string objectName, DS.TPropertyTag containerTag, out string message);
    }
}
