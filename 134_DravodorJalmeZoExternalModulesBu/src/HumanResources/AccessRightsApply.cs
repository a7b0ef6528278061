/*
 * Manages access control for the human resources module on top of the session's access control
 * manager. A fixed list of four protected categories drives both members. PrivacyProtectionEnabled
 * reads or toggles the Read right that the actors dictionary has on those categories. ApplyACL
 * copies the administrators' rights on the categories storage to the administrators group and the
 * human resources department for each protected category, then grants further rights on the actors
 * dictionary and on one attribute. The property is computed from the current ACLs each time rather
 * than stored in this object.
 */
using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.HumanResources
{
    internal class AccessRightsApply
    {
        /// <summary>
        /// Current session.
        /// </summary>
        ISession _Session;
        /// <summary>
        /// Access control manager taken from the session once in the constructor and used by every
        /// ACL call below.
        /// </summary>
        IManager _Acc;

        /// <exception cref="ArgumentNullException"><b>session</b> cannot be null</exception>
        public AccessRightsApply(ISession session)
        {
            if (session == null)
            {
                throw new ArgumentNullException("session");
            }

            _Session = session;
            _Acc = _Session.ObjectDataManager.AccessControlManager;
        }

        /// <summary>
        /// Categories covered by privacy protection; both the property and ApplyACL walk this list
        /// in order.
        /// </summary>
        private static OID[] PROTECTED_CATEGORIES = new OID[] {
            Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Human.Category.OID,
            Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Contacts.Category.OID,
            Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.UserAddress.Category.OID,
            Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.UserWithActingActors.Category.ID
        };

        public bool PrivacyProtectionEnabled
        {
            get
            {
                // Protection counts as enabled only when none of the four categories grants Read
                // to the actors dictionary; for example, Read allowed on the second category alone
                // makes the getter return false.
                for (int i = 0; i < PROTECTED_CATEGORIES.Length; i++)
                {
                    if (_Acc.GetACL(PROTECTED_CATEGORIES[i], Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID).Read == PermissionState.Allowed)
                    {
                        return false;
                    }
                }

                return true;
            }
            set
            {
                // Enabling removes the actors dictionary entry from each category's ACL outright
                // rather than setting Read to denied.
                if (value)
                {

                    for (int i = 0; i < PROTECTED_CATEGORIES.Length; i++)
                    {
                        _Acc.RemoveActor(PROTECTED_CATEGORIES[i], Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID);
                    }
                }
                else
                {
                    for (int i = 0; i < PROTECTED_CATEGORIES.Length; i++)
                    {
                        // Disabling writes only where Read is not already allowed, and the
                        // Read-only field mask leaves every other right in the existing entry
                        // untouched.
                        if (_Acc.GetACL(PROTECTED_CATEGORIES[i], Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID).Read != PermissionState.Allowed)
                        {
                            ACL acl = new ACL();
                            acl.Read = PermissionState.Allowed;
                            ACL.Fields fields = ACL.Fields.Read;

                            _Acc.SetACL(PROTECTED_CATEGORIES[i], Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID, acl, fields);
                        }
                    }
                }
            }
        }

        public void ApplyACL()
        {
            // Администрирование и контроль целых категорий
            ACL administrator_acl = _Acc.GetACL(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.Objects.CategoriesStorageOID, Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID); // ищем права Администраторов для CategoriesStorageOID

            foreach (OID id in PROTECTED_CATEGORIES)
            {
                // A category where the department already has Read is skipped entirely, so running
                // ApplyACL again changes nothing for it; otherwise inheritance is reset before the
                // administrators group and the department both receive the template across the
                // nine listed fields.
                if (_Acc.GetACL(id, HumanResourcesDepartment.OID).Read != PermissionState.Allowed)
                {
                    _Acc.ChangeInheritance(id, InheritanceModificationFlags.Reset); // отменяем наследование

                    ACL.Fields set_fields = ACL.Fields.Read | ACL.Fields.Modify | ACL.Fields.Delete
                        | ACL.Fields.CreateChildren | ACL.Fields.DeleteChildren
                        | ACL.Fields.ModifyAccessRights | ACL.Fields.ChangeOwner
                        | ACL.Fields.AllowedPropertyTagsForChildCreation | ACL.Fields.AllowedPropertyTagsForChildDeletion;
                    _Acc.SetACLs(id, new OID[] { Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID, HumanResourcesDepartment.OID }, new ACL[] { administrator_acl, administrator_acl }, new ACL.Fields[] { set_fields, set_fields });
                }
            }

            // Lets the department read and modify the actors dictionary and create or delete
            // children only through the listed property tags.
            ACL acl = new ACL();
            acl.Modify = PermissionState.Allowed;
            acl.Read = PermissionState.Allowed;
            acl.AllowedPropertyTagsForChildDeletion = acl.AllowedPropertyTagsForChildCreation = new TPropertyTag[] {
                Dravodor.JalmeZo.ApplicationServer.AccessControl.Roles.Schema.PropertyTags.ActingActors,

                Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes.Position.Tag,
                Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes.Manager.Tag,
                Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes.Organization.Tag,
                Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes.Department.Tag,
                Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes.State.Tag,

                Document.Attributes.AttachedFiles.Tag
            };
            ACL.Fields fields = ACL.Fields.AllowedPropertyTagsForChildCreation | ACL.Fields.AllowedPropertyTagsForChildDeletion | ACL.Fields.Modify | ACL.Fields.Read;

            _Acc.SetACLs(Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID,
                            new OID[] { HumanResourcesDepartment.OID },
                            new ACL[] { acl },
                            new ACL.Fields[] { fields }
                            );

            // Grants the actors dictionary Read on the DistributionDelegatedForATime attribute,
            // writing only the Read field.
            ACL acl_1 = new ACL();
            acl_1.Read = PermissionState.Allowed;
            ACL.Fields fields2 = ACL.Fields.Read;

            _Acc.SetACLs(Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.UserWithActingActors.Attributes.DistributionDelegatedForATime.ID,
                            new OID[] { Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID },
                            new ACL[] { acl_1 },
                            new ACL.Fields[] { fields2 }
                            );
        }
    }

}
