using System.Collections.Generic;
using Newtonsoft.Json;

namespace Dravodor.JalmeZo.ExternalModules.PushNotifications.Models
{
    /// <summary>
    /// Body of a request to the Firebase Cloud Messaging legacy send endpoint (FCMServise), with
    /// the field names of that protocol. Written here because no part defines it.
    /// </summary>
    public class Message
    {
        [JsonProperty("to")]
        public string To { get; set; }

        [JsonProperty("collapse_key")]
        public string CollapseKey { get; set; }

        [JsonProperty("content_available")]
        public bool ContentAvailable { get; set; }

        [JsonProperty("notification")]
        public Notification Notification { get; set; }

        [JsonProperty("data")]
        public Dictionary<string, string> Data { get; set; }
    }
}
