using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema
{
  /// <summary>
  /// Описывает ЭП, связанные с объектами
  /// </summary>
  public class ObjectDigitalSignature
  {
    /// <summary>
    /// Category of the objects that hold signatures.
    /// </summary>
    public static class Category
    {
      #region Constants and Fields
      /// <summary>
      /// Имя категории "Объекты ЭП"
      /// </summary>
      public const string Name = "JalmeZo.Business logic.DigitalSignature.Object digitial signature";
      /// <summary>
      /// Идентификатор категории "Объекты ЭП"
      /// </summary>
      public static readonly DS.OID OID = Converters.OID.FromString("0000000434163264E54E49279AC0B840CF836256");
      #endregion
    }

    public static class Attributes
    {
      /// <summary>
      /// Tag under which SignatureRecordCreator stores the signature type of each record.
      /// </summary>
      public static class DSType
      {
        /// <summary>
        /// Имя свойства "Тип ЭП, примененный при подписании объекта"
        /// </summary>
        public static readonly string Name = "DSType";

        /// <summary>
        /// Тег свойства "Тип ЭП, примененный при подписании объекта"
        /// </summary>
        public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x81ED0F00");
      }
    }
  }
}
