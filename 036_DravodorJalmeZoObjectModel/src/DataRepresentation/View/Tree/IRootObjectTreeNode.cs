/*
 * Declares a root tree node that also exposes its session, its owning IObjectsTree, the categories
 * it shows and a flag for showing unread counts.
 */
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Collections;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree
{
	public interface IRootObjectTreeNode : IObjectTreeNode, IBasicTreeNode
	{
		IJalmeZoSession JalmeZoSession { get; }

		IObjectsTree ObjectsTree { get; }

		CategoriesNamesCollection CategoryAttributesToShow { get; }

		bool ShowUnreadedCount { get; set; }
	}


	public delegate void RootRemoveEventHandler(object sender, RootRemoveCancelEventArgs e);
}
