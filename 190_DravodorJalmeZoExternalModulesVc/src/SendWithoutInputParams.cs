/*
 * Serializes to an empty JSON object, because the class declares no properties for Json.NET to
 * write.
 */
namespace Dravodor.JalmeZo.ExternalModules.Vchasno
{
  using Newtonsoft.Json;

  internal class SendWithoutInputParams
  {
    #region Методы
    public string Serialize()
    {
      return JsonConvert.SerializeObject(this);
    }
    #endregion
  }
}
