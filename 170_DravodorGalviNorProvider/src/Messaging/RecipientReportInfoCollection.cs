/*
 * Empty sealed subclass that gives Collection<RecipientReportInfo> its own named type.
 */
namespace Dravodor.GalviNor.Provider.Messaging
{
    public sealed class RecipientReportInfoCollection : System.Collections.ObjectModel.Collection<RecipientReportInfo>
    {
        public RecipientReportInfoCollection()
        {
        }
    }
}
