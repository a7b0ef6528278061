using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2.Favorites
{
  /// <summary>
  /// Схема для структура Избранное и Списки рассылки
  /// </summary>
  class Schema
  {
    /// <summary>
    /// Аттрибут Избранное для пользовательского объекта
    /// </summary>
    public const string FAVORITES_ATTRIB_NAME = "PersonalWorkersList";

    /// <summary>
    /// Для GetChildObjects - папки Избранное (Личные сотрудники), тег контейнера, через который получим Избранное
    /// </summary>
    public static readonly DS.TPropertyTag FAVORITES_CONTAINER_TAG = PropertyTag.FromUInt32(0x819D1F00U);

    /// <summary>
    /// Избранное
    /// </summary>
    public static readonly DS.OID FAVORITES_ITEM_CATEGORY_ID = OID.FromString("000000048869864147AF47E18EEB4A0B96315151");

    public Schema()
    {
    }
  }
}
