/*
 * Defines this module's license key string as a compile-time constant.
 */
namespace Dravodor.JalmeZo.ExternalModules.DocumentDiscussion.Schema
{
	public static class Licensing
	{
		public const string LicenseKey = "DocumentDiscussion";
	}
}
