/*
 * Pairs each PointState with a display color and a localized description in one shared table.
 * FromState looks up an entry by the state's integer value, so the table order must match the
 * enum's numeric values.
 */
namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.GridHelpers
{
    using System;
    using System.Drawing;

    public class PointStateInfo
    {
        /// <summary>
        /// Position in this array is the lookup key for FromState. Inserting or reordering entries
        /// changes which entry each state returns. For example, Closed is the seventh entry, so
        /// FromState returns it only if (int)PointState.Closed is 6.
        /// </summary>
        public static readonly PointStateInfo[] STATES = new PointStateInfo[]
        {
            new PointStateInfo(PointState.None, SystemColors.WindowText, string.Empty),
            new PointStateInfo(PointState.NotDelivered, Color.Magenta, Resource.RouteStateNotDelivered),
            new PointStateInfo(PointState.NotExamined, Color.Blue, Resource.RouteStateNotExemained),
            new PointStateInfo(PointState.TimedOut, Color.Red, Resource.RouteStateTimeOut),
            new PointStateInfo(PointState.Executing, SystemColors.WindowText, Resource.RouteStateExecuting),
            new PointStateInfo(PointState.Executed, Color.Green, Resource.RouteStateExecuted),
            new PointStateInfo(PointState.Closed, Color.DarkGreen, Resource.RouteStateClosed),
            new PointStateInfo(PointState.NotExaminedAndTimedOut, Color.Red, Resource.RouteStateNotExemainedAndTimeOut),
            new PointStateInfo(PointState.Agree, Color.Green, Resource.RouteStateAgree),
            new PointStateInfo(PointState.NotAgree, Color.Red, Resource.RouteStateNotAgree),
            new PointStateInfo(PointState.TakeOff, Color.Gray, Resource.RouteStateTakeOff),
            new PointStateInfo(PointState.Cancelled, Color.Gray, Resource.RouteStateCancelled)
        };

        public PointStateInfo(PointState state, Color color, string description)
        {
            State = state;
            StateColor = color;
            Description = description;
        }

        public PointState State { get; private set; }

        public Color StateColor { get; private set; }

        public string Description { get; private set; }

        public static PointStateInfo FromState(PointState state)
        {
            // Values beyond the end of the table throw ArgumentException. Otherwise the shared
            // static instance is returned rather than a copy.
            int i = (int)state;
            if (i > STATES.Length - 1)
            {
                throw new ArgumentException(state.ToString(), "state");
            }
            else
            {
                return STATES[i];
            }
        }
    }
}
