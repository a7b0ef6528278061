/*
 * Stamps objects through an open database connection, given a list of object-modified events and a
 * second list of events.
 */
using System.Collections.Generic;

using Dravodor.JalmeZo.ApplicationServer.Events;

using SQI = Dravodor.JalmeZo.ApplicationServer.DatabaseProvider;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl
{
    internal interface ILastModificationTimeManager2
    {
        void StampObjects( SQI.IConnection connection, List<DS.Events._Event> objModifiedList, List<DS.Events._Event> eventsList);
    }
}
