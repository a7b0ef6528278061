
/*
 * NodeData describes a tree node by its kind and the OID of the object behind it, and
 * ObjectDataLoader uses both to choose what to load. UserAndDepartment reads the acting user's
 * display name, department and Favorites flag in one OpenObject call made in its constructor, and
 * these values do not change afterwards.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2.Favorites;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2
{
    using Department = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes.Department;
  public class NodeData
  {
    public NodeData(NodeType nodeType, DS.OID id)
    {
      DataType = nodeType;
      ID = id;
    }

    /// <summary>
    /// Для чего данный нод
    /// </summary>
    public NodeType DataType { get; private set; }

    /// <summary>
    /// Идентификатор данных, для какого объекта данный нод (для какого пользователя, департамента, каталога)
    /// </summary>
    public DS.OID ID { get; set; }

    public bool HasChildren { get; set; }

    public override string ToString()
    {
      return base.ToString();
    }

  }

  internal class UserAndDepartment : IUserAndDepartment
  {
    public UserAndDepartment(IJalmeZoSession session)
    {
      // These defaults hold when the user object lacks the property: the name falls back to the
      // OID's string form and DepartmentID to OID.Unspecified.
      UserID = session.ActAsUserOID;
      UserName = DS.OIDExtensions.ToStringRepresentation(UserID);
      DepartmentID = OID.Unspecified;

      // Only the three tags in _USER_TAGS are requested, and the holder is disposed when the block
      // ends.
      using (IObjectHolder user = session.OpenObject(this.UserID, _USER_TAGS))
      {
        IObjectPropertyHolder displName = user[PropertyTags.DisplayName ];
        if (displName != null && displName.Exists)
          UserName = displName.StringValue;

        // Favorites are shown whenever the holder returns any entry for the attribute name,
        // whether or not its value exists. The name and department checks differ here, because
        // they also test Exists.
        if (user[Favorites.Schema.FAVORITES_ATTRIB_NAME] != null)
          DisplayFavorites = true;


        IObjectPropertyHolder department = user[Department.Tag];
        if (department != null && department.Exists)
          DepartmentID = department.OID;
      }
    }

    public string UserName { get; private set; }
    public DS.OID UserID { get; private set; }
    public bool DisplayFavorites { get; private set; } // Выводить папку "Избранное"
    public DS.OID DepartmentID { get; private set; }

    static readonly DS.TPropertyTag[] _USER_TAGS =
      new DS.TPropertyTag[3] { Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes.Department.Tag,
        Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2.Favorites.Schema.FAVORITES_CONTAINER_TAG
      };

  }
}
