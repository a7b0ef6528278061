/*
 * Collects the OIDs of the EDMS reference dictionaries and of fixed records inside some of them,
 * so code can point at a dictionary or at a known entry without looking it up by text. Top-level
 * fields identify whole dictionaries. Each nested class puts the record identifiers of one
 * dictionary under Records, and two of them also carry their own DictionaryOID. ASInterfaces is
 * only an alias for DS, so ASInterfaces.OID is the same type written elsewhere as DS.OID. Every
 * value is parsed from its literal before the class that declares it is first used.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;
using ASInterfaces = DS;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema
{
	/// <summary>
	/// Holds only static members: dictionary identifiers are reached as Dictionaries.Name, and
	/// record identifiers as Dictionaries.Group.Records.Name.
	/// </summary>
	public class Dictionaries
	{
		/// <summary>
		/// The bare OID resolves to the imported converter type because Dictionaries declares no
		/// member named OID; adding such a member would change what this name binds to on every
		/// line below.
		/// </summary>
		public static readonly ASInterfaces.OID ContactPersons = OID.FromString( "000000007C859E03057E448EB38906F29A1B7CEF" ); //контактные лица
		public static readonly ASInterfaces.OID ServiceDictionary = OID.FromString( "000000001C37AE706A104708BF75AED7BE4B0501" ); //словарь организаций-получателей служебного отправления
		public static readonly ASInterfaces.OID KorrespondentsDictionary = OID.FromString( "000000001BF41792DCE04348A5A4367D8BABD435" ); //словарь корреспондентов
		public static readonly ASInterfaces.OID TaskTypesDictionary = OID.FromString( "000000006C12B282CE774005AF906621837EF6F6" ); //Словарь типов поручений
		public static readonly ASInterfaces.OID DigitalSignatureTypesDictionary = OID.FromString( "00000000990344D85B064BCEB5977A6E5358BDB4" ); //словарь типов ЭЦП
		/// <summary>
		/// From here on the field names end in DictionaryOID, while the earlier ones do not; both
		/// kinds are ASInterfaces.OID values set the same way.
		/// </summary>
		public static readonly ASInterfaces.OID OutgoingLetterTypeDictionaryOID = OID.FromString( "00000000707DF1AC9BE54681801D50A9DA4931FA" ); //словарь видов исходящих писем
		public static readonly ASInterfaces.OID IncomingLetterTypeDictionaryOID = OID.FromString( "000000009981B6D45CD74DCCB0BFAECA37603C1D" ); //Словарь типов входящих корреспонденций
		public static readonly ASInterfaces.OID ActivityTypeDictionaryOID = OID.FromString( "00000000B1F8B545A17B492780B6997C5E0F442B" );//Словарь тпиов мероприятий
		public static readonly ASInterfaces.OID WarrantTypesDictionaryOID = OID.FromString( "000000003B9C96286ECE4102836294C4B186FDF4" ); //Словарь видов доверенностей
		public static readonly ASInterfaces.OID PermissionDictionaryOID = OID.FromString( "00000000AE3B524702344C49840F1F22CB3BD7BF" ); //Словарь Видов полномочий
		public static readonly ASInterfaces.OID OrdersTypesDictionaryOID = OID.FromString( "00000000AACD53F3D75E4E508850F07743E65EE3" ); //Словарь Видов приказов
		public static readonly ASInterfaces.OID NormativeDocumentTypesDictionaryOID = OID.FromString( "00000000701A95E8DF5A4E178CDCA6336EC5B704" ); //Словарь Видов нормативных докуметнов
		public static readonly ASInterfaces.OID PositionTypesDictionaryOID = OID.FromString( "0000000083F024A8D8E54DF7AF0FE7B971DF545E" ); //Словарь Видов должностей
		public static readonly ASInterfaces.OID ProtocolDictionaryOID = OID.FromString( "00000000D007415864C44AFFAD8020F29D688940" ); //Словарь ВИдов протоколов
		public static readonly ASInterfaces.OID PointingTypesDictionaryOID = OID.FromString( "0000000035420B6D01454C97A42E575CB32C7BED" ); //Словарь Видов поручений
		public static readonly ASInterfaces.OID SecurityDictionaryOID = OID.FromString( "00000000BEDD86BD4056475DAC06ABA933CAC3AF" ); //Словарь Видов Видов степени защиты информации
		public static readonly ASInterfaces.OID DocumentMarksDictionaryOID = OID.FromString( "00000000297EDCD855644348A424DE38CCE8EC75" ); //Словарь Пометок документов
		public static readonly ASInterfaces.OID FoundationPreparationDocumentDictionaryOID = OID.FromString( "000000006DCA079146364B2286ED852A6580055C" ); //Словарь Видов документов, служащих основанием
		public static readonly ASInterfaces.OID ResultOfDecisionDictionaryOID = OID.FromString( "00000000A8034F9B1CDC4B87B14179D0B94AE368" ); //Словарь Видов решения
		public static readonly ASInterfaces.OID DocumentStatusDictionaryOID = OID.FromString( "0000000018BB71E3FBA0489F9E4E7CD7C29285EA" ); //Словарь Видов статусов
		public static readonly ASInterfaces.OID DocumentSubjectsDictionaryOID = OID.FromString( "00000000F88E38F0498D41C98452AD7576BF5559" ); //Словарь Видов тематики документов
		public static readonly ASInterfaces.OID NomenklatureDictionaryOID = OID.FromString( "00000000A5558F3F2B1E497BA7D9F1814649EAB7" ); //Словарь Номенклатуры дел

		// Способ доставки документа
		public static class DeliveryType
		{
			/// <summary>
			/// The delivery method dictionary's own identifier, kept in the same class as its
			/// record identifiers so both are reached through DeliveryType.
			/// </summary>
			public static ASInterfaces.OID DictionaryOID = OID.FromString( "0000000413029F3B71BA486CB075073541F30F13" );
			/// <summary>
			/// Nine record identifiers, fixed at compile time; a record added to the dictionary
			/// later has no field here.
			/// </summary>
			public static class Records
			{
				public static ASInterfaces.OID EMailOID = OID.FromString( "00000004C594931C52704C5D8740521679E849DF" );	//e_mail
				public static ASInterfaces.OID RegisteredMailOID = OID.FromString( "00000004ECA79AE4CCBA4F37B6EDC33BA9A7F3AE" );	//заказная корреспонденция
				public static ASInterfaces.OID CourierOID = OID.FromString( "000000047D672DD5AF434206BD56C6AC33EC8FED" );	//курьер
				public static ASInterfaces.OID NaughtyOID = OID.FromString( "00000004A3910C1096DA4151AF15A7B682014D58" );	//трусца
				public static ASInterfaces.OID MailOID = OID.FromString( "00000004BDE69F2B620C45A5A84439E92F1B1E22" );	//почта
				/// <summary>
				/// SpecialCommunicationOID and FeldegersCommunicationOID are different values, so a
				/// comparison against one never matches the other.
				/// </summary>
				public static ASInterfaces.OID SpecialCommunicationOID = OID.FromString( "00000004848AFD8A626B408A86720F5DC7C5A15B" );	//фельдъегерская связь
				public static ASInterfaces.OID TelephonographOID = OID.FromString( "00000004267C4050440448FDB518C20D80FB38BF" );	//телефонограф
				public static ASInterfaces.OID FaxOID = OID.FromString( "00000004024B22095DE545519D04232649A7996F" );	//факсимильная связь
				public static ASInterfaces.OID FeldegersCommunicationOID = OID.FromString( "00000004BBDE6F9879C64C79B11C3EC34C0F4913" );	//Фельдегерская связь
			}
		}

		// На какое устройство отправить ответ
		public static class HowToAnswer
		{
			/// <summary>
			/// The reply channel dictionary's own identifier, laid out beside its records as in
			/// DeliveryType.
			/// </summary>
			public static ASInterfaces.OID DictionaryOID = OID.FromString( "0000000040F2CCDCEA664A6BB74FC6406FB66AD8" );
			/// <summary>
			/// Only two records are named here; any other entry of this dictionary has no field.
			/// </summary>
			public static class Records
			{
				public static ASInterfaces.OID ByMailOID = OID.FromString( "00000000FEE15D1F07F241FA9339419953E32782" );	//По почте
				public static ASInterfaces.OID ElectronicResponseOID = OID.FromString( "000000000D38586488A34F08944637D37AA08BD4" );	//Электронный ответ
			}
		}

		// Тип входящего письма
		public static class IncomingLetterType
		{
			/// <summary>
			/// Unlike DeliveryType and HowToAnswer, this class declares no DictionaryOID, so code
			/// that needs the dictionary itself must take its identifier from outside this class.
			/// </summary>
			public static class Records
			{
				/// <summary>
				/// Ten letter-type records, each a separate OID with nothing in the code relating
				/// one to another; supporting a new type in code means adding a field here.
				/// </summary>
				public static ASInterfaces.OID AppealComplaintOID = OID.FromString( "00000000502C5BC0044C4FD38483146D2DAD66BA" );
				public static ASInterfaces.OID IncomingLetterOID = OID.FromString( "00000000D3C9F02170FF4C0BAE6A5A3BDE96F073" );
				public static ASInterfaces.OID ExtractFromTheProtocolOID = OID.FromString( "00000000AB9FACF9ED104FED8599ADEB66B7EB96" );
				public static ASInterfaces.OID MemorandumOfUnderstandingOID = OID.FromString( "0000000046AC2F7B6E7145D1A60F4DE340AD17F9" );
				public static ASInterfaces.OID QueryOID = OID.FromString( "000000004D3321991D0648658DC5B719358C551F" );
				public static ASInterfaces.OID InformationOID = OID.FromString( "00000000CA50A6D2BC9342B889ECF8927586EA3F" );
				public static ASInterfaces.OID PresidentsOrderOID = OID.FromString( "000000002C39B932A60441A4B0872593DDFBFE0F" );
				public static ASInterfaces.OID CourtSummonsOID = OID.FromString( "00000000F27AE97EC684407C96C04606C0F1F8AB" );
				public static ASInterfaces.OID TelephoneMessageOID = OID.FromString( "00000000A46F36BFAE9943B7BFE5C0CDC95241C4" );
				public static ASInterfaces.OID FaxMessageOID = OID.FromString( "00000000E69584E5014F4B0689B5407CE0E596B5" );
			}
		}

		// Типы доверенностей
		public static class WarrantTypes
		{
			/// <summary>
			/// Names a single record but keeps the same Records layout, so the path reads
			/// Dictionaries.WarrantTypes.Records.SimpleOID like the other groups.
			/// </summary>
			public static class Records
			{
				public static ASInterfaces.OID SimpleOID = OID.FromString( "00000000CFA35D32D5B74DFFBFEDDE76C3E3235E" );
			}
		}

		/// <summary>
		/// Three record identifiers under the same Records layout; as in the other record-only
		/// groups, no DictionaryOID is declared.
		/// </summary>
		public static class SecurityTypes
		{
			public static class Records
			{
				public static ASInterfaces.OID BankSecrecyOID = OID.FromString( "00000000D8057E313E95473889A0364976964B5C" );
				public static ASInterfaces.OID ForOfficialUseOnlyOID = OID.FromString( "0000000058C1631ED9CA419CB020B2C84F4A52BE" );
				public static ASInterfaces.OID TradeSecretOID = OID.FromString( "00A46C8D7D6E871E7308AEFA8D056C8F6AF6ABE9" );
			}
		};

		// Результат решения
		public static class ResultOfDecision
		{
			/// <summary>
			/// Four outcome records; an outcome not listed here cannot be referred to through this
			/// class.
			/// </summary>
			public static class Records
			{
				public static ASInterfaces.OID UnderConsiderationOID = OID.FromString( "000000003744F6FB264040B7B779E8B9DCB64FBF" );
				public static ASInterfaces.OID NotDecidedOID = OID.FromString( "0000000097CE0F2224FE4CE2AEE74E20EC3FAEA0" );
				public static ASInterfaces.OID ResolvedOID = OID.FromString( "000000003843B2CAEE45452D977F1B070F73AA7D" );
				public static ASInterfaces.OID PartiallyResolvedOID = OID.FromString( "00000000E740F2209B3040BE92DAB45AC5676FEF" );
			}
		};

		// Словарь Видов статусов
		public static class DocumentStatus
		{
			/// <summary>
			/// Three status records with no DictionaryOID beside them; a status missing from this
			/// list has no field to compare against.
			/// </summary>
			public static class Records
			{
				public static ASInterfaces.OID ActionPausedOID = OID.FromString( "000000005AE3D6CF91A64B459B3090444DEFD613" );
				public static ASInterfaces.OID ActiveOID = OID.FromString( "000000008A6D58C67A2B47718D82B7903C384A71" );
				public static ASInterfaces.OID InactiveOID = OID.FromString( "000000009943C5045EF84E338269DF8ABF263691" );
			}
		};
	}
}
