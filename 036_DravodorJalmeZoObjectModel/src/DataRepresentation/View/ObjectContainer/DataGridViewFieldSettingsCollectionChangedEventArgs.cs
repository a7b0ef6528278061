/*
 * Defines the change event of IDataGridViewFieldSettingsCollection.CollectionChanged. It consists
 * of an enum of Added, Removed and Changed, a handler delegate, and event arguments carrying the
 * changed IDataGridViewFieldSettings with its action.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer
{
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettings;
    using Dravodor.JalmeZo.ObjectModel.Data.Views;

    public enum DataGridViewFieldSettingsCollectionChangedEventArgsEnum
    { 
        Added,
        Removed,
        Changed
    }

    public delegate void DataGridViewFieldSettingsCollectionChangedEventHandler(
        object sender, DataGridViewFieldSettingsCollectionChangedEventArgs e);

    /// <summary>
    /// Names the grid column settings that were added, removed or changed, and how.
    /// </summary>
    public class DataGridViewFieldSettingsCollectionChangedEventArgs : System.EventArgs
    {
        /// <summary>
        /// Both properties are assigned only here and have private setters, so handlers cannot
        /// alter them. changedField is stored as given, with no null check.
        /// </summary>
        public DataGridViewFieldSettingsCollectionChangedEventArgs(IDataGridViewFieldSettings changedField,
            DataGridViewFieldSettingsCollectionChangedEventArgsEnum action)
        {
            ChangedField = changedField;
            Action = action;
        }

        public IDataGridViewFieldSettings ChangedField { get; private set; }

        public DataGridViewFieldSettingsCollectionChangedEventArgsEnum Action { get; private set; }
    }

}
