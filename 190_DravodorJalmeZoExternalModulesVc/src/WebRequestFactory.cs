/*
 * Hands out HttpClient instances whose Authorization header carries the given token, caching one
 * client per token and kind (plain or multipart) so repeated calls reuse the same instance. A
 * nonzero timeout given to the constructor overrides every per-call timeout. Otherwise the
 * per-call value is used, with zero meaning 120 minutes. Both caches are guarded by one lock, so
 * concurrent callers share them.
 */
namespace Dravodor.JalmeZo.ExternalModules.Vchasno
{
  using System;
  using System.Collections.Generic;
  using System.Net.Http;
  using System.Net.Http.Headers;

  /// <summary>
  /// Фабрика HTTP-клиентов для обращения к Вчасно
  /// </summary>
  public class WebRequestFactory : IWebRequestFactory
  {
    #region Константы

    public const string AUTHORIZATION = "Authorization";
    public const int HTTP_CLIENT_TIME_OUT_MINUTES = 120;
    public const int HTTP_TASK_WORK_TIME_OUT_MINUTES = 120;

    public static readonly TimeSpan SPAN_TIMEOUT_HTTP_CLIENT = new TimeSpan(0, HTTP_CLIENT_TIME_OUT_MINUTES, 0);

    #endregion Константы

    #region Поля

    private TimeSpan _HttpTimeoutMaster;
    /// <summary>
    /// Keys compare case-insensitively in the current culture, so two tokens that differ only in
    /// letter case share one client.
    /// </summary>
    private Dictionary<string, HttpClient> _Clients = new Dictionary<string, HttpClient>(StringComparer.CurrentCultureIgnoreCase);
    private Dictionary<string, HttpClient> _MultiPartClients = new Dictionary<string, HttpClient>(StringComparer.CurrentCultureIgnoreCase);
    private object _LockRoot = new object();

    #endregion Поля

    #region Конструкторы

    public WebRequestFactory()
    {
    }

    /// <summary>
    /// Конструктор с общим для всех клиентов таймаутом
    /// </summary>
    /// <param name="httpTimeout">Таймаут HTTP-клиента</param>
    public WebRequestFactory(TimeSpan httpTimeout)
    {
      // A zero master timeout would be indistinguishable from "not set" in _Create, so it is
      // refused here.
      if (httpTimeout == TimeSpan.Zero)
        throw new ArgumentException("TimeSpan.Zero", nameof(httpTimeout));

      _HttpTimeoutMaster = httpTimeout;
    }

    #endregion Конструкторы

    #region Методы

    private HttpClient _Create(string token, bool isMultiPartContentType, TimeSpan httpTimeout)
    {
      // Example: with master zero and a call passing 10 minutes the client gets 10 minutes; with a
      // 30-minute master it gets 30 minutes.
      var client = new HttpClient
      {
        Timeout = _HttpTimeoutMaster == TimeSpan.Zero ? httpTimeout : _HttpTimeoutMaster
      };
      // The token is written as the raw header value; no authentication scheme prefix is added
      // here.
      client.DefaultRequestHeaders.Add(AUTHORIZATION, token);
      if (isMultiPartContentType)
      {
        string contentType = "multipart/form-data";
        // The multipart variant only adds an Accept header; request content types are set on each
        // request body.
        client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue(contentType));
      }
      return client;
    }

    /// <summary>
    /// Получить HTTP-клиента для токена (клиенты кэшируются)
    /// </summary>
    /// <param name="token">Токен авторизации</param>
    /// <param name="isMultiPartContentType">Клиент для multipart/form-data</param>
    /// <param name="httpTimeout">Таймаут; TimeSpan.Zero - таймаут по умолчанию</param>
    /// <returns>HTTP-клиент</returns>
    public HttpClient CreateHttpClient(string token, bool isMultiPartContentType, TimeSpan httpTimeout)
    {
      // Zero is replaced before the lock, so a cached client never gets a zero timeout from this
      // path.
      if (httpTimeout == TimeSpan.Zero)
        httpTimeout = SPAN_TIMEOUT_HTTP_CLIENT;

      lock (_LockRoot)
      {
        var clients = isMultiPartContentType ? _MultiPartClients : _Clients;
        HttpClient client;
        // The timeout applies only when the client is first created. Example: a first call with 5
        // minutes caches a 5-minute client, and a later call for the same token with zero gets
        // that same client, still with 5 minutes.
        if (!clients.TryGetValue(token, out client))
        {
          client = _Create(token, isMultiPartContentType, httpTimeout);
          clients[token] = client;
        }
        return client;
      }
    }

    #endregion Методы
  }
}
