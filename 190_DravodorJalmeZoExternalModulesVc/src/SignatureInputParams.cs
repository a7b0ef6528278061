namespace Dravodor.JalmeZo.ExternalModules.Vchasno
{
  using Newtonsoft.Json;

  /// <summary>
  /// Request body with a single signature field whose JSON key is the property name.
  /// </summary>
  internal class SignatureInputParams
  {
    #region Свойства

    public string signature { get; set; }

    #endregion

    #region Методы

    public string Serialize()
    {
      return JsonConvert.SerializeObject(this);
    }

    #endregion
  }
}
