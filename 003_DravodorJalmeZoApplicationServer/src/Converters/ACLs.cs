/*
 * Turns ACL objects into lists of DS.ACLAccessInfo rights and DS.TPropertyTag tags. When two ACLs
 * are compared, each permission whose state differs puts its old state into the old lists and its
 * new state into the new lists, and the two denied child-tag arrays are diffed into added and
 * removed lists. A single ACL is instead dumped whole. FillAccessRight sorts each permission into
 * allowed or denied for every path, and every method only appends to the caller's lists without
 * clearing them.
 */
using System;
using System.Collections.Generic;

using ACL = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.ACL;
using PermissionState = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.PermissionState;

namespace Dravodor.JalmeZo.ApplicationServer.Converters
{
  public abstract class ACLs
  {
    /// <summary>
    /// Records only what changed between oldACL and newACL. For example, Read going from Allowed to
    /// Denied appends Reading to oldAllowedACL and to newDeniedACL. Read going from Allowed to a
    /// state that is neither Allowed nor Denied appends Reading to oldAllowedACL only, and an
    /// unchanged Read appends nothing. Rights are appended in a fixed order: child creation, child
    /// deletion, reading, writing, writing access rights, deleting, delegating, changing owner.
    /// </summary>
    public static void FillAccessRights(
      ACL newACL, ACL oldACL,
      List<DS.ACLAccessInfo> oldAllowedACL, List<DS.ACLAccessInfo> oldDeniedACL,
      List<DS.ACLAccessInfo> newAllowedACL, List<DS.ACLAccessInfo> newDeniedACL,
      List<DS.TPropertyTag> addedDeniedCreationContainerTags,
      List<DS.TPropertyTag> removedDeniedCreationContainerTags,
      List<DS.TPropertyTag> addedDeniedDeletionContainerTags,
      List<DS.TPropertyTag> removedDeniedDeletionContainerTags)
    {
      if (newACL.CreateChildren != oldACL.CreateChildren)
      {
        FillAccessRight(oldACL.CreateChildren, DS.ACLAccessInfo.CreatingChilds, oldAllowedACL,
          oldDeniedACL);
        FillAccessRight(newACL.CreateChildren, DS.ACLAccessInfo.CreatingChilds, newAllowedACL,
          newDeniedACL);
      }

      // The tag diff runs whether or not CreateChildren changed, because the denied tag arrays are
      // separate properties and can differ even when the permission state does not.
      FillDeniedContainerTags(oldACL.DeniedPropertyTagsForChildCreation,
        newACL.DeniedPropertyTagsForChildCreation,
        addedDeniedCreationContainerTags, removedDeniedCreationContainerTags);

      if (newACL.DeleteChildren != oldACL.DeleteChildren)
      {
        FillAccessRight(oldACL.DeleteChildren, DS.ACLAccessInfo.DeletingChilds, oldAllowedACL,
          oldDeniedACL);
        FillAccessRight(newACL.DeleteChildren, DS.ACLAccessInfo.DeletingChilds, newAllowedACL,
          newDeniedACL);
      }

      FillDeniedContainerTags(oldACL.DeniedPropertyTagsForChildDeletion,
        newACL.DeniedPropertyTagsForChildDeletion,
        addedDeniedDeletionContainerTags, removedDeniedDeletionContainerTags);

      if (newACL.Read != oldACL.Read)
      {
        FillAccessRight(oldACL.Read, DS.ACLAccessInfo.Reading, oldAllowedACL, oldDeniedACL);
        FillAccessRight(newACL.Read, DS.ACLAccessInfo.Reading, newAllowedACL, newDeniedACL);
      }
      if (newACL.Modify != oldACL.Modify)
      {
        FillAccessRight(oldACL.Modify, DS.ACLAccessInfo.Writing, oldAllowedACL, oldDeniedACL);
        FillAccessRight(newACL.Modify, DS.ACLAccessInfo.Writing, newAllowedACL, newDeniedACL);
      }
      if (newACL.ModifyAccessRights != oldACL.ModifyAccessRights)
      {
        FillAccessRight(oldACL.ModifyAccessRights, DS.ACLAccessInfo.WritingAccessRights,
          oldAllowedACL, oldDeniedACL);
        FillAccessRight(newACL.ModifyAccessRights, DS.ACLAccessInfo.WritingAccessRights,
          newAllowedACL, newDeniedACL);
      }
      if (newACL.Delete != oldACL.Delete)
      {
        FillAccessRight(oldACL.Delete, DS.ACLAccessInfo.Deleting, oldAllowedACL, oldDeniedACL);
        FillAccessRight(newACL.Delete, DS.ACLAccessInfo.Deleting, newAllowedACL, newDeniedACL);
      }
      if (newACL.Delegate != oldACL.Delegate)
      {
        FillAccessRight(oldACL.Delegate, DS.ACLAccessInfo.Delegating, oldAllowedACL, oldDeniedACL);
        FillAccessRight(newACL.Delegate, DS.ACLAccessInfo.Delegating, newAllowedACL, newDeniedACL);
      }
      if (newACL.ChangeOwner != oldACL.ChangeOwner)
      {
        FillAccessRight(oldACL.ChangeOwner, DS.ACLAccessInfo.ChangingOwner, oldAllowedACL,
          oldDeniedACL);
        FillAccessRight(newACL.ChangeOwner, DS.ACLAccessInfo.ChangingOwner, newAllowedACL,
          newDeniedACL);
      }
    }


    /// <summary>
    /// The tag parameters are filled with the ACL's denied child property tags, and the rights
    /// lists with its allowed and denied rights.
    /// </summary>
    public static void FillAccessRights(ACL acl,
      List<DS.ACLAccessInfo> allowedRights, List<DS.ACLAccessInfo> deniedRights,
      List<DS.TPropertyTag> addedDeniedCreationContainerTags,
      List<DS.TPropertyTag> addedDeniedDeletionContainerTags)
    {
      FillAccessRight(acl.CreateChildren, DS.ACLAccessInfo.CreatingChilds, allowedRights,
        deniedRights);
      // A null tag array becomes an empty one, so it adds nothing instead of making AddRange throw
      // ArgumentNullException.
      addedDeniedCreationContainerTags.AddRange(
        acl.DeniedPropertyTagsForChildCreation ?? new DS.TPropertyTag[0]);

      FillAccessRight(acl.DeleteChildren, DS.ACLAccessInfo.DeletingChilds, allowedRights,
        deniedRights);
      addedDeniedDeletionContainerTags.AddRange(
        acl.DeniedPropertyTagsForChildDeletion ?? new DS.TPropertyTag[0]);

      FillAccessRight(acl.Read, DS.ACLAccessInfo.Reading, allowedRights, deniedRights);
      FillAccessRight(acl.Modify, DS.ACLAccessInfo.Writing, allowedRights, deniedRights);
      FillAccessRight(acl.ModifyAccessRights, DS.ACLAccessInfo.WritingAccessRights, allowedRights,
        deniedRights);
      FillAccessRight(acl.Delete, DS.ACLAccessInfo.Deleting, allowedRights, deniedRights);
      FillAccessRight(acl.Delegate, DS.ACLAccessInfo.Delegating, allowedRights, deniedRights);
      FillAccessRight(acl.ChangeOwner, DS.ACLAccessInfo.ChangingOwner, allowedRights, deniedRights);
    }

    /// <summary>
    /// Array form of the full dump. The denied child tags are collected into temporary lists and
    /// discarded, so callers get only the allowed and denied rights.
    /// </summary>
    public static void FillAccessRights(ACL acl, out DS.ACLAccessInfo[] allowedRights, out DS.ACLAccessInfo[] deniedRights)
    {
      List<DS.ACLAccessInfo> al = new List<DS.ACLAccessInfo>();
      List<DS.ACLAccessInfo> dl = new List<DS.ACLAccessInfo>();
      FillAccessRights(acl, al, dl, new List<DS.TPropertyTag>(), new List<DS.TPropertyTag>());
      allowedRights = al.ToArray();
      deniedRights = dl.ToArray();
    }

    /// <summary>
    /// A state other than Allowed or Denied adds idlAccessRight to neither list, so that right is
    /// simply absent from the result.
    /// </summary>
    public static void FillAccessRight(PermissionState accessRight, DS.ACLAccessInfo idlAccessRight,
      List<DS.ACLAccessInfo> allowedRights, List<DS.ACLAccessInfo> deniedRights)
    {
      if (accessRight == PermissionState.Allowed)
      {
        allowedRights.Add(idlAccessRight);
      }
      else if (accessRight == PermissionState.Denied)
      {
        deniedRights.Add(idlAccessRight);
      }
    }

    private static void FillDeniedContainerTags(DS.TPropertyTag[] oldDeniedContainerTags,
      DS.TPropertyTag[] newDeniedContainerTags,
      List<DS.TPropertyTag> addedDeniedContainerTagsList,
      List<DS.TPropertyTag> removedDeniedContainerTagsList)
    {
      // If both arrays are null, there is no tag list on either side and nothing is reported. If
      // only one is null, it counts as empty, so every tag on the other side is reported as added
      // or removed.
      if (oldDeniedContainerTags == null && newDeniedContainerTags == null)
      {
        return;
      }
      if (oldDeniedContainerTags == null)
      {
        oldDeniedContainerTags = new DS.TPropertyTag[0];
      }
      else if (newDeniedContainerTags == null)
      {
        newDeniedContainerTags = new DS.TPropertyTag[0];
      }

      // The dictionaries, keyed with PropertyTag.EqualityComparer.Instance, act as sets, and their
      // null values are never read. The old set must be filled before the new loop tests
      // membership. For example, old {A, B} and new {B, C} give added [C] and removed [A].
      Dictionary<DS.TPropertyTag, object> oldTags =
        new Dictionary<DS.TPropertyTag, object>(PropertyTag.EqualityComparer.Instance);
      for (int i = 0; i < oldDeniedContainerTags.Length; i++)
      {
        oldTags[oldDeniedContainerTags[i]] = null;
      }

      Dictionary<DS.TPropertyTag, object> newTags =
        new Dictionary<DS.TPropertyTag, object>(PropertyTag.EqualityComparer.Instance);
      for (int i = 0; i < newDeniedContainerTags.Length; i++)
      {
        newTags[newDeniedContainerTags[i]] = null;
        // Membership is tested per array element, so a tag listed twice in the new array and
        // absent from the old one is appended to the added list twice. The removal loop treats
        // repeated old tags the same way.
        if (!oldTags.ContainsKey(newDeniedContainerTags[i]))
        {
          addedDeniedContainerTagsList.Add(newDeniedContainerTags[i]);
        }
      }

      for (int i = 0; i < oldDeniedContainerTags.Length; i++)
      {
        if (!newTags.ContainsKey(oldDeniedContainerTags[i]))
        {
          removedDeniedContainerTagsList.Add(oldDeniedContainerTags[i]);
        }
      }
    }
  }
}
