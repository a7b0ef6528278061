/*
 * Gathers fixed schema identifiers for the counteragents library: a category name, one attribute
 * name with its property tag, and three object identifiers built from literals through the aliased
 * converters.
 */
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Contacts.Schemas.Library
{
	public class Library
	{
		public class Category
		{
			public const string Name = "JalmeZo.EDMS.Counteragents library";
		}
		
		public class Attributes
		{
			public class CheckForDuplication
			{
				public const string Name = "Check for duplication";
				
				/// <summary>
				/// This is a static field, not a const, because its value comes from a converter
				/// call when the type initializes.
				/// </summary>
				public static DS.TPropertyTag Tag = Converters.PropertyTag.FromUInt32( 2264924171 );
			}
		}
		
		public class Objects
		{
			/// <summary>
			/// Each OID is parsed from its string literal when Objects first initializes.
			/// </summary>
			public static DS.OID LibraryOID = Converters.OID.FromString( "000000001A4278A8C31E43D8800E80BB7D0559E8" );
			public static DS.OID TemplateFolderCategoryOID = Converters.OID.FromString( "00000004D833F4CE57E944F4A768928B6361E6BB" );
			public static DS.OID TemplateDictionaryCategoryOID = Converters.OID.FromString( "00000004630E1FADD9CE453886794374CCF8C7E6" );
		}
	}
}
