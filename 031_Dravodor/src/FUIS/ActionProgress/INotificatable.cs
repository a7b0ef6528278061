namespace Dravodor.FUIS.ActionProgress
{
    /// <summary>
    /// Progress sink handed to IAction.Perform by the actions page: the action reports what it is
    /// doing and how far it is, and says whether the user may cancel it and whether its progress
    /// can be estimated at all.
    /// </summary>
    public interface INotificatable
    {
        /// <summary>
        /// Text of the step being performed.
        /// </summary>
        string Description { get; set; }

        /// <summary>
        /// Progress in percent, 0 to 100.
        /// </summary>
        double Progress { get; set; }

        /// <summary>
        /// False shows a running (marquee) indicator instead of the percentage.
        /// </summary>
        bool CanEstimate { get; set; }

        /// <summary>
        /// True enables the Cancel button while the action runs.
        /// </summary>
        bool CanCancel { get; set; }
    }
}
