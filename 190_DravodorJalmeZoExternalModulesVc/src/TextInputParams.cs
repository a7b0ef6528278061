/*
 * Wraps one text value that Json.NET serializes as a "text" property. The field starts as an empty
 * string, so an unset instance writes "" rather than null.
 */
namespace Dravodor.JalmeZo.ExternalModules.Vchasno
{
  using Newtonsoft.Json;

  internal class TextInputParams
  {
    #region Поля

    private string _text = string.Empty;

    #endregion Поля

    #region Свойства

    public string text { get => _text; set => _text = value; }

    #endregion Свойства

    #region Методы

    public string Serialize()
    {
      return JsonConvert.SerializeObject(this);
    }

    #endregion Методы
  }
}
