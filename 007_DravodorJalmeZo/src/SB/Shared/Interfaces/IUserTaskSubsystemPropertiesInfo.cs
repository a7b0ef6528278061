
namespace Dravodor.JalmeZo.SB.Shared.Interfaces
{
    /// <summary>
    /// An interface that exposes needed propertes of the subsystem instance.
    /// </summary>
    public interface IUserTaskSubsystemPropertiesInfo
    {
        /// <summary>
        /// Tags for the task inbox and outbox folders, each paired with a folder for finished
        /// tasks.
        /// </summary>
        DS.TPropertyTag TaskInboxFolder { get; }

        DS.TPropertyTag TaskInboxFinishedFolder { get; }

        DS.TPropertyTag TaskOutboxFolder { get; }

        DS.TPropertyTag TaskOutboxFinishedFolder { get; }
    }
}
