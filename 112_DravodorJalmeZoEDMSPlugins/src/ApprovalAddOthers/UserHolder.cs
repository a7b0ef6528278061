/*
 * Pairs a user ID with the text shown for it in a list; a blank name falls back to the ID's string
 * form.
 */
using DS;

namespace Dravodor.JalmeZo.EDMS.Plugins.ApprovalAddOthers
{
	internal class UserHolder
	{
		public UserHolder(string name, OID id)
		{
			this.Name = name;
			this.ID = id;
			if (string.IsNullOrWhiteSpace(name))
			{
				this.Name = ID.ToStringRepresentation();
			}
		}

		public string Name
		{
			get;
			private set;
		}

		public OID ID
		{
			get;
			private set;
		}

		public override string ToString()
		{
			return Name;
		}
	}
}
