using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Collections;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using PropertyTag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag;


namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree
{
	/// <summary>
	/// A node showing one object. With a single container attribute shown in the tree, the
	/// contained objects are its direct children; with several, each container gets an
	/// <see cref="ObjectsContainerTreeNode"/>.
	/// </summary>
	public class ObjectTreeNode : BasicTreeNode, IObjectTreeNode
	{
		private readonly IObjectHolder _Object;
		private readonly bool _OwnsObject;
		private readonly string _ContainerLocationString;
		private IAttributeDescriptionHolder[] _ContainerAttributes;

		/// <param name="containerLocationString">Location string of the container the object sits in.</param>
		internal ObjectTreeNode(ObjectsTreeViewControl objectsTree, IObjectHolder objectHolder, bool ownsObject, string containerLocationString)
			: base(objectsTree)
		{
			_Object = objectHolder;
			_OwnsObject = ownsObject;
			_ContainerLocationString = containerLocationString;
			Text = objectHolder.DisplayName;
			SetImage(objectHolder.Session, objectHolder.Category, IconManager.IconTypes.CategoryObject);
		}

		public IObjectHolder Object
		{
			get { return _Object; }
		}

		public CategoriesNamesCollection CategoryAttributesToShow
		{
			get { return ObjectsTreeControl.TreeViewSite.GetCategoryAttributesToShow(this); }
		}

		/// <summary>
		/// The container whose objects are this node's direct children; null when the object shows
		/// no container or several.
		/// </summary>
		public IAttributeDescriptionHolder ContainerAttribute
		{
			get
			{
				IAttributeDescriptionHolder[] attributes = ContainerAttributes;
				return attributes.Length == 1 ? attributes[0] : null;
			}
		}

		internal IAttributeDescriptionHolder[] ContainerAttributes
		{
			get
			{
				if (_ContainerAttributes == null)
					_ContainerAttributes = ObjectsTreeControl.GetTreeContainerAttributes(this, _Object);
				return _ContainerAttributes;
			}
		}

		public override string LocationString
		{
			get { return _ContainerLocationString + "/" + OIDConverter.ToString(_Object.Id); }
		}

		protected override void LoadChildren()
		{
			IAttributeDescriptionHolder[] attributes = ContainerAttributes;
			if (attributes.Length == 1)
			{
				LoadObjectNodes(_Object, attributes[0], LocationString + "/" + PropertyTag.ToString(attributes[0].Tag));
				return;
			}

			foreach (IAttributeDescriptionHolder attribute in attributes)
			{
				ObjectsContainerTreeNode node = new ObjectsContainerTreeNode(ObjectsTreeControl, _Object, attribute, LocationString);
				Nodes.Add(node);
				ObjectsTreeControl.TreeViewSite.AddTreeViewVisibleData(node, this);
			}
		}

		protected override void RefreshText()
		{
			_ContainerAttributes = null;
			Text = _Object.Session.GetObjectDisplayName(_Object.Id);
		}

		internal override void ReleaseData()
		{
			base.ReleaseData();
			if (_OwnsObject)
				_Object.Dispose();
		}
	}
}
