namespace Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.ServerComboBox
{
  /// <summary>
  /// Implemented by server list entries that can give the string used to connect.
  /// </summary>
  internal interface IConnectionStringSupplier
  {
    // The URL and other connection parameters.
    string ConnectionString { get; }
  }
}
