/*
 * Exposes a help URL for a linked help topic.
 */
namespace Dravodor.FUIS.HelpLink
{
	public interface IHelpLink
	{
		string Url { get; }
	}
}
