/*
 * Carries an event name and its JSON Data to the manager's OnNotifyEvent, together with the
 * subscriber connection ids.
 */
namespace JalmeZo.Web.Notify.Models.NotifyObject {
    public class NotifyObjectEventData {
        public string Name {
            get;
            set;
        }
        /// <summary>
        /// Data з JSON
        /// </summary>
        public string Data {
            get;
            set;
        }

        /// <summary>
        /// A null Name or Data prints as empty text in the interpolated string.
        /// </summary>
        public override string ToString() {
            return $"Name: {Name}, Data{Data}";
        }
    }
}
