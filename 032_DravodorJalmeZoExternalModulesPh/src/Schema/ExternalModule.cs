/*
 * Holds one compile-time constant that names the physical person subsystem.
 */
namespace Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema
{
	public static class ExternalModule
	{
		public const string Name = "Physical person subsystem";
	}
}
