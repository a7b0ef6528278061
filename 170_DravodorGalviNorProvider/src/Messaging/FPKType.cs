namespace Dravodor.GalviNor.Provider.Messaging {
  /// <summary>
  /// Тип FPK.
  /// </summary>
  public enum FPKType {
    /// <summary>
    /// Сообщение.
    /// </summary>
    Message = 0,
    /// <summary>
    /// Отчет о прочтении.
    /// </summary>
    ReadReport = 1,
    /// <summary>
    /// Отчет о непрочтении.
    /// </summary>
    NonReadReport = 2,
    /// <summary>
    /// Отчет о доставке.
    /// </summary>
    DeliveryReport = 3,
    /// <summary>
    /// Отчет о недоставке.
    /// </summary>
    NonDeliveryReport = 4,
    /// <summary>
    /// Адресная книга.
    /// </summary>
    AddressBook = 5,
  }
}
