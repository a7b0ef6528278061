using System;

namespace Dravodor.JalmeZo.Solutions.Shared.Interfaces
{
    /// <summary>
    /// Object selection control for department object selection
    /// </summary>
    public interface IDepartmentControl
    {
        /// <summary>
        /// Session that is to be used for retrieval of objects and dictionaries.
        /// </summary>
        Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession Session { get; set; }

        /// <summary>
        /// Root user that this objects belong to.
        /// </summary>
        DS.OID UserOID { get; set; }

        /// <summary>
        /// Table restrictions
        /// </summary>
        DS.TableRestriction TableRestriction { get; set; }

        /// <summary>
        /// Object identifier of the dictionary the departments are read from, through Session.
        /// </summary>
        DS.OID DepartmentDictionaryOID { get; set; }

        /// <summary>
        /// When false, the control allows one selected item at a time.
        /// </summary>
        bool MultiSelect { get; set; }

        /// <summary>
        /// Hides the tree.
        /// </summary>
        bool HideTree { get; set; }

        /// <summary>
        /// Hides the list.
        /// </summary>
        bool HideList { get; set; }

        /// <summary>
        /// Selected item
        /// </summary>
        Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder[] SelectedItems { get; set; }

        /// <summary>
        /// Columns to be shown in the list
        /// </summary>
        string[] Columns { set; }

        /// <summary>
        /// Write-only, like Columns and PreselectedItemsChecked, so callers can set these but not
        /// read them back.
        /// </summary>
        bool DisablePreselectedItems { set; }

        /// <summary>
        /// Preset this item always checked
        /// </summary>
        bool PreselectedItemsChecked { set; }

        /// <summary>
        /// If tree should be filtered
        /// </summary>
        bool Filter { get; set; }

        /// <summary>
        /// Array of users who's folder will be contained in the tree.
        /// </summary>
        DS.OID[] FilterUsers { get; set; }

        /// <summary>
        /// Refreshes the control and repopulates the tree
        /// </summary>
        void Refresh();

        /// <summary>
        /// Event that is called when selected item changes
        /// </summary>
        event EventHandler SelectionChanged;

        /// <summary>
        /// Event that is called when item is double clicked
        /// </summary>
        event EventHandler ItemDoubleClicked;
    }
}
