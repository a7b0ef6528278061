using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema
{

  /// <summary>
  /// Dictionary of electronic signature types.
  /// </summary>
  public class Dictionary
  {
    /// <summary>
    /// Not readonly, so it can be reassigned at run time; it is the dictionary object, not its
    /// category.
    /// </summary>
    public static DS.OID OID = Converters.OID.FromString("00000000990344D85B064BCEB5977A6E5358BDB4");
    public static class Category
    {
      #region Constants and Fields
      /// <summary>
      /// Имя категории словаря.
      /// </summary>
      public const string Name = "JalmeZo.Business logic.DigitalSignature.DS types dictionary";

      /// <summary>
      /// Иденификатор категории, определяюещей словарь типов ЭП
      /// </summary>
      public static readonly DS.OID OID = Converters.OID.FromString("000000045C65ABB33992450BB83AD15AB1A3A321");
      #endregion
    }

    public static class Attributes
    {
      /// <summary>
      /// Lists the signature types held by the dictionary.
      /// </summary>
      public static class DSTypes
      {
        /// <summary>
        /// Имя свойства, хранящего типы ЭП
        /// </summary>
        public static readonly string Name = "DS types";

        /// <summary>
        /// Тег свойства, хранящесго типы ЭП
        /// </summary>
        public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x81EE1F00");
      }

      /// <summary>
      /// The type applied to a document's material when no other type is chosen.
      /// </summary>
      public static class TypeDigitalSignatureDefault
      {

        /// <summary>
        /// Имя свойства словаря типов ЭП, хранящего идентификатор ООП, связанный с
        /// типом ЭП, который применяется к материалу документа по умолчанию.
        /// </summary>
        public static readonly string Name = "Type digital signature by default";

        /// <summary>
        /// Тег свойства словаря типов ЭП, хранящего идентификатор ООП, связанный с
        /// типом ЭП, который применяется к материалу документа по умолчанию.
        /// </summary>
        public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x80A10F00");
      }
    }
  }
}
