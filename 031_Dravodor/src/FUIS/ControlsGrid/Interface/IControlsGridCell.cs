/*
 * Declares the contracts for a grid built of rows of controls. Each row pairs a label cell with an
 * edit cell. Edit cells report value changes through before-change and after-change events. The
 * grid holds a replaceable data site next to a default one.
 */
namespace Dravodor.FUIS.ControlsGrid.Interface
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	public delegate void CancelEventValueHandler(object sender, CancelEventValueArgs e);

	public interface IControlsGrid
	{
		/// <summary>
		/// This is the data site the grid falls back on, separate from the settable
		/// ControlsGridDataSite below.
		/// </summary>
		IControlsGridDataSite DefaultControlsGridDataSite { get; }
		IControlsGridDataSite ControlsGridDataSite { get; set; }

		IControlsGridRowCollection Rows { get; }
		void RepositionRows();

		bool ReadOnly { get; set; }
		bool GridDesignMode { get; set; }
    }

	public interface IControlsGridCell
	{
		bool ControlCreated { get; }
		/// <summary>
		/// ControlCreated reports whether this call has already produced the cell's Control.
		/// </summary>
		void CreateControl();
		Control Control { get; }
		object Tag { get; set; }

		Point DefaultLocation { get; }
		bool ReadOnly { get; set; }
	}
	public interface IControlsGridCellEdit : IControlsGridCell
	{
		bool IsEmpty { get; }

		object Value { get; set; }
		event CancelEventValueHandler BeforeValueChanging;
		event EventHandler AfterValueChanged;
		event EventHandler ReadOnlyChanged;

		/// <summary>
		/// The edit cell supplies this value for placing its error indicator.
		/// </summary>
		int ErrorProviderPosition { get; }
		void ChoiceObject();
        string AccessibleName { get; set; }
	}

    /// <summary>
    /// Extends the edit cell contract with OpenObject.
    /// </summary>
    public interface IControlsGridCellEdit2 : IControlsGridCellEdit, IControlsGridCell
    {
        void OpenObject();
    }

	/// <summary>
	/// Adds the row and visibility flags used by design-time cell editors.
	/// </summary>
	public interface IControlsGridCellDesignEditor : IControlsGridCell
	{
		bool RowVisible { get; set; }
		bool Visible { get; set; }
		bool Disable { get; set; }
		bool ValueRequired { get; set; }
	}

	public interface IControlsGridCellLabel : IControlsGridCell
	{
		string Text { get; set; }
		Color TextColor { get; set; }
	}
}
