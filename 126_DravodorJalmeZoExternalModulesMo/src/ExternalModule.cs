/*
 * Holds the module's name as one compile-time constant.
 */
#pragma warning disable 1591

namespace Dravodor.JalmeZo.ExternalModules.MobileID.Schema
{
	public static class ExternalModule
	{
		public const string Name = "MobileID";
	}
}
