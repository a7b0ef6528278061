namespace Dravodor.JalmeZo.ExternalModules.PushNotifications.Models
{
    /// <summary>
    /// Action the device takes when the notification is tapped; None sends no click_action.
    /// Written here because no part defines it.
    /// </summary>
    public enum ClickAction
    {
        None
    }
}
