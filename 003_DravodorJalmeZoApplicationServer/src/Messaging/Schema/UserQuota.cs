using System.Diagnostics.CodeAnalysis;
using DS;
using TOID = DS.OID;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Schema
{
  namespace Quotas
  {
    ///<summary>Контейнер, содержащий полностью квоты пользователей.</summary>
    public abstract class UserQuota
    {
      #region Конструкторы
      /// <summary>Конструктор</summary>
      protected UserQuota() { }
      #endregion
      #region ИДЕНТИФИКАТОРЫ И МЕТАДАННЫЕ ДЛЯ КАТЕГОРИИ
      #region Категория "Квоты пользователей"
      /// <summary>Категория "Квоты пользователей".</summary>
      public static class Category
      {
        /// <summary>Уникальное имя категории</summary>
        [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1310:FieldNamesMustNotContainUnderscore", Justification = "Generated")]
        public const string Name = "JalmeZo.Messaging.Quotas.User quota";
        /// <summary>Идентификатор категории</summary>
        public static readonly TOID OID = Converters.OID.FromString("000000047EF84CE1676E432B92838AD0D6920A00");
      }
      #endregion
      #endregion
      #region Атрибуты
      #region Пользователь
      /// <summary>Пользователь.</summary>
      public static class Attributes
      {
        /// <summary>Пользователь.</summary>
        public static class User
        {
          /// <summary>Название.</summary>
          [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1310:FieldNamesMustNotContainUnderscore", Justification = "Generated")]
          public const string Name = "User";
          /// <summary>Идентификатор.</summary>
          public static readonly TOID OID = Converters.OID.FromString("00000004A9B33DA546644E7DA18971ECB8826074");
          /// <summary>Тег свойства.</summary>
          public static readonly TPropertyTag Tag = Converters.PropertyTag.FromUInt32(0x83420F00);
        }
      }
      #endregion
      #endregion
    }
  }
}
