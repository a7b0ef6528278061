/*
 * Holds constant disposition type names as lowercase strings.
 */
namespace Dravodor.InternetMail.Mime
{
	public static class DispositionTypeNames
	{
		public const string Inline = "inline";
		public const string Attachment = "attachment";
	}
}
