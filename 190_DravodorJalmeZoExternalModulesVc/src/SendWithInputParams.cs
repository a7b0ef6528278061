/*
 * Holds an edrpou code and an email and serializes them with Json.NET to a JSON object with those
 * two lowercase property names.
 */
namespace Dravodor.JalmeZo.ExternalModules.Vchasno
{
  using Newtonsoft.Json;

  internal class SendWithInputParams
  {
    #region Свойства

    public string edrpou { get; set; }

    public string email { get; set; }

    #endregion Свойства

    #region Методы

    public string Serialize()
    {
      return JsonConvert.SerializeObject(this);
    }

    #endregion Методы
  }
}
