/*
 * Names the mail protocol channel, SMTP or POP3, that a server setting belongs to.
 */
namespace Dravodor.JalmeZo.InternetMail.Plugin.ServerSettings.Channels
{
	public enum ChannelType
	{
		SMTP,
		POP3
	}
}
