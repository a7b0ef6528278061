/*
 * Wraps one affected object of a row-add or row-delete notification. It adds the parent object,
 * its category and the container tag to the object ID, category and server event kept by
 * EventHolderBase, and all values are fixed at construction.
 */
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Components
{
	public class EventHolder : EventHolderBase
	{
		private DS.OID _ParentID;
		private DS.OID _ParentCategoryID;
		private DS.TPropertyTag _ContainerTag;

		public EventHolder(
			DS.OID parentID,
			DS.OID parentCategoryID,
			DS.TPropertyTag containerTag,
			DS.OID objectID,
			DS.OID objectCategoryID,
			DS.Events._Event serverEvent
		) : base(objectID, objectCategoryID, serverEvent)
		{
			_ParentID = parentID;
			_ParentCategoryID = parentCategoryID;
			_ContainerTag = containerTag;
		}

		public DS.OID ParentID { get { return _ParentID; } }
		public DS.OID ParentCategoryID { get { return _ParentCategoryID; } }
		public DS.TPropertyTag ContainerTag { get { return _ContainerTag; } }
	}
}
