namespace DS
{
	using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

	/// <summary>
	/// Helpers on DS.OID that callers reach as DS.OIDExtensions.X(oid) or oid.X(); they apply the
	/// rules of Converters.OID (text form, Empty and Unspecified).
	/// </summary>
	public static class OIDExtensions
	{
		/// <summary>
		/// An array of count copies of oid.
		/// </summary>
		public static OID[] CreateArray(this OID oid, int count)
		{
			OID[] result = new OID[count];
			for (int i = 0; i < count; i++)
				result[i] = oid;
			return result;
		}

		public static bool IsEquals(this OID oid, OID other)
		{
			return OIDConverter.Equals(oid, other);
		}

		public static string ToStringRepresentation(this OID oid)
		{
			return OIDConverter.ToString(oid);
		}

		public static byte[] ToByteArray(this OID oid)
		{
			return OIDConverter.ToByteArray(oid);
		}

		public static bool IsEmpty(this OID oid)
		{
			return OIDConverter.IsEmpty(oid);
		}

		public static bool IsUnspecified(this OID oid)
		{
			return OIDConverter.IsUnspecified(oid);
		}

		public static bool IsEmptyOrUnspecified(this OID oid)
		{
			return OIDConverter.IsEmptyOrUnspecified(oid);
		}
	}
}
