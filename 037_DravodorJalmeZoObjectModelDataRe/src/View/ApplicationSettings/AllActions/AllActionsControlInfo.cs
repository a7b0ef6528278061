/*
 * Describes one global settings page to the settings host through a type-based key, resource name
 * and image, an empty description, priority value 500 and a factory method.
 */
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using System;
using System.Drawing;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings.AllActions
{
    /// <summary>
    ///    Параметры отображения объекта настроек
    /// </summary>
    public class AllActionsControlInfo : Plugins.GlobalSettings.IGlobalSettingsInfo
    {
        #region Реализация IGlobalSettingsInfo

        /// <summary>
        /// The key is built from this class's namespace and name, so moving or renaming the class
        /// changes it.
        /// </summary>
        public String UniqueName { get { return typeof(AllActionsControlInfo).FullName; } }

        public String DisplayName { get { return Resource.DisplayName; } }

        public String Description { get { return String.Empty; } }

        public FormPriority Priority { get { return (FormPriority)500; } }

        public Image Image { get { return Resource.element_preferences; } }

        /// <summary>
        /// A new control is built on every call and nothing is cached.
        /// </summary>
        public Plugins.GlobalSettings.IGlobalSettingsControl CreateInstance() { return new AllActionsControl(); }

        #endregion
    }
}
