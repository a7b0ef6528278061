using System;
using Dravodor.JalmeZo.Messaging.MailMessageAdapting;


namespace Dravodor.JalmeZo.ApplicationServer.Messaging
{
	/// <summary>
	/// Represents content of one mail message recipient
	/// </summary>
	[Serializable()]
	public class Recipient
	{
		/// <summary>
		/// Gets or sets the display name property of third party's item.
		/// </summary>
		private string DisplayName
		{
			// All three members are private and set by nothing shown, so they hold their default
			// values unless serialization fills the backing fields.
			get { return _DisplayName; }
			set { _DisplayName = value; }
		}
		private string _DisplayName;

		/// <summary>
		/// Gets or sets the address entry of third party's item.
		/// </summary>
		private AddressDescription TypedAddress
		{
			get { return _TypedAddress; }
			set { _TypedAddress = value; }
		}
		private AddressDescription _TypedAddress;

		/// <summary>
		/// Gets or sets the third party's item type.
		/// </summary>
		private RecipientType Type
		{
			get { return _Type; }
			set { _Type = value; }
		}
		private RecipientType _Type;
	}
}
