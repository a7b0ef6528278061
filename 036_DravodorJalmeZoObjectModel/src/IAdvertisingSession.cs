/*
 * Lets an advertising manager be attached to and read from a session.
 */
namespace Dravodor.JalmeZo.ObjectModel {
    using ObjectModel.DataRepresentation;

    public interface IAdvertisingSession {
        IAdvertisingManager AdvertisingManager { set; get; }
    }
}
