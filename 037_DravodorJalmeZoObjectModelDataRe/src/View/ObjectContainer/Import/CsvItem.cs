namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.Import
{
  ///<summary>
  /// Соответствие столбца CSV-таблицы атрибуту объекта
  ///</summary>
  public class CsvItem
  {
    ///<summary>
    /// Имя атрибута
    ///</summary>
    public string sFName;

    ///<summary>
    /// Тег атрибута
    ///</summary>
    public DS.TPropertyTag tagType;

    ///<summary>
    /// конструктор
    ///</summary>
    public CsvItem()
    {
      // An empty name, not null, so the field can be read before any attribute is assigned.
      sFName = string.Empty;
    }

    ///<summary>
    /// конструктор
    ///</summary>
    ///<param name="sName">Имя атрибута</param>
    public CsvItem(string sName)
    {
      // The tag is not set here; the importer assigns tagType separately from the category
      // attribute.
      sFName = sName;
    }
  }
}
