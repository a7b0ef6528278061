/*
 * Holds the fixed identifiers of the external IMAP account schema: a category name and OID, two
 * bare property tags, and one nested class per remaining attribute that pairs a display Name with
 * a property Tag and an attribute OID. The login, password, server address, port, authentication
 * type and channel type attributes come in IMAP and SMTP pairs, with SmtpAuthorizationSameIMAP
 * alongside them. Each tag and OID is parsed from a literal by the ApplicationServer.Converters
 * helpers when its own nested class is first initialized. Every tag that ExternalPop3Account
 * defines reappears here under the matching IMAP attribute, while the OIDs differ, so a tag alone
 * does not show which of the two schemas it came from.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.Addreess
{
  public static class ExternalIMAPAccount
  {
    public static class Category
    {
      /// <summary>
      /// A const, so its text is copied into each calling assembly at compile time; changing it
      /// needs those callers rebuilt, unlike the static readonly OID below.
      /// </summary>
      public const string Name = "JalmeZo.Messaging.Transports.InternetMail.Address.ExternalIMAPAccount";
      /// <summary>
      /// Parsed once when Category is first used; if FromString rejects the literal, that access
      /// and every later access to Category throws TypeInitializationException.
      /// </summary>
      public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("0000000458CE1D0B16C1411FAC84A9BE42238B44");     
    }

    public static class Attributes
    {
      /// <summary>
      /// Same tag string as ExternalPop3Account.Attributes.MaximumCountOfDownloadingMessages, which
      /// lacks the Tag suffix used here; neither has a Name or OID of its own.
      /// </summary>
      public static readonly DS.TPropertyTag MaximumCountOfDownloadingMessagesTag = PropertyTag.FromString("0xD1330003"); 
      /// <summary>
      /// This tag and CheckMailServerCertificateRevocation have no counterpart in the Pop3 schema.
      /// </summary>
      public static readonly DS.TPropertyTag AllowDeletionViaIMAPForClientExternalAddressTag = PropertyTag.FromString("0xB001000B");  

      /// <summary>
      /// Every nested attribute class has this same shape, and each one initializes on its own
      /// first use, so a bad literal in one leaves its siblings usable.
      /// </summary>
      public static class IMAPLogin
      {
        public const string Name = "IMAPLogin";
        public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x8141001E");
        public static DS.OID OID = ApplicationServer.Converters.OID.FromString("00000004E9FCA087FE7046508EDA3F562067F3C5");        
      }

      public static class SmtpLogin
      {
        public const string Name = "SmtpLogin";
        public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x8142001E");
        public static DS.OID OID = ApplicationServer.Converters.OID.FromString("000000042AD72F2D59C748D99130F5D6255D6FAB");        
      }

      public static class IMAPPassword
      {
        public const string Name = "IMAPPassword";
        public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x81430102");
        public static DS.OID OID = ApplicationServer.Converters.OID.FromString("000000043AFDC4BC478A4B3F9FE56A76A85E463E");        
      }

      public static class SmtpPassword
      {
        public const string Name = "SmtpPassword";
        public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x81440102");
        public static DS.OID OID = ApplicationServer.Converters.OID.FromString("0000000491332DF126A44C8586EA27DC60661F9E");        
      }

      public static class SmtpAuthorizationSameIMAP
      {
        public const string Name = "SmtpAuthorizationSameIMAP";
        public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x8145000B");
        public static DS.OID OID = ApplicationServer.Converters.OID.FromString("00000004656DC1CF50F94D2B80DE1CC5306A54F1");        
      }

      public static class SmtpServerAddress
      {
        public const string Name = "SmtpServerAddress";
        public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x8146001E");
        public static DS.OID OID = ApplicationServer.Converters.OID.FromString("000000044C152DC825634DC5B4E995A005AE94FB");        
      }

      public static class IMAPServerAddress
      {
        public const string Name = "IMAPServerAddress";
        public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x8147001E");
        public static DS.OID OID = ApplicationServer.Converters.OID.FromString("00000004B076ECAE67844DB2AEB32CDBEC556FDE");        
      }

      public static class IMAPPort
      {
        public const string Name = "IMAPPort";
        /// <summary>
        /// The tag run skips 0x8148 between IMAPServerAddress and IMAPPort, the same gap as in
        /// ExternalPop3Account.
        /// </summary>
        public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x81490003");
        public static DS.OID OID = ApplicationServer.Converters.OID.FromString("00000004ECFC7F01A3544400B578F144D9DA953A");        
      }

      public static class SmtpPort
      {
        public const string Name = "SmtpPort";
        public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x814A0003");
        public static DS.OID OID = ApplicationServer.Converters.OID.FromString("00000004A958A2051CBF4E49B81AF60DBF18F44B");        
      }

      public static class IMAPAuthType
      {
        public const string Name = "IMAPAuthType";
        public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x814B0003");
        public static DS.OID OID = ApplicationServer.Converters.OID.FromString("00000004C3A788B805E54BD3BD0CCE2D31F41605");        
      }

      public static class SmtpAuthType
      {
        public const string Name = "SmtpAuthType";
        public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x814C0003");
        public static DS.OID OID = ApplicationServer.Converters.OID.FromString("0000000477015A923AE54BFA88925A39FAD59B39");        
      }

      public static class IMAPChannelType
      {
        public const string Name = "IMAPChannelType";
        public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x814D0003");
        public static DS.OID OID = ApplicationServer.Converters.OID.FromString("000000047E0A0C436ED046DAB4FA2BF5F1959872");        
      }

      public static class SmtpChannelType
      {
        public const string Name = "SmtpChannelType";
        public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x814E0003");
        public static DS.OID OID = ApplicationServer.Converters.OID.FromString("000000046BBAF10629A343718E7CF351388F460B");        
      }

      public static class CheckMailServerCertificateRevocation
      {
        /// <summary>
        /// The only Name in this file that contains spaces instead of matching its class name, so
        /// anything comparing against Name needs this exact text.
        /// </summary>
        public const string Name = "Check mail server certificate revocation";
        public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x8150000B");
        public static DS.OID OID = ApplicationServer.Converters.OID.FromString("0000000420EBE0296BB444EDB789DB5D8847443C");        
      }
    }
  }
}
