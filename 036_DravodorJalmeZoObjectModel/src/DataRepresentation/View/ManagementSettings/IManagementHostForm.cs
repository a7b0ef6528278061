/*
 * Declares the host that IManagementSettingsControl.HostForm points to. It has typed
 * ProcessValueChanged overloads, a value-deleted call and a dirty-state notification.
 */
using DS;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteDesignerForm;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ManagementSettings
{
    public interface IManagementHostForm
    {
        void ProcessValueChanged(TPropertyTag tag, bool oldValue, bool newValue);
        void ProcessValueChanged(TPropertyTag tag, int oldValue, int newValue);
        /// <summary>
        /// A call with two bare null values is ambiguous between the string[] and string overloads,
        /// so it needs a cast.
        /// </summary>
        void ProcessValueChanged(TPropertyTag tag, string[] oldValue, string[] newValue);
        void ProcessValueChanged(TPropertyTag tag, string oldValue, string newValue);
        void ProcessValueDeleted(TPropertyTag tag);
        void RaiseDirtyChanged();        
    }
}
