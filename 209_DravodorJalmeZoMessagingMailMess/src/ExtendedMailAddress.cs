using System;
using Dravodor.InternetMail.Mail;

namespace Dravodor.JalmeZo.Messaging.MailMessageAdapting
{
	/// <summary>
	/// A mail address that also carries its address type (SMTP, JALMEZO, FMAIL, ...) and the
	/// recipient type it was listed under.
	/// </summary>
	[Serializable]
	public class ExtendedMailAddress : MailAddress
	{
		private readonly string _AddressType;

		public ExtendedMailAddress(string address, string addressType)
			: this(address, addressType, null)
		{
		}

		public ExtendedMailAddress(string address, string addressType, string displayName)
			: base(address, displayName)
		{
			_AddressType = addressType;
		}

		public string AddressType
		{
			get { return _AddressType; }
		}

		public RecipientType RecipientType { get; set; }

		/// <summary>
		/// Equal when the addresses and the address types match, both without regard to case.
		/// </summary>
		public override bool Equals(object value)
		{
			var other = value as ExtendedMailAddress;
			return other != null && base.Equals(other) && string.Equals(_AddressType, other._AddressType, StringComparison.OrdinalIgnoreCase);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
