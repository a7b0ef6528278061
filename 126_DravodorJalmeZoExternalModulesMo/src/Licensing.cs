/*
 * Holds the module's license key as one compile-time constant.
 */
#pragma warning disable 1591

namespace Dravodor.JalmeZo.ExternalModules.MobileID.Schema
{
	public static class Licensing
	{
		public const string LicenseKey = "MobileID";
	}
}
