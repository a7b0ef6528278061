/*
 * Returns local DateTime.Now through IDateSupplier, the clock Queue uses for retry timing.
 */
using System;

namespace Dravodor.TemplateLibrary.Queue
{
    public class DateSupplier : IDateSupplier
    {
        public DateTime Now
        {
            get
            {
                return DateTime.Now;
            }
        }
    }
}
