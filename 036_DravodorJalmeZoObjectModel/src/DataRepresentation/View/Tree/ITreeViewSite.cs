/*
 * Declares hooks that add visible data to a tree node, either from categories and optional tags or
 * from a source node. It also decides, per category and attribute, whether the attribute is shown.
 */
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Collections;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree
{
	public interface ITreeViewSite
	{
		/// <summary>
		/// visibleTags is a params array, so callers may pass no tags at all.
		/// </summary>
		void AddTreeViewVisibleData(IBasicTreeNode treeNode, CategoriesNamesCollection categoryAttributesToShow, params DS.TPropertyTag[] visibleTags);

		void AddTreeViewVisibleData(IBasicTreeNode treeNode, IBasicTreeNode sourceTreeNode);

		CategoriesNamesCollection GetCategoryAttributesToShow(IBasicTreeNode treeNode);

		bool NeedToShowAttribute(IBasicTreeNode treeNode, ICategoryDescriptionHolder category,
			IAttributeDescriptionHolder attributeDescriptionHolder);
	}
}
