/*
 * Declares a session service that handles category description lookups by object OID, category OID
 * or category name, and runs a typed action with its data.
 */
namespace Dravodor.JalmeZo.ObjectModel.Data.BackgroundTasks {
    using System;

    public interface IBackgroundTaskManager {
        void ReciveCategoryDescriptionsForObjects(DS.OID[] objectOIDs);
        void ReciveCategoryDescriptions(DS.OID[] categoryOIDs);
        void ReciveCategoryDescriptions(string[] categoryNames);
    	void RunTask<T>(Action<T> action, T data);
    }
}
