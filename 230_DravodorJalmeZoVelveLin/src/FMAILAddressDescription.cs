namespace Dravodor.JalmeZo.VelveLin {
	using Dravodor.JalmeZo.ApplicationServer.Messaging;

	/// <summary>
	/// Internal-format address that also carries a box name and a flag that turns off both receipt
	/// and delivery.
	/// </summary>
	public class FMAILAddressDescription: AddressDescription2 {
		public FMAILAddressDescription(string address, string addressType, string addressName, DS.OID objectOID): base(address, addressType, addressName, objectOID) {
		}

		public FMAILAddressDescription(string address, string addressType, string addressName): base(address, addressType, addressName) {
		}

		public FMAILAddressDescription(string address, string addressType): base(address, addressType) {
		}

		public FMAILAddressDescription() {
		}

		public string BoxName { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether mail is neither
		/// received nor delivered for the box.
		/// </summary>
		public bool DoNotReceiveAndDeliverMail { get; set; }
	}
}
