namespace Dravodor.JalmeZo.ExternalModules.WebPortalApproval {

  using DS;
  using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

  /// <summary>
  /// Системные группы модуля web.
  /// </summary>
  public static class Groups {
    /// <summary>
    /// Операторы портала данного ЭД.
    /// </summary>
    public static readonly OID ApprovalPortalOperators = Converters.OID.FromString("000000001F2562C649E24DE38D967617CE7CD368");

  }
}
