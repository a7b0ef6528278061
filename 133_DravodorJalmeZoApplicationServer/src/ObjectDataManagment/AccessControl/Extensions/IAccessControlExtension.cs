/*
 * Pluggable access-control extensions. Each extension validates against a site that describes the
 * operation. The manager adds and removes extensions, and validates a site with the same
 * signature. ContextActionEnum names the operation being checked; Unknown is its first member, so
 * it is the enum's default value.
 */
namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Extensions
{
    internal interface IAccessControlExtension
    {
        void Validate( IAccessControlExtensionSite site );
    }

    internal interface IAccessControlExtensionManager
    {
        void Add( IAccessControlExtension accessControlExtension );
        void Remove( IAccessControlExtension accessControlExtension );
        void Validate( IAccessControlExtensionSite site );
    }

    internal enum ContextActionEnum { Unknown, CreateNewObject, SetProperties, DeleteProperties, UpdateBinaryStream, RemoveReferences, AddReferences, CopyObjects, DeleteObjects, DeleteACLs, ChangeOwner, ChangeACL, ChangeOID }
}
