/*
 * Lets a container form be asked to start a new resolution.
 */
namespace Dravodor.JalmeZo.EDMS.Plugins.Interfaces.Routes.Resolution
{
    public interface IResolutionsInplaceContainerForm
    {
        void DoCreateNewResolution();
    }
}
