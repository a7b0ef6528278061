/*
 * Defines the external module's name as a compile-time string constant.
 */
namespace Dravodor.JalmeZo.ExternalModules.DocumentDiscussion.Schema
{
	public static class ExternalModule
	{
		public const string Name = "DocumentDiscussion";
	}
}
