namespace Dravodor.JalmeZo.ApplicationServer.Utilities.Messaging.Contacts.Addressing
{
	/// <summary>
	/// One postal address of a contact or user (home, work or other), field by field and as the
	/// full address text.
	/// </summary>
	public class AddressDescriptor
	{
		public string Street { get; set; }

		public string Locality { get; set; }

		public string Region { get; set; }

		public string PostalCode { get; set; }

		public string Country { get; set; }

		public string FullAddress { get; set; }
	}
}
