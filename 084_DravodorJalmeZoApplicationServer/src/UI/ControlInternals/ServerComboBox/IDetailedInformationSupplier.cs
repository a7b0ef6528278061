namespace Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.ServerComboBox
{
  /// <summary>
  /// Implemented by server list entries that can describe themselves in more detail.
  /// </summary>
  internal interface IDetailedInformationSupplier
  {
    // The information how to connect to a server like host name, port and the like.
    string DetailedInformation { get; }
  }
}
