using System;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.SEV
{
	/// <summary>
	/// Trigger that converts XML arriving by email. ID is the trigger object, and Category.ID is
	/// its category.
	/// </summary>
	public static class XMLTrigger
	{
		/// <summary>
		/// 
		/// Name: JalmeZo.EDMS.Incorning.Triggers.XML from Email
		/// </summary>
		public static DS.OID ID = OID.FromString("000000005E782867F35E4D688D772B23E9A3F467");

		/// <summary>
		/// Category of the XML-from-email trigger. Name and ID name the same category.
		/// </summary>
		public static class Category
		{
			/// <summary>
			/// 
			/// Name: JalmeZo.EDMS.Triggers.XML from Email
			/// </summary>
			public const string Name = "JalmeZo.EDMS.Triggers.XML from Email";

			/// <summary>
			/// 
			/// Name: JalmeZo.EDMS.Triggers.XML from Email
			/// </summary>
			public static DS.OID ID = OID.FromString("00000004A05754B3BA7D4D2BB6E4F3F84EDDC439");
		}

		/// <summary>
		/// Attributes of the trigger object.
		/// </summary>
		public static class Attributes
		{
			/// <summary>
			/// Boolean switch on the trigger. Here the attribute carries a tag as well as its own
			/// OID, and both must refer to the same attribute.
			/// </summary>
			public static class ConvertAllEmail
			{
				/// <summary>
				/// 
				/// Default name Convert all email
				/// </summary>
				public const string Name = "Convert all email";

				/// <summary>
				/// 
				/// Type Boolean
				/// Name Convert all email
				/// Description 
				/// </summary>
				public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x3BEF000B);

				/// <summary>
				/// 
				/// Type Boolean
				/// Name Convert all email
				/// Description 
				/// </summary>
				public static readonly DS.OID ID = OID.FromString("00000004AF0FC95F763A4271903251A4D6A3D87C");
			}
		}
	}
}
