/*
 * Serializable holder for a recipient's display name, typed address and recipient type, each kept
 * in its own field behind a property.
 */
using System;
using Dravodor.JalmeZo.Messaging.MailMessageAdapting;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging
{
	[Serializable]
	public class Recipient
	{
		private string _DisplayName;
		private AddressDescription _TypedAddress;
		private Dravodor.JalmeZo.Messaging.MailMessageAdapting.RecipientType _Type;

		/// <summary>
		/// These properties have no access modifier, so they are private and can be reached only
		/// from inside this class.
		/// </summary>
		string DisplayName
		{
			get
			{
				return this._DisplayName;
			}
			set
			{
				this._DisplayName = value;
			}
		}
		AddressDescription TypedAddress
		{
			get
			{
				return this._TypedAddress;
			}
			set
			{
				this._TypedAddress = value;
			}
		}
		RecipientType Type
		{
			get
			{
				return this._Type;
			}
			set
			{
				this._Type = value;
			}
		}
	}
}
