/*
 * Holds the category name and OID of the internal account schema and a single SMTPServer attribute
 * with its display Name, tag and OID.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.Addreess
{
  public static class InternalAccount
  {
    public static class Category
    {
      public const string Name = "JalmeZo.Messaging.Transports.InternetMail.Address.InternalAccount";
      public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("00000004047D4C98FF7F4786A0768EE80EE14317");      
    }

    public static class Attributes
    {
      public static class SMTPServer
      {      
        /// <summary>
        /// Unlike most attribute Names in these schema files, this one contains a space and differs
        /// from its class name.
        /// </summary>
        public const string Name = "SMTP Server";
        public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x80180F00");        
        public static DS.OID OID = ApplicationServer.Converters.OID.FromString("00000004336AB1D736C24BF6A87190E1789BDBD7");
      }
    }
  }
}
