/*
 * Holds the name and OID of the InternetMail address category, whose Name is the prefix of the
 * three account category names beside it.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.Addreess
{
  public static class InternetMail
  {
    public static class Category
    {
      public const string Name = "JalmeZo.Messaging.Transports.InternetMail.Address";
      public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("00000004291B4C33F6474118ABAD422B3646D615");      
    }
  }
}
