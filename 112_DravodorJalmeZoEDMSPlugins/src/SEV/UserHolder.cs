using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.EDMS.Plugins.SEV
{
  /// <summary>
  /// Pairs a user id with a display name that is resolved once, in the constructor.
  /// </summary>
  public class UserHolder
  {
    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="session"></param>
    /// <param name="userID"></param>
    public UserHolder(IJalmeZoSession session, DS.OID userID)
    {
      UserID = userID;
      // The name is fetched here only, so later renames are not reflected in ToString.
      _UserName = session.GetObjectDisplayName(userID);        
    }

    /// <summary>
    /// Ид объекта
    /// </summary>
    public DS.OID UserID { get; private set; }

    private string _UserName = string.Empty;

    /// <summary>
    /// Имя объекта
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
      // ToString returns the display name, so the holder can be shown directly in list controls.
      return _UserName;
    }

  }
}
