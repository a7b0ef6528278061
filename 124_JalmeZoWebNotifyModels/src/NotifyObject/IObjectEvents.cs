namespace JalmeZo.Web.Notify.Models.NotifyObject {
    /// <summary>
    /// Сповіщення, що відбулась подія
    /// </summary>
    public interface IObjectEvents {
        /// <summary>
        /// Called by the event source when an event happens; implementations forward it to the
        /// browser pages that are subscribed.
        /// </summary>
        void OnEvent();
    }
}
