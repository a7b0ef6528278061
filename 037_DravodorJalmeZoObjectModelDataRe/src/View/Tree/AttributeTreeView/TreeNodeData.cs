using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Views;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree.AttributeTreeView
{
	/// <summary>
	/// Data of an attribute node of <see cref="AttributeTreeViewControl"/>, kept in the node's Tag.
	/// </summary>
	public class TreeNodeData
	{
		private readonly TreeNode _Node;

		internal TreeNodeData(TreeNode node, IAttributeDescriptionHolder attribute, ICategoryDescriptionHolder category, IFieldSettings settings)
		{
			_Node = node;
			Attribute = attribute;
			Category = category;
			Settings = settings;
		}

		public IAttributeDescriptionHolder Attribute { get; private set; }

		/// <summary>
		/// The category the attribute was loaded from.
		/// </summary>
		public ICategoryDescriptionHolder Category { get; private set; }

		/// <summary>
		/// View settings of the field the node stands for, if any.
		/// </summary>
		public IFieldSettings Settings { get; set; }

		/// <summary>
		/// The node of the referencing attribute this node lies under; null for a top node.
		/// </summary>
		public TreeNode ParentNode
		{
			get { return _Node.Parent; }
		}

		public bool IsChecked
		{
			get { return _Node.Checked; }
		}
	}
}
