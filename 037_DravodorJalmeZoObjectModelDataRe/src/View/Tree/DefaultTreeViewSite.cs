/*
 * Keeps, per tree node, which categories and which property tags a tree view should show, in one
 * shared instance. AddTreeViewVisibleData stores or replaces both settings for a node, either from
 * explicit arguments or by copying another node's. NeedToShowAttribute filters attributes by the
 * stored tag set, and GetCategoryAttributesToShow returns the stored categories or null.
 */
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Collections;
using Dravodor.TemplateLibrary;


namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree
{
	public class DefaultTreeViewSite : ITreeViewSite
	{
		private readonly Dictionary<IBasicTreeNode, CategoriesNamesCollection> _TreeNodeToCategoriesNamesCollection = new Dictionary<IBasicTreeNode, CategoriesNamesCollection>();
		private readonly Dictionary<IBasicTreeNode, Dictionary<DS.TPropertyTag, object>> _TreeNodeToVisibleTags = new Dictionary<IBasicTreeNode, Dictionary<DS.TPropertyTag, object>>();

		/// <summary>
		/// Created on the first read of Instance, so registrations from every caller go into the
		/// same two dictionaries.
		/// </summary>
		private static DefaultTreeViewSite _TreeViewSite;

		public static DefaultTreeViewSite Instance
		{
			get
			{
				if(_TreeViewSite == null)
					_TreeViewSite = new DefaultTreeViewSite();

				return _TreeViewSite;
			}
		}

		#region Methods

		public void AddTreeViewVisibleData(IBasicTreeNode treeNode, CategoriesNamesCollection categoryAttributesToShow, params DS.TPropertyTag[] visibleTags)
		{
			// Indexer assignment replaces any earlier entry for the node in both dictionaries, so
			// a second call overrides the first; a null visibleTags still stores an empty set.
			_TreeNodeToCategoriesNamesCollection[treeNode] = categoryAttributesToShow;
			Dictionary<DS.TPropertyTag, object> dict = new Dictionary<DS.TPropertyTag, object>(PropertyTag.EqualityComparer.Instance);
			if (visibleTags != null)
			{
				Sets.FillDictionary(dict, visibleTags);
			}
			_TreeNodeToVisibleTags[treeNode] = dict;
		}

		public void AddTreeViewVisibleData(IBasicTreeNode treeNode, IBasicTreeNode sourceTreeNode)
		{
			Dictionary<DS.TPropertyTag, object> sourceDict = GetVisibleTags(sourceTreeNode);
			// If the source node was never registered, both lookups give null, so the target gets
			// null categories and an empty tag set, which shows every attribute.
			AddTreeViewVisibleData(treeNode, GetCategoryAttributesToShow(sourceTreeNode), sourceDict != null ? Sets.GetKeyArray(sourceDict) : null);
		}

		public CategoriesNamesCollection GetCategoryAttributesToShow(IBasicTreeNode treeNode)
		{
			CategoriesNamesCollection cat;
			_TreeNodeToCategoriesNamesCollection.TryGetValue(treeNode, out cat);
			return cat;
		}

		private Dictionary<DS.TPropertyTag, object> GetVisibleTags(IBasicTreeNode treeNode)
		{
			Dictionary<DS.TPropertyTag, object> dict;
			_TreeNodeToVisibleTags.TryGetValue(treeNode, out dict);
			return dict;
		}

		private Dictionary<DS.TPropertyTag, object> InternalGetVisibleTags(IBasicTreeNode treeNode)
		{
			Dictionary<DS.TPropertyTag, object> dict;
			_TreeNodeToVisibleTags.TryGetValue(treeNode, out dict);
			return dict;
		}

		public bool NeedToShowAttribute(IBasicTreeNode treeNode,
			ICategoryDescriptionHolder category, IAttributeDescriptionHolder attributeDescriptionHolder)
		{
			Dictionary<DS.TPropertyTag, object> dict = InternalGetVisibleTags(treeNode);
			// A missing or empty set means no filter, so a node registered with no tags shows all
			// attributes; one registered with tags A and B shows only attributes whose Tag matches
			// A or B under the comparer set in AddTreeViewVisibleData.
			if(dict == null || dict.Count == 0)
				return true;
			if (dict.ContainsKey(attributeDescriptionHolder.Tag))
				return true;

			return false;
		}

		#endregion

	}
}
