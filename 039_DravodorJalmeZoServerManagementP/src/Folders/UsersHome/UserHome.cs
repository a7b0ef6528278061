/*
 * Immutable holder for a user's OID, full name and home folder OID, produced by UsersHomeFolders.
 */
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using DS;

namespace Dravodor.JalmeZo.ServerManagement.Plugin.Folders.UsersHome
{
  internal class UserHome
  {
    public UserHome(OID id, string name, OID homeFolderID)
    {
      ID = id;
      Name = name;
      HomeFolderID = homeFolderID;
    }

    public OID ID { get; private set; }
    public string Name { get; private set; }
    public OID HomeFolderID { get; private set; }
  }
}
