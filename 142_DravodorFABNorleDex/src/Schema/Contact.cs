/*
 * Holds the property tag under which a contact's hash code attribute is stored, parsed once from
 * its string form.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;


namespace Dravodor.FAB.NorleDex.Schema
{
	public class Contact
	{
		public static class Attributes
		{
			public static class Hashcode
			{
				public static TPropertyTag Tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromString("0x5055001E");
			}
		}
	}
}
