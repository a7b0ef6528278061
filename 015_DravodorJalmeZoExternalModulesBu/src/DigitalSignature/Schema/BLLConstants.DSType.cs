using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema
{
  /// <summary>
  /// Signature type category and the predefined signature type objects.
  /// </summary>
  public class DSType
  {
    public static class Category
    {
      #region Constants and Fields
      /// <summary>
      /// Имя категории, описывающей тип ЭП документа.
      /// </summary>
      public const string Name = "JalmeZo.Business logic.DigitalSignature.DSType";

      /// <summary>
      /// Идентификатор категории, описывающей тип ЭП документа.
      /// </summary>
      public static readonly DS.OID OID = Converters.OID.FromString("000000040BF4CCF75E7045388F879A7309C508B4");
      #endregion
    }

    /// <summary>
    /// Predefined signature types for each file scope. SignatureRecordCreator always uses
    /// AttachedFileID.
    /// </summary>
    public static class Objects
    {
      /// <summary>
      /// Хранит идентификатор ЭП для приаттаченных файлов
      /// </summary>
      public static readonly DS.OID AttachedFileID = Converters.OID.FromString("00000000610EDBA731774635B5D6AB12AC7F0650");
      /// <summary>
      /// Хранит идентификатор ЭП для всех файлов, не приаттаченных к субобъектам документа
      /// </summary>
      public static readonly DS.OID DocumentOnlyFilesID = Converters.OID.FromString("0000000427B5DB11FAE04CED801B3DD494CB60FA");
      /// <summary>
      /// Хранит идентификатор ЭП для всех файлов документа
      /// </summary>
      public static readonly DS.OID FilesID = Converters.OID.FromString("0000000436E699D3850A4474A8E26806A75E12C4");
      /// <summary>
      /// Хранит идентификатор ЭП для файлов, приаттаченных к субобъекутм документа
      /// </summary>
      public static readonly DS.OID SubObjectFilesID = Converters.OID.FromString("000000043EAE470B7325493DBF63A37D89300C43");

    }
    public static class Attributes
    {
      public static class FieldsToBeSigned
      {
        /// <summary>
        /// Имя свойства "Метаданные"
        /// </summary>
        public static readonly string Name = "Fields to be signed";

        /// <summary>
        /// Тег свойства "Метаданные"
        /// </summary>
        public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x81EF101E");
      }
      public static class AssociatedCategories
      {
        /// <summary>
        /// Имя свойства "Ассоциированные категории"
        /// </summary>
        public static readonly string Name = "Associated categories";

        /// <summary>
        /// Тег свойства "Ассоциированные категории"
        /// </summary>
        public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x66621F00");
      }
      public static class SubobjectsSignature
      {
        /// <summary>
        /// Имя свойства "Подпись метаданных вложений"
        /// </summary>
        public static readonly string Name = "Subobjects signature";

        /// <summary>
        /// Тег свойства "Подпись метаданных вложений"
        /// </summary>
        public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x67601F00");
      }
      /// <summary>
      /// Same tag value as DocumentLibrary.PropertyTags.Field.Hidden, so both names address one
      /// property.
      /// </summary>
      public static class Hidden
      {
        /// <summary>
        /// Имя свойства "Hidden"
        /// </summary>
        public static readonly string Name = "Hidden";

        /// <summary>
        /// Тег свойства "Hidden"
        /// </summary>
        public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x6680000B");
      }
      /// <summary>
      /// Same tag value as DocumentLibrary.PropertyTags.Field.ReadOnly.
      /// </summary>
      public static class ReadOnly
      {
        /// <summary>
        /// Имя свойства "ReadOnly"
        /// </summary>
        public static readonly string Name = "Read only";

        /// <summary>
        /// Тег свойства "ReadOnly"
        /// </summary>
        public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x6681000B");
      }
    }
  }
}
