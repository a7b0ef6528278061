namespace Dravodor.JalmeZo.ExternalModules.WebPortalApproval.Schema {

  using DS;
  using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

  /// <summary>
  /// Внешний модуль.
  /// </summary>
  public static class ExternalModule {
    /// <summary>
    /// Имя внешнего модуля.
    /// </summary>
    public const string Name = "WebPortalApproval";
  }

  /// <summary>
  /// Временная папка.
  /// </summary>
  public static class TempFolder {
    /// <summary>
    /// Имя  папка хранения временных файлов создоваемых модулем согласования через web интерфейс.
    /// </summary>
    public const string PORTAL_APPROVAL = "PORTAL_APPR";
  }

  /// <summary>
  /// Лицензирование.
  /// </summary>
  public static class Licensing {
    /// <summary>
    /// Ключ лицензии.
    /// </summary>
    public const string LicenseKey = "WebPortalApproval";
  }

  /// <summary>
  /// Подразделение.
  /// </summary>
  public class Department {

    /// <summary>
    /// Категория папки.
    /// </summary>
    public static class Category {
      /// <summary>
      /// Имя категории.
      /// </summary>
      public const string Name = "JalmeZo.Business logic.Department.Web Portal Approval";

      /// <summary>
      /// ИД категории.
      /// </summary>
      public static OID ID = Converters.OID.FromString("0000000485D2FAD0023F4CF6AD5AA3B5CBC04F4D");
    }

    /// <summary>
    /// Атрибуты.
    /// </summary>
    public static class Attributes {
      /// <summary>
      /// Папка для входящих.
      /// </summary>
      public static class IncomingFromPortalFolder {
        /// <summary>
        /// This is the attribute name stored in the database. The lookup likely depends on it
        /// matching the record exactly, so renaming it here without migrating stored data may break
        /// the lookup.
        /// </summary>
        public const string Name = "IncomingFromPortalFolder";

        /// <summary>
        /// The tag is given as a raw 32-bit value rather than a hex string. Its hex form must not
        /// collide with any other tag used by this category.
        /// </summary>
        public static TPropertyTag Tag = Converters.PropertyTag.FromUInt32(2348486400u);
      }
    }

  }

  /// <summary>
  /// Связанное с сопоставленной сущностью подразделения.
  /// </summary>
  public static class Correspondent {
    /// <summary>
    /// Категория записи.
    /// </summary>
    public static class Category {
      /// <summary>
      /// Имя.
      /// </summary>
      public const string Name = "JalmeZo.Correspondent.Department";

      /// <summary>
      /// ИД.
      /// </summary>
      public static OID ID = Converters.OID.FromString("00000004A9780C0B5D194B5FA657CB9006ED3299");
    }

    /// <summary>
    /// Ссылка на подразделение.
    /// </summary>
    public static class LinkedDepartment {
      /// <summary>
      /// Имя свойства.
      /// </summary>
      public const string Name = "Linked department";

      /// <summary>
      /// This tag is a raw 32-bit value. It must stay unique among the Correspondent category's
      /// attribute tags.
      /// </summary>
      public static TPropertyTag Tag = Converters.PropertyTag.FromUInt32(3276803840u);
    }
  }

  /// <summary>
  /// Аттрибуты привязанного файла.
  /// </summary>
  public class AttachedFile {
    /// <summary>
    /// This is the category applied to attached files that take part in portal approval. Its name
    /// and ID must continue to match the record already stored in the document database.
    /// </summary>
    public static class Category {
      /// <summary>
      /// The unique category name. Changing it likely separates this code from category records
      /// that already exist.
      /// </summary>
      public const string Name = "JalmeZo.Business logic.Attached file.Web Portal Approval";

      /// <summary>
      /// A fixed object ID for the category. It is parsed once, when the type is first used.
      /// </summary>
      public static OID ID = Converters.OID.FromString("00000004186CD0C7AA4349FA81513DA3FC427A8F");
    }

    /// <summary>
    /// These are the attributes the add-on stores on an attached file.
    /// </summary>
    public static class Attributes {
      /// <summary>
      /// This attribute holds the file's identifier on the portal side, which links the local file
      /// to its copy on the portal.
      /// </summary>
      public static class PortalFileID {
        /// <summary>
        /// The attribute name as it is stored in the database.
        /// </summary>
        public const string Name = "File identifier in portal";

        /// <summary>
        /// The tag is a raw 32-bit value. It must not collide with other tags used on attached
        /// files.
        /// </summary>
        public static TPropertyTag Tag = Converters.PropertyTag.FromUInt32(2348875806u);
      }
    }
  }

  /// <summary>
  /// Документ, который мы согласовываем через веб-клиент.
  /// </summary>
  public class ApprovalOnThePortal {

    /// <summary>
    /// Категория письма для согласования.
    /// </summary>
    public class Category {
      /// <summary>
      /// Уникальное имя категории.
      /// </summary>
      public const string UniqueName = "JalmeZo.Web Portal Approval.Approval on the portal";

      /// <summary>
      /// ИД категории.
      /// </summary>
      public static readonly OID OID = Converters.OID.FromString("00000004C53A589C056A4ECDB977A4246B60C44D");
    }

    /// <summary>
    /// Атрибуты документа согласования.
    /// </summary>
    public class Attributes {

      /// <summary>
      /// Идентификатор передачи.
      /// </summary>
      public class IdentificationCode {
        /// <summary>
        /// Имя атрибута в базе данных.
        /// </summary>
        public const string Name = "Identification code";

        /// <summary>
        /// ИД типа атрибута.
        /// </summary>
        public static OID OID = Converters.OID.FromString("000000046FBB17296A8C4AE0AB4250880FAD9812");

        /// <summary>
        /// Тэг атрибута.
        /// </summary>
        public static TPropertyTag Tag = Converters.PropertyTag.FromString("0xE011001E");
      };

      /// <summary>
      /// Записи о рассылке.
      /// </summary>
      public class SendRecords {
        /// <summary>
        /// Имя атрибута в базе данных.
        /// </summary>
        public const string Name = "Send records";

        /// <summary>
        /// Ид. типа атрибута.
        /// </summary>
        public static OID OID = Converters.OID.FromString("0000000495C64A98E9C84A3397CEBF8CB331CA1E");

        /// <summary>
        /// Тэг атрибута.
        /// </summary>
        public static TPropertyTag Tag = Converters.PropertyTag.FromString("0xE0121F00");
      };

      /// <summary>
      /// Подписанты корреспондента.
      /// </summary>
      public class SignersOfCorrespondent {
        /// <summary>
        /// Имя атрибута в базе данных.
        /// </summary>
        public const string Name = "Signers of correspondent";

        /// <summary>
        /// ИД типа атрибута.
        /// </summary>
        public static OID OID = Converters.OID.FromString("00000004C8A20BF7E9254270966D59F198E0820F");

        /// <summary>
        /// Тэг атрибута.
        /// </summary>
        public static TPropertyTag Tag = Converters.PropertyTag.FromString("0x472E1F00");
      };

      /// <summary>
      /// Дата получения отказа.
      /// </summary>
      public class TimeDocumentRejection {
        /// <summary>
        /// Имя атрибута в базе данных.
        /// </summary>
        public const string Name = "Time document rejection";

        /// <summary>
        /// ИД типа атрибута.
        /// </summary>
        public static OID OID = Converters.OID.FromString("00000004E0A86830B73C4F5B9AD0052A451D4E8E");

        /// <summary>
        /// Тэг атрибута.
        /// </summary>
        public static TPropertyTag Tag = Converters.PropertyTag.FromString("0xE0130040");
      };

      /// <summary>
      /// Дата отправки ЭЦП.
      /// </summary>
      public class TimeSendingDigitalSignature {
        /// <summary>
        /// Имя атрибута в базе данных.
        /// </summary>
        public const string Name = "Time sending digital signature";

        /// <summary>
        /// ИД типа атрибута.
        /// </summary>
        public static OID OID = Converters.OID.FromString("00000004F13E25D480E0431E8EE4317BB88FAD2E");

        /// <summary>
        /// Тэг атрибута.
        /// </summary>
        public static TPropertyTag Tag = Converters.PropertyTag.FromString("0xE0140040");
      };

      /// <summary>
      /// Причина отказа.
      /// </summary>
      public class RejectionText {
        /// <summary>
        /// Имя атрибута в базе данных.
        /// </summary>
        public const string Name = "Rejection text";

        /// <summary>
        /// ИД типа атрибута.
        /// </summary>
        public static OID OID = Converters.OID.FromString("0000000493C7230A4764416BA4749FD1655C2FA7");

        /// <summary>
        /// Тэг атрибута.
        /// </summary>
        public static TPropertyTag Tag = Converters.PropertyTag.FromString("0xE015001E");
      };

      /// <summary>
      /// Сотрудник, который отклонил документ.
      /// </summary>
      public class EmployeeWhoRejectedDocument {
        /// <summary>
        /// Имя атрибута в базе данных.
        /// </summary>
        public const string Name = "Employee who rejected document";

        /// <summary>
        /// ИД типа атрибута.
        /// </summary>
        public static OID OID = Converters.OID.FromString("000000049920627C1C244B648BC9ADF7F11EBF34");

        /// <summary>
        /// Тэг атрибута.
        /// </summary>
        public static TPropertyTag Tag = Converters.PropertyTag.FromString("0xE0160F00");
      };

      /// <summary>
      /// Сотрудник, который отправил ЭЦП.
      /// </summary>
      public class EmployeeWhoSentDigitalSignature {
        /// <summary>
        /// Имя атрибута в базе данных.
        /// </summary>
        public const string Name = "Employee who sent digital signature";

        /// <summary>
        /// ИД типа атрибута.
        /// </summary>
        public static OID OID = Converters.OID.FromString("000000048936AB2D6A9E4FB282628DEAA062AA03");

        /// <summary>
        /// Тэг атрибута.
        /// </summary>
        public static TPropertyTag Tag = Converters.PropertyTag.FromString("0xE0170F00");
      };

      /// <summary>
      /// Статус отправки.
      ///   Устанавливается JalmeZo
      /// </summary>
      public static class SubmissionStatus {
        /// <summary>
        /// Имя атрибута в базе данных.
        /// </summary>
        public const string Name = "Submission status";

        /// <summary>
        /// Тэг атрибута.
        /// </summary>
        public static TPropertyTag Tag = Converters.PropertyTag.FromUInt32(3760193566u);
      };
    }
  }

  /// <summary>
  /// Отправка.
  /// </summary>
  public static class SendRecordQueue {

    /// <summary>
    /// Категория документа.
    /// </summary>
    public static class Category {
      /// <summary>
      /// Имя.
      /// </summary>
      public const string Name = "JalmeZo.Web Portal Approval.Send record.Queue";

      /// <summary>
      /// Ид.
      /// </summary>
      public static OID ID = Converters.OID.FromString("00000004678CCBCE14AF43D08D21F0AC54CA3C4A");
    }
  }

  /// <summary>
  /// Отосланные.
  /// </summary>
  public static class SendRecordSent {

    /// <summary>
    /// Категория.
    /// </summary>
    public static class Category {
      /// <summary>
      /// Имя.
      /// </summary>
      public const string Name = "JalmeZo.Web Portal Approval.Send record.Document sent";

      /// <summary>
      /// Ид.
      /// </summary>
      public static OID ID = Converters.OID.FromString("0000000493A3C931974C406386CB35E1EF8FE069");
    }
  }


  /// <summary>
  /// Одобренные.
  /// </summary>
  public static class SendRecordAccepted {

    /// <summary>
    /// Категория.
    /// </summary>
    public static class Category {
      /// <summary>
      /// Имя.
      /// </summary>
      public const string Name = "JalmeZo.Web Portal Approval.Send record.Accepted";

      /// <summary>
      /// Ид.
      /// </summary>
      public static OID ID = Converters.OID.FromString("00000004CE116FA103AD404C8EBD188D9129A226");
    }
  }

  /// <summary>
  /// Отклоненные.
  /// </summary>
  public static class SendRecordRejected {

    /// <summary>
    /// Категория.
    /// </summary>
    public static class Category {
      /// <summary>
      /// Имя.
      /// </summary>
      public const string Name = "JalmeZo.Web Portal Approval.Send record.Rejected";

      /// <summary>
      /// Ид.
      /// </summary>
      public static OID ID = Converters.OID.FromString("0000000493F1DF6508454585AE3130EF59459C74");
    }
  }

  /// <summary>
  /// Библиотека.
  /// </summary>
  public class Library {

    /// <summary>
    /// Объекты.
    /// </summary>
    public class Objects {
      /// <summary>
      /// Ид. библиотеки.
      /// </summary>
      public static OID LibraryOID = Converters.OID.FromString("0000000037FB2698A2FA4EAD95EAA9DF858D3440");
    }

    /// <summary>
    /// Категория записи.
    /// </summary>
    public class Category {
      /// <summary>
      /// Уникальное имя категории.
      /// </summary>
      public const string UniqueName = "JalmeZo.Web Portal Approval.Library";

      /// <summary>
      /// ИД категории.
      /// </summary>
      public static readonly OID OID = Converters.OID.FromString("000000041485E92AF7FE4848BC5063313742DAF9");
    }

    /// <summary>
    /// Атрибуты записи.
    /// </summary>
    public class Attributes {
      /// <summary>
      /// Сетевой адрес сервера.
      /// </summary>
      public class ServerUrl {
        /// <summary>
        /// The attribute name stored in the database. The attribute's lookup likely depends on it,
        /// so it must stay fixed. The same applies to the sibling Name constants below.
        /// </summary>
        public const string Name = "Server url";

        /// <summary>
        /// ИД типа атрибута.
        /// </summary>
        public static OID OID = Converters.OID.FromString("00000004A025E7CF85E84821B0881B8070F46F97");

        /// <summary>
        /// Тэг: строка.
        /// </summary>
        public static TPropertyTag Tag = Converters.PropertyTag.FromString("0xD010001E");
      };

      /// <summary>
      /// БД.
      /// </summary>
      public class DatabaseName {
        /// <summary>
        /// The database name on the portal server, stored as a string under the tag defined below.
        /// </summary>
        public const string Name = "Database name";

        /// <summary>
        /// ИД типа атрибута.
        /// </summary>
        public static OID OID = Converters.OID.FromString("00000004D1511F6205D0441FAC2F9FD2FABE6216");

        /// <summary>
        /// Тэг: строка.
        /// </summary>
        public static TPropertyTag Tag = Converters.PropertyTag.FromString("0xD011001E");
      };

      /// <summary>
      /// НИК.
      /// </summary>
      public class UserName {
        /// <summary>
        /// The user name used for the portal connection, stored as a string.
        /// </summary>
        public const string Name = "User name";

        /// <summary>
        /// ИД типа атрибута.
        /// </summary>
        public static OID OID = Converters.OID.FromString("00000004B7508EA7E733454D8DD341389F1B7962");

        /// <summary>
        /// Тэг: строка.
        /// </summary>
        public static TPropertyTag Tag = Converters.PropertyTag.FromString("0xD012001E");
      };

      /// <summary>
      /// Пароль.
      /// </summary>
      public class UserPassword {
        /// <summary>
        /// The string form of the password. UserPasswordBinary uses the same tag prefix, 0xD013,
        /// but a binary type, so the same property is stored in two typed variants.
        /// </summary>
        public const string Name = "User password";

        /// <summary>
        /// ИД типа атрибута.
        /// </summary>
        public static OID OID = Converters.OID.FromString("0000000492E7268769134D378E9B74EFC05C0142");

        /// <summary>
        /// Тэг: строка.
        /// </summary>
        public static TPropertyTag Tag = Converters.PropertyTag.FromString("0xD013001E");
      };

      /// <summary>
      /// Пароль.
      /// </summary>
      public class UserPasswordBinary {

        /// <summary>
        /// Тип: бинарный.
        /// </summary>
        public static TPropertyTag Tag = Converters.PropertyTag.FromString("0xD0130102");
      };
    }
  }

  /// <summary>
  /// Базовая запись об отправке.
  /// </summary>
  public class BaseRecord {

    /// <summary>
    /// Категория записи.
    /// </summary>
    public static class Category {
      /// <summary>
      /// Имя.
      /// </summary>
      public const string Name = "JalmeZo.Approval.Send record.Base";

      /// <summary>
      /// ИД.
      /// </summary>
      public static OID ID = Converters.OID.FromString("000000045B6B97E934F3470AABA07631FC11D724");
    }

    /// <summary>
    /// Атрибуты.
    /// </summary>
    public static class Attributes {

      /// <summary>
      /// This is the receiver's code as stored on a send record. The tag is a raw 32-bit value, and
      /// the adjacent tags below increase by 65536 each, which keeps them distinct.
      /// </summary>
      public static class RcvEdrpou {
        public const string Name = "RcvEdrpou";

        /// <summary>
        /// Тэг: строка.
        /// </summary>
        public static TPropertyTag Tag = Converters.PropertyTag.FromUInt32(3260088350u);
      };

      /// <summary>
      /// This is the receiver's department, stored as a string. Its tag is 65536 above RcvEdrpou's.
      /// </summary>
      public static class RcvDept {
        public const string Name = "RcvDept";

        /// <summary>
        /// Тэг: строка.
        /// </summary>
        public static TPropertyTag Tag = Converters.PropertyTag.FromUInt32(3260153886u);
      };

      /// <summary>
      /// This holds the error text for a failed send, stored as a string. Its tag continues the
      /// same sequence.
      /// </summary>
      public static class ErrorText {
        public const string Name = "ErrorText";

        /// <summary>
        /// Тэг: строка.
        /// </summary>
        public static TPropertyTag Tag = Converters.PropertyTag.FromUInt32(3260219422u);
      };

      /// <summary>
      /// The date the record was sent. Its tag's low bits differ from those of the string
      /// attributes, matching the date type noted below.
      /// </summary>
      public static class SendDate {
        public const string Name = "Send date";

        /// <summary>
        /// Тэг: дата.
        /// </summary>
        public static TPropertyTag Tag = Converters.PropertyTag.FromUInt32(3260284992u);
      };

      /// <summary>
      /// The date the document was accepted. Its tag is 65536 above SendDate's.
      /// </summary>
      public static class AcceptDate {
        public const string Name = "Accept date";

        /// <summary>
        /// Тэг: дата.
        /// </summary>
        public static TPropertyTag Tag = Converters.PropertyTag.FromUInt32(3260350528u);
      };

      /// <summary>
      /// The date the document was rejected. It is the last tag in this sequence, and any new
      /// attribute added here needs a tag that is not already used.
      /// </summary>
      public static class RejectDate {
        public const string Name = "Reject date";

        /// <summary>
        /// Тэг: дата.
        /// </summary>
        public static TPropertyTag Tag = Converters.PropertyTag.FromUInt32(3260416064u);
      };
    }
  }

}
