using System;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views
{
	/// <summary>
	/// A view of an object container: the view object, where it lives, whose it is and the view
	/// it was copied from.
	/// </summary>
	[Serializable]
	public class ViewDescriptor
	{
		public DS.OID ID;
		public string Name;
		public DS.TPropertyTag ContainerTag;
		public DS.OID ParentOID;
		public DS.OID CategoryID;
		public bool DefaultView;
		public bool UserView;
		public DS.OID UserID;
		public DS.OID TemplateViewID;
	}
}
