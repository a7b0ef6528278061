
/*
 * Two lookups: an object's property value by tag, which may be null, and an object's display name.
 */
namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.GridHelpers
{
    public interface IStateValueProvider
    {
        DS.PropertyValue? GetPropertyValue(DS.OID oid, DS.TPropertyTag tag);
    }

    public interface INames
    {
        string GetName(DS.OID objectID);
    }
}
