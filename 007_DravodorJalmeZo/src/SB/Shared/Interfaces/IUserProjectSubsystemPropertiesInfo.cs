using DS;
using Dravodor.JalmeZo.Solutions.Shared.Interfaces;

namespace Dravodor.JalmeZo.SB.Shared.Interfaces
{
    /// <summary>
    /// An interface that exposes needed propertes of the subsystem instance.
    /// </summary>
    public interface IUserProjectSubsystemPropertiesInfo
    {
        /// <summary>
        /// Property tag under which the subsystem instance keeps its projects folder.
        /// </summary>
        DS.TPropertyTag ProjectsFolder { get; }

        /// <summary>
        /// Tag for the folder holding signed projects, kept apart from the projects folder.
        /// </summary>
        DS.TPropertyTag ProjectsSignedFolder { get; }
    }
}
