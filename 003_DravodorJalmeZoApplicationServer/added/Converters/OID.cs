using System;
using System.Collections.Generic;
using System.Globalization;

namespace Dravodor.JalmeZo.ApplicationServer.Converters
{
	/// <summary>
	/// Converts DS.OID to and from its text form: 40 hex digits, the base (8 digits) followed by
	/// the identifier's Data1 (8), Data2 (4), Data3 (4) and Data40..Data47 (16), e.g.
	/// "0000000407B2957B7D904003ABE8256A11934C37". The formatted form may group the digits with
	/// spaces: "00000004 07B2957B 7D90 4003 ABE8 256A11934C37".
	/// </summary>
	public static class OID
	{
		/// <summary>
		/// The "no object" value: every digit is F.
		/// </summary>
		public static readonly DS.OID Unspecified = FromString("FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFF");

		/// <summary>
		/// The all-zero value a DS.OID has before anything is assigned to it (see IsEmpty).
		/// </summary>
		public static readonly DS.OID Empty = new DS.OID();

		public static DS.OID FromString(string s)
		{
			if (s == null)
				throw new ArgumentNullException("s");
			s = s.Trim(); // 037's UserEntryPointsControl writes its administrator OID with a leading space
			if (s.Length != 40)
				throw new FormatException("An object identifier has 40 hexadecimal digits: " + s);

			DS.OID oid = new DS.OID();
			oid._base = (int)ParseHex(s, 0, 8);
			oid.uid.Data1 = (int)ParseHex(s, 8, 8);
			oid.uid.Data2 = (short)ParseHex(s, 16, 4);
			oid.uid.Data3 = (short)ParseHex(s, 20, 4);
			oid.uid.Data40 = (byte)ParseHex(s, 24, 2);
			oid.uid.Data41 = (byte)ParseHex(s, 26, 2);
			oid.uid.Data42 = (byte)ParseHex(s, 28, 2);
			oid.uid.Data43 = (byte)ParseHex(s, 30, 2);
			oid.uid.Data44 = (byte)ParseHex(s, 32, 2);
			oid.uid.Data45 = (byte)ParseHex(s, 34, 2);
			oid.uid.Data46 = (byte)ParseHex(s, 36, 2);
			oid.uid.Data47 = (byte)ParseHex(s, 38, 2);
			return oid;
		}

		/// <summary>
		/// Accepts the digits grouped by spaces (or dashes and braces) as well as the plain form.
		/// </summary>
		public static DS.OID FromFormattedString(string s)
		{
			if (s == null)
				throw new ArgumentNullException("s");
			// "0,00000003-0000-0000-0000-000000000000": the base, a comma, then the identifier.
			int comma = s.IndexOf(',');
			if (comma >= 0)
				s = s.Substring(0, comma).Trim().PadLeft(8, '0') + s.Substring(comma + 1);
			return FromString(s.Replace(" ", "").Replace("-", "").Replace("{", "").Replace("}", ""));
		}

		public static string ToString(DS.OID oid)
		{
			DS.DCEUUID u = oid.uid;
			return string.Format(CultureInfo.InvariantCulture,
				"{0:X8}{1:X8}{2:X4}{3:X4}{4:X2}{5:X2}{6:X2}{7:X2}{8:X2}{9:X2}{10:X2}{11:X2}",
				oid._base, u.Data1, (ushort)u.Data2, (ushort)u.Data3,
				u.Data40, u.Data41, u.Data42, u.Data43, u.Data44, u.Data45, u.Data46, u.Data47);
		}

		public static string[] ToStrings(DS.OID[] oids)
		{
			return Array.ConvertAll(oids, ToString);
		}

		public static DS.OID[] FromStrings(string[] s)
		{
			return Array.ConvertAll(s, FromString);
		}

		/// <summary>
		/// The base as a little-endian Int32 followed by the 16 bytes of the identifier as a Guid;
		/// FromGuid(reader.ReadInt32(), new Guid(reader.ReadBytes(16))) reads it back.
		/// </summary>
		public static byte[] ToByteArray(DS.OID oid)
		{
			byte[] result = new byte[20];
			BitConverter.GetBytes(oid._base).CopyTo(result, 0);
			DCEUUID.ToGuid(oid.uid).ToByteArray().CopyTo(result, 4);
			return result;
		}

		public static DS.OID FromGuid(int _base, Guid guid)
		{
			return new DS.OID(_base, DCEUUID.FromGuid(guid));
		}

		public static bool Equals(DS.OID oid1, DS.OID oid2)
		{
			return oid1._base == oid2._base && DCEUUID.ToGuid(oid1.uid) == DCEUUID.ToGuid(oid2.uid);
		}

		public static int GetHashCode(DS.OID oid)
		{
			return oid._base ^ DCEUUID.ToGuid(oid.uid).GetHashCode();
		}

		public static bool IsUnspecified(DS.OID oid)
		{
			return Equals(oid, Unspecified);
		}

		/// <summary>
		/// Empty is the all-zero value a DS.OID has before anything is assigned to it.
		/// </summary>
		public static bool IsEmpty(DS.OID oid)
		{
			return Equals(oid, Empty);
		}

		public static bool IsEmptyOrUnspecified(DS.OID oid)
		{
			return IsEmpty(oid) || IsUnspecified(oid);
		}

		/// <summary>
		/// True when the two are equal or either is not specified (an unspecified OID matches any).
		/// </summary>
		public static bool EqualsOrUnspecified(DS.OID oid1, DS.OID oid2)
		{
			return Equals(oid1, oid2) || IsUnspecified(oid1) || IsUnspecified(oid2);
		}

		/// <summary>
		/// A new identifier: the given base with a fresh Guid.
		/// </summary>
		public static DS.OID NewOID(int _base)
		{
			return FromGuid(_base, Guid.NewGuid());
		}

		public static DS.OID NewOID()
		{
			return NewOID(0);
		}

		/// <summary>
		/// Puts the category into the union; an empty or unspecified OID leaves it without a
		/// category (the reverse of reading an absent category as Unspecified).
		/// </summary>
		public static void SetNullableCategoryOID(ref DS.TValueCategory category, DS.OID categoryOID)
		{
			if (IsEmptyOrUnspecified(categoryOID))
				category.SetNone(false);
			else
				category.SetValueCategory(categoryOID);
		}

		/// <summary>
		/// True when both arrays hold the same OIDs whatever their order; two nulls are equal.
		/// </summary>
		public static bool UnorderedEquals(DS.OID[] first, DS.OID[] second)
		{
			return Dravodor.TemplateLibrary.Sets.Equals(first, second, EqualityComparer.Instance);
		}

		/// <summary>
		/// The OIDs of minuend that subtrahend does not hold, as the keys of a set.
		/// </summary>
		public static Dictionary<DS.OID, object> Sub(DS.OID[] minuend, DS.OID[] subtrahend)
		{
			Dictionary<DS.OID, object> result = Dravodor.TemplateLibrary.Sets.CreateDictionary(minuend, EqualityComparer.Instance);
			Dravodor.TemplateLibrary.Sets.SubtractInto(result, subtrahend);
			return result;
		}

		private static long ParseHex(string s, int start, int length)
		{
			return long.Parse(s.Substring(start, length), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture);
		}

		public sealed class EqualityComparer : IEqualityComparer<DS.OID>
		{
			public static readonly EqualityComparer Instance = new EqualityComparer();

			public bool Equals(DS.OID x, DS.OID y)
			{
				return OID.Equals(x, y);
			}

			public int GetHashCode(DS.OID obj)
			{
				return OID.GetHashCode(obj);
			}
		}
	}
}
