
namespace Dravodor.JalmeZo.Solutions.Shared.Interfaces
{
    /// <summary>
    /// Higher level subsystem should should implement this subsystem to expose 
    /// some needed properties.
    /// </summary>
    public interface IFolderPropertiesInfo
    {
        /// <summary>
        /// Property tag that holds the documents hierarchy of a folder.
        /// </summary>
        DS.TPropertyTag DocumentsHierarchy { get; }
    }
}
