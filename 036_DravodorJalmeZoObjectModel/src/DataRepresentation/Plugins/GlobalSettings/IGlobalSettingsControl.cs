using System;
using Dravodor.JalmeZo.ObjectModel.Data;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.GlobalSettings
{
    /// <summary>
    /// Provides base communication between the JalmeZo and
    /// the global settings. Global settings are implemented
    /// in GlobalSettings folder in the solution.
    /// </summary>
    public interface IGlobalSettingsControl
    {
        /// <summary>
        /// Initialize the settings with instance of IJalmeZoSession.
        /// </summary>
        /// <param name="jalmeZoSession">JalmeZo session.</param>
        void Initialize(IJalmeZoSession jalmeZoSession);
        /// <summary>
        /// Called, when the control is activated in the JalmeZo's GUI.
        /// </summary>
        void Activate();
        /// <summary>
        /// Return initial values and sets all user data
        /// to default values like during creation.
        /// </summary>
        void ResetToDefault();
        /// <summary>
        /// Called from the JalmeZo GUI. This function
        /// can save changed settings.
        /// </summary>
        void SaveChanges();
        /// <summary>
        /// Return false if this control doesn't contains
        /// any unsaved data, eg. this control doesn't contains any
        /// data or this control's parent take care about unsaved data.
        /// If returned value differs previously returned value, this 
        /// control MUST call event Dirtychanged.
        /// </summary>
        bool Dirty { get; }
        /// <summary>
        /// For internal use only. If changed Dirty property and this event
        /// isn't raised your settings can be setted by user as unsaved (dirty)
        /// but user didn't notice it.
        /// </summary>
        event EventHandler DirtyChanged;
        /// <summary>
        /// It should be true if the dialog contains an option
        /// that can be changed by user.
        /// </summary>
        bool CanSave { get; }
        /// <summary>
        /// Gets the settings control (include buttons Save, Cancel, Default and Close).
        /// </summary>
        /// <value>The settings control.</value>
        Control SettingsControl { get;}
    }
}
