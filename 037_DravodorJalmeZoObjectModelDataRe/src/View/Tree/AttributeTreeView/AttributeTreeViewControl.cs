using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Views;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree.AttributeTreeView
{
	/// <summary>
	/// Shows attributes as a tree: an attribute referring to objects can be expanded into the
	/// attributes of the referred category. Nodes are named by their FullPath (display names
	/// joined by the tree's path separator).
	/// </summary>
	public class AttributeTreeViewControl : UserControl, IAttributeTreeViewControl
	{
		private const int _CommonImage = 0;
		private const int _TextImage = 1;
		private const int _NumberImage = 2;
		private const int _DateTimeImage = 3;
		private const int _MoneyImage = 4;
		private const int _BooleanImage = 5;
		private const int _DictionaryImage = 6;
		private const int _MultiDictionaryImage = 7;

		private static ImageList _ImageList;

		private readonly CheckBoxesTreeView _TreeView;
		/// <summary>
		/// What was appended since the last Clear, so RefreshAll can build the tree again.
		/// </summary>
		private readonly List<TreeNodeData> _AppendedAttributes = new List<TreeNodeData>();

		public AttributeTreeViewControl()
		{
			_TreeView = new CheckBoxesTreeView();
			_TreeView.Name = "_TreeView";
			_TreeView.Dock = DockStyle.Fill;
			_TreeView.HideSelection = false;
			_TreeView.ImageList = _GetImageList();
			_TreeView.BeforeExpand += _TreeView_BeforeExpand;
			Controls.Add(_TreeView);
		}

		private static ImageList _GetImageList()
		{
			if (_ImageList == null)
			{
				ImageList imageList = new ImageList();
				imageList.ColorDepth = ColorDepth.Depth32Bit;
				imageList.Images.Add(Resources.CommonNode_16x16);
				imageList.Images.Add(Resources.TextNode_16x16);
				imageList.Images.Add(Resources.NumberNode_16x16);
				imageList.Images.Add(Resources.DateTimeNode_16x16);
				imageList.Images.Add(Resources.MoneyNode_16x16);
				imageList.Images.Add(Resources.BooleanNode_16x16);
				imageList.Images.Add(Resources.DictionaryNode_16x16);
				imageList.Images.Add(Resources.MultiDictionaryNode_16x16);
				_ImageList = imageList;
			}
			return _ImageList;
		}

		/// <summary>
		/// Index, in the tree's image list, of the picture of an attribute format.
		/// </summary>
		public static int AttributeFormatToImageIndex(AttributeFormat format)
		{
			switch (format)
			{
				case AttributeFormat.String:
				case AttributeFormat.StringMultiLine:
				case AttributeFormat.Text:
				case AttributeFormat.MultiString:
				case AttributeFormat.MultiText:
					return _TextImage;
				case AttributeFormat.Date:
				case AttributeFormat.Time:
				case AttributeFormat.DateTime:
				case AttributeFormat.DateUTC:
				case AttributeFormat.TimeUTC:
				case AttributeFormat.DateTimeUTC:
				case AttributeFormat.TimeSpan:
				case AttributeFormat.MultiDate:
				case AttributeFormat.MultiTime:
				case AttributeFormat.MultiDateTime:
				case AttributeFormat.MultiDateUTC:
				case AttributeFormat.MultiTimeUTC:
				case AttributeFormat.MultiDateTimeUTC:
					return _DateTimeImage;
				case AttributeFormat.Int16:
				case AttributeFormat.Int16Hex:
				case AttributeFormat.Int32:
				case AttributeFormat.Int32Hex:
				case AttributeFormat.Int64:
				case AttributeFormat.Int64Hex:
				case AttributeFormat.Double:
				case AttributeFormat.InformationSize:
				case AttributeFormat.MultiInt16:
				case AttributeFormat.MultiInt16Hex:
				case AttributeFormat.MultiInt32:
				case AttributeFormat.MultiInt32Hex:
				case AttributeFormat.MultiInt64:
				case AttributeFormat.MultiInt64Hex:
				case AttributeFormat.MultiDouble:
					return _NumberImage;
				case AttributeFormat.Currency:
				case AttributeFormat.MultiCurrency:
					return _MoneyImage;
				case AttributeFormat.Boolean:
					return _BooleanImage;
				case AttributeFormat.ObjectReference:
				case AttributeFormat.ObjectReferencesSingleLine:
				case AttributeFormat.ObjectParent:
				case AttributeFormat.ChildDocument:
					return _DictionaryImage;
				case AttributeFormat.ObjectReferences:
				case AttributeFormat.ObjectContainer:
				case AttributeFormat.LinkedDocumentsSingleLine:
				case AttributeFormat.MultiDitionary:
					return _MultiDictionaryImage;
				default:
					return _CommonImage;
			}
		}

		/// <summary>
		/// Unique names of the attributes and of their categories, index by index.
		/// </summary>
		public static void GetAttributeUniqueNames(IAttributeDescriptionHolder[] attributes, out string[] attributeUniqueNames,
			ICategoryDescriptionHolder[] categories, out string[] categoryUniqueNames)
		{
			attributeUniqueNames = new string[attributes.Length];
			categoryUniqueNames = new string[categories.Length];
			for (int i = 0; i < attributes.Length; i++)
				attributeUniqueNames[i] = attributes[i].Name;
			for (int i = 0; i < categories.Length; i++)
				categoryUniqueNames[i] = categories[i].Name;
		}

		#region Properties

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public TreeView TreeView
		{
			get { return _TreeView; }
		}

		public IJalmeZoSession Session { get; set; }

		[DefaultValue(false)]
		public bool LoadAttributesFromInheritedCategories { get; set; }

		[DefaultValue(false)]
		public bool ShowHiddenAttributes { get; set; }

		[Browsable(false)]
		public IAttributeDescriptionHolder SelectedAttribute
		{
			get
			{
				TreeNode node = _TreeView.SelectedNode;
				TreeNodeData data = node == null ? null : node.Tag as TreeNodeData;
				return data == null ? null : data.Attribute;
			}
		}

		public string[] ExpandedNodes
		{
			get
			{
				List<string> result = new List<string>();
				_CollectPaths(_TreeView.Nodes, result, true);
				return result.ToArray();
			}
			set
			{
				if (value == null)
					return;
				foreach (string path in value)
				{
					TreeNode node = _FindNode(path);
					if (node != null)
						node.Expand();
				}
			}
		}

		public string[] CheckedNodes
		{
			get
			{
				List<string> result = new List<string>();
				_CollectPaths(_TreeView.Nodes, result, false);
				return result.ToArray();
			}
			set
			{
				if (value == null)
					return;
				foreach (string path in value)
				{
					TreeNode node = _FindNode(path);
					if (node != null)
						node.Checked = true;
				}
			}
		}

		public string SelectionPath
		{
			get { return _TreeView.SelectedNode == null ? null : _TreeView.SelectedNode.FullPath; }
			set
			{
				TreeNode node = _FindNode(value);
				if (node != null)
					_TreeView.SelectedNode = node;
			}
		}

		#endregion

		#region Filling

		/// <summary>
		/// Adds the attributes of the category as top nodes.
		/// </summary>
		public void AppendAttributes(ICategoryDescriptionHolder category)
		{
			IAttributeDescriptionHolder[] attributes;
			ICategoryDescriptionHolder[] categories;
			new AttributesLoader(Session ?? category.Session).GetAttributes(category, ShowHiddenAttributes,
				LoadAttributesFromInheritedCategories, out attributes, out categories);
			if (attributes != null)
				AppendAttributes(attributes, categories, null);
		}

		public void AppendAttributes(IAttributeDescriptionHolder[] attributes, ICategoryDescriptionHolder[] attributeCategories, IFieldSettings[] settings)
		{
			_TreeView.BeginUpdate();
			try
			{
				for (int i = 0; i < attributes.Length; i++)
				{
					TreeNode node = _AddNode(_TreeView.Nodes, attributes[i], attributeCategories[i], settings == null ? null : settings[i]);
					_AppendedAttributes.Add((TreeNodeData)node.Tag);
				}
			}
			finally
			{
				_TreeView.EndUpdate();
			}
		}

		private static TreeNode _AddNode(TreeNodeCollection nodes, IAttributeDescriptionHolder attribute, ICategoryDescriptionHolder category, IFieldSettings settings)
		{
			TreeNode node = new TreeNode(attribute.DisplayName);
			node.Tag = new TreeNodeData(node, attribute, category, settings);
			node.ImageIndex = node.SelectedImageIndex = AttributeFormatToImageIndex(attribute.Format);
			if (_GetReferredCategory(attribute) != null)
				node.Nodes.Add(new TreeNode());
			nodes.Add(node);
			return node;
		}

		private static ICategoryDescriptionHolder _GetReferredCategory(IAttributeDescriptionHolder attribute)
		{
			return attribute.ContainedCategory ?? attribute.ViewCategory;
		}

		/// <summary>
		/// Fills a referencing attribute's node with the attributes of the referred category on its
		/// first expansion.
		/// </summary>
		private void _TreeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
		{
			_LoadChildren(e.Node);
		}

		private void _LoadChildren(TreeNode node)
		{
			TreeNodeData data = node.Tag as TreeNodeData;
			if (data == null || node.Nodes.Count != 1 || node.Nodes[0].Tag != null)
				return;

			node.Nodes.Clear();
			ICategoryDescriptionHolder category = _GetReferredCategory(data.Attribute);
			IAttributeDescriptionHolder[] attributes;
			ICategoryDescriptionHolder[] categories;
			new AttributesLoader(Session ?? data.Attribute.Session).GetAttributes(category, ShowHiddenAttributes,
				LoadAttributesFromInheritedCategories, out attributes, out categories);
			if (attributes == null)
				return;
			for (int i = 0; i < attributes.Length; i++)
				_AddNode(node.Nodes, attributes[i], categories[i], null);
		}

		public void Clear()
		{
			_AppendedAttributes.Clear();
			_TreeView.Nodes.Clear();
		}

		/// <summary>
		/// Builds the tree again from what was appended, with the current settings, keeping the
		/// expanded, checked and selected nodes.
		/// </summary>
		public void RefreshAll()
		{
			string[] expanded = ExpandedNodes;
			string[] checkedNodes = CheckedNodes;
			string selection = SelectionPath;

			List<TreeNodeData> appended = new List<TreeNodeData>(_AppendedAttributes);
			Clear();
			_TreeView.BeginUpdate();
			try
			{
				foreach (TreeNodeData data in appended)
				{
					TreeNode node = _AddNode(_TreeView.Nodes, data.Attribute, data.Category, data.Settings);
					_AppendedAttributes.Add((TreeNodeData)node.Tag);
				}
			}
			finally
			{
				_TreeView.EndUpdate();
			}

			ExpandedNodes = expanded;
			CheckedNodes = checkedNodes;
			SelectionPath = selection;
		}

		#endregion

		#region Nodes

		public void GetSelectedAttributes(out IAttributeDescriptionHolder[] attributes, out ICategoryDescriptionHolder[] categories)
		{
			GetNodeAttributes(_TreeView.SelectedNode, out attributes, out categories);
		}

		/// <summary>
		/// The attributes from the top node down to the node, with their categories; both null for
		/// a node that is no attribute.
		/// </summary>
		public void GetNodeAttributes(TreeNode node, out IAttributeDescriptionHolder[] attributes, out ICategoryDescriptionHolder[] categories)
		{
			attributes = null;
			categories = null;
			if (node == null || !(node.Tag is TreeNodeData))
				return;

			List<IAttributeDescriptionHolder> attributeList = new List<IAttributeDescriptionHolder>();
			List<ICategoryDescriptionHolder> categoryList = new List<ICategoryDescriptionHolder>();
			for (TreeNode current = node; current != null; current = current.Parent)
			{
				TreeNodeData data = current.Tag as TreeNodeData;
				if (data == null)
					break;
				attributeList.Insert(0, data.Attribute);
				categoryList.Insert(0, data.Category);
			}
			attributes = attributeList.ToArray();
			categories = categoryList.ToArray();
		}

		private static void _CollectPaths(TreeNodeCollection nodes, List<string> result, bool expanded)
		{
			foreach (TreeNode node in nodes)
			{
				if (!(node.Tag is TreeNodeData))
					continue;
				if (expanded ? node.IsExpanded : node.Checked)
					result.Add(node.FullPath);
				_CollectPaths(node.Nodes, result, expanded);
			}
		}

		/// <summary>
		/// Finds the node of a FullPath, loading the nodes on the way.
		/// </summary>
		private TreeNode _FindNode(string path)
		{
			if (string.IsNullOrEmpty(path))
				return null;

			TreeNode found = null;
			TreeNodeCollection nodes = _TreeView.Nodes;
			foreach (string text in path.Split(new[] { _TreeView.PathSeparator }, System.StringSplitOptions.None))
			{
				if (found != null)
				{
					_LoadChildren(found);
					nodes = found.Nodes;
				}
				found = null;
				foreach (TreeNode node in nodes)
				{
					if (node.Text == text)
					{
						found = node;
						break;
					}
				}
				if (found == null)
					return null;
			}
			return found;
		}

		#endregion
	}
}
