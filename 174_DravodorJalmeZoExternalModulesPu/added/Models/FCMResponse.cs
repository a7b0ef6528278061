using Newtonsoft.Json;

namespace Dravodor.JalmeZo.ExternalModules.PushNotifications.Models
{
    /// <summary>
    /// Reply of the FCM legacy send endpoint: how many targets succeeded and failed. Written here
    /// because no part defines it.
    /// </summary>
    public class FCMResponse
    {
        [JsonProperty("success")]
        public int Success { get; set; }

        [JsonProperty("failure")]
        public int Failure { get; set; }
    }
}
