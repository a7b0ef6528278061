using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Tree;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;


namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree
{
	/// <summary>
	/// A node of the objects tree. Children are loaded when the node is first expanded; until then
	/// a placeholder child gives the node its expander.
	/// </summary>
	public abstract class BasicTreeNode : TreeNode, IBasicTreeNode
	{
		private readonly ObjectsTreeViewControl _ObjectsTree;
		private bool _ChildrenLoaded;

		protected BasicTreeNode(ObjectsTreeViewControl objectsTree)
		{
			_ObjectsTree = objectsTree;
			Nodes.Add(new TreeNode());
		}

		internal ObjectsTreeViewControl ObjectsTreeControl
		{
			get { return _ObjectsTree; }
		}

		/// <summary>
		/// Path of the node: session/rootOID, then "/containerTag" for a container and
		/// "/containerTag/objectOID" for an object below another object.
		/// </summary>
		public abstract string LocationString { get; }

		public TreeNode TreeNode
		{
			get { return this; }
		}

		internal bool ChildrenLoaded
		{
			get { return _ChildrenLoaded; }
		}

		/// <summary>
		/// Loads the children once; a node without children loses its expander.
		/// </summary>
		internal void EnsureChildrenLoaded()
		{
			if (_ChildrenLoaded)
				return;
			_ChildrenLoaded = true;
			Nodes.Clear();
			LoadChildren();
		}

		protected abstract void LoadChildren();

		/// <summary>
		/// Rereads the node text and, when the children were loaded, reloads them keeping the
		/// expanded ones expanded.
		/// </summary>
		public virtual void Refresh()
		{
			RefreshText();
			if (!_ChildrenLoaded)
				return;

			bool wasExpanded = IsExpanded;
			string[] expanded = ObjectsTreeViewControl.GetExpandedLocationStrings(Nodes);
			ReleaseChildren();
			Nodes.Clear();
			_ChildrenLoaded = false;
			Nodes.Add(new TreeNode());
			if (wasExpanded)
			{
				EnsureChildrenLoaded();
				Expand();
				_ObjectsTree.ExpandedLocationStrings = expanded;
			}
		}

		protected virtual void RefreshText()
		{
		}

		/// <summary>
		/// Disposes the object holders this node and its children opened.
		/// </summary>
		internal virtual void ReleaseData()
		{
			ReleaseChildren();
		}

		internal void ReleaseChildren()
		{
			foreach (TreeNode node in Nodes)
			{
				BasicTreeNode basicNode = node as BasicTreeNode;
				if (basicNode != null)
					basicNode.ReleaseData();
			}
		}

		/// <summary>
		/// Adds a node for each object of the container, in the tree sort order.
		/// </summary>
		protected void LoadObjectNodes(IObjectHolder parentObject, IAttributeDescriptionHolder containerAttribute, string parentLocationString)
		{
			IObjectPropertyHolder property = parentObject[containerAttribute.Tag];
			if (property == null || !property.Exists)
				return;

			using (IObjectContainer container = property.OpenChildrenObjectsContainer())
			{
				container.AutoDisposeQueryObjects = false;
				if (containerAttribute.ContainedCategory != null)
				{
					foreach (DS.SortOrder sortOrder in TreeHelper.GetSortOrders(containerAttribute, parentObject))
						container.SortOrders.Add(sortOrder);
				}

				IObjectHolder[] items;
				while ((items = container.QueryObjects(500, false)) != null && items.Length != 0)
				{
					foreach (IObjectHolder item in items)
					{
						if (!_ObjectsTree.CanAddObjectNode(item))
						{
							item.Dispose();
							continue;
						}
						ObjectTreeNode node = new ObjectTreeNode(_ObjectsTree, item, true, parentLocationString);
						Nodes.Add(node);
						_ObjectsTree.TreeViewSite.AddTreeViewVisibleData(node, this);
					}
				}
			}
		}

		protected void SetImage(IJalmeZoSession session, ICategoryDescriptionHolder category, IconManager.IconTypes iconType)
		{
			int index = category == null ? (int)iconType : IconManager.GetIconIndex(session, category, iconType);
			ImageIndex = SelectedImageIndex = index;
		}
	}
}
