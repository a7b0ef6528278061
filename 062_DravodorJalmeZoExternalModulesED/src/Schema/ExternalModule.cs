/*
 * Exposes the module's name as one compile-time constant string.
 */
namespace Dravodor.JalmeZo.ExternalModules.EDMS.Contacts.Schema
{
	public static class ExternalModule
	{
		public const string Name = "EDMS.Contacts";
	}
}
