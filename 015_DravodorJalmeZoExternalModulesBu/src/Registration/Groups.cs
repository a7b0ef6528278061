/*
 * Declares the registrators user group's OID as one static field on Groups, parsed from its string
 * when Groups is first initialized.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;
using DS;
using OID = DS.OID;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration
{
  namespace Schema
  {
    public class Groups
    {
      #region Constructor

      #endregion

      #region Properties

      public static readonly OID Registrators = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000006A5CC072C96A4B689929D3D956180E82");

      #endregion
    }
  }
}
