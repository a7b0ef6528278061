/*
 * Declares a settings control that is given a host form, activates on an object holder, tracks
 * Dirty and supports save, save-completed and shutdown calls.
 */
using DS;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ManagementSettings
{
    public interface IManagementSettingsControl
    {
        IManagementHostForm HostForm { get; set; }

        void ActivateRoutine(Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder objectHolder);
        bool Dirty { get;}
        void SaveRoutine();
        void SaveCompleted();
        void Shutdown();        
    }
}
