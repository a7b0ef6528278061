/*
 * Declares a grid row and its collection. A row carries a value, a label cell, an edit cell,
 * visibility and order. The collection adds, removes and reorders rows. It reaches the view site
 * and the data site so changes can be reported.
 */
namespace Dravodor.FUIS.ControlsGrid.Interface
{
	using System.Collections.Generic;
	using System;

	public interface IControlsGridRow
	{
		object Value { get; set; }

		bool Visible { get; set; }
		bool ReadOnly { get; set; }

		/// <summary>
		/// DisplayIndex is the settable on-screen position, while Index is read-only, so the two
		/// can differ after reordering.
		/// </summary>
		int DisplayIndex { get; set; }
		int Index { get; }

		object Tag { get; set; }

		IControlsGridCellLabel Label { get; set; }
		IControlsGridCellEdit Edit { get; set; }

		int Height { get; set; }

		event EventHandler OnControlCreated;
	}

	public interface IControlsGridRowCollection : IEnumerable<ControlsGridRow>
	{
		ControlsGridRow Add(IControlsGridCellLabel label, IControlsGridCellEdit editor);
		ControlsGridRow this[int index] { get; }
		int IndexOf(ControlsGridRow item);

		void RemoveAt(int index);
		int Count { get; }
		void Clear();

		bool Contains(ControlsGridRow item);
		bool Remove(ControlsGridRow item);

		event EventHandler CollectionChanged;

		/// <summary>
		/// This moves a row to a new display position, unlike RemoveAt and Add, which change Index.
		/// </summary>
		void ChangeDisplayIndex(ControlsGridRow row, int index);

		IControlsGridViewSite ControlsGridViewSite { get; }
		IControlsGridDataSite ControlsGridDataSite { get; }

		/// <summary>
		/// This looks a row up by on-screen position, not by collection index.
		/// </summary>
		ControlsGridRow GetRowByDisplayIndex(int index);

		void ChangeVisible(ControlsGridRow controlsGridRow);

		void AddTemporaryRowsToGrid();
		void Reload();
	}
}
