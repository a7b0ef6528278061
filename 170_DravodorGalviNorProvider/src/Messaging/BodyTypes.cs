namespace Dravodor.GalviNor.Provider.Messaging {
  /// <summary>
  /// Тип тела сообщения.
  /// </summary>
  public enum BodyTypes {
    /// <summary>
    /// Текст в кодировке Windows-1251.
    /// </summary>
    Win1251 = 0,
    /// <summary>
    /// RTF.
    /// </summary>
    Rtf = 1,
    /// <summary>
    /// HTML.
    /// </summary>
    Html = 2,
    /// <summary>
    /// Тело не задано.
    /// </summary>
    None = 3,
  }
}
