using System;
using System.Collections.Generic;
using System.Globalization;

namespace Dravodor.JalmeZo.ApplicationServer.Converters
{
	/// <summary>
	/// Converts DS.TPropertyTag to and from its 32-bit form, laid out as a MAPI property tag:
	/// the id in the high 16 bits and the type in the low 16 bits (0x10130102 is id 0x1013, type
	/// 0x0102). The text form is that number as "0x" and 8 hex digits.
	/// </summary>
	public static class PropertyTag
	{
		// The MAPI names of the DS value types, restriction kinds and relational operators.
		public const short PT_SHORT = DS.ptI2.ConstVal;
		public const short PT_LONG = DS.ptLong.ConstVal;
		public const short PT_R4 = DS.ptR4.ConstVal;
		public const short PT_DOUBLE = DS.ptDouble.ConstVal;
		public const short PT_CURRENCY = DS.ptCurrency.ConstVal;
		public const short PT_BOOLEAN = DS.ptBoolean.ConstVal;
		public const short PT_I8 = DS.ptI8.ConstVal;
		public const short PT_STRING8 = DS.ptString8.ConstVal;
		public const short PT_UNICODE = DS.ptUnicodeString.ConstVal;
		public const short PT_SYSTIME = DS.ptTime.ConstVal;
		public const short PT_BINARY = DS.ptBinary.ConstVal;
		public const short PT_MV_SHORT = DS.ptmvI2.ConstVal;
		public const short PT_MV_LONG = DS.ptmvLong.ConstVal;
		public const short PT_MV_R4 = DS.ptmvR4.ConstVal;
		public const short PT_MV_DOUBLE = DS.ptmvDouble.ConstVal;
		public const short PT_MV_CURRENCY = DS.ptmvCurrency.ConstVal;
		public const short PT_MV_I8 = DS.ptmvI8.ConstVal;
		public const short PT_MV_STRING8 = DS.ptmvString8.ConstVal;
		public const short PT_MV_SYSTIME = DS.ptmvTime.ConstVal;
		public const short PT_MV_BINARY = DS.ptmvBinary.ConstVal;

		public const short RES_AND = DS.resAND.ConstVal;
		public const short RES_OR = DS.resOR.ConstVal;
		public const short RES_NOT = DS.resNOT.ConstVal;
		public const short RES_CONTENT = DS.resContent.ConstVal;
		public const short RES_PROPERTY = DS.resProperty.ConstVal;
		public const short RES_BITMASK = DS.resBitMask.ConstVal;
		public const short RES_EXIST = DS.resExist.ConstVal;
		public const short RES_SUBRESTRICTION = DS.resSubRestriction.ConstVal;
		public const short RES_COMMENT = DS.resComment.ConstVal;

		public const short RELOP_LT = DS.relopLT.ConstVal;
		public const short RELOP_GT = DS.relopGT.ConstVal;
		public const short RELOP_EQ = DS.relopEQ.ConstVal;

		/// <summary>
		/// The all-zero tag (see IsEmpty).
		/// </summary>
		public static readonly DS.TPropertyTag Empty = new DS.TPropertyTag();

		public static DS.TPropertyTag FromInt32(int value)
		{
			return new DS.TPropertyTag(unchecked((short)value), unchecked((short)(value >> 16)));
		}

		public static DS.TPropertyTag FromUInt32(uint value)
		{
			return FromInt32(unchecked((int)value));
		}

		public static int ToInt32(DS.TPropertyTag tag)
		{
			return (tag.Id << 16) | (ushort)tag.Type;
		}

		public static int[] ToInt32s(DS.TPropertyTag[] tags)
		{
			return Array.ConvertAll(tags, ToInt32);
		}

		public static uint ToUInt32(DS.TPropertyTag tag)
		{
			return unchecked((uint)ToInt32(tag));
		}

		/// <summary>
		/// The empty tag is the all-zero value a DS.TPropertyTag has before anything is assigned.
		/// </summary>
		public static bool IsEmpty(DS.TPropertyTag tag)
		{
			return tag.Type == 0 && tag.Id == 0;
		}

		/// <summary>
		/// Reads "0x81B21F00" (the prefix may be left out).
		/// </summary>
		public static DS.TPropertyTag FromString(string s)
		{
			if (s == null)
				throw new ArgumentNullException("s");
			if (s.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
				s = s.Substring(2);
			return FromUInt32(uint.Parse(s, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture));
		}

		public static string ToString(DS.TPropertyTag tag)
		{
			return "0x" + ToInt32(tag).ToString("X8", CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// The text forms of the tags, joined by the separator.
		/// </summary>
		public static string ToString(string separator, DS.TPropertyTag[] tags)
		{
			return string.Join(separator, Array.ConvertAll(tags, ToString));
		}

		public static bool Equals(DS.TPropertyTag tag1, DS.TPropertyTag tag2)
		{
			return tag1.Type == tag2.Type && tag1.Id == tag2.Id;
		}

		public static int GetHashCode(DS.TPropertyTag tag)
		{
			return ToInt32(tag);
		}

		/// <summary>
		/// True when the type carries the multi-user flag (DS.ptfMultiUser, the top bit).
		/// </summary>
		public static bool IsMUFlagSet(short type)
		{
			return (type & DS.ptfMultiUser.ConstVal) != 0;
		}

		public static bool IsMVFlagSet(short type)
		{
			return (type & DS.ptfMultiValue.ConstVal) != 0;
		}

		/// <summary>
		/// True for the multi-value types (the multi-value flag is set).
		/// </summary>
		public static bool IsMultivalue(short type)
		{
			return IsMVFlagSet(type);
		}

		public static bool IsMultivalue(DS.TPropertyTag tag)
		{
			return IsMultivalue(tag.Type);
		}

		public static short TypeRemoveMUFlag(short type)
		{
			return (short)(type & ~DS.ptfMultiUser.ConstVal);
		}

		public static short TypeRemoveMVFlag(short type)
		{
			return (short)(type & ~DS.ptfMultiValue.ConstVal);
		}

		/// <summary>
		/// Leaves the value type alone: both the multi-value and the multi-user flag are removed.
		/// </summary>
		public static short TypeRemoveFlags(short type)
		{
			return (short)(type & ~(DS.ptfMultiValue.ConstVal | DS.ptfMultiUser.ConstVal));
		}

		/// <summary>
		/// The tags as properties of the given user.
		/// </summary>
		public static Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag[] ToUserPropertyTag(DS.TPropertyTag[] tags, DS.OID userOID)
		{
			return Array.ConvertAll(tags, tag => new Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag(tag, userOID));
		}

		public static Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag[][] ToUserPropertyTag(DS.TPropertyTag[][] tags, DS.OID userOID)
		{
			return Array.ConvertAll(tags, inner => inner == null ? null : ToUserPropertyTag(inner, userOID));
		}

		public static Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag ToUserPropertyTag(DS.TPropertyTag tag, DS.OID userOID)
		{
			return new Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag(tag, userOID);
		}

		/// <summary>
		/// True when the tag has a non-zero id and a value type (one of the DS value types, single
		/// or multi-value, with or without the multi-user flag).
		/// </summary>
		public static bool IsValid(DS.TPropertyTag tag)
		{
			if (tag.Id == 0)
				return false;
			switch (TypeRemoveFlags(tag.Type))
			{
				case DS.ptI2.ConstVal:
				case DS.ptLong.ConstVal:
				case DS.ptR4.ConstVal:
				case DS.ptDouble.ConstVal:
				case DS.ptCurrency.ConstVal:
				case DS.ptBoolean.ConstVal:
				case DS.ptI8.ConstVal:
				case DS.ptString8.ConstVal:
				case DS.ptUnicodeString.ConstVal:
				case DS.ptTime.ConstVal:
				case DS.ptBinary.ConstVal:
				case DS.ptOID.ConstVal:
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// Throws ArgumentException when the tag is not valid (see IsValid).
		/// </summary>
		public static void Validate(DS.TPropertyTag tag)
		{
			if (!IsValid(tag))
				throw new ArgumentException("Invalid property tag " + ToString(tag));
		}

		/// <summary>
		/// A container tag refers to objects: its type is an OID, single or multi-value.
		/// </summary>
		public static bool IsContainerTag(DS.TPropertyTag tag)
		{
			short type = TypeRemoveMUFlag(tag.Type);
			return type == DS.ptOID.ConstVal || type == DS.ptmvOID.ConstVal;
		}

		public static bool AreContainerTags(DS.TPropertyTag[] tags)
		{
			return Array.TrueForAll(tags, IsContainerTag);
		}

		/// <summary>
		/// A null inner array holds no tag and passes.
		/// </summary>
		public static bool AreContainerTags(DS.TPropertyTag[][] tags)
		{
			return Array.TrueForAll(tags, inner => inner == null || AreContainerTags(inner));
		}

		public sealed class EqualityComparer : IEqualityComparer<DS.TPropertyTag>
		{
			public static readonly EqualityComparer Instance = new EqualityComparer();

			public bool Equals(DS.TPropertyTag x, DS.TPropertyTag y)
			{
				return PropertyTag.Equals(x, y);
			}

			public int GetHashCode(DS.TPropertyTag obj)
			{
				return PropertyTag.GetHashCode(obj);
			}
		}
	}
}
