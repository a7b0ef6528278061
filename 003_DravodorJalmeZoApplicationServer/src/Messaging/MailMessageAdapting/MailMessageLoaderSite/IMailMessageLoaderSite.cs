/*
 * Exposes a loader's host: its mail object, its session and a hook that rewrites addresses.
 */
namespace Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting.MailMessageLoaderSite
{
	public interface IMailMessageLoaderSite
	{
		DS.IObject MailObject { get;}
		ISession Session { get;}

		string PreProccessMailAddress(string address);
	}
}
