namespace Dravodor.InternetMail.IO
{
	/// <summary>
	/// Represents the callback method that will handle the data received or 
	/// sent by an DravodorChannel.
	/// </summary>
	public delegate void UserCallBack(byte [] data);
}
