/*
 * Sends one push message to FCM over HTTP and reduces the reply to a SendResponse. The message is
 * serialized to JSON without its null members and posted with a key-based Authorization header.
 * The JSON reply becomes a SendResponse with the target token and the success and bad-token flags.
 * Any failure, including a non-200 status, yields null instead of an exception.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Dravodor.JalmeZo.ExternalModules.PushNotifications.Models;
using Newtonsoft.Json;

namespace Dravodor.JalmeZo.ExternalModules.PushNotifications
{
    public class FCMServise
    {
        private readonly string FCM_URI = "https://fcm.googleapis.com/fcm/send";
        private readonly string KEY = "<FCM_SERVER_KEY>"; //серверный ключ, указанный в консоли Firebase

        /// <summary>
        /// One HttpClient per instance, reused for every send made through it.
        /// </summary>
        readonly HttpClient _Client = new HttpClient();

        public FCMServise()
        {
        }

        /// <summary>
        /// Blocks on SendAsync, so it also returns null on any failure.
        /// </summary>
        public SendResponse Send(Message message)
        {
            return SendAsync(message).Result;
        }

        public async Task<SendResponse> SendAsync(Message message)
        {
            SendResponse response = new SendResponse();
            try
            {
                // Unset optional members are left out of the request body.
                string messageInformation = JsonConvert.SerializeObject(message, Formatting.None, new JsonSerializerSettings()
                {
                    NullValueHandling = NullValueHandling.Ignore
                });

                HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, FCM_URI);
                request.Headers.TryAddWithoutValidation("Authorization", "key=" + KEY);
                request.Content = new StringContent(messageInformation, Encoding.UTF8, "application/json");

                HttpResponseMessage result = await _Client.SendAsync(request);

                if (result.StatusCode != HttpStatusCode.OK)
                    throw new ApplicationException(string.Format("HttpStatusCode: {0}", result.StatusCode));

                FCMResponse fcmResponse = JsonConvert.DeserializeObject<FCMResponse>(await result.Content.ReadAsStringAsync());
                // Each request targets the single token in To, so success and failure counts are
                // compared with exactly 1. Otherwise Status and BadToken stay false.
                if (fcmResponse.Success == 1)
                {
                    response.Status = true;
                }
                response.Token = message.To;
                if (fcmResponse.Failure == 1)
                {
                    response.BadToken = true;
                }
            }
            catch
            {
                return await Task.FromResult<SendResponse>(null);
            }
            return response;
        }
    }
}
