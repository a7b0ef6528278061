using JalmeZo.Web.Modules.Forms;

namespace JalmeZo.Web.Modules.Containers
{
    /// <summary>
    /// Contains the information about the partial container
    /// </summary>
    public interface IPartialContainerInfo : IPartialFormInfo 
    {
        /// <summary>
        /// Gets the container html tag
        /// </summary>
        string ContainerTag { get; }
        /// <summary>
        /// Gets the container tag attribute name for unique identification
        /// </summary>
        string ContainerAttributeName { get; }
    }
}
