/*
 * Declares an object tree whose roots are either sessions or single objects, each added with the
 * categories whose attributes are shown and removed by the same kind of key. It also exposes the
 * current selection as a session, container, node or object, and saves expansion and selection
 * state as location strings. It gives access to the underlying TreeView and lets the caller swap
 * the ITreeViewSite.
 */
using System.Collections.Generic;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Collections;
using System.Windows.Forms;
using Dravodor.FUIS.ControlsGrid.Interface;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree
{
	public interface IObjectsTree : IObjectChooser, ISelectionContext
	{
		void BeginUpdate();
		void EndUpdate();

		void AppendRoot(IJalmeZoSession serverContextHolder, CategoriesNamesCollection categoryAttributesToShow);
		void AppendRootObject(IObjectHolder rootObject, CategoriesNamesCollection categoryAttributesToShow);
		/// <summary>
		/// This overload adds a params list of visibleTags, which may be empty; the two-argument
		/// overload takes no tags.
		/// </summary>
		void AppendRootObject(IObjectHolder rootObject, CategoriesNamesCollection categoryAttributesToShow, params DS.TPropertyTag[] visibleTags);
		void RemoveRoot(IJalmeZoSession serverContextHolder);
		void RemoveRootObject(IObjectHolder rootObject);
		event RootRemoveEventHandler BeforeRootRemove;

		bool CanCreateObjectAtSelection { get; }

		int DefferedSelectionTimeout { get; set; }

		bool DragNDropEnabled { get; set; }

		IEnumerable<IJalmeZoSession> JalmeZoSessions { get; }

		IEnumerable<IObjectHolder> RootObjects { get; }

		IAttributeDescriptionHolder SelectedContainer { get; }

		IJalmeZoSession SelectedJalmeZoSession { get; }

		IBasicTreeNode SelectedNode { get; set; }

		IObjectHolder SelectedObject { get; set; }

		string[] ExpandedLocationStrings { get; set; }
		string	SelectionLocationString { get; set; }

		void SetSite(IViewSite viewSite);

		Control Control { get; }

		bool CheckBoxes { get; set; }

		TreeView TreeView { get; }
		event CancelEventValueHandler BeforeObjectTreeNodeAdd;

		void Clear();

		/// <summary>
		/// DefaultTreeViewSite is read-only, while TreeViewSite can be set, so a caller can assign
		/// its own site next to the fixed default.
		/// </summary>
		ITreeViewSite DefaultTreeViewSite { get; }
		ITreeViewSite TreeViewSite { get; set; }

	}
}
