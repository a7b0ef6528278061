/*
 * Declares the event signature for a sender plus BaseReaderEventArgs.
 */
namespace Dravodor.InternetMail.Mime
{
	public delegate void BaseReaderEventHandler(object sender, BaseReaderEventArgs e);
}
