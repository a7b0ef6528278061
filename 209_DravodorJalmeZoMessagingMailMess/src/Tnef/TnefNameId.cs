using System;

namespace Dravodor.JalmeZo.Messaging.MailMessageAdapting.Tnef
{
	/// <summary>
	/// The name of a named property: its property set and either a numeric id or a string.
	/// </summary>
	public struct TnefNameId
	{
		public TnefNameId(Guid propertySetGuid, int id)
			: this()
		{
			PropertySetGuid = propertySetGuid;
			Kind = TnefNameIdKind.LID;
			Id = id;
		}

		public TnefNameId(Guid propertySetGuid, string name)
			: this()
		{
			PropertySetGuid = propertySetGuid;
			Kind = TnefNameIdKind.Name;
			Name = name;
		}

		public Guid PropertySetGuid { get; private set; }

		public TnefNameIdKind Kind { get; private set; }

		public int Id { get; private set; }

		public string Name { get; private set; }
	}
}
