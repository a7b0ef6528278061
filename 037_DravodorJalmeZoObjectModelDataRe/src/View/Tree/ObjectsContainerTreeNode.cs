using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
using PropertyTag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag;


namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree
{
	/// <summary>
	/// One container attribute of an object that shows several; its children are the contained
	/// objects.
	/// </summary>
	public class ObjectsContainerTreeNode : BasicTreeNode
	{
		private readonly IObjectHolder _ParentObject;
		private readonly IAttributeDescriptionHolder _ContainerAttribute;
		private readonly string _ParentLocationString;

		internal ObjectsContainerTreeNode(ObjectsTreeViewControl objectsTree, IObjectHolder parentObject,
			IAttributeDescriptionHolder containerAttribute, string parentLocationString)
			: base(objectsTree)
		{
			_ParentObject = parentObject;
			_ContainerAttribute = containerAttribute;
			_ParentLocationString = parentLocationString;
			Text = containerAttribute.DisplayName;
			SetImage(parentObject.Session, containerAttribute.ContainedCategory, IconManager.IconTypes.CategoryContainer);
		}

		public IObjectHolder ParentObject
		{
			get { return _ParentObject; }
		}

		public IAttributeDescriptionHolder ContainerAttribute
		{
			get { return _ContainerAttribute; }
		}

		public override string LocationString
		{
			get { return _ParentLocationString + "/" + PropertyTag.ToString(_ContainerAttribute.Tag); }
		}

		protected override void LoadChildren()
		{
			LoadObjectNodes(_ParentObject, _ContainerAttribute, LocationString);
		}
	}
}
