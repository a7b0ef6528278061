namespace Dravodor.JalmeZo.ExternalModules.PushNotifications.Models
{
    /// <summary>
    /// Outcome of sending one message to one device token (FCMServise.SendAsync). Written here
    /// because no part defines it.
    /// </summary>
    public class SendResponse
    {
        public bool Status { get; set; }

        public string Token { get; set; }

        public bool BadToken { get; set; }
    }
}
