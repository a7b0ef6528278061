/*
 * Holds the fixed identifiers of the external POP3 account schema: a category name and OID, one
 * bare MaximumCountOfDownloadingMessages tag, and nested classes that each pair a display Name
 * with a property Tag and an attribute OID. The login, password, server address, port,
 * authentication type and channel type attributes come in Pop3 and SMTP pairs, with
 * SmtpAuthorizationSamePop3 beside them. Every tag string here reappears in ExternalIMAPAccount
 * under the matching IMAP attribute, while every OID differs, so a tag by itself does not identify
 * which of the two schemas it belongs to. Each nested class parses its literals through the
 * ApplicationServer.Converters helpers the first time it is used.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.Addreess
{
  public static class ExternalPop3Account
  {
    public static class Category
    {
      /// <summary>
      /// Differs from ExternalIMAPAccount.Category.Name only in its last segment; both start with
      /// InternetMail.Category.Name from InternetMail.cs.
      /// </summary>
      public const string Name = "JalmeZo.Messaging.Transports.InternetMail.Address.ExternalPop3Account";
      /// <summary>
      /// As with every static readonly field here, a parse failure in this initializer makes each
      /// later access to Category throw TypeInitializationException.
      /// </summary>
      public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("000000041F8B40B939C14098B3AFFA8FBDD89F3D");      
    }

    public static class Attributes
    {
      /// <summary>
      /// Named without the Tag suffix that ExternalIMAPAccount uses for the same tag string, so
      /// code shared between the two schemas cannot reach both through one member name.
      /// </summary>
      public static readonly DS.TPropertyTag MaximumCountOfDownloadingMessages = PropertyTag.FromString("0xD1330003");

      /// <summary>
      /// In every nested class of this file Name matches the class name, though nothing in the code
      /// enforces that match.
      /// </summary>
      public static class Pop3Login
      {
        public const string Name = "Pop3Login";
        public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x8141001E");
        public static DS.OID OID = ApplicationServer.Converters.OID.FromString("00000004EE680BB567894A27B23F3D433D638F19");        
      }

      public static class SmtpLogin
      {
        public const string Name = "SmtpLogin";
        public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x8142001E");
        public static DS.OID OID = ApplicationServer.Converters.OID.FromString("000000045FC1FF2BC5D04AA79A744FED7826CDA5");        
      }

      public static class Pop3Password
      {
        public const string Name = "Pop3Password";
        public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x81430102");
        public static DS.OID OID = ApplicationServer.Converters.OID.FromString("00000004CC2352AE54824285B38A062EB004C228");        
      }

      public static class SmtpPassword
      {
        public const string Name = "SmtpPassword";
        public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x81440102");
        public static DS.OID OID = ApplicationServer.Converters.OID.FromString("0000000429CDC117602F4EA4A4954B877E774C6B");        
      }

      public static class SmtpAuthorizationSamePop3
      {
        public const string Name = "SmtpAuthorizationSamePop3";
        public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x8145000B");
        public static DS.OID OID = ApplicationServer.Converters.OID.FromString("0000000468FBD888FB844A06BB0D72BD06AE3FAF");
      }

      public static class SmtpServerAddress
      {
        public const string Name = "SmtpServerAddress";
        public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x8146001E");
        public static DS.OID OID = ApplicationServer.Converters.OID.FromString("0000000480B247EF87204C8D9CBC90BC04D360BB");        
      }

      public static class Pop3ServerAddress
      {
        public const string Name = "Pop3ServerAddress";
        public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x8147001E");
        public static DS.OID OID = ApplicationServer.Converters.OID.FromString("00000004BD875D5D8D5746B6BFB63A9A6EAB27D1");
      }

      public static class Pop3Port
      {
        public const string Name = "Pop3Port";
        /// <summary>
        /// The tag run skips 0x8148 between Pop3ServerAddress and Pop3Port, matching the IMAP
        /// schema.
        /// </summary>
        public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x81490003");
        public static DS.OID OID = ApplicationServer.Converters.OID.FromString("00000004C67A96BC8F314EDEBBF57B1AC68F2B1A");        
      }

      public static class SmtpPort
      {
        public const string Name = "SmtpPort";
        public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x814A0003");
        public static DS.OID OID = ApplicationServer.Converters.OID.FromString("0000000499DA085E01E74114960C1EB7F3ABB681");        
      }

      public static class Pop3AuthType
      {
        public const string Name = "Pop3AuthType";
        public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x814B0003");
        public static DS.OID OID = ApplicationServer.Converters.OID.FromString("0000000450CA5AAD2BF246A694B5E9E7F51287C8");        
      }

      public static class SmtpAuthType
      {
        public const string Name = "SmtpAuthType";
        public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x814C0003");
        public static DS.OID OID = ApplicationServer.Converters.OID.FromString("0000000422BC6607B68047A9BF4DDE2B749E5F5D");        
      }

      public static class Pop3ChannelType
      {
        public const string Name = "Pop3ChannelType";
        public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x814D0003");
        public static DS.OID OID = ApplicationServer.Converters.OID.FromString("000000043B2CFB7290814705A2AA366D30D8E473");        
      }

      public static class SmtpChannelType
      {
        public const string Name = "SmtpChannelType";
        public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x814E0003");
        public static DS.OID OID = ApplicationServer.Converters.OID.FromString("0000000426E1E299A0EF4009ACD9326F02CA664A");        
      }
    }
  }
}
