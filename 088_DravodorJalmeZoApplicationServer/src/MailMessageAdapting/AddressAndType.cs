using System;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting
{
	/// <summary>
	/// Represents address and its type. Can be used to remove duplicities. <see cref="Recipient"/> can be used in this case,
	/// but information about preferred address is not required for that reasons.
	/// </summary>
	public class AddressAndType
	{
		/// <summary>
		/// Gets or sets addres value. 
		/// </summary>
		public string Address
		{
			get;
			set;
		}


		/// <summary>
		/// Gets or sets address type.
		/// </summary>
		public string AddressType
		{
			get;
			set;
		}


		/// <summary>
		/// Gets or sets recipient type (TYPE, CC, BCC)
		/// </summary>
		public Dravodor.JalmeZo.Messaging.MailMessageAdapting.RecipientType RecipientType
		{
			get;
			set;
		}


		/// <summary>
		/// Checks if object is equal to this one.
		/// </summary>
		/// <param name="obj">Object to check for equality.</param>
		/// <returns>True if objects are equal. False otherwise.</returns>
		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;

			AddressAndType p = obj as AddressAndType;
			// The cast to object makes this a reference null check, not a recursive call to the
			// overloaded == operator.
			if ((Object)p == null)
				return false;

			return Equals(p);
		}

		/// <summary>
		/// Checks if object is equal to this one.
		/// </summary>
		/// <param name="p">Ojbect to check for equality.</param>
		/// <returns>True if objects are equal. False otherwise.</returns>
		public bool Equals(AddressAndType p)
		{
			// Cast to object for the same reason: comparing p with the overloaded == would call
			// this method again.
			if ((Object)p == null)
				return false;

			// Address and type compare case-insensitively in the current culture, so "A@X" and
			// "a@x" with the same recipient type are duplicates.
			return string.Compare(Address, p.Address, true) == 0 && string.Compare(AddressType, p.AddressType, true) == 0 && RecipientType == p.RecipientType;
		}

		/// <summary>
		/// Gets hash code 
		/// </summary>
		/// <returns>Hash code</returns>
		public override int GetHashCode()
		{
			// RecipientType is left out of the hash; equal objects still hash alike, and items
			// differing only by recipient type fall in the same bucket. A null Address or
			// AddressType hashes as 0.
			return (Address == null ? 0 : StringComparer.CurrentCultureIgnoreCase.GetHashCode(Address)) ^ (AddressType == null ? 0 : StringComparer.CurrentCultureIgnoreCase.GetHashCode(AddressType));
		}

		/// <summary>
		/// Checks two objects for equality.
		/// </summary>
		/// <param name="a">First object.</param>
		/// <param name="b">Second object.</param>
		/// <returns>True when objects are equal.</returns>
		public static bool operator ==(AddressAndType a, AddressAndType b)
		{
			// If both objects are null or they are same reference, then return true.
			if (Object.ReferenceEquals(a, b))
				return true;

			// If one o the objects is null, then they may not be equal.
			if (((object)a == null) || ((object)b == null))
				return false;

			// Both sides are known non-null here, so Equals does the field comparison.
			return a.Equals(b);
		}

		/// <summary>
		/// Checks two objects for non-equality.
		/// </summary>
		/// <param name="a">First object.</param>
		/// <param name="b">Second object.</param>
		/// <returns>True when objects are not equal.</returns>
		public static bool operator !=(AddressAndType a, AddressAndType b)
		{
			// Defined through == so the two operators cannot disagree.
			return !(a == b);
		}
	}
}
