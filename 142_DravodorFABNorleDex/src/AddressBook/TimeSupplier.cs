/*
 * Supplies the current time, taken from the application server session.
 */
using System;

namespace Dravodor.FAB.NorleDex.AddressBook
{
    class TimeSupplier : ITimeSupplier
    {
        private readonly Dravodor.JalmeZo.ApplicationServer.ISession _Session;
        public TimeSupplier(Dravodor.JalmeZo.ApplicationServer.ISession session)
        {
            _Session = session ?? throw new System.ArgumentNullException("session");

        }
        public DateTime Now
        {
            get
            {
                                // The session's UTC time is converted to the local time zone of
                                // the machine running this code.
                                return _Session.UTCTime.ToLocalTime();
            }
        }
    }

}
