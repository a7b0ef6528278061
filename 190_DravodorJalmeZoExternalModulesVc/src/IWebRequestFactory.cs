/*
 * Contract for building an HttpClient from a token, content-type choice and timeout.
 */
using System;
using System.Net.Http;

namespace Dravodor.JalmeZo.ExternalModules.Vchasno
{
    public interface IWebRequestFactory
    {
        HttpClient CreateHttpClient(string token, bool isMultiPartContentType, TimeSpan httpTimeout);
    }
}
