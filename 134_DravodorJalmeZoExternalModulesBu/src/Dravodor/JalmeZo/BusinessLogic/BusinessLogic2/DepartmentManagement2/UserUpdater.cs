/*
 * Copies a department's contact, address and other tracked properties onto the user linked to that
 * department. The constructor builds the tag list once from fixed schema tags plus twelve named
 * address tags that are resolved through MAPI. UpdateAssociatedUsers reads each department's
 * LinkedEmployee, picks a subset of the tags by UpdateFlags, and reads those tags from the
 * departments. It writes non-OID values onto the linked users in one batch. For each user it
 * collects the tags whose returned value has type ptOID and then deletes those tags from that user
 * in one call.
 */
using System;
using System.Collections.Generic;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using ACLSchema = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using UTL = Dravodor.JalmeZo.ApplicationServer.Utilities;
using MessageSchema = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using TL = Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;


namespace Dravodor.JalmeZo.BusinessLogic.BusinessLogic2.DepartmentManagement2
{
  /// <summary>
  /// Controller for copying properties from department to associated user.
  /// </summary>
  internal sealed class UserUpdater
  {
    #region UpdateFlags
    /// <summary>
    /// Bit flags that choose which tags UpdateAssociatedUsers copies. For example, SimpleTags (2)
    /// alone skips container tags, and None makes the method return before it reads anything from
    /// the departments.
    /// </summary>
    [Flags]
    internal enum UpdateFlags
    { 
      None = 0,
      ContainerTags = 1,
      SimpleTags = 2,
      All = ContainerTags | SimpleTags,
    };
    #endregion

    #region TagsIndex
    /// <summary>
    /// Names positions in the order of _StaticTags (DisplayName is 0 and PR_POSTAL_ADDRESS is 27),
    /// followed by the twelve named tags that the constructor requests (28 to 39).
    /// </summary>
    internal enum TagsIndex
    {
      DisplayName = 0,
      ActingActors,
      Department,
      Organization,
      BusinessPhone,
      PhoneNotes,
      WebPage,
      MobilePhone,
      IPPhone,
      HomePhone,
      Fax,
      EMail,
      PR_HOME_ADDRESS_CITY,
      PR_HOME_ADDRESS_STREET,
      PR_HOME_ADDRESS_COUNTRY,
      PR_HOME_ADDRESS_POSTAL_CODE,
      PR_HOME_ADDRESS_STATE_OR_PROVINCE,
      PR_OTHER_ADDRESS_CITY,
      PR_OTHER_ADDRESS_STREET,
      PR_OTHER_ADDRESS_COUNTRY,
      PR_OTHER_ADDRESS_POSTAL_CODE,
      PR_OTHER_ADDRESS_STATE_OR_PROVINCE,
      PR_LOCALITY,
      PR_STREET_ADDRESS,
      PR_COUNTRY,
      PR_POSTAL_CODE,
      PR_STATE_OR_PROVINCE,
      PR_POSTAL_ADDRESS,
      //
      PidLidPostalAddressId,
      PidLidHomeAddress,
      PidLidWorkAddress,
      PidLidOtherAddress,
      PidLidWorkAddressCity,
      PidLidWorkAddressStreet,
      PidLidWorkAddressCountry,
      PidLidWorkAddressPostalCode,
      PidLidWorkAddressState,
      PidLidHomeAddressCountryCode,
      PidLidOtherAddressCountryCode,
      PidLidWorkAddressCountryCode,
    };
    #endregion
    /// <summary>
    /// Fixed tags that are always tracked. Their order matches the first 28 TagsIndex entries.
    /// </summary>
    private static readonly TPropertyTag[] _StaticTags = new TPropertyTag[]
    {
      ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName,
      ApplicationServer.AccessControl.Roles.Schema.PropertyTags.ActingActors,
      ExternalModules.BusinessLogic.Schema.Department.Attributes.Department.Tag,
      ExternalModules.BusinessLogic.Schema.Department.Attributes.Organization.Tag,
      ExternalModules.BusinessLogic.Schema.Contacts.Attributes.BusinessPhone.Tag,
      ExternalModules.BusinessLogic.Schema.Contacts.Attributes.PhoneNotes.Tag,
      ExternalModules.BusinessLogic.Schema.Contacts.Attributes.WebPage.Tag,
      ExternalModules.BusinessLogic.Schema.Contacts.Attributes.MobilePhone.Tag,
      ExternalModules.BusinessLogic.Schema.Contacts.Attributes.IPPhone.Tag,
      ExternalModules.BusinessLogic.Schema.Contacts.Attributes.HomePhone.Tag,
      ExternalModules.BusinessLogic.Schema.Contacts.Attributes.Fax.Tag,
      ExternalModules.BusinessLogic.Schema.Contacts.Attributes.EMail.Tag,
      //
      MessageSchema.UserAddress.Attributes.PR_HOME_ADDRESS_CITY.Tag,
      MessageSchema.UserAddress.Attributes.PR_HOME_ADDRESS_STREET.Tag,
      MessageSchema.UserAddress.Attributes.PR_HOME_ADDRESS_COUNTRY.Tag,
      MessageSchema.UserAddress.Attributes.PR_HOME_ADDRESS_POSTAL_CODE.Tag,
      MessageSchema.UserAddress.Attributes.PR_HOME_ADDRESS_STATE_OR_PROVINCE.Tag,
      //
      MessageSchema.UserAddress.Attributes.PR_OTHER_ADDRESS_CITY.Tag,
      MessageSchema.UserAddress.Attributes.PR_OTHER_ADDRESS_STREET.Tag,
      MessageSchema.UserAddress.Attributes.PR_OTHER_ADDRESS_COUNTRY.Tag,
      MessageSchema.UserAddress.Attributes.PR_OTHER_ADDRESS_POSTAL_CODE.Tag,
      MessageSchema.UserAddress.Attributes.PR_OTHER_ADDRESS_STATE_OR_PROVINCE.Tag,
      //
      MessageSchema.UserAddress.Attributes.PR_LOCALITY.Tag,
      MessageSchema.UserAddress.Attributes.PR_STREET_ADDRESS.Tag,
      MessageSchema.UserAddress.Attributes.PR_COUNTRY.Tag,
      MessageSchema.UserAddress.Attributes.PR_POSTAL_CODE.Tag,
      MessageSchema.UserAddress.Attributes.PR_STATE_OR_PROVINCE.Tag,
      //
      MessageSchema.UserAddress.Attributes.PR_POSTAL_ADDRESS.Tag,
    };
    /// <summary>
    /// Holds the static tags plus any named tags that were resolved. It is exposed through
    /// UserTrackableTags.
    /// </summary>
    private TL.PropertyTagSet _UserTrackableTags;
    /// <summary>
    /// A snapshot of _UserTrackableTags taken once at the end of the constructor.
    /// UpdateAssociatedUsers chooses tags from this array.
    /// </summary>
    private TPropertyTag[] _AllTags;
    private TPropertyTag[] _NamedTags;
    private ISession _Session;
    
    internal UserUpdater(ISession session)
    {
      TL.PropertyTagSet set = new TL.PropertyTagSet();
      set.Add(_StaticTags);
      _UserTrackableTags = set;
      _Session = session;

      // MAPI_CREATE asks for IDs to be assigned to names that do not exist yet. The returned tags
      // are expected in the same order as the requested names.
      TPropertyTag[] namedTags =
        _Session.MessagingManager.MAPIMessaging.GetIDsFromNames(
        GetIDsFromNamesFlags.MAPI_CREATE,
        new MAPINameID[] {
            MessageSchema.UserAddress.NamedProperties.PidLidPostalAddressId.MAPIName,
            MessageSchema.UserAddress.NamedProperties.PidLidHomeAddress.MAPIName,
            MessageSchema.UserAddress.NamedProperties.PidLidWorkAddress.MAPIName,
            MessageSchema.UserAddress.NamedProperties.PidLidOtherAddress.MAPIName,
            MessageSchema.UserAddress.NamedProperties.PidLidWorkAddressCity.MAPIName,
            MessageSchema.UserAddress.NamedProperties.PidLidWorkAddressStreet.MAPIName,
            MessageSchema.UserAddress.NamedProperties.PidLidWorkAddressCountry.MAPIName,
            MessageSchema.UserAddress.NamedProperties.PidLidWorkAddressPostalCode.MAPIName,
            MessageSchema.UserAddress.NamedProperties.PidLidWorkAddressState.MAPIName,
            MessageSchema.UserAddress.NamedProperties.PidLidHomeAddressCountryCode.MAPIName,
            MessageSchema.UserAddress.NamedProperties.PidLidOtherAddressCountryCode.MAPIName,
            MessageSchema.UserAddress.NamedProperties.PidLidWorkAddressCountryCode.MAPIName,
      });
      // If the lookup returns null, only the static tags are tracked and _NamedTags stays null.
      if (namedTags != null)
      {
        int i = 0;
        // Each returned tag gets its property type from the schema, in request order. This assumes
        // at least twelve results.
        namedTags[i++].Type = MessageSchema.UserAddress.NamedProperties.PidLidPostalAddressId.Type;
        namedTags[i++].Type = MessageSchema.UserAddress.NamedProperties.PidLidHomeAddress.Type;
        namedTags[i++].Type = MessageSchema.UserAddress.NamedProperties.PidLidWorkAddress.Type;
        namedTags[i++].Type = MessageSchema.UserAddress.NamedProperties.PidLidOtherAddress.Type;
        namedTags[i++].Type = MessageSchema.UserAddress.NamedProperties.PidLidWorkAddressCity.Type;
        namedTags[i++].Type = MessageSchema.UserAddress.NamedProperties.PidLidWorkAddressStreet.Type;

        namedTags[i++].Type = MessageSchema.UserAddress.NamedProperties.PidLidWorkAddressCountry.Type;
        namedTags[i++].Type = MessageSchema.UserAddress.NamedProperties.PidLidWorkAddressPostalCode.Type;
        namedTags[i++].Type = MessageSchema.UserAddress.NamedProperties.PidLidWorkAddressState.Type;
        namedTags[i++].Type = MessageSchema.UserAddress.NamedProperties.PidLidHomeAddressCountryCode.Type;
        namedTags[i++].Type = MessageSchema.UserAddress.NamedProperties.PidLidOtherAddressCountryCode.Type;
        namedTags[i++].Type = MessageSchema.UserAddress.NamedProperties.PidLidWorkAddressCountryCode.Type;
        _NamedTags = namedTags;
        _UserTrackableTags.Add(_NamedTags);
      }
      // Later changes to _UserTrackableTags do not reach _AllTags, because this array is built
      // only once.
      _AllTags = _UserTrackableTags.ToArray();

    }

    internal TPropertyTag[] Tags { get { return _AllTags; } }

    /// <summary>
    /// Get tags with are tracked across the system.
    /// </summary>
    internal TL.PropertyTagSet UserTrackableTags { get { return _UserTrackableTags; } }


    #region UpdateAssociatedUsers
    internal void UpdateAssociatedUsers(OID[] departmentOIDs, UpdateFlags updateFlags)
    {
      // Reads LinkedEmployee and DisplayName for every department in one call. Index 0 and index 1
      // of each row follow this tag order.
      ObjectProperty[][] departmentAssociatedUserOIDs =
        _Session.ObjectDataManager.GetProperties(
        departmentOIDs,
        new TPropertyTag[] { ExternalModules.BusinessLogic.Schema.Department.Attributes.LinkedEmployee.Tag, ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName }
        );
      TL.OIDSet<OID> department2user = new TL.OIDSet<OID>();

      for (int di = 0; di < departmentAssociatedUserOIDs.Length; di++)
      {
        // A department with no row, or whose first value is not a LinkedEmployee, has no
        // associated user and is skipped.
        if (departmentAssociatedUserOIDs[di] != null &&
         departmentAssociatedUserOIDs[di][0].PropertyTag.Type == ExternalModules.BusinessLogic.Schema.Department.Attributes.LinkedEmployee.Tag.Type)
        {
          // The map's keys are department OIDs and its values are the linked user OIDs.
          department2user[departmentOIDs[di]] = departmentAssociatedUserOIDs[di][0].Value.GetoidVal();
          // The display name is used only in the trace message and falls back to "Unnamed".
          string dn = "Unnamed";
          if (departmentAssociatedUserOIDs[di][1].PropertyTag.Type == ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName.Type)
            dn = departmentAssociatedUserOIDs[di][1].Value.GetstrVal();
          ExternalModules.BusinessLogic.TraceSources.Main.Instance.TraceVerbose(
            ExternalModules.BusinessLogic.BusinessLogic2.DepartmentManagement2.Resources.UpdateingAssociatedUser, dn, updateFlags.ToString());
        }
      } // for (int di =

      // if nothing to update leave fast...
      if (department2user.Count == 0)
        return;
      // department OIDs with user
      OID[] user2departmentOIDs = TL.Extensions.GetKeyArray(department2user);

      // make properties set
      TL.PropertyTagSet set = new TL.PropertyTagSet();

      // Container tags other than the Department and Organization tags require ContainerTags. All
      // other tags, including those two, require SimpleTags.
      foreach(TPropertyTag tag in _AllTags)
        
        if (tag.IsContainerTag() &&
          !tag.IsEquals(
              ExternalModules.BusinessLogic.Schema.Department.Attributes.Department.Tag) &&
          !tag.IsEquals(
                  ExternalModules.BusinessLogic.Schema.Department.Attributes.Organization.Tag))
        {
        if ((updateFlags & UpdateFlags.ContainerTags) != 0)
          set.Add(tag);
      }
        else
        {
      if ((updateFlags & UpdateFlags.SimpleTags) != 0)
        set.Add(tag);
      }


      // Nothing was selected, for example with UpdateFlags.None, so there is nothing to copy.
      if (set.Count == 0)
        return;
      TPropertyTag[] props = set.ToArray();

      // These are read from the departments, which are the map keys, so row indexes line up with
      // user2departmentOIDs.
      ObjectProperty[][] all =
        _Session.ObjectDataManager.GetProperties(user2departmentOIDs, props);


      TL.OIDSet<List<TPropertyTag>> container = new UTL.TemplateLibrary.OIDSet<List<TPropertyTag>>();
      using (UTL.ObjectPropertiesHolder holder = new UTL.ObjectPropertiesHolder(_Session))
      {
        for (int propIndex = 0; propIndex < all.Length; propIndex++)
        {
          if (all[propIndex] != null)
          {
            OID departmentOID = ApplicationServer.Converters.OID.Unspecified;
            // The value found is the linked user OID, even though the variable is named
            // departmentOID. Properties are then written onto that user.
            if (department2user.TryGetValue(user2departmentOIDs[propIndex], out departmentOID))
            {
              for (int di = 0; di < all[propIndex].Length; di++)
              {
                // Values that are not of type ptOID are queued for writing onto the user.
                if (all[propIndex][di].PropertyTag.Type != DS.ptOID.ConstVal)
                {
                  holder.AddProperties(departmentOID, all[propIndex][di]);
                }
                else
                {
                  // For a ptOID-typed value, the requested tag at the same index is recorded for
                  // that user. This assumes each row follows the order of props.
                  List<TPropertyTag> l = null;
                  if (container.TryGetValue(departmentOID, out l) == false)
                  {
                    container[departmentOID] = l = new List<TPropertyTag>();
                  }
                  l.Add(props[di]);
                }
              }
            }
          }
        }
        // All queued values for all users are written in a single batch.
        holder.SetProperties();
      }
      // delete subordinates
      if (container.Count != 0)
      {
        List<OID> containerOwnerOIDs = new List<OID>(container.Count);
        List<TPropertyTag[]> containerTags = new List<TPropertyTag[]>(container.Count);
        foreach (KeyValuePair<OID, List<TPropertyTag>> pair in container)
        {
          containerOwnerOIDs.Add(pair.Key);
          containerTags.Add(pair.Value.ToArray());
        }
        // Removes the recorded tags from each user in one call, with one tag array per user.
        _Session.ObjectDataManager.DeleteProperties(containerOwnerOIDs.ToArray(), containerTags.ToArray());
      }
    } // void UpdateAssociatedUsers(
    #endregion
  }
}
