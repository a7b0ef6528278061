namespace Dravodor.GalviNor.Provider.Messaging {
  /// <summary>
  /// Приоритет FPK.
  /// </summary>
  public enum FPKPriority {
    /// <summary>
    /// Обычный.
    /// </summary>
    Normal = 0,
    /// <summary>
    /// Низкий.
    /// </summary>
    Low = 1,
    /// <summary>
    /// Высокий.
    /// </summary>
    High = 2,
    /// <summary>
    /// Абсолютный.
    /// </summary>
    Absolute = 3,
  }
}
