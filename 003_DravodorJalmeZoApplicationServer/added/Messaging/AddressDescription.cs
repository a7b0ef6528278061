using System;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging
{
	/// <summary>
	/// A messaging address: the address itself, its address type ("SMTP", "JALMEZO", "MAPIPDL",
	/// ...) and the display name. Two descriptions are equal when address and type match, case
	/// ignored; the display name does not take part.
	/// </summary>
	[Serializable]
	public class AddressDescription
	{
		public AddressDescription()
		{
		}

		public AddressDescription(string address, string addressType)
		{
			Address = address;
			Type = addressType;
		}

		public AddressDescription(string address, string addressType, string addressName)
			: this(address, addressType)
		{
			Name = addressName;
		}

		public string Address { get; set; }

		public string Type { get; set; }

		public string Name { get; set; }

		public override bool Equals(object obj)
		{
			AddressDescription other = obj as AddressDescription;
			if (other == null)
				return false;
			return string.Equals(Address, other.Address, StringComparison.OrdinalIgnoreCase)
				&& string.Equals(Type, other.Type, StringComparison.OrdinalIgnoreCase);
		}

		public override int GetHashCode()
		{
			return StringComparer.OrdinalIgnoreCase.GetHashCode(Address ?? string.Empty)
				^ StringComparer.OrdinalIgnoreCase.GetHashCode(Type ?? string.Empty);
		}
	}
}
