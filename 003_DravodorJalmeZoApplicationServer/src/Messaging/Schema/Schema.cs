/*
 * Static tables that identify the messaging schema: category OIDs and names, fixed property tags,
 * and named-property descriptors for contacts, folders, objects and outbound messages. Nothing
 * here computes anything beyond static initialization. Each value is built once through the
 * Conversion helpers when its class is first touched. Attribute entries pair a Name string with an
 * OID and a TPropertyTag. Named-property entries pair a property-set string, an Id string and a
 * type code with a MAPINameID built from them. Some classes read values from other classes here or
 * from Message, so their initialization runs in dependency order on first access.
 */
using System;
using Conversion = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Schema
{
    #region Schema
	/// <summary>
	/// Schema for mail users (contacts). It holds the category identity, the message class string,
	/// fixed-tag attributes in Attributes and named-property descriptors in NamedProperties.
	/// </summary>
	public class MailUser: Address
	{
		public static readonly DS.OID CategoryOID = Conversion.OID.FromString("00000004EA8BDFB988C845AE9F40CFD1C63F8ED0");
		public static readonly string MessageClass = "IPM.Contact";

		/// <summary>
		/// The new modifier hides the Category nested in Address. Code that names MailUser.Category
		/// gets this class, while code that names Address.Category still gets the inherited one.
		/// </summary>
		public new class Category
		{
			public const string Name = "JalmeZo.System.Messaging.Mail user";
			/// <summary>
			/// Reuses MailUser.CategoryOID instead of parsing the string again, so the two can
			/// never disagree. Reading it first runs MailUser's static initialization.
			/// </summary>
			public static readonly DS.OID OID = MailUser.CategoryOID;
		}

		/// <summary>
		/// Each nested class bundles a display Name, an OID and a Tag. A tag packs the property Id
		/// in its high 16 bits and the MAPI type in its low 16 bits. For example, 0x3A30001E is Id
		/// 0x3A30 with type 0x001E, an 8-bit string.
		/// </summary>
		public class Attributes
		{
			#region PR_ASSISTANT
			public class PR_ASSISTANT
			{
				public const string Name = "PR_ASSISTANT";
				public static readonly DS.OID OID = Conversion.OID.FromString("00000004C199ED7363C94405A43D4A04BB6F9925");
				public static readonly DS.TPropertyTag Tag = Conversion.PropertyTag.FromUInt32(0x3A30001E);
			}
			#endregion

			#region PR_TITLE
			public class PR_TITLE
			{
				public const string Name = "PR_TITLE";
				public static readonly DS.OID OID = Conversion.OID.FromString("00000004F74F55C60FDF4EF78AF1C6A404FB53E3");
				public static readonly DS.TPropertyTag Tag = Conversion.PropertyTag.FromUInt32(0x3A17001E);
			}
			#endregion

			#region PR_OFFICE_LOCATION
			public class PR_OFFICE_LOCATION
			{
				public const string Name = "PR_OFFICE_LOCATION";	
				public static readonly DS.OID OID = Conversion.OID.FromString("00000004E3018C755178497483B2E12A1D777943");
				public static readonly DS.TPropertyTag Tag = Conversion.PropertyTag.FromUInt32(0x3A19001E);
			}
			#endregion

			#region PR_OTHER_TELEPHONE_NUMBER
			public class PR_OTHER_TELEPHONE_NUMBER
			{
				public const string Name = "PR_OTHER_TELEPHONE_NUMBER";	
				public static readonly DS.OID OID = Conversion.OID.FromString("000000049D9DE7AD809E42C7B2EA0F14C3AA7E94");
				public static readonly DS.TPropertyTag Tag = Conversion.PropertyTag.FromUInt32(0x3A1F001E);
			}
			#endregion

			#region PR_PRIMARY_FAX_NUMBER
			public class PR_PRIMARY_FAX_NUMBER
			{
				public const string Name = "PR_PRIMARY_FAX_NUMBER";	
				public static readonly DS.OID OID = Conversion.OID.FromString("00000004F88EF7FC30634D429C1C7C7F78E8CADE");
				public static readonly DS.TPropertyTag Tag = Conversion.PropertyTag.FromUInt32(0x3A23001E);
			}
			#endregion

			#region PR_OFFICE_TELEPHONE_NUMBER
			public class PR_OFFICE_TELEPHONE_NUMBER
			{
				public const string Name = "PR_OFFICE_TELEPHONE_NUMBER";	
				public static readonly DS.OID OID = Conversion.OID.FromString("000000047C8975E324024D6EA7600248F0E9A3C5");
				public static readonly DS.TPropertyTag Tag = Conversion.PropertyTag.FromUInt32(0x3A08001E);
			}
			#endregion

			#region PR_COMMENT
			public class PR_COMMENT
			{
				public const string Name = "PR_COMMENT";	
				public static readonly DS.OID OID = Conversion.OID.FromString("000000041FD8C3D3DFEC4E1486F25687A00F0EF6");
				public static readonly DS.TPropertyTag Tag = Conversion.PropertyTag.FromUInt32(0x3004001E);
			}
			#endregion
			
			#region PR_SEND_RICH_INFO
			public class PR_SEND_RICH_INFO
			{
				public const string Name = "PR_SEND_RICH_INFO";	
				public static readonly DS.OID OID = Conversion.OID.FromString("0000000461200A39D2EB4A24B464F5013D46571F");
				/// <summary>
				/// The low word 0x000B is the MAPI boolean type, unlike the string-typed neighbours
				/// ending in 001E.
				/// </summary>
				public static readonly DS.TPropertyTag Tag = Conversion.PropertyTag.FromUInt32(0x3A40000B);
			}
			#endregion

			#region PR_COMPANY_NAME
			public class PR_COMPANY_NAME
			{
				public const string Name = "PR_COMPANY_NAME";	
				public static readonly DS.OID OID = Conversion.OID.FromString("000000047B9A20F27FB2435980672B226A8688FD");
				public static readonly DS.TPropertyTag Tag = Conversion.PropertyTag.FromUInt32(0x3A16001E);
			}
			#endregion

			#region PR_DEPARTMENT_NAME
			public class PR_DEPARTMENT_NAME
			{
				public const string Name = "PR_DEPARTMENT_NAME";	
				public static readonly DS.OID OID = Conversion.OID.FromString("00000004EF3218C0ECF74F46A2F23FB6C8AC5D1C");
				public static readonly DS.TPropertyTag Tag = Conversion.PropertyTag.FromUInt32(0x3A18001E);
			}
			#endregion

			#region PR_ACCOUNT
			public class PR_ACCOUNT
			{
				public const string Name = "PR_ACCOUNT";	
				public static readonly DS.OID OID = Conversion.OID.FromString("0000000448CB7E1B27974AC1A8C28F6740E38338");
				public static readonly DS.TPropertyTag Tag = Conversion.PropertyTag.FromUInt32(0x3A00001E);
			}
			#endregion

			#region PR_GIVEN_NAME
			public class PR_GIVEN_NAME
			{
				public const string Name = "PR_GIVEN_NAME";	
				public static readonly DS.OID OID = Conversion.OID.FromString("00000004AECCC2C630B64E5CB8C9F992A89E3188");
				public static readonly DS.TPropertyTag Tag = Conversion.PropertyTag.FromUInt32(0x3A06001E);
			}
			#endregion

			#region PR_MIDDLE_NAME
			public class PR_MIDDLE_NAME
			{
				public const string Name = "PR_MIDDLE_NAME";	
				public static readonly DS.OID OID = Conversion.OID.FromString("0000000422E6A1C24E1145B8A947A442F3A59A6C");
				public static readonly DS.TPropertyTag Tag = Conversion.PropertyTag.FromUInt32(0x3A44001E);
			}
			#endregion

			#region PR_SURNAME
			public class PR_SURNAME
			{
				public const string Name = "PR_SURNAME";	
				public static readonly DS.OID OID = Conversion.OID.FromString("00000004A9BE1340A2C940398133A840A6875DDE");
				public static readonly DS.TPropertyTag Tag = Conversion.PropertyTag.FromUInt32(0x3A11001E);
			}
			#endregion

			#region PR_DISPLAY_NAME_PREFIX
			public class PR_DISPLAY_NAME_PREFIX
			{
				public const string Name = "PR_DISPLAY_NAME_PREFIX";	
				public static readonly DS.OID OID = Conversion.OID.FromString("0000000474708B521E5049BD8554D724B99D5D7A");
				public static readonly DS.TPropertyTag Tag = Conversion.PropertyTag.FromUInt32(0x3A45001E);
			}
			#endregion

			#region PR_NICKNAME
			public class PR_NICKNAME
			{
				public const string Name = "PR_NICKNAME";	
				public static readonly DS.OID OID = Conversion.OID.FromString("000000048FA3F9D8EDA14EF59B1DF4AD285A84DC");
				public static readonly DS.TPropertyTag Tag = Conversion.PropertyTag.FromUInt32(0x3A4F001E);
			}
			#endregion

			#region PR_HOME_TELEPHONE_NUMBER
			public class PR_HOME_TELEPHONE_NUMBER
			{
				public const string Name = "PR_HOME_TELEPHONE_NUMBER";	
				public static readonly DS.OID OID = Conversion.OID.FromString("0000000419F23A959B2040FAA17655922EEC1134");
				public static readonly DS.TPropertyTag Tag = Conversion.PropertyTag.FromUInt32(0x3A09001E);
			}
			#endregion

			#region PR_HOME_FAX_NUMBER
			public class PR_HOME_FAX_NUMBER
			{
				public const string Name = "PR_HOME_FAX_NUMBER";	
				public static readonly DS.OID OID = Conversion.OID.FromString("00000004CF4E558C37E0424D83E5B688A01CF60F");
				public static readonly DS.TPropertyTag Tag = Conversion.PropertyTag.FromUInt32(0x3A25001E);
			}
			#endregion

			#region PR_MOBILE_TELEPHONE_NUMBER
			public class PR_MOBILE_TELEPHONE_NUMBER
			{
				public const string Name = "PR_MOBILE_TELEPHONE_NUMBER";	
				public static readonly DS.OID OID = Conversion.OID.FromString("0000000486D24C21DBBF48A88CCFFB8B90AEB95B");
				public static readonly DS.TPropertyTag Tag = Conversion.PropertyTag.FromUInt32(0x3A1C001E);
			}
			#endregion

			#region PR_BUSINESS_FAX_NUMBER
			public class PR_BUSINESS_FAX_NUMBER
			{
				public const string Name = "PR_BUSINESS_FAX_NUMBER";	
				public static readonly DS.OID OID = Conversion.OID.FromString("0000000470D8305B48B64008A146ED4CC12CFC89");
				public static readonly DS.TPropertyTag Tag = Conversion.PropertyTag.FromUInt32(0x3A24001E);
			}
			#endregion

			#region PR_PAGER_TELEPHONE_NUMBER
			public class PR_PAGER_TELEPHONE_NUMBER
			{
				public const string Name = "PR_PAGER_TELEPHONE_NUMBER";	
				public static readonly DS.OID OID = Conversion.OID.FromString("0000000454A39423F70B43E38E2A903446464B1D");
				public static readonly DS.TPropertyTag Tag = Conversion.PropertyTag.FromUInt32(0x3A21001E);
			}
			#endregion

			#region PR_GENDER
			public class PR_GENDER
			{
				public const string Name = "PR_GENDER";	
				public static readonly DS.OID OID = Conversion.OID.FromString("000000043EC3122A969E4746931A2FE81C0E2772");
				/// <summary>
				/// The low word 0x0002 is the MAPI 16-bit integer type.
				/// </summary>
				public static readonly DS.TPropertyTag Tag = Conversion.PropertyTag.FromUInt32(0x3A4D0002);
			}
			#endregion

			#region PR_BIRTHDAY
			public class PR_BIRTHDAY
			{
				public const string Name = "PR_BIRTHDAY";	
				public static readonly DS.OID OID = Conversion.OID.FromString("00000004761B6D8ED284411F997C14D88F7B8A24");
				/// <summary>
				/// The low word 0x0040 is the MAPI time type. The two time tags built in
				/// OutboundMessage's static constructor use the same type code.
				/// </summary>
				public static readonly DS.TPropertyTag Tag = Conversion.PropertyTag.FromUInt32(0x3A420040);
			}
			#endregion
	
			#region Email1EmailAddress
			/// <summary>
			/// These email tags are parsed from hex strings with FromString rather than FromUInt32.
			/// Their Ids run from 0x9101 to 0x9109 in three groups: addresses, then address types,
			/// then display names. Slot n sits at 0x9100+n, +3 and +6. For example, Email2 uses
			/// 0x9102, 0x9105 and 0x9108.
			/// </summary>
			public  class Email1EmailAddress
			{
				public  const string Name					= "Email1EmailAddress";
				public static readonly DS.OID OID			= Conversion.OID.FromString("00000004363A0C97FC404DE6B2340F423438D38A");
				public static readonly DS.TPropertyTag Tag	= Conversion.PropertyTag.FromString("0x9101001E");
			}
			#endregion
	
			#region Email2EmailAddress
			public  class Email2EmailAddress
			{
				public  const string Name					= "Email2EmailAddress";
				public static readonly DS.OID OID			= Conversion.OID.FromString("00000004E2F486B732FC4860829728A5E752FA4B");
				public static readonly DS.TPropertyTag Tag	= Conversion.PropertyTag.FromString("0x9102001E");
			}
			#endregion
	
			#region Email3EmailAddress
			public  class Email3EmailAddress
			{
				public  const string Name					= "Email3EmailAddress";
				public static readonly DS.OID OID			= Conversion.OID.FromString("00000004B09C17172F1449178E98EF7A2D379BA3");
				public static readonly DS.TPropertyTag Tag	= Conversion.PropertyTag.FromString("0x9103001E");
			}
			#endregion

			#region Email1EmailAddressType
			public  class Email1EmailAddressType
			{
				public  const string Name					= "Email1EmailAddressType";
				public static readonly DS.OID OID			= Conversion.OID.FromString("00000004421FE3BD42C74FD99AB5B0AA80860C9D");
				public static readonly DS.TPropertyTag Tag	= Conversion.PropertyTag.FromString("0x9104001E");
			}
			#endregion
	
			#region Email2EmailAddressType
			public  class Email2EmailAddressType
			{
				public  const string Name					= "Email2EmailAddressType";
				public static readonly DS.OID OID			= Conversion.OID.FromString("0000000492E57F5997EB4CACAC434E1ED4B702DD");
				public static readonly DS.TPropertyTag Tag	= Conversion.PropertyTag.FromString("0x9105001E");
			}
			#endregion
	
			#region Email3EmailAddressType
			public  class Email3EmailAddressType
			{
				public  const string Name					= "Email3EmailAddressType";
				public static readonly DS.OID OID			= Conversion.OID.FromString("000000049020991AC26A4F84A1C39BF647128289");
				public static readonly DS.TPropertyTag Tag	= Conversion.PropertyTag.FromString("0x9106001E");
			}
			#endregion

			#region Email1DisplayName
			public  class Email1DisplayName
			{
				public  const string Name					= "Email1DisplayName";
				public static readonly DS.OID OID			= Conversion.OID.FromString("00000004DF111EC48ABC4C2FA6F2C97195B46645");
				public static readonly DS.TPropertyTag Tag	= Conversion.PropertyTag.FromString("0x9107001E");
			}
			#endregion
	
			#region Email2DisplayName
			public  class Email2DisplayName												
			{
				public  const string Name					= "Email2DisplayName";
				public static readonly DS.OID OID			= Conversion.OID.FromString("000000049821B0E1D54D48EFAE24F5FE1A9CB858");
				public static readonly DS.TPropertyTag Tag	= Conversion.PropertyTag.FromString("0x9108001E");
			}
			#endregion
	
			#region Email3DisplayName
			public  class Email3DisplayName
			{
				public  const string Name					= "Email3DisplayName";
				public static readonly DS.OID OID			= Conversion.OID.FromString("00000004FA0FF36108B64894AA98D5EDDD472FE8");
				public static readonly DS.TPropertyTag Tag	= Conversion.PropertyTag.FromString("0x9109001E");
			}
			#endregion

			#region DepartmentLocationString
			/// <summary>
			/// These four classes carry only a Tag, with no Name or OID. The field is static but
			/// not readonly, so any caller can reassign it at run time.
			/// </summary>
			public static class DepartmentLocationString
			{
				public static DS.TPropertyTag Tag			= Conversion.PropertyTag.FromString("0x6004001E");
			}
			#endregion 

			#region EncryptionProviders
			public static class EncryptionProviders
			{
				/// <summary>
				/// The type 0x101E is the multi-valued flag 0x1000 combined with the 8-bit string
				/// type 0x001E. The next two tags use the same type.
				/// </summary>
				public static DS.TPropertyTag Tag			= Conversion.PropertyTag.FromString("0x6001101E");
			}
			#endregion 

			#region EncryptionCertificatesIDs
			public static class EncryptionCertificatesIDs
			{
				public static DS.TPropertyTag Tag			= Conversion.PropertyTag.FromString("0x6002101E");
			}
			#endregion 

			#region DelegateAddreses
			public static class DelegateAddreses
			{
				public static DS.TPropertyTag Tag			= Conversion.PropertyTag.FromString("0x6003101E");
			}
			#endregion 
		}


		/// <summary>
		/// Each descriptor holds a property-set string, an Id written as "Id:" plus hex digits, a
		/// MAPI type code in decimal, and a MAPINameID built from these. Every entry uses the same
		/// Category string, so entries differ only by Id and Type.
		/// </summary>
		public static class NamedProperties
		{
			#region PidLidFileUnder
			public static class PidLidFileUnder
			{
				public static readonly string Category		= "MAPI.00062004-0000-0000-C000-000000000046";
				public static readonly string Name			= "Id:8005";
				/// <summary>
				/// 30 decimal is 0x1E, the same string type carried by fixed tags ending in 001E.
				/// </summary>
				public static readonly short Type			= 30;
				/// <summary>
				/// Static field initializers run in textual order. Category and Name must stay
				/// above this line, or the MAPINameID would be built from null strings.
				/// </summary>
				public static readonly MAPINameID MAPIName	= new MAPINameID(Category, MAPINameIDKind.MNID_ID, Name);
			}
			#endregion

			#region PidLidAddressBookProviderEmailList
			public static class PidLidAddressBookProviderEmailList
			{
				public static readonly string Category		= "MAPI.00062004-0000-0000-C000-000000000046";
				public static readonly string Name			= "Id:8028";
				/// <summary>
				/// 4099 is 0x1003, which is the multi-valued flag 0x1000 combined with the 32-bit
				/// integer type 0x0003.
				/// </summary>
				public static readonly short Type			= 4099;
				public static readonly MAPINameID MAPIName	= new MAPINameID(Category, MAPINameIDKind.MNID_ID, Name);
			}
			#endregion

			#region PidLidAddressBookProviderArrayType
			public static class PidLidAddressBookProviderArrayType
			{
				public static readonly string Category		= "MAPI.00062004-0000-0000-C000-000000000046";
				public static readonly string Name			= "Id:8029";
				/// <summary>
				/// 3 is the single-valued 32-bit integer type, without the multi-valued flag used
				/// by the entry above.
				/// </summary>
				public static readonly short Type			= 3;
				public static readonly MAPINameID MAPIName	= new MAPINameID(Category, MAPINameIDKind.MNID_ID, Name);
			}
			#endregion

			#region Email1EmailAddressOriginalEntryID
			public static class Email1EmailAddressOriginalEntryID
			{
				public static readonly string Category		= "MAPI.00062004-0000-0000-C000-000000000046";
				public static readonly string Name			= "Id:8085";
				/// <summary>
				/// 258 is 0x0102, the MAPI binary type. The other two original-entry-ID entries use
				/// it as well.
				/// </summary>
				public static readonly short Type			= 258;
				public static readonly MAPINameID MAPIName	= new MAPINameID(Category, MAPINameIDKind.MNID_ID, Name);
			}
			#endregion

			#region Email2EmailAddressOriginalEntryID
			public static class Email2EmailAddressOriginalEntryID
			{
				public static readonly string Category		= "MAPI.00062004-0000-0000-C000-000000000046";
				public static readonly string Name			= "Id:8095";
				public static readonly short Type			= 258;
				public static readonly MAPINameID MAPIName	= new MAPINameID(Category, MAPINameIDKind.MNID_ID, Name);
			}
			#endregion

			#region Email3EmailAddressOriginalEntryID
			public static class Email3EmailAddressOriginalEntryID
			{
				public static readonly string Category		= "MAPI.00062004-0000-0000-C000-000000000046";
				public static readonly string Name			= "Id:80A5";
				public static readonly short Type			= 258;
				public static readonly MAPINameID MAPIName	= new MAPINameID(Category, MAPINameIDKind.MNID_ID, Name);
			}
			#endregion

			#region Email1EmailAddressDisplayName
			/// <summary>
			/// The three email slots step their Ids by 0x10. Display names are 8080, 8090 and 80A0;
			/// original display names are 8084, 8094 and 80A4; original entry IDs are 8085, 8095
			/// and 80A5.
			/// </summary>
			public static class Email1EmailAddressDisplayName
			{
				public static readonly string Category		= "MAPI.00062004-0000-0000-C000-000000000046";
				public static readonly string Name			= "Id:8080";
				public static readonly short Type			= 30;
				public static readonly MAPINameID MAPIName	= new MAPINameID(Category, MAPINameIDKind.MNID_ID, Name);
			}
			#endregion

			#region Email2EmailAddressDisplayName
			public static class Email2EmailAddressDisplayName
			{
				public static readonly string Category		= "MAPI.00062004-0000-0000-C000-000000000046";
				public static readonly string Name			= "Id:8090";
				public static readonly short Type			= 30;
				public static readonly MAPINameID MAPIName	= new MAPINameID(Category, MAPINameIDKind.MNID_ID, Name);
			}
			#endregion

			#region Email3EmailAddressDisplayName
			public static class Email3EmailAddressDisplayName
			{
				public static readonly string Category		= "MAPI.00062004-0000-0000-C000-000000000046";
				public static readonly string Name			= "Id:80A0";
				public static readonly short Type			= 30;
				public static readonly MAPINameID MAPIName	= new MAPINameID(Category, MAPINameIDKind.MNID_ID, Name);
			}
			#endregion

			#region Email1EmailAddressOriginalDisplayName
			public static class Email1EmailAddressOriginalDisplayName
			{
				public static readonly string Category		= "MAPI.00062004-0000-0000-C000-000000000046";
				public static readonly string Name			= "Id:8084";
				public static readonly short Type			= 30;
				public static readonly MAPINameID MAPIName	= new MAPINameID(Category, MAPINameIDKind.MNID_ID, Name);
			}
			#endregion

			#region Email2EmailAddressOriginalDisplayName
			public static class Email2EmailAddressOriginalDisplayName
			{
				public static readonly string Category		= "MAPI.00062004-0000-0000-C000-000000000046";
				public static readonly string Name			= "Id:8094";
				public static readonly short Type			= 30;
				public static readonly MAPINameID MAPIName	= new MAPINameID(Category, MAPINameIDKind.MNID_ID, Name);
			}
			#endregion

			#region Email3EmailAddressOriginalDisplayName
			public static class Email3EmailAddressOriginalDisplayName
			{
				public static readonly string Category		= "MAPI.00062004-0000-0000-C000-000000000046";
				public static readonly string Name			= "Id:80A4";
				public static readonly short Type			= 30;
				public static readonly MAPINameID MAPIName	= new MAPINameID(Category, MAPINameIDKind.MNID_ID, Name);
			}
			#endregion

			#region Email3EmailAddress
			/// <summary>
			/// A class named Email3EmailAddress also exists under MailUser.Attributes. Only the
			/// enclosing class tells them apart, so references must be qualified.
			/// </summary>
			public static class Email3EmailAddress
			{
				public static readonly string Category		= "MAPI.00062004-0000-0000-C000-000000000046";
				public static readonly string Name			= "Id:80A3";
				public static readonly short Type			= 30;
				public static readonly MAPINameID MAPIName	= new MAPINameID(Category, MAPINameIDKind.MNID_ID, Name);
			}
			#endregion

			#region Email3AddrType
			public static class Email3AddrType
			{
				public static readonly string Category		= "MAPI.00062004-0000-0000-C000-000000000046";
				public static readonly string Name			= "Id:80A2";
				public static readonly short Type			= 30;
				public static readonly MAPINameID MAPIName	= new MAPINameID(Category, MAPINameIDKind.MNID_ID, Name);
			}
			#endregion

			#region Email2EmailAddress
			public static class Email2EmailAddress
			{
				public static readonly string Category		= "MAPI.00062004-0000-0000-C000-000000000046";
				public static readonly string Name			= "Id:8093";
				public static readonly short Type			= 30;
				public static readonly MAPINameID MAPIName	= new MAPINameID(Category, MAPINameIDKind.MNID_ID, Name);
			}
			#endregion

			#region Email2AddrType
			public static class Email2AddrType
			{
				public static readonly string Category		= "MAPI.00062004-0000-0000-C000-000000000046";
				public static readonly string Name			= "Id:8092";
				public static readonly short Type			= 30;
				public static readonly MAPINameID MAPIName	= new MAPINameID(Category, MAPINameIDKind.MNID_ID, Name);
			}
			#endregion

			#region EmailEmailAddress
			/// <summary>
			/// Ids 8083 here and 8082 in EmailAddrType line up with Email2's 8093 and 8092 and
			/// Email3's 80A3 and 80A2 under the same 0x10 step.
			/// </summary>
			public static class EmailEmailAddress
			{
				public static readonly string Category		= "MAPI.00062004-0000-0000-C000-000000000046";
				public static readonly string Name			= "Id:8083";
				public static readonly short Type			= 30;
				public static readonly MAPINameID MAPIName	= new MAPINameID(Category, MAPINameIDKind.MNID_ID, Name);
			}
			#endregion

			#region EmailAddrType
			public static class EmailAddrType
			{
				public static readonly string Category		= "MAPI.00062004-0000-0000-C000-000000000046";
				public static readonly string Name			= "Id:8082";
				public static readonly short Type			= 30;
				public static readonly MAPINameID MAPIName	= new MAPINameID(Category, MAPINameIDKind.MNID_ID, Name);
			}
			#endregion
		}
	}

	/// <summary>
	/// Holds the MAPI category identity and its single MessageClass attribute, in the same
	/// Name/OID/Tag shape used by MailUser.Attributes.
	/// </summary>
	public class MAPICategory
	{
		public static class Category
		{
			public const string Name = "JalmeZo.System.Messaging.MAPI.Category";
			public static readonly DS.OID OID = Conversion.OID.FromString("00000004A1E3523B88624F2083948BF21D7CC6A2");
		}

		public static class Attributes
		{
			#region MessageClass
			public static class MessageClass
			{
				public const string Name = "Message class";
				public static readonly DS.OID OID = Conversion.OID.FromString("000000043AA48078DB334CEAA97858E905CFA6C8");
				/// <summary>
				/// FromInt32 takes this value because it is below 0x80000000. Tags such as
				/// 0x9101001E or 0xA7800F00 do not fit an int literal, so those go through
				/// FromUInt32 or FromString.
				/// </summary>
				public static readonly DS.TPropertyTag Tag = Conversion.PropertyTag.FromInt32(0x001A001E);
			}
			#endregion
		}
	}

	/// <summary>
	/// Folder-level tags, some kept as outer static fields and some under Attributes. Attributes is
	/// a partial class whose two parts are declared in this class body.
	/// </summary>
	public class MessagesFolder
	{
		#region PR_CONTAINER_CONTENTS PR_FOLDER_CONTENTS
		public static readonly DS.TPropertyTag PR_CONTAINER_CONTENTS	= Conversion.PropertyTag.FromUInt32(0x360F1F00);	// Container content table: a content table containing the message objects owned by the container object.

		/// <summary>
		/// This value, 0x360E1F00, is identical to ObjectWithMessageFolders.PR_CONTAINER_HIERARCHY,
		/// so any comparison by tag value treats the two as equal. The Obsolete attribute makes
		/// every use produce a compiler warning.
		/// </summary>
		[Obsolete]
		public static readonly DS.TPropertyTag PR_FOLDER_CONTENTS		= Conversion.PropertyTag.FromUInt32(0x360E1F00);	// Folder contents: a content table containing the message objects owned by the folder object.
	
		public partial class Attributes
		{
			public class PR_CONTAINER_CONTENTS							// Container content table: a content table containing the message objects owned by the container object.
			{
				/// <summary>
				/// Copies the outer PR_CONTAINER_CONTENTS field, so both names yield the same tag.
				/// Reading this runs MessagesFolder's static initialization first.
				/// </summary>
				public static readonly DS.TPropertyTag Tag = MessagesFolder.PR_CONTAINER_CONTENTS;
				public static readonly string Name = "PR_CONTAINER_CONTENTS";
			}

			[Obsolete]
			public class PR_FOLDER_ASSOCIATED_CONTENTS					// Folder associated contents: a table of the folder's FAI messages.
			{
				public static readonly DS.TPropertyTag Tag = Conversion.PropertyTag.FromUInt32(0x36101F00);
				public static readonly string Name = "PR_FOLDER_ASSOCIATED_CONTENTS";
			}
		}
		#endregion

		#region PR_CONTAINER_CLASS
		public static readonly DS.TPropertyTag PR_CONTAINER_CLASS		= Conversion.PropertyTag.FromUInt32(0x3613001E);	// Container class: IPF. (MS Outlook class)

		public partial class Attributes
		{
			public class PR_FOLDER_XVIEWINFO_E							// Extended view information: A set of BLOBs that set the appearance and behavior of a given associated view of the folder.
			{
				/// <summary>
				/// The low word 0x0102 is the MAPI binary type, which matches the BLOB description.
				/// </summary>
				public static readonly DS.TPropertyTag Tag = Conversion.PropertyTag.FromUInt32(0x36E00102);
				public static readonly string Name = "PR_FOLDER_XVIEWINFO_E";
			}
		}
		#endregion

		public static readonly DS.TPropertyTag PR_EXTENDED_FOLDER_FLAGS	= Conversion.PropertyTag.FromUInt32(0x36DA0102);	// Extended folder flags: Information about the optional shared folder capabilities of a particular folder.

		/// <summary>
		/// CategoryOID and Category.OID are parsed from the same hex string in two separate calls.
		/// Editing one string without the other makes them disagree.
		/// </summary>
		public static readonly DS.OID CategoryOID = Conversion.OID.FromString("00000004F95D3682FBC2F40AA95F73AC97A35190");
		public class Category
		{
			public static readonly DS.OID OID	= Conversion.OID.FromString("00000004F95D3682FBC2F40AA95F73AC97A35190");
			public static readonly string Name	= "JalmeZo.System.Messaging.Messages folder";
		}
	}

	/// <summary>
	/// The new field hides MessagesFolder.CategoryOID, so the value returned depends on which class
	/// name the access uses. MessagesWastebasketFolder.Category still resolves to the inherited
	/// nested class, whose OID is the messages-folder value.
	/// </summary>
	public class MessagesWastebasketFolder : MessagesFolder
	{
		public static readonly new DS.OID CategoryOID = Conversion.OID.FromString("000000044F6C4EF6C3ED4B05816D39E44FC5470D");
	}

	/// <summary>
	/// Both classes are abstract and contain only static nested classes, so they serve purely as a
	/// namespace for object-level tags.
	/// </summary>
	public abstract class Object
	{
		public abstract class Attributes
		{
			#region PR_OBJECT_TYPE
			public static class PR_OBJECT_TYPE
			{
				public const string Name = "PR_OBJECT_TYPE";
				public static readonly DS.TPropertyTag Tag = Conversion.PropertyTag.FromInt32(0x0FFE0003);
			}
			#endregion

			#region PR_MESSAGE_RECIPIENTS
			public static class PR_MESSAGE_RECIPIENTS			// Recipients: a table that lists recipient attributes for any of the outgoing or incoming recipients of a given message.
			{
				public const string Name = "PR_MESSAGE_RECIPIENTS";
				/// <summary>
				/// Reads Message.PR_MESSAGE_RECIPIENTS when this class initializes, which forces
				/// Message's static initialization to run first.
				/// </summary>
				public static readonly DS.TPropertyTag Tag = Message.PR_MESSAGE_RECIPIENTS;
			}
			#endregion

			#region PR_SEARCH_KEY
			public static class PR_SEARCH_KEY
			{
				public const string Name = "PR_SEARCH_KEY";
				public static readonly DS.TPropertyTag Tag = Conversion.PropertyTag.FromInt32(0x300B0102);
			}
			#endregion

			public static class JalmeZoSpoolerAsyncSubmit			// BOOL
			{
				/// <summary>
				/// The Id is 0x65FE. Unlike its siblings, this class has no Name constant.
				/// </summary>
				public static readonly DS.TPropertyTag Tag = Conversion.PropertyTag.FromInt32(0x65FE000B);
			}
		}
	}

	/// <summary>
	/// Category identity for objects that carry addresses. Its two tags have consecutive Ids,
	/// 0xA780 and 0xA781. AddressHierarchyName names the hierarchy that AddressHierarchyTag refers
	/// to.
	/// </summary>
	public static class ObjectWithAddresses
	{
		public static readonly string		Name					= "JalmeZo.System.Messaging.Object with addresses";
		public static readonly DS.OID		CategoryOID				= Conversion.OID.FromString("00000004F64EAFFFAF6A49688845D564985D41BB");

		public static readonly DS.TPropertyTag DefaultAddressTag	= Conversion.PropertyTag.FromUInt32(0xA7800F00);
		public static readonly DS.TPropertyTag AddressHierarchyTag	= Conversion.PropertyTag.FromUInt32(0xA7811F00);

		public static readonly string AddressHierarchyName			= "Addresses";
	}

	public static class ObjectWithMessageFolders
	{
		public static readonly DS.OID CategoryOID = Conversion.OID.FromString("000000045098E44624EE47FD81CC6D13EC31DE02");
		/// <summary>
		/// This value is identical to the obsolete MessagesFolder.PR_FOLDER_CONTENTS, even though
		/// the two carry different names.
		/// </summary>
		public static readonly DS.TPropertyTag		PR_CONTAINER_HIERARCHY	= Conversion.PropertyTag.FromUInt32(0x360E1F00);			// Folder hierarchy: a hierarchy table containing any child folder objects of this folder object.
	
		public static class Category
		{
			public static readonly string Name = "JalmeZo.System.Messaging.Object with message folders";
		}
	}

	/// <summary>
	/// Adds outbound-specific tags to Message. The new modifier hides Message's CategoryOID and
	/// CategoryName, so the values returned depend on whether a caller names OutboundMessage or
	/// Message.
	/// </summary>
	public class OutboundMessage : Message
	{
		public static readonly new DS.OID		CategoryOID		= Conversion.OID.FromString("000000043C528DD98F594C4AA14317A933708D02");
		public static readonly new string		CategoryName		= "JalmeZo.System.Messaging.Outbound message";

		public static readonly DS.TPropertyTag	PR_IPM_SENTMAIL_ENTRYID				= Conversion.PropertyTag.FromInt32(0x35E40102);
		public static readonly DS.TPropertyTag	PR_IPM_SENTMAIL_SEARCH_KEY			= Conversion.PropertyTag.FromInt32(0x34130102);
		/// <summary>
		/// This field and the next have no initializer. The static constructor fills their Id and
		/// Type, so they are complete only after it has run.
		/// </summary>
		public  static readonly DS.TPropertyTag PR_MESSAGE_DELIVERY_TIME;
		public static readonly DS.TPropertyTag	PR_PROVIDER_SUBMIT_TIME;
		public static readonly DS.TPropertyTag	PR_DELETE_AFTER_SUBMIT				= Conversion.PropertyTag.FromInt32(0x0E01000B);				// Poslije slanja poruke obrisati?
		/// <summary>
		/// Built from two parts. 0x35E4 matches the Id of PR_IPM_SENTMAIL_ENTRYID above, so the two
		/// tags differ only in type code.
		/// </summary>
		public static readonly DS.TPropertyTag	PR_IPM_SENTMAIL_OID					=		   new DS.TPropertyTag(0x0F00, 0x35E4);		// Otvaranje RICH poruka iz SentItems ili Drafta

		/// <summary>
		/// These Ids are 0x8000 or above and their values exceed the int range, so they use
		/// FromUInt32. ReplyType ends in 0x0003, a 32-bit integer, and CreatedFromMailingTab ends
		/// in 0x000B, a boolean.
		/// </summary>
		public static readonly DS.TPropertyTag SendAccountUidTag				= Conversion.PropertyTag.FromUInt32(0x814F0F00);
		public static readonly DS.TPropertyTag LinkedMessageOID				    = Conversion.PropertyTag.FromUInt32(0x83000F00);
		public static readonly DS.TPropertyTag ReplyType						= Conversion.PropertyTag.FromUInt32(0x83010003);
		public static readonly DS.TPropertyTag CreatedFromMailingTab			= Conversion.PropertyTag.FromUInt32(0x3800000B);

		/// <summary>
		/// Runs once, after the field initializers and before any static member is used. It sets Id
		/// and Type separately for the two time tags: 0x0E06 and 0x0048, both with type 0x0040.
		/// </summary>
		static OutboundMessage()
		{
			PR_MESSAGE_DELIVERY_TIME.Id		= 0x0E06;
			PR_MESSAGE_DELIVERY_TIME.Type	= 0x0040;
			PR_PROVIDER_SUBMIT_TIME.Id		= 0x0048;
			PR_PROVIDER_SUBMIT_TIME.Type	= 0x0040;
		}
	}

	/// <summary>
	/// Category identity for the outbound messages folder. Unlike the other categories, its OID is
	/// a direct field while Category holds only the Name.
	/// </summary>
	public class OutboundMessagesFolder
	{
		public static readonly DS.OID CategoryOID			= Conversion.OID.FromString("000000041A35D3F88DD94C1B804ACC6777159FE7");
 		/// <summary>
 		/// Uses the two-part constructor with 0x1F00 and 0x1242, the same argument shape as
 		/// PR_IPM_SENTMAIL_OID, where the Id is the second argument.
 		/// </summary>
 		public  static readonly DS.TPropertyTag ActiveMessagesHierarchy	= new DS.TPropertyTag(0x1F00, 0x1242);

		public static class Category
		{
			public static readonly string Name = "JalmeZo.System.Messaging.Outbound messages folder";
		}
	}
	#endregion
}
