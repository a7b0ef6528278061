using System;

namespace Dravodor.JalmeZo.Messaging.MailMessageAdapting.Tnef
{
	/// <summary>
	/// A MAPI property tag: the property id in the high word, the value type in the low word.
	/// </summary>
	public struct TnefPropertyTag : IEquatable<TnefPropertyTag>
	{
		public static readonly TnefPropertyTag MessageClassA = new TnefPropertyTag(0x001A001E);
		public static readonly TnefPropertyTag ResponseRequested = new TnefPropertyTag(0x0063000B);
		public static readonly TnefPropertyTag AttachDataObj = new TnefPropertyTag(0x3701000D);

		// Properties that the legacy attachment attributes stand for.
		internal static readonly TnefPropertyTag AttachDataBin = new TnefPropertyTag(0x37010102);
		internal static readonly TnefPropertyTag AttachFilenameA = new TnefPropertyTag(0x3704001E);
		internal static readonly TnefPropertyTag AttachMethod = new TnefPropertyTag(0x37050003);
		internal static readonly TnefPropertyTag AttachRendering = new TnefPropertyTag(0x37090102);
		internal static readonly TnefPropertyTag RenderingPosition = new TnefPropertyTag(0x370B0003);
		internal static readonly TnefPropertyTag CreationTime = new TnefPropertyTag(0x30070040);
		internal static readonly TnefPropertyTag LastModificationTime = new TnefPropertyTag(0x30080040);

		private readonly int _Tag;

		public TnefPropertyTag(int tag)
		{
			_Tag = tag;
		}

		public short Id
		{
			get { return unchecked((short)(_Tag >> 16)); }
		}

		/// <summary>
		/// The full value type, with the multi-value flag when it is set.
		/// </summary>
		public TnefPropertyType TnefType
		{
			get { return (TnefPropertyType)unchecked((short)_Tag); }
		}

		/// <summary>
		/// The type of a single value: the multi-value flag removed.
		/// </summary>
		public TnefPropertyType ValueTnefType
		{
			get { return (TnefPropertyType)(unchecked((short)_Tag) & ~(short)TnefPropertyType.MV_FLAG); }
		}

		public bool IsMultiValued
		{
			get { return (_Tag & (int)TnefPropertyType.MV_FLAG) != 0; }
		}

		/// <summary>
		/// Named properties have ids from 0x8000 up.
		/// </summary>
		public bool IsNamed
		{
			get { return (_Tag & unchecked((int)0x80000000)) != 0; }
		}

		public static explicit operator int(TnefPropertyTag tag)
		{
			return tag._Tag;
		}

		public static bool operator ==(TnefPropertyTag left, TnefPropertyTag right)
		{
			return left._Tag == right._Tag;
		}

		public static bool operator !=(TnefPropertyTag left, TnefPropertyTag right)
		{
			return left._Tag != right._Tag;
		}

		public bool Equals(TnefPropertyTag other)
		{
			return _Tag == other._Tag;
		}

		public override bool Equals(object obj)
		{
			return obj is TnefPropertyTag && Equals((TnefPropertyTag)obj);
		}

		public override int GetHashCode()
		{
			return _Tag;
		}

		public override string ToString()
		{
			return "0x" + _Tag.ToString("X8");
		}
	}
}
