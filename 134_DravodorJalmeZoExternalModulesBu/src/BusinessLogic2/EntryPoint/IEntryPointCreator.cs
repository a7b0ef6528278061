/*
 * Creates an entry point for an owner from a template, named either by a string or by a ready
 * display-name property, and returns its OID.
 */
using DS;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.BusinessLogic2.EntryPoint
{
    internal interface IEntryPointCreator
    {
        OID CreateEntryPoint(OID ownerOID, OID templateOID, string displayName);
        OID CreateEntryPoint(OID ownerOID, OID templateOID, ObjectProperty displayNameProperty);
    }
}
