namespace Dravodor.JalmeZo.Messaging.MailMessageAdapting.Tnef
{
	/// <summary>
	/// MAPI property value types as they stand in the low word of a TNEF property tag; the MV_
	/// types carry the multi-value flag 0x1000.
	/// </summary>
	public enum TnefPropertyType : short
	{
		UNSPECIFIED = 0x0000,
		NULL = 0x0001,
		INTEGER16 = 0x0002,
		INTEGER32 = 0x0003,
		FLOAT = 0x0004,
		DOUBLE = 0x0005,
		CURRENCY = 0x0006,
		APPTIME = 0x0007,
		ERROR = 0x000A,
		BOOLEAN = 0x000B,
		OBJECT = 0x000D,
		LONGLONG = 0x0014,
		STRING8 = 0x001E,
		UNICODE = 0x001F,
		SYSTIME = 0x0040,
		CLSID = 0x0048,
		BINARY = 0x0102,
		MV_FLAG = 0x1000,
		MV_I2 = 0x1002,
		MV_I4 = 0x1003,
		MV_R4 = 0x1004,
		MV_DOUBLE = 0x1005,
		/// <summary>
		/// Eight-byte currency values (PT_MV_CURRENCY).
		/// </summary>
		MV_I8 = 0x1006,
		MV_LONGLONG = 0x1014,
		MV_STRING8 = 0x101E,
		MV_UNICODE = 0x101F,
		MV_SYSTIME = 0x1040,
		MV_BINARY = 0x1102
	}
}
