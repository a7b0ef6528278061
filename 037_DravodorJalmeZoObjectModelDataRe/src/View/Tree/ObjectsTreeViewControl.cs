using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using Dravodor.FUIS.ControlsGrid.Interface;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Collections;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using PropertyTag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag;


namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree
{
	/// <summary>
	/// Shows sessions and objects as a tree: each object node lists the objects of the container
	/// attributes the tree context shows. Nodes are loaded on first expansion. Nodes are found by
	/// location strings "name/rootOID/containerTag/objectOID/...", whose first segment (a session or
	/// display name) is not compared.
	/// </summary>
	public class ObjectsTreeViewControl : UserControl, IObjectsTree
	{
		/// <summary>
		/// Attribute query context of the containers shown in the tree.
		/// </summary>
		private const AttributesQueryContext _TreeQueryContext = AttributesQueryContext.Hierarchy;

		private readonly TreeView _TreeView;
		private readonly Timer _SelectionTimer;
		// Root nodes Clear took out of the tree: their holders are released when the tree is disposed.
		private readonly List<RootObjectTreeNode> _ClearedRootNodes = new List<RootObjectTreeNode>();
		private readonly DefaultTreeViewSite _DefaultTreeViewSite = new DefaultTreeViewSite();
		private ITreeViewSite _TreeViewSite;
		private IViewSite _ViewSite;
		private bool _DragNDropEnabled;
		private int _DefferedSelectionTimeout;

		public event EventHandler AfterSelect;
		public event CancelEventHandler BeforeSelect;
		public event ContextEventHandler ContextChanged;
		public event EventHandler OnObjectChoosed;
		public event RootRemoveEventHandler BeforeRootRemove;
		public event CancelEventValueHandler BeforeObjectTreeNodeAdd;

		public ObjectsTreeViewControl()
		{
			_TreeView = new TreeView();
			_TreeView.Name = "_TreeView";
			_TreeView.Dock = DockStyle.Fill;
			_TreeView.HideSelection = false;
			_TreeView.ImageList = IconManager.ImageList;
			_TreeView.BeforeExpand += _TreeView_BeforeExpand;
			_TreeView.BeforeSelect += _TreeView_BeforeSelect;
			_TreeView.AfterSelect += _TreeView_AfterSelect;
			_TreeView.BeforeCheck += _TreeView_BeforeCheck;
			_TreeView.NodeMouseClick += _TreeView_NodeMouseClick;
			_TreeView.NodeMouseDoubleClick += _TreeView_NodeMouseDoubleClick;
			_TreeView.KeyDown += _TreeView_KeyDown;
			_TreeView.Enter += _TreeView_Enter;
			_TreeView.ItemDrag += _TreeView_ItemDrag;
			_TreeView.DragOver += _TreeView_DragOver;
			_TreeView.DragDrop += _TreeView_DragDrop;
			Controls.Add(_TreeView);

			_SelectionTimer = new Timer();
			_SelectionTimer.Tick += _SelectionTimer_Tick;
		}

		#region Roots

		public void AppendRoot(IJalmeZoSession serverContextHolder, CategoriesNamesCollection categoryAttributesToShow)
		{
			_AppendRoot(serverContextHolder, serverContextHolder.RootObject, categoryAttributesToShow, null);
		}

		public void AppendRootObject(IObjectHolder rootObject, CategoriesNamesCollection categoryAttributesToShow)
		{
			_AppendRoot(rootObject.Session, rootObject, categoryAttributesToShow, null);
		}

		public void AppendRootObject(IObjectHolder rootObject, CategoriesNamesCollection categoryAttributesToShow, params DS.TPropertyTag[] visibleTags)
		{
			_AppendRoot(rootObject.Session, rootObject, categoryAttributesToShow, visibleTags);
		}

		private void _AppendRoot(IJalmeZoSession session, IObjectHolder rootObject, CategoriesNamesCollection categoryAttributesToShow, DS.TPropertyTag[] visibleTags)
		{
			RootObjectTreeNode node = new RootObjectTreeNode(this, session, rootObject);
			TreeViewSite.AddTreeViewVisibleData(node, categoryAttributesToShow, visibleTags);

			int index = _TreeView.Nodes.Count;
			if (AutoSortRoots)
			{
				while (index > 0 && string.Compare(_TreeView.Nodes[index - 1].Text, node.Text, StringComparison.CurrentCulture) > 0)
					index--;
			}
			_TreeView.Nodes.Insert(index, node);
		}

		public void RemoveRoot(IJalmeZoSession serverContextHolder)
		{
			foreach (RootObjectTreeNode node in _GetRootNodes())
			{
				if (node.JalmeZoSession == serverContextHolder)
					_RemoveRootNode(node);
			}
		}

		public void RemoveRootObject(IObjectHolder rootObject)
		{
			foreach (RootObjectTreeNode node in _GetRootNodes())
			{
				if (node.Object == rootObject || OIDConverter.Equals(node.Object.Id, rootObject.Id))
					_RemoveRootNode(node);
			}
		}

		private void _RemoveRootNode(RootObjectTreeNode node)
		{
			RootRemoveCancelEventArgs args = new RootRemoveCancelEventArgs(node);
			if (BeforeRootRemove != null)
				BeforeRootRemove(this, args);
			if (args.Cancel)
				return;
			node.ReleaseData();
			node.Remove();
		}

		private List<RootObjectTreeNode> _GetRootNodes()
		{
			List<RootObjectTreeNode> result = new List<RootObjectTreeNode>();
			foreach (TreeNode node in _TreeView.Nodes)
			{
				RootObjectTreeNode rootNode = node as RootObjectTreeNode;
				if (rootNode != null)
					result.Add(rootNode);
			}
			return result;
		}

		/// <summary>
		/// Removes every node without asking BeforeRootRemove. The nodes' holders stay open until the
		/// tree is disposed: a chooser clears its tree when it closes, and its caller takes the chosen
		/// object after that (SelectDepartmentDialog.OnClosed, SelectedDepartment read after ShowModal).
		/// </summary>
		public void Clear()
		{
			_ClearedRootNodes.AddRange(_GetRootNodes());
			_TreeView.Nodes.Clear();
		}

		public IEnumerable<IJalmeZoSession> JalmeZoSessions
		{
			get
			{
				List<IJalmeZoSession> sessions = new List<IJalmeZoSession>();
				foreach (RootObjectTreeNode node in _GetRootNodes())
				{
					if (!sessions.Contains(node.JalmeZoSession))
						sessions.Add(node.JalmeZoSession);
				}
				return sessions;
			}
		}

		public IEnumerable<IObjectHolder> RootObjects
		{
			get
			{
				List<IObjectHolder> objects = new List<IObjectHolder>();
				foreach (RootObjectTreeNode node in _GetRootNodes())
					objects.Add(node.Object);
				return objects;
			}
		}

		/// <summary>
		/// Keeps the roots ordered by their text as they are appended.
		/// </summary>
		[DefaultValue(false)]
		public bool AutoSortRoots { get; set; }

		#endregion

		#region Settings

		public void SetSite(IViewSite viewSite)
		{
			_ViewSite = viewSite;
		}

		public Control Control
		{
			get { return this; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public TreeView TreeView
		{
			get { return _TreeView; }
		}

		public void BeginUpdate()
		{
			_TreeView.BeginUpdate();
		}

		public void EndUpdate()
		{
			_TreeView.EndUpdate();
		}

		[DefaultValue(false)]
		public bool CheckBoxes
		{
			get { return _TreeView.CheckBoxes; }
			set { _TreeView.CheckBoxes = value; }
		}

		/// <summary>
		/// Container nodes cannot be checked; only objects can.
		/// </summary>
		[DefaultValue(false)]
		public bool HideContainerCheckBoxes { get; set; }

		/// <summary>
		/// Objects of the checked object nodes among the loaded ones.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public IObjectHolder[] CheckedNodes
		{
			get
			{
				List<IObjectHolder> result = new List<IObjectHolder>();
				_CollectChecked(_TreeView.Nodes, result);
				return result.ToArray();
			}
		}

		private static void _CollectChecked(TreeNodeCollection nodes, List<IObjectHolder> result)
		{
			foreach (TreeNode node in nodes)
			{
				ObjectTreeNode objectNode = node as ObjectTreeNode;
				if (objectNode != null && objectNode.Checked)
					result.Add(objectNode.Object);
				_CollectChecked(node.Nodes, result);
			}
		}

		/// <summary>
		/// Milliseconds the selection has to stay on a node before AfterSelect is raised; 0 raises
		/// it at once.
		/// </summary>
		[DefaultValue(0)]
		public int DefferedSelectionTimeout
		{
			get { return _DefferedSelectionTimeout; }
			set { _DefferedSelectionTimeout = value; }
		}

		/// <summary>
		/// Lets the user drag an object node onto another container to move the object there.
		/// </summary>
		[DefaultValue(false)]
		public bool DragNDropEnabled
		{
			get { return _DragNDropEnabled; }
			set
			{
				_DragNDropEnabled = value;
				_TreeView.AllowDrop = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public ITreeViewSite DefaultTreeViewSite
		{
			get { return _DefaultTreeViewSite; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public ITreeViewSite TreeViewSite
		{
			get { return _TreeViewSite ?? _DefaultTreeViewSite; }
			set { _TreeViewSite = value; }
		}

		protected override void OnContextMenuStripChanged(EventArgs e)
		{
			_TreeView.ContextMenuStrip = ContextMenuStrip;
			base.OnContextMenuStripChanged(e);
		}

		#endregion

		#region Selection

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public IBasicTreeNode SelectedNode
		{
			get { return _TreeView.SelectedNode as IBasicTreeNode; }
			set { _TreeView.SelectedNode = value == null ? null : value.TreeNode; }
		}

		/// <summary>
		/// The object of the selected node; for a container node, the object owning the container.
		/// Setting it selects the object's node, loading the path to it when needed.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public IObjectHolder SelectedObject
		{
			get
			{
				TreeNode node = _TreeView.SelectedNode;
				ObjectTreeNode objectNode = node as ObjectTreeNode;
				if (objectNode != null)
					return objectNode.Object;
				ObjectsContainerTreeNode containerNode = node as ObjectsContainerTreeNode;
				if (containerNode != null)
					return containerNode.ParentObject;
				return null;
			}
			set
			{
				if (value == null)
				{
					_TreeView.SelectedNode = null;
					return;
				}
				BasicTreeNode node = _FindLoadedObjectNode(_TreeView.Nodes, value.Id)
					?? _FindNode(value.GetLocationString(LocationStringDetection.DetectByAllContainers));
				if (node != null)
				{
					_TreeView.SelectedNode = node;
					node.EnsureVisible();
				}
			}
		}

		/// <summary>
		/// The container attribute of the selected container node; null for other nodes.
		/// </summary>
		public IAttributeDescriptionHolder SelectedContainer
		{
			get
			{
				ObjectsContainerTreeNode containerNode = _TreeView.SelectedNode as ObjectsContainerTreeNode;
				return containerNode == null ? null : containerNode.ContainerAttribute;
			}
		}

		/// <summary>
		/// The container new objects go to at the selection: the selected container, or the only
		/// container the selected object shows.
		/// </summary>
		public IAttributeDescriptionHolder SelectedObjectContainerAttribute
		{
			get
			{
				ObjectsContainerTreeNode containerNode = _TreeView.SelectedNode as ObjectsContainerTreeNode;
				if (containerNode != null)
					return containerNode.ContainerAttribute;
				ObjectTreeNode objectNode = _TreeView.SelectedNode as ObjectTreeNode;
				return objectNode == null ? null : objectNode.ContainerAttribute;
			}
		}

		public bool CanCreateObjectAtSelection
		{
			get { return SelectedObjectContainerAttribute != null; }
		}

		public IJalmeZoSession SelectedJalmeZoSession
		{
			get
			{
				for (TreeNode node = _TreeView.SelectedNode; node != null; node = node.Parent)
				{
					RootObjectTreeNode rootNode = node as RootObjectTreeNode;
					if (rootNode != null)
						return rootNode.JalmeZoSession;
				}
				return null;
			}
		}

		public bool IsContextActive
		{
			get { return ContainsFocus; }
		}

		public int Count
		{
			get { return SelectedObject == null ? 0 : 1; }
		}

		public ISelectedItem this[int index]
		{
			get
			{
				if (index != 0 || SelectedObject == null)
					throw new ArgumentOutOfRangeException("index");
				return new SelectedItem(SelectedObject, SelectedContainer);
			}
		}

		public void SelectItems(params ISelectedItem[] items)
		{
			if (items == null || items.Length == 0 || items[0] == null || items[0].Object == null)
				return;
			SelectedObject = items[0].Object;
			if (items[0].ContainerAttribute == null)
				return;

			TreeNode selected = _TreeView.SelectedNode;
			if (selected == null)
				return;
			foreach (TreeNode node in selected.Nodes)
			{
				ObjectsContainerTreeNode containerNode = node as ObjectsContainerTreeNode;
				if (containerNode != null && PropertyTag.Equals(containerNode.ContainerAttribute.Tag, items[0].ContainerAttribute.Tag))
				{
					_TreeView.SelectedNode = containerNode;
					return;
				}
			}
		}

		/// <summary>
		/// The tree selects one node at a time, so there is nothing more to select.
		/// </summary>
		public void SelectAll()
		{
		}

		public void Reload()
		{
			RefreshSelection();
		}

		/// <summary>
		/// Rereads the selected node and its children, then raises the selection events again so
		/// that views showing the selection reload too.
		/// </summary>
		public void RefreshSelection()
		{
			BasicTreeNode node = _TreeView.SelectedNode as BasicTreeNode;
			if (node == null)
				return;
			CancelEventArgs args = new CancelEventArgs();
			_OnBeforeSelect(args);
			if (args.Cancel)
				return;
			node.Refresh();
			_OnAfterSelect();
		}

		#endregion

		#region Location strings

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public string[] ExpandedLocationStrings
		{
			get { return GetExpandedLocationStrings(_TreeView.Nodes); }
			set
			{
				if (value == null)
					return;
				foreach (string locationString in value)
				{
					BasicTreeNode node = _FindNode(locationString);
					if (node == null)
						continue;
					List<TreeNode> path = new List<TreeNode>();
					for (TreeNode current = node; current != null; current = current.Parent)
						path.Insert(0, current);
					foreach (TreeNode current in path)
						current.Expand();
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public string SelectionLocationString
		{
			get
			{
				BasicTreeNode node = _TreeView.SelectedNode as BasicTreeNode;
				return node == null ? null : node.LocationString;
			}
			set
			{
				BasicTreeNode node = _FindNode(value);
				if (node == null)
					return;
				_TreeView.SelectedNode = node;
				node.EnsureVisible();
			}
		}

		/// <summary>
		/// Finds, loading nodes on the way, the node the location string names; throws when there
		/// is none.
		/// </summary>
		public BasicTreeNode FindNodeByLocationString(string locationString)
		{
			BasicTreeNode node = _FindNode(locationString);
			if (node == null)
				throw new ArgumentException(locationString, "locationString");
			return node;
		}

		internal static string[] GetExpandedLocationStrings(TreeNodeCollection nodes)
		{
			List<string> result = new List<string>();
			_CollectExpanded(nodes, result);
			return result.ToArray();
		}

		private static void _CollectExpanded(TreeNodeCollection nodes, List<string> result)
		{
			foreach (TreeNode node in nodes)
			{
				BasicTreeNode basicNode = node as BasicTreeNode;
				if (basicNode == null || !basicNode.ChildrenLoaded)
					continue;
				if (basicNode.IsExpanded)
					result.Add(basicNode.LocationString);
				_CollectExpanded(basicNode.Nodes, result);
			}
		}

		/// <summary>
		/// The walk starts at the first OID segment that is the object of a root (roots of the
		/// session named by the first segment first) and then follows the tag/OID pairs.
		/// </summary>
		private BasicTreeNode _FindNode(string locationString)
		{
			if (string.IsNullOrEmpty(locationString))
				return null;

			string[] segments = locationString.Split('/');
			List<RootObjectTreeNode> roots = _GetRootNodes();
			for (int start = 0; start < segments.Length; start++)
			{
				DS.OID oid;
				if (!_TryParseOID(segments[start], out oid))
					continue;

				List<RootObjectTreeNode> candidates = new List<RootObjectTreeNode>();
				foreach (RootObjectTreeNode root in roots)
				{
					if (!OIDConverter.Equals(root.Object.Id, oid))
						continue;
					if (root.JalmeZoSession.UniqueName == segments[0])
						candidates.Insert(0, root);
					else
						candidates.Add(root);
				}

				foreach (RootObjectTreeNode root in candidates)
				{
					BasicTreeNode node = _Walk(root, segments, start + 1);
					if (node != null)
						return node;
				}
			}
			return null;
		}

		private static BasicTreeNode _Walk(BasicTreeNode node, string[] segments, int index)
		{
			while (index < segments.Length)
			{
				if (segments[index].Length == 0)
				{
					index++;
					continue;
				}

				DS.TPropertyTag tag;
				if (!_TryParseTag(segments[index], out tag))
					return null;

				node.EnsureChildrenLoaded();
				BasicTreeNode container = null;
				ObjectTreeNode objectNode = node as ObjectTreeNode;
				if (objectNode != null && objectNode.ContainerAttribute != null && PropertyTag.Equals(objectNode.ContainerAttribute.Tag, tag))
				{
					container = objectNode;
				}
				else
				{
					foreach (TreeNode child in node.Nodes)
					{
						ObjectsContainerTreeNode containerNode = child as ObjectsContainerTreeNode;
						if (containerNode != null && PropertyTag.Equals(containerNode.ContainerAttribute.Tag, tag))
						{
							container = containerNode;
							break;
						}
					}
				}
				if (container == null)
					return null;

				if (index + 1 >= segments.Length || segments[index + 1].Length == 0)
					return container;

				DS.OID oid;
				if (!_TryParseOID(segments[index + 1], out oid))
					return null;
				container.EnsureChildrenLoaded();
				node = null;
				foreach (TreeNode child in container.Nodes)
				{
					ObjectTreeNode childNode = child as ObjectTreeNode;
					if (childNode != null && OIDConverter.Equals(childNode.Object.Id, oid))
					{
						node = childNode;
						break;
					}
				}
				if (node == null)
					return null;
				index += 2;
			}
			return node;
		}

		private static ObjectTreeNode _FindLoadedObjectNode(TreeNodeCollection nodes, DS.OID oid)
		{
			foreach (TreeNode node in nodes)
			{
				ObjectTreeNode objectNode = node as ObjectTreeNode;
				if (objectNode != null && OIDConverter.Equals(objectNode.Object.Id, oid))
					return objectNode;
			}
			foreach (TreeNode node in nodes)
			{
				BasicTreeNode basicNode = node as BasicTreeNode;
				if (basicNode == null || !basicNode.ChildrenLoaded)
					continue;
				ObjectTreeNode found = _FindLoadedObjectNode(basicNode.Nodes, oid);
				if (found != null)
					return found;
			}
			return null;
		}

		private static bool _TryParseOID(string text, out DS.OID oid)
		{
			oid = OIDConverter.Empty;
			return text.Length == 40 && LocationStringUtility.TryGetOID(text, out oid);
		}

		private static bool _TryParseTag(string text, out DS.TPropertyTag tag)
		{
			tag = PropertyTag.Empty;
			if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
				text = text.Substring(2);
			uint value;
			if (!uint.TryParse(text, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out value))
				return false;
			tag = PropertyTag.FromUInt32(value);
			return true;
		}

		#endregion

		#region Node support

		/// <summary>
		/// The multi-object containers of the object that the tree context and the tree view site
		/// let the node show.
		/// </summary>
		internal IAttributeDescriptionHolder[] GetTreeContainerAttributes(BasicTreeNode node, IObjectHolder objectHolder)
		{
			ICategoryDescriptionHolder category = objectHolder.Category;
			ITreeViewSite site = TreeViewSite;
			List<IAttributeDescriptionHolder> result = new List<IAttributeDescriptionHolder>();
			foreach (IAttributeDescriptionHolder attribute in category.GetMultiContainerAttributes(_TreeQueryContext, site.GetCategoryAttributesToShow(node)))
			{
				if (site.NeedToShowAttribute(node, category, attribute))
					result.Add(attribute);
			}
			return result.ToArray();
		}

		internal bool CanAddObjectNode(IObjectHolder objectHolder)
		{
			if (BeforeObjectTreeNodeAdd == null)
				return true;
			CancelEventValueArgs args = new CancelEventValueArgs();
			args.Value = objectHolder;
			BeforeObjectTreeNodeAdd(this, args);
			return !args.Cancel;
		}

		#endregion

		#region Tree events

		private void _TreeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
		{
			BasicTreeNode node = e.Node as BasicTreeNode;
			if (node != null)
				node.EnsureChildrenLoaded();
		}

		private void _TreeView_BeforeSelect(object sender, TreeViewCancelEventArgs e)
		{
			CancelEventArgs args = new CancelEventArgs();
			_OnBeforeSelect(args);
			e.Cancel = args.Cancel;
		}

		private void _TreeView_AfterSelect(object sender, TreeViewEventArgs e)
		{
			_SelectionTimer.Stop();
			if (_DefferedSelectionTimeout > 0)
			{
				_SelectionTimer.Interval = _DefferedSelectionTimeout;
				_SelectionTimer.Start();
				return;
			}
			_OnAfterSelect();
		}

		private void _SelectionTimer_Tick(object sender, EventArgs e)
		{
			_SelectionTimer.Stop();
			_OnAfterSelect();
		}

		private void _OnBeforeSelect(CancelEventArgs args)
		{
			if (BeforeSelect != null)
				BeforeSelect(this, args);
		}

		private void _OnAfterSelect()
		{
			if (AfterSelect != null)
				AfterSelect(this, EventArgs.Empty);
			_OnContextChanged();
		}

		private void _OnContextChanged()
		{
			if (ContextChanged != null)
				ContextChanged(this, new ContextEventArgs(ViewContext.ObjectBrowser, _ViewSite));
		}

		private void _TreeView_Enter(object sender, EventArgs e)
		{
			_OnContextChanged();
		}

		private void _TreeView_BeforeCheck(object sender, TreeViewCancelEventArgs e)
		{
			if (!(e.Node is BasicTreeNode) || (HideContainerCheckBoxes && e.Node is ObjectsContainerTreeNode))
				e.Cancel = true;
		}

		/// <summary>
		/// A right click selects the node first, so the context menu acts on it.
		/// </summary>
		private void _TreeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
				_TreeView.SelectedNode = e.Node;
		}

		private void _TreeView_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			if (e.Node is ObjectTreeNode && OnObjectChoosed != null)
				OnObjectChoosed(this, EventArgs.Empty);
		}

		private void _TreeView_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter && _TreeView.SelectedNode is ObjectTreeNode && OnObjectChoosed != null)
			{
				e.Handled = true;
				OnObjectChoosed(this, EventArgs.Empty);
			}
		}

		#endregion

		#region Drag and drop

		private void _TreeView_ItemDrag(object sender, ItemDragEventArgs e)
		{
			ObjectTreeNode node = e.Item as ObjectTreeNode;
			if (_DragNDropEnabled && node != null && !(node is RootObjectTreeNode))
				_TreeView.DoDragDrop(node, DragDropEffects.Move);
		}

		private void _TreeView_DragOver(object sender, DragEventArgs e)
		{
			ObjectTreeNode source;
			IObjectHolder targetObject;
			IAttributeDescriptionHolder targetContainer;
			e.Effect = _GetDropTarget(e, out source, out targetObject, out targetContainer) ? DragDropEffects.Move : DragDropEffects.None;
		}

		/// <summary>
		/// Moves the dragged object from its container into the container of the node it is
		/// dropped on, then reloads both places.
		/// </summary>
		private void _TreeView_DragDrop(object sender, DragEventArgs e)
		{
			ObjectTreeNode source;
			IObjectHolder targetObject;
			IAttributeDescriptionHolder targetContainer;
			if (!_GetDropTarget(e, out source, out targetObject, out targetContainer))
				return;

			BasicTreeNode sourceParent = (BasicTreeNode)source.Parent;
			BasicTreeNode target = (BasicTreeNode)_TreeView.GetNodeAt(_TreeView.PointToClient(new System.Drawing.Point(e.X, e.Y)));
			IObjectHolder sourceObject;
			IAttributeDescriptionHolder sourceContainer;
			_GetContainer(sourceParent, out sourceObject, out sourceContainer);

			targetObject.Session.MoveChildren(sourceObject, sourceContainer, targetObject, targetContainer, source.Object);
			target.Refresh();
			// Refreshing the target may already have replaced the source's parent node.
			if (sourceParent.TreeView != null)
				sourceParent.Refresh();
		}

		private bool _GetDropTarget(DragEventArgs e, out ObjectTreeNode source, out IObjectHolder targetObject, out IAttributeDescriptionHolder targetContainer)
		{
			targetObject = null;
			targetContainer = null;
			source = e.Data.GetData(typeof(ObjectTreeNode)) as ObjectTreeNode;
			if (source == null || source.TreeView != _TreeView)
				return false;

			TreeNode target = _TreeView.GetNodeAt(_TreeView.PointToClient(new System.Drawing.Point(e.X, e.Y)));
			for (TreeNode node = target; node != null; node = node.Parent)
			{
				if (node == source)
					return false;
			}
			if (target == source.Parent || !_GetContainer(target as BasicTreeNode, out targetObject, out targetContainer))
				return false;

			IObjectHolder sourceObject;
			IAttributeDescriptionHolder sourceContainer;
			return _GetContainer(source.Parent as BasicTreeNode, out sourceObject, out sourceContainer)
				&& sourceObject.Session == targetObject.Session;
		}

		private static bool _GetContainer(BasicTreeNode node, out IObjectHolder parentObject, out IAttributeDescriptionHolder container)
		{
			parentObject = null;
			container = null;
			ObjectsContainerTreeNode containerNode = node as ObjectsContainerTreeNode;
			if (containerNode != null)
			{
				parentObject = containerNode.ParentObject;
				container = containerNode.ContainerAttribute;
			}
			ObjectTreeNode objectNode = node as ObjectTreeNode;
			if (objectNode != null)
			{
				parentObject = objectNode.Object;
				container = objectNode.ContainerAttribute;
			}
			return container != null;
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				foreach (RootObjectTreeNode node in _GetRootNodes())
					node.ReleaseData();
				foreach (RootObjectTreeNode node in _ClearedRootNodes)
					node.ReleaseData();
				_SelectionTimer.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
