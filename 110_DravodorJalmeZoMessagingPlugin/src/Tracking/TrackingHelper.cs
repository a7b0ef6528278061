/*
 * Builds one display line from a tracking status code and a timestamp stored on an object, in the
 * form "status: time". Either part is left out when its property does not exist, and a null holder
 * gives an empty string.
 */
namespace Dravodor.JalmeZo.Messaging.Plugin.Tracking
{
    using System;
    using System.Text;

    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
    using Dravodor.JalmeZo.ObjectModel.Data;


    /// <summary>
    /// TrackingHelper class
    /// </summary>
    public static class TrackingHelper
    {
        /// <summary>
        /// Indexed directly by the stored integer status. Codes 0, 4 and 5 map to empty strings, so
        /// they add no status text.
        /// </summary>
        private static readonly string[] _TrackStatusStrings = new string[]
                                                               {
                                                                 string.Empty,
                                                                 Resources.DeliveryStatus,
                                                                 Resources.NonDeliveryStatus,
                                                                 Resources.NonReadStatus,
                                                                 string.Empty,
                                                                 string.Empty,
                                                                 Resources.ReadStatus,
                                                                 Resources.RepliedStatus
                                                               };

        /// <summary>
        /// Formats the string date string.
        /// </summary>
        /// <param name="objectHolder">The status holder.</param>
        /// <param name="tagStatus">The tag status.</param>
        /// <param name="tagTime">The tag time.</param>
        /// <returns></returns>
        public static string FormatStringDateString(IObjectHolder objectHolder, DS.TPropertyTag tagStatus, DS.TPropertyTag tagTime)
        {

            if (objectHolder == null)
            {
                return string.Empty;
            }

            StringBuilder stringBuilder = new StringBuilder();

            IObjectPropertyHolder statusHolder = objectHolder[tagStatus];
            if (statusHolder != null && statusHolder.Exists)
            {
                // A negative code or one of 8 or more throws IndexOutOfRangeException below. It is
                // caught and turned into text, so code 9 gives "Unsupported status: 9".
                int trackStatus = statusHolder.IntValue;
                string strStatus;
                try
                {
                    strStatus = _TrackStatusStrings[trackStatus];
                }
                catch (IndexOutOfRangeException)
                {
                    strStatus = string.Format("Unsupported status: {0}", trackStatus);
                }

                stringBuilder.Append(strStatus);
            }

            IObjectPropertyHolder timeHolder = objectHolder[tagTime];
            if (timeHolder != null && timeHolder.Exists)
            {
                DateTime dateTime = timeHolder.DateValue;
                // The time uses DateTime.ToString() in the current culture with no local-time
                // conversion. If the status is missing, the result starts with ": ".
                stringBuilder.Append(string.Format(": {0}", dateTime.ToString()));
            }

            // Returns an empty string when neither property exists.
            return stringBuilder.ToString();
        }
    }
}
