/*
 * Declares a source for the current date and time.
 */
using System;

namespace Dravodor.FAB.NorleDex.AddressBook
{
    interface ITimeSupplier
    {
        DateTime Now { get; }
    }

}
