/*
 * Holds one row of the user and department control: an object's ID, its category and its named
 * string properties (CellProperty), plus the online flag and the contact for user and contact
 * rows. Both constructors index the given properties by UniqueName. ToString shows the "Display
 * name" property or, when it is absent, the ID's string form.
 */
using System.Collections.Generic;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments;
using DS;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2.ObjectDatas
{
  /// <summary>
  /// Описывает свойство и его значение
  /// </summary>
  public class CellProperty
  {
    public CellProperty(string uniqueName, string propertyValue)
    {
      UniqueName = uniqueName;
      Value = propertyValue;
    }

    public string UniqueName { get; set; }
    public string Value { get; set; }
  }

  /// <summary>
  /// Описывает объект и его свойства
  /// </summary>
  public class ObjectData
  {
    /// <summary>
    /// конструктор
    /// </summary>
    /// <param name="id">Идентификатор объекта</param>
    /// <param name="categoryID">Идентификатор категории</param>
    /// <param name="propValues">отображаемые свойства, которые нужно отобразить при просмотре объекта</param>
    public ObjectData(OID id, OID categoryID, CellProperty[] propValues)
    {
      ID = id;
      CategoryID = categoryID;
      Properties = new Dictionary<string, CellProperty>();
      if (propValues != null)
      {
        // Properties are keyed by UniqueName, so with a duplicate name the later property replaces
        // the earlier one. Elements of propValues must not be null.
        foreach (CellProperty cellProperty in propValues)
          Properties[cellProperty.UniqueName] = cellProperty;
      }
    }

    public ObjectData(UserInfo user, CellProperty[] propValues)
    {
      // user must not be null; the ID, category and online flag are all taken from it.
      ID = user.UserOID;
      CategoryID = user.CategoryID;
      UserOnline = user.UserOnline;

      Properties = new Dictionary<string, CellProperty>();
      if (propValues != null)
      {
        foreach (CellProperty cellProperty in propValues)
          Properties[cellProperty.UniqueName] = cellProperty;
      }
    }

    public OID ID { get; private set; }
    public OID CategoryID { get; private set; }
    public Dictionary<string, CellProperty> Properties { get; private set; }
    public bool UserOnline { get; set; }
    /// <summary>
    /// Filled by ObjectDataLoader for contact rows; the constructors leave it null.
    /// </summary>
    public Contact Contact { get; set; }

    public override string ToString()
    {
      CellProperty cellProperty;
      // This is the same "Display name" key that the loaders write and that NamesCache reads.
      if (this.Properties != null && this.Properties.TryGetValue("Display name", out cellProperty))
        return cellProperty.Value;

      return ID.ToStringRepresentation();
    }
  }

}
