/*
 * Lets a Record report property changes to its owning collection.
 */
namespace Dravodor.FAB.Management
{   
    public interface IRecordSite
    {
        void OnPropertyChanged(Record affectedRecord, string name, string[] oldValues, string[] newValues);
    }
}
