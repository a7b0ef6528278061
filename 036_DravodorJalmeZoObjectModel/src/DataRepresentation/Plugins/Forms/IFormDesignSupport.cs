using System;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettings;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms
{
    /// <summary>
    /// Provides support for designing the form.
    /// </summary>
    public interface IFormDesignSupport
    {
        /// <summary>
        /// Saves changes on form.
        /// </summary>
        void FormDesignSave(IFieldSettingsCollection fieldsSettings);
        /// <summary>
        /// Load changes on form.
        /// </summary>
        void FormDesignLoad(IFieldSettingsCollection fieldsSettings);
        /// <summary>
        /// Reset to default values
        /// </summary>
        void FormDesignReset(IFieldSettingsCollection fieldsSettings);
        /// <summary>
        /// Event which is raised when design mode changed.
        /// </summary>
        event EventHandler OnDesignDirtyChanged;
        /// <summary>
        /// Return true if some changes were made in form design. After
        /// call FormDesignSave this return false.
        /// </summary>
        bool FormDesignDirty { get; }
        /// <summary>
        /// Set or return true to avoid accessing to protected data and
        /// to giving the design form designer controls.
        /// </summary>
        bool FormDesignMode { get; set; }
    }
}
