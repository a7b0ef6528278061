
/*
 * Default values for new objects and fields. It returns all defaults for a category created under
 * a parent container, or a single field default. The single default comes either with flags for
 * current user, date now, date today and a link to the parent document, or with macro code.
 * SetDefaultValueForField stores a default.
 */
namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DefaultValues
{
    internal interface IDefaultValuesManager
    {
        DS.ObjectProperty [] GetDefaultValues( DS.OID categoryOID, DS.OID parentOID, DS.TPropertyTag containerTag );
        DS.ObjectProperty GetDefaultValueForField( DS.OID parentCategoryOID, DS.OID attributeOID, out bool isCurrentUser, out bool isDateNow, out bool isDateToday, out bool isLinkToTheParentDocument );
        DS.ObjectProperty GetDefaultValueForField( DS.OID parentCategoryOID, DS.OID attributeOID, out string macrosCode );
        void SetDefaultValueForField( DS.OID categoryAttributeOID, DS.TPropertyTag attributeTag, object value, DS.TPropertyTag parentAttributeTag );
    }
}
