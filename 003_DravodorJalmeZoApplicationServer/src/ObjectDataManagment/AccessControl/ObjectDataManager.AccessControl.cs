/*
 * Describes an access-control entry for an object as a value type. It holds eight permission
 * states and four optional arrays of property tags that apply to creating and deleting child
 * objects. A static constructor builds one shared entry with every permission set to Allowed,
 * which the AllAllowed property hands out. Equals and GetHashCode compare the permission fields by
 * value and the tag arrays by reference. The nested Fields flags enum gives each of the twelve
 * fields its own bit, so callers can name any set of them in one integer.
 */
using System;
using System.Runtime.InteropServices;



namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl
{
    /// <summary>
    /// default(ACL) leaves each permission at the enum's default value and each tag array null;
    /// only AllAllowed starts from a filled-in set.
    /// </summary>
    [ComVisible(true)]
    [Serializable]
    public struct ACL
    {

        public PermissionState Read;
        public PermissionState Modify;
        public PermissionState Delete;
        public PermissionState ModifyAccessRights;
        public PermissionState ChangeOwner;
        public PermissionState Delegate;
        public PermissionState CreateChildren;
        public PermissionState DeleteChildren;

        /// <summary>
        /// Each of these arrays may be null, and null is kept apart from an empty array: Equals
        /// treats null on one side and an empty array on the other as unequal.
        /// </summary>
        public DS.TPropertyTag[] DeniedPropertyTagsForChildCreation;
        public DS.TPropertyTag[] DeniedPropertyTagsForChildDeletion;
        public DS.TPropertyTag[] AllowedPropertyTagsForChildCreation;
        public DS.TPropertyTag[] AllowedPropertyTagsForChildDeletion;


        /// <summary>
        /// Set once by the static constructor below and read only through AllAllowed.
        /// </summary>
        static ACL _AllAllowed;



        static ACL()
        {
            // Only the eight permission fields are set here; the four tag arrays stay null, so
            // AllAllowed places no tag-level limits on children.
            _AllAllowed = new ACL()
            {
                Read = PermissionState.Allowed,
                Modify = PermissionState.Allowed,
                CreateChildren = PermissionState.Allowed,
                Delete = PermissionState.Allowed,
                DeleteChildren = PermissionState.Allowed,
                ChangeOwner = PermissionState.Allowed,
                ModifyAccessRights = PermissionState.Allowed,
                Delegate = PermissionState.Allowed
            };
        }


        public static ACL AllAllowed
        {
            get
            {
                // ACL is a struct, so each caller gets its own copy, and changing a field on the
                // result does not change the shared instance.
                return _AllAllowed;
            }
        }


        /// <summary>
        /// The eight permission hashes are combined with XOR, so swapping values between fields
        /// does not change the result: Read=Allowed with Modify=Denied hashes the same as
        /// Read=Denied with Modify=Allowed.
        /// </summary>
        public override int GetHashCode()
        {
            int result = ChangeOwner.GetHashCode() ^
                CreateChildren.GetHashCode() ^
                Delegate.GetHashCode() ^ Delete.GetHashCode() ^
                DeleteChildren.GetHashCode() ^
                Modify.GetHashCode() ^
                ModifyAccessRights.GetHashCode() ^ Read.GetHashCode();


            // Arrays are hashed by reference, which matches the reference comparison in Equals, so
            // ACLs that Equals accepts get the same hash; null arrays add nothing.
            if (AllowedPropertyTagsForChildCreation != null)
            {
                result = result ^ AllowedPropertyTagsForChildCreation.GetHashCode();
            }

            if (AllowedPropertyTagsForChildDeletion != null)
            {
                result = result ^ AllowedPropertyTagsForChildDeletion.GetHashCode();
            }

            if (DeniedPropertyTagsForChildCreation != null)
            {
                result = result ^ DeniedPropertyTagsForChildCreation.GetHashCode();
            }

            if (DeniedPropertyTagsForChildDeletion != null)
            {
                result = result ^ DeniedPropertyTagsForChildDeletion.GetHashCode();
            }

            return result;
        }

        public override bool Equals(object obj)
        {
            // A null or non-ACL argument fails this test and gives false; a boxed ACL passes and
            // is unboxed into a copy.
            if (!(obj is ACL))
            {
                return false;
            }

            ACL acl = (ACL)obj;

            if (acl.ChangeOwner != this.ChangeOwner)
            {
                return false;
            }

            if (acl.CreateChildren != this.CreateChildren)
            {
                return false;
            }

            if (acl.Delegate != this.Delegate)
            {
                return false;
            }

            if (acl.Delete != this.Delete)
            {
                return false;
            }


            if (acl.DeleteChildren != this.DeleteChildren)
            {
                return false;
            }

            if (acl.Modify != this.Modify)
            {
                return false;
            }

            if (acl.ModifyAccessRights != this.ModifyAccessRights)
            {
                return false;
            }

            if (acl.Read != this.Read)
            {
                return false;
            }

            // Array.Equals is reference equality, so two ACLs whose arrays hold the same tags are
            // equal only if they share the same array instance; both null also counts as equal.
            if (acl.AllowedPropertyTagsForChildCreation != null)
            {
                if (this.AllowedPropertyTagsForChildCreation == null)
                {
                    return false;
                }

                if (!acl.AllowedPropertyTagsForChildCreation.Equals(this.AllowedPropertyTagsForChildCreation))
                {
                    return false;
                }

            }
            else
            {
                if (this.AllowedPropertyTagsForChildCreation != null)
                {
                    return false;
                }
            }

            if (acl.AllowedPropertyTagsForChildDeletion != null)
            {
                if (this.AllowedPropertyTagsForChildDeletion == null)
                {
                    return false;
                }

                if (!acl.AllowedPropertyTagsForChildDeletion.Equals(this.AllowedPropertyTagsForChildDeletion))
                {
                    return false;
                }

            }
            else
            {
                if (this.AllowedPropertyTagsForChildDeletion != null)
                {
                    return false;
                }
            }




            if (acl.DeniedPropertyTagsForChildCreation != null)
            {
                if (this.DeniedPropertyTagsForChildCreation == null)
                {
                    return false;
                }

                if (!acl.DeniedPropertyTagsForChildCreation.Equals(this.DeniedPropertyTagsForChildCreation))
                {
                    return false;
                }

            }
            else
            {
                if (this.DeniedPropertyTagsForChildCreation != null)
                {
                    return false;
                }
            }

            if (acl.DeniedPropertyTagsForChildDeletion != null)
            {
                if (this.DeniedPropertyTagsForChildDeletion == null)
                {
                    return false;
                }

                if (!acl.DeniedPropertyTagsForChildDeletion.Equals(this.DeniedPropertyTagsForChildDeletion))
                {
                    return false;
                }

            }
            else
            {
                if (this.DeniedPropertyTagsForChildDeletion != null)
                {
                    return false;
                }
            }


            return true;

        }







        /// <summary>
        /// Members can be OR-ed to select several fields, for example Read | Modify gives 0x0003;
        /// All is -1, every bit set, so a test such as (mask &amp; Fields.Read) != 0 passes for
        /// every member.
        /// </summary>
        [Flags]
        public enum Fields
        {
            All = -1,
            Read = 0x0001,
            Modify = 0x0002,
            Delete = 0x0004,
            ModifyAccessRights = 0x0008,
            ChangeOwner = 0x0010,
            Delegate = 0x0020,
            CreateChildren = 0x0040,
            DeleteChildren = 0x0080,


            /// <summary>
            /// The tag-array bits start at 0x0100, just above the eight permission bits 0x0001 to
            /// 0x0080, so the two groups never overlap.
            /// </summary>
            DeniedPropertyTagsForChildCreation = 0x0100,
            DeniedPropertyTagsForChildDeletion = 0x0200,
            AllowedPropertyTagsForChildCreation = 0x0400,
            AllowedPropertyTagsForChildDeletion = 0x0800,

        }
    }
}
