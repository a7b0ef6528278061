/*
 * Declares one callback that receives a list name and a removed address.
 */
using DS;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging
{
    public interface IRemovedAddressReporter
    {
        void ReportAboutRemovedAddressed(string listName, string removedAddress);
    }
}
