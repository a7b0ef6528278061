
/*
 * Lists the signature category and four attributes, each given an OID, a name and a tag. The tags
 * come from hex int literals through FromInt32, so the compiler checks the literal, and every
 * value here is below 0x80000000 and fits in int. Names are static readonly rather than const, so
 * they are read at run time and callers need no rebuild when one changes.
 */
namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Schema
{
	public static class Signature
	{
		public static class Category
		{
			public static readonly DS.OID OID = Converters.OID.FromString("0000000407B2957B7D904003ABE8256A11934C37");
			public static readonly string Name = "JalmeZo.System.Messaging.Signature";
		}
		
		public static class Attributes
		{
			public static class Body {
				public static readonly DS.OID OID = Converters.OID.FromString("000000043793338C3E2B46E5AC69A932DCDC3AF4");
				/// <summary>
				/// The stored name is PR_HTML, not the class name Body.
				/// </summary>
				public static readonly string Name = "PR_HTML";
                public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromInt32(0x10130102);
			}

            public static class StringBody {
				public static readonly DS.OID OID = Converters.OID.FromString("000000047FC5E61F2F2245DAB7A00C3E77D6F8CE");
				public static readonly string Name = "StringBody";
                public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromInt32(0x1004001E);
			}
			
            public static class Priority {
				public static readonly DS.OID OID = Converters.OID.FromString("0000000421C2E63491B94818BE76ED743F9400EA");
				public static readonly string Name = "Priority";
                public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromInt32(0x10050003);
			}
            public static class Default {
				public static readonly DS.OID OID = Converters.OID.FromString("00000004B31CD97EEEA34817A004E450AAF53E50");
				public static readonly string Name = "Default";
                public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromInt32(0x1006000B);
			}
		}
	}
}
