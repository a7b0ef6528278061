/*
 * Identifiers for the digital signature schema, grouped by kind: a user group, the categories of
 * signed objects, signatures and providers, the provider dictionary object, and the property tags
 * stored on those objects. OIDs are parsed from fixed hex strings, and tags are built from hex
 * strings or numeric literals. Six tags have no initializer and get their Id and Type in the
 * static constructor.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;


namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema
{
    public static class Groups
	{
		/// <summary>
		/// Unlike the other OIDs here, this field isn't readonly, so an assignment anywhere
		/// replaces it for every reader.
		/// </summary>
		public static DS.OID	DigitalSignatureLicensedUsers = OID.FromString("00000000FF8888D182D645C49E46FBF231D2ABF6");
	}



	public static class Categories
	{
		public static readonly DS.OID ObjectWithDigitalSignatures			=	OID.FromString("00000004CF0E81EBD0B44B7CA35B7130E6526609");
		public static readonly DS.OID ObjectDigitialSignature				=	OID.FromString("00000004F2D8682FBC2F40EC95F73AC57AB5080C");
		public static readonly DS.OID SingleFileObjectDigitialSignature	=	OID.FromString("00000004A3890A52FEDE4BDDAE0CBF5C513A82CF");

		public static readonly DS.OID DigitalSignatureProvider     = OID.FromString("000000046746F3323EFA41719C24685C64B2E2DF");
		public static readonly DS.OID ServerDigitalSignatureProvider     = OID.FromString("00000004DBDD69C833C14736BA05A02D80093C9E");

		
		/// <summary>
		/// Pairs the OID and full name of the provider dictionary's category; the dictionary object
		/// itself is Objects.ProvidersDictionary.
		/// </summary>
		public static class ProvidersDictionary
		{
			public static readonly DS.OID		Id	=	OID.FromString("00000004BD234F37C882415F83C5F23748C61487");
			public static readonly string	Name	=	"JalmeZo.System.Data.DigitalSignature.Digital signature provider dictionary";
		}
	}



	public static class Objects
	{
		public static readonly DS.OID ProvidersDictionary = OID.FromString("00000000DA9D0C6C98E84EEEB1546A50C47A7053");
	}



	public static class PropertyTags
	{
		public static readonly DS.TPropertyTag	ObjectDigitalSignatures;
		public static readonly DS.TPropertyTag	ObjectSignatureAuthor;
		public static readonly DS.TPropertyTag	SignedObjectAttributes;
		public static readonly DS.TPropertyTag	SignedObjectDisplayAttributes;
		public static readonly DS.TPropertyTag	SignedObject;
		public static readonly DS.TPropertyTag	Signature;

		// Общие свойства для провайдеров
		public static readonly DS.TPropertyTag	ProviderFilename								=	PropertyTag.FromString("0x8429001E");
		/// <summary>
		/// Two construction styles are mixed here: PropertyTag.FromString with a "0x"-prefixed hex
		/// string and PropertyTag.FromUInt32 with a u-suffixed literal, both yielding a
		/// DS.TPropertyTag.
		/// </summary>
		public static readonly DS.TPropertyTag	ProviderFilenameForEmailEncryptionAndSignature	=	PropertyTag.FromUInt32(0x842A001Eu);
		public static readonly DS.TPropertyTag	ProviderClassname								=	PropertyTag.FromString("0x8430001E");
		public static readonly DS.TPropertyTag	ProviderComponentsFolderName					=	PropertyTag.FromUInt32(0x843B001Eu);

		public static readonly DS.TPropertyTag	ServerProviderFilename							=	PropertyTag.FromString("0x8434001E");
		public static readonly DS.TPropertyTag	ServerProviderClassname							=	PropertyTag.FromString("0x8435001E");

		// Для ProvidersDictionary
		public static readonly DS.TPropertyTag  Providers										=	PropertyTag.FromString("0x84281F00");
		public static readonly DS.TPropertyTag  DefaultProvider									=	PropertyTag.FromString("0x84320F00");


		public static readonly DS.TPropertyTag	SignatureActingAuthor							= PropertyTag.FromString("0x46020F00");

		// Для SingleFilePackageObjectDigitalSignature
		public static readonly DS.TPropertyTag	StoreSignedFileAsSinglePackage					=	PropertyTag.FromUInt32(0xBFE9000B);
		public static readonly DS.TPropertyTag	StoreFileSignatureInSeparateFile				=	PropertyTag.FromUInt32(0xBFFA000B);



		/// <summary>
		/// Runs once before the class is first used, after the field initializers, and fills Id and
		/// Type of the six tags declared without initializer. Id is a short, so ids of 0x8000 and
		/// above are written as negative casts: 0x800F is 32783, and 32783 − 65536 = −32753.
		/// </summary>
		static PropertyTags()
		{
			ObjectDigitalSignatures.Id			=	(short)-32753;//0x800F
			ObjectDigitalSignatures.Type		=	7936;//0x1F00 Multi-Value TYPE_NAMED_PROPERTY_OID_STREAM

			ObjectSignatureAuthor.Id			=	(short)-32752;//0x8010
			ObjectSignatureAuthor.Type			=	3840;//0x0F00 OID TYPE_NAMED_PROPERTY_OID

			SignedObjectAttributes.Id			=	(short)-32750;//0x8012
			SignedObjectAttributes.Type			=	4126;//0x101E Multi-Value String TYPE_NAMED_PROPERTY_MULTI_STRING

			SignedObjectDisplayAttributes.Id	=	(short)-32748;//0x8014
			SignedObjectDisplayAttributes.Type	=	4126;//0x101E Multi-Value String TYPE_NAMED_PROPERTY_MULTI_STRING

			SignedObject.Id						=	(short)-32751;//0x8011
			SignedObject.Type					=	3840;//0x0F00 OID TYPE_NAMED_PROPERTY_OID

			Signature.Id						=	(short)-32749;//0x8013
			Signature.Type						=	258;//0x0102 Binary TYPE_NAMED_PROPERTY_STREAM
		}
	}
}
