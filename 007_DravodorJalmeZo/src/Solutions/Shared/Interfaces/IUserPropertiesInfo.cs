
namespace Dravodor.JalmeZo.Solutions.Shared.Interfaces
{
    /// <summary>
    /// An interface that exposes needed propertes of the subsystem instance.
    /// </summary>
    public interface IUserPropertiesInfo
    {
        /// <summary>
        /// Property tag that holds the list of personal workers of a user.
        /// </summary>
        DS.TPropertyTag PersonalWorkersList { get; }
    }
}
