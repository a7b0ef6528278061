/*
 * Asks the service for one document's status and returns the status string. The same call stores
 * the delivery flag and date in properties, so callers read them after GetStatusDocument returns,
 * and they keep the values from the last call that parsed a body.
 */
namespace Dravodor.JalmeZo.ExternalModules.Vchasno
{
  using System;
  using System.Net;
  using System.Net.Http;
  using ApplicationServer.ObjectDataManagment;
  using Newtonsoft.Json;

  internal class StatusManager
  {
    #region Поля

    private IWebRequestFactory _WebReqFactoryForSendAndDownload;
    private DateTime _Date_Delivered;
    private bool _Is_Delivered;

    #endregion Поля

    #region Конструкторы

    public StatusManager(IWebRequestFactory webReqFactoryForSendAndDownload)
    {
      _WebReqFactoryForSendAndDownload = webReqFactoryForSendAndDownload;
    }

    #endregion Конструкторы

    #region Методы

    /// <summary>
    /// Получить статус документа в Вчасно
    /// </summary>
    /// <returns>Строковое представление статуса документа</returns>
    public string GetStatusDocument(string url, string token, string documentID)
    {
      string status = string.Empty;
      HttpResponseMessage response = null;
      var builderAddress = new UriBuilder($"{url}/api/v2/documents/{documentID}");
      // The call blocks on Result. TimeSpan.Zero makes the factory use its 120-minute default, and
      // false selects the cached non-multipart client for this token.
      response = _WebReqFactoryForSendAndDownload.CreateHttpClient(token, false, TimeSpan.Zero).GetAsync(builderAddress.Uri).Result;

      if (response.StatusCode != HttpStatusCode.OK)
      {
        string resultExecRequest = string.Empty;
        // The reason from the error body is preferred over the HTTP reason phrase. A 404 becomes
        // ObjectNotExists so callers can tell a missing document apart; any other non-200 status
        // becomes a plain Exception.
        var responseDetails = Newtonsoft.Json.JsonConvert.DeserializeObject<ErrorResult>(response.Content.ReadAsStringAsync().Result);
        if (responseDetails != null && !string.IsNullOrEmpty(responseDetails.reason))
        {
          resultExecRequest = String.Format(Resource.GettingDocStatusError, documentID, (int)response.StatusCode,
            responseDetails.reason);
        }
        else
        {
          resultExecRequest = String.Format(Resource.GettingDocStatusError, documentID, (int)response.StatusCode,
            response.ReasonPhrase);
        }

        if (response.StatusCode == HttpStatusCode.NotFound)
          throw new ObjectNotExists(resultExecRequest);
        throw new Exception(resultExecRequest);
      }

      var result = response.Content.ReadAsStringAsync().Result;
      var details = JsonConvert.DeserializeObject<StatusDocument>(result);
      // If the body deserializes to null, the method returns an empty status and both properties
      // keep their earlier values.
      if (details != null)
      {
        status = details.Status;
        Is_Delivered = details.Is_Delivered;
        Date_Delivered = details.Converted_Date_Delivered;
      }
      return status;
    }
    
    public DateTime Date_Delivered { get => _Date_Delivered; set => _Date_Delivered = value; }
    public bool Is_Delivered { get => _Is_Delivered; set => _Is_Delivered = value; }

    #endregion Методы
  }
}
