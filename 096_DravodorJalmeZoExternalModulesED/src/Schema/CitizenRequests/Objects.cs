/*
 * Holds one fixed object identifier, parsed from its string once when the class is first used.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.CitizenRequests 
{
  public static class Objects
  {
    public static DS.OID DictionaryID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000003294B119E3F2441CA44866FC6A313277");
  }
}
