/*
 * Lists the states of a route point. None is 0, the default, and the other values follow in
 * declaration order.
 */
using BL = Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic;

namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.GridHelpers
{
    public enum PointState
    {
        None,
        NotDelivered,
        NotExamined,
        TimedOut,
        Executing,
        Executed,
        Closed,
        /// <summary>
        /// This is a separate value (7), not a bit combination of NotExamined (2) and TimedOut (3).
        /// </summary>
        NotExaminedAndTimedOut,
        Agree,
        NotAgree,
        TakeOff,
        Cancelled
    }
}
