using Dravodor.JalmeZo.ObjectModel.Data;
using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;


namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree
{
	/// <summary>
	/// A top node of the objects tree: a session's root object or an object appended as a root.
	/// The tree does not dispose the root object; it belongs to the caller (or the session).
	/// </summary>
	public class RootObjectTreeNode : ObjectTreeNode, IRootObjectTreeNode
	{
		private readonly IJalmeZoSession _JalmeZoSession;

		internal RootObjectTreeNode(ObjectsTreeViewControl objectsTree, IJalmeZoSession session, IObjectHolder rootObject)
			: base(objectsTree, rootObject, false, session.UniqueName)
		{
			_JalmeZoSession = session;
		}

		public IJalmeZoSession JalmeZoSession
		{
			get { return _JalmeZoSession; }
		}

		public IObjectsTree ObjectsTree
		{
			get { return ObjectsTreeControl; }
		}

		/// <summary>
		/// True once the root object is there, so its OID can be read.
		/// </summary>
		public bool Loaded
		{
			get { return Object != null; }
		}

		public bool ShowUnreadedCount { get; set; }
	}
}
