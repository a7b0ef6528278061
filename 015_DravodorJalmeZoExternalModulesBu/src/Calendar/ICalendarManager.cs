/*
 * Declares a disposable calendar contract with two EvaluateDeadLine overloads, the second also
 * taking a department OID.
 */
using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Calendar
{
    public interface ICalendarManager : IDisposable
    {
		DateTime EvaluateDeadLine(DateTime startDate, TimeSpan timeSpan);
		DateTime EvaluateDeadLine(OID department, DateTime startDate, TimeSpan timeSpan);
    }
}
