using Newtonsoft.Json;

namespace Dravodor.JalmeZo.ExternalModules.PushNotifications.Models
{
    /// <summary>
    /// The "notification" part of an FCM legacy message: what the device shows. Written here
    /// because no part defines it.
    /// </summary>
    public class Notification
    {
        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("body")]
        public string Body { get; set; }

        [JsonProperty("tag")]
        public string Tag { get; set; }

        [JsonProperty("click_action")]
        public string ClickAction { get; set; }

        [JsonProperty("sound")]
        public string Sound { get; set; }
    }
}
