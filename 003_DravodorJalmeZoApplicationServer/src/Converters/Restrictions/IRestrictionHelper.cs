/*
 * Supplies a restriction object, returned untyped as object.
 */
using DS;

namespace Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions
{
    public interface IRestrictionHelper
    {
        object GetRestriction();
    }
}
