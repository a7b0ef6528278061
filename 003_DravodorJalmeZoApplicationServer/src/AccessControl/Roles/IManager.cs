
/*
 * Acting-as contract for the current user: asking which users it may act as, switching identity by
 * login or OID with BeginActAs, and ending that with EndActAs.
 */
namespace Dravodor.JalmeZo.ApplicationServer.AccessControl.Roles
{
    /// <summary>
    /// Менеджер ролей
    /// </summary>
    public interface IManager
    {
        DS.OID[] GetUsersCurrentUserCanActAs();
        bool[] CanCurrentUserActAsUsers(params DS.OID[] users);
        bool CanCurrentUserActAsUser(DS.OID user);
        DS.OID ActingUserOID { get; }
        DS.OID ActAsUserOID { get; }
        void BeginActAs(string userLogin);
        void BeginActAs(DS.OID userOID);
        void EndActAs();
    }
}
