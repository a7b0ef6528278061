using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema
{
	/// <summary>
	/// 00000004DC832B8D 3D7240F9 A9868FBD B880F04E
	/// OID категории справочника обращений получателей
	/// </summary>
	public class CitizensRequests_Dictionary
	{
		/// <summary>
		/// Name and CategoryId together identify the dictionary of recipients' requests. Keep them
		/// in step.
		/// </summary>
		public const string Name = "JalmeZo.EDMS.Citizens requests.Dictionary";
		public static DS.OID CategoryId = Converters.OID.FromString ("00000004DC832B8D3D7240F9A9868FBDB880F04E");
	}
	/// <summary>
	/// 0000000493A8D568 57D54C54 B423CA8D 0B9B50EA
	/// OID категории справочника типов обращений получателей
	/// </summary>
	public class CitizensRequests_Dictionary_RequestTypes
	{
		/// <summary>
		/// Category of the request types dictionary. It is distinct from
		/// CitizensRequests_RequestType, which is the category of the entries themselves.
		/// </summary>
		public const string Name = "JalmeZo.EDMS.Citizens requests.Dictionary.Request Types";
		public static DS.OID CategoryId = Converters.OID.FromString ("0000000493A8D56857D54C54B423CA8D0B9B50EA");
	}
	/// <summary>
	/// 00000004 72F753D1 FCE5400292DC7FB2666C8689
	/// OID категории представления справочника кодификаторов обращений получателей
	/// </summary>
	public class CitizensRequests_ViewDictionary_Codifier
	{
		/// <summary>
		/// This is the view category of the codifier dictionary. It is not the dictionary category
		/// itself, which is CitizensRequests_Dictionary_Codifiers.
		/// </summary>
		public const string Name = "JalmeZo.EDMS.Citizens requests.View dictionary.Codifier";
		public static DS.OID CategoryId = Converters.OID.FromString ("0000000472F753D1FCE5400292DC7FB2666C8689");
	}
	/// <summary>
	/// 000000041D4B3FB2 A85E4E24 BF8723755EBFABD1
	/// OID категории справочника кодификаторов обращений получателей
	/// </summary>
	public class CitizensRequests_Dictionary_Codifiers
	{
		/// <summary>
		/// Category of the codifiers dictionary. The view of it is a separate category,
		/// CitizensRequests_ViewDictionary_Codifier.
		/// </summary>
		public const string Name = "JalmeZo.EDMS.Citizens requests.Dictionary.Codifiers";
		public static DS.OID CategoryId = Converters.OID.FromString ("000000041D4B3FB2A85E4E24BF8723755EBFABD1");
	}
	/// <summary>
	/// 00000004C420D641 2073437D 87F40686D005BFB6
	/// OID категории справочника типов обращений кодировки НПА
	/// </summary>
	public class CitizensRequests_Dictionary_RequestResults
	{
		/// <summary>
		/// Category of the request results dictionary. Its entries use
		/// CitizensRequests_RequestResult.
		/// </summary>
		public const string Name = "JalmeZo.EDMS.Citizens requests.Dictionary.Request Results";
		public static DS.OID CategoryId = Converters.OID.FromString ("00000004C420D6412073437D87F40686D005BFB6");
	}
	/// <summary>
	/// 00000004DB8C8D8F 58664A89 996DD878 8C14D9D8
	/// OID категории справочника типов видов обращений
	/// </summary>
	public class CitizensRequests_Dictionary_RequestForms
	{
		/// <summary>
		/// Category of the request forms dictionary. Its entries use CitizensRequests_RequestForm.
		/// </summary>
		public const string Name = "JalmeZo.EDMS.Citizens requests.Dictionary.Request Forms";
		public static DS.OID CategoryId = Converters.OID.FromString ("00000004DB8C8D8F58664A89996DD8788C14D9D8");
	}
	/// <summary>
	/// 000000047E4FC25A 5FD94D2C 8ABBEB6B BF8AAC54
	/// OID категории справочника типов видов обращений
	/// </summary>
	public class CitizensRequests_Dictionary_RequestCharacteristics
	{
		/// <summary>
		/// Category of the request characteristics dictionary. Its entries use
		/// CitizensRequests_CharacteristicType.
		/// </summary>
		public const string Name = "JalmeZo.EDMS.Citizens requests.Dictionary.Request Characteristics";
		public static DS.OID CategoryId = Converters.OID.FromString ("000000047E4FC25A5FD94D2C8ABBEB6BBF8AAC54");
	}
}
