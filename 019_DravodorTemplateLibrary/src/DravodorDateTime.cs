using System;

namespace Dravodor.TemplateLibrary
{
    /// <summary>
    /// Date helpers for values where only the time of day counts.
    /// </summary>
    public static class DravodorDateTime
    {
        /// <summary>
        /// The time of day on the fixed minimum date 1753-01-01, the first day a DateTimePicker
        /// accepts, so such values compare by time alone.
        /// </summary>
        public static DateTime CreateMinDateTime(int hour, int minute, int second)
        {
            return new DateTime(1753, 1, 1, hour, minute, second);
        }
    }
}
