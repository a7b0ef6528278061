// No part held this interface; written from the form that declares it (112 Routes/Resolution/ResolutionInplaceForm).
// No caller uses a member of it, so it only marks the kind of card.
namespace Dravodor.JalmeZo.EDMS.Plugins.Interfaces.Routes.Resolution
{
    /// <summary>
    /// Marks the route point card of a resolution.
    /// </summary>
    public interface IResolutionRoutePointControl
    {
    }
}
