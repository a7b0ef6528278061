/*
 * Carries one drag of objects: the source control's name, the session, the dragged OIDs, their
 * parent OID and a container tag.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ObjectModel.Data
{
	public class DragDropDataObjectDescriptor
	{
		#region Fields
		public string SourceControlName;
		public IJalmeZoSession Session;
		public DS.OID[] ObjectOIDs;
		public DS.OID ParentOID;
		public DS.TPropertyTag ContainerTag;
		#endregion Fields
	}
}
