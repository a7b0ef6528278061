/*
 * Computes the next execution date of a recurring task. The Once type returns the given date
 * unchanged. Other types build a ReccurentLogic from the date, type, day and month, then call
 * UpdateDate until the result is strictly later than the reference time. The second method takes
 * the reference time from ContinualTimeSource.
 */
using Dravodor.TemplateLibrary;
using System;
using Dravodor.JalmeZo.ApplicationServer.Time;

namespace Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager
{
    class ReccurentTaskManager : DisposableMarshalByRefObject, IReccurentTaskManager
    {
        public DateTime GetNextReccurentDate(DateTime excutionDate, Int32 day, Int32 month, RecurrentTypes reccurentType, DateTime currentDateTime)
        {
            //если нужно просто создать задание 
            if (reccurentType == RecurrentTypes.Once)
            {
                return excutionDate;
            }
            ReccurentLogic Logic = new ReccurentLogic(excutionDate, reccurentType, currentDateTime);
            Logic.Day = day;
            Logic.Month = month;
            DateTime NextDateTimeExecution = Logic.UpdateDate();

            // A date equal to the reference time is also skipped. The loop ends only if successive
            // UpdateDate calls move the date forward.
            while (NextDateTimeExecution <= currentDateTime)
                NextDateTimeExecution = Logic.UpdateDate();

            return NextDateTimeExecution;
        }

        public DateTime GetNextReccurentDateFromCurrentDate(DateTime excutionDate, Int32 day, Int32 month, RecurrentTypes reccurentType)
        {
            return GetNextReccurentDate(excutionDate, day, month, reccurentType, ContinualTimeSource.GetTime());
        }
    }
}
