using System.Diagnostics.CodeAnalysis;
using DS;
using TOID = DS.OID;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Schema
{
  namespace Quotas
  {
    ///<summary>Контейнер, содержащий настройки квотирования для сообщений в базе данных.<br/>Содержит объект "Хранилище квот", к которому и можно обращаться для того, чтобы прочитать заявленные квоты и обновить настройки.</summary>
    public abstract class QuotaStorage
    {
      #region Конструкторы
      /// <summary>Конструктор</summary>
      protected QuotaStorage() { }
      #endregion
      #region ИДЕНТИФИКАТОРЫ И МЕТАДАННЫЕ ДЛЯ КАТЕГОРИИ
      #region Категория "Квоты"
      /// <summary>Категория "Квоты".</summary>
      public static class Category
      {
        /// <summary>Уникальное имя категории</summary>
        [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1310:FieldNamesMustNotContainUnderscore", Justification = "Generated")]
        public const string Name = "JalmeZo.Messaging.Quotas.Quota storage";
        /// <summary>Идентификатор категории</summary>
        public static readonly TOID OID = Converters.OID.FromString("00000004A9E5533AE44848188BDE6E26CD544F39");
      }
      #endregion
      #endregion
      #region ИДЕНТИФИКАТОРЫ И МЕТАДАННЫЕ ДЛЯ ОБЪЕКТОВ
      #region Хранилище квот
      /// <summary>Хранилище квот.</summary>
      public static class Objects
      {
        /// <summary>Идентификатор 'Хранилище квот'.</summary>
        public static readonly TOID QuotaStorageOID = Converters.OID.FromString("000000004BDF88B1857244738EADE107D96ACD42");
      }
      #endregion
      #endregion
      #region Атрибуты
      /// <summary>Атрибуты.</summary>
      public static class Attributes
      {
        #region Квоты
        /// <summary>Квоты.</summary>
        public static class Quotas
        {
          /// <summary>Название.</summary>
          [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1310:FieldNamesMustNotContainUnderscore", Justification = "Generated")]
          public const string Name = "Quotas";
          /// <summary>Идентификатор.</summary>
          public static readonly TOID OID = Converters.OID.FromString("0000000475B0E27647F64CE7ADFB6D19E73B68D9");
          /// <summary>Тег свойства.</summary>
          public static readonly TPropertyTag Tag = Converters.PropertyTag.FromUInt32(0x83441F00);
        }
        #endregion
        #region Шаблон сообщения администратору
        /// <summary>Шаблон сообщения администратору.</summary>
        public static class TemplateMessageForAdministrator
        {
          /// <summary>Название.</summary>
          [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1310:FieldNamesMustNotContainUnderscore", Justification = "Generated")]
          public const string Name = "Template message for administrator";
          /// <summary>Идентификатор.</summary>
          public static readonly TOID OID = Converters.OID.FromString("0000000478579EA1C1DF6193631FD1C144339515");
          /// <summary>Тег свойства.</summary>
          public static readonly TPropertyTag Tag = Converters.PropertyTag.FromUInt32(0x84940F00);
        }
        #endregion
        #region Шаблон сообщения сотруднику
        /// <summary>Шаблон сообщения сотруднику.</summary>
        public static class TemplateMessageForEmploee
        {
          /// <summary>Название.</summary>
          [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1310:FieldNamesMustNotContainUnderscore", Justification = "Generated")]
          public const string Name = "Template message for user";
          /// <summary>Идентификатор.</summary>
          public static readonly TOID OID = Converters.OID.FromString("00000004B3A6D18C60454CB68A30AB1A77F7A8A3");
          /// <summary>Тег свойства.</summary>
          public static readonly TPropertyTag Tag = Converters.PropertyTag.FromUInt32(0x84930F00);
        }
        #endregion
      }
      #endregion
    }
  }
}
