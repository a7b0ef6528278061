namespace Dravodor.JalmeZo.ExternalModules.Vchasno
{
  using Newtonsoft.Json;

  /// <summary>
  /// Объект для сериализации подписи и штампа для передачи в Вчасно
  /// </summary>
  internal class SignatureAndStampInputParams
  {
    #region Свойства
    /// <summary>
    /// The lower-case names become the JSON keys signature and stamp; a null value is still written
    /// as null.
    /// </summary>
    public string signature { get; set; }

    public string stamp { get; set; }

    #endregion

    #region Методы

    public string Serialize()
    {
      return JsonConvert.SerializeObject(this);
    }

    #endregion
  }
}
