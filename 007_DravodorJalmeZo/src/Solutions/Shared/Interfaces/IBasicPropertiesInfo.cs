
namespace Dravodor.JalmeZo.Solutions.Shared.Interfaces
{
    /// <summary>
    /// Higher level subsystem should should implement this subsystem to expose 
    /// some needed properties.
    /// We can assume that the higher level subsystem will return true upon request
    /// forIBasicPropertiesInfo.
    /// </summary>
    public interface IBasicPropertiesInfo
    {
        /// <summary>
        /// Property tag that holds an object's name.
        /// </summary>
        DS.TPropertyTag Name { get; }

        /// <summary>
        /// Property tag that holds an object's category.
        /// </summary>
        DS.TPropertyTag Category { get; }
    }
}
