/*
 * Declares a delegate taking a request object and a caller-supplied state object.
 */
namespace Dravodor.InternetMail
{
	internal delegate void GeneralAsyncDelegate(object request, object state);
}
