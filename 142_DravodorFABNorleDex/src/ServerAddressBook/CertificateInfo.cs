namespace Dravodor.FAB.NorleDex.ServerAddressBook
{
  /// <summary>
  /// Сертификат
  /// </summary>
  internal class CertificateInfo
  {
    /// <summary>
    /// Идентификатор
    /// </summary>
    public string ID { get; set; }
    /// <summary>
    /// Тип
    /// </summary>
    public string Type { get; set; }
  }
}
