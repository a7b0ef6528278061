/*
 * Lists the entry-point object OIDs for the session's acting user by reading two properties of
 * that user's object, and reports which entry point should be opened first.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using System.Collections.Generic;
using static Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects;
using static Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace JalmeZo.Web.User
{
  public class UserEntryPointHelper
  {
    private readonly IJalmeZoSession _JalmeZoSession;

    public UserEntryPointHelper(IJalmeZoSession jalmeZoSession)
    {
      _JalmeZoSession = jalmeZoSession;
    }

    /// <summary>
    /// The result holds at most two OIDs: the private entry point first, then the profile entry
    /// point. The opened OID is the private one when present, else the profile one, else
    /// Unspecified. For example, a user with only profile entry point X yields [X] with X opened.
    /// </summary>
    public OID[] GetUsersEntryPoints(out OID openedEntryPointOID)
    {
      OID userID = _JalmeZoSession.ActAsUserOID;

      List<OID> result = new List<OID>();
      openedEntryPointOID = Converters.OID.Unspecified;
      using (IObjectHolder objHolder = _JalmeZoSession.OpenObject(userID))
      {
        if (objHolder[PropertyTags.UserPrivateEntryPoint].Exists)
        {
          OID privateEntryPointID = objHolder[PropertyTags.UserPrivateEntryPoint].OID;
          result.Add(privateEntryPointID);
          openedEntryPointOID = privateEntryPointID;
        }

        var userProfile = Converters.OID.Unspecified;

        if (objHolder[PropertyTags.UserEntryPoint].Exists)
        {
          userProfile = objHolder[PropertyTags.UserEntryPoint].OID;
        }

        // For the administrator user the public folders storage replaces any stored profile entry
        // point.
        if (userID.IsEquals(AdministratorUserOID))
        {
          userProfile = UsersPublicFoldersStorageOID;
        }

        if (!userProfile.IsEmptyOrUnspecified())
        {
          result.Add(userProfile);
          if (openedEntryPointOID.IsEmptyOrUnspecified())
          {
            openedEntryPointOID = userProfile;
          }
        }
        return result.ToArray();
      }
    }
  }
}
