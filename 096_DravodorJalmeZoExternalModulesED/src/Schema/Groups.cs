/*
 * Lists user groups by OID and also gives eight text name fields. Nothing in the code links a name
 * to an OID; they are paired only by similar field names. Groups that have no name field, such as
 * Administrators, can only be reached by OID from here.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;
using ASInterfaces = DS;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema
{
	public class Groups
	{
		/// <summary>
		/// These are consts, so each string is compiled into every referencing assembly; editing
		/// one needs those assemblies rebuilt before they see the change.
		/// </summary>
		public const string RegistersName = "USER_GROUP_REGISTERS";
		public const string CanSetResolutionName = "USER_GROUP_RESOLUTION_AUTHORS";
		public const string MonitorsName = "USER_GROUP_MONITOR";
		/// <summary>
		/// Unlike the other name constants, this is a readable phrase rather than an upper-case
		/// identifier, and it has to be matched exactly as written.
		/// </summary>
		public const string VisersName = "Authority to sign documents";
		public const string CloseDocumentsName = "USER_GROUP_DOCUMENT_CLOSERS";
		public const string SpecialDocumentEditingRightsName = "USER_GROUP_SPECIAL_DOCUMENT_EDITING_RIGHTS";
		public const string UserGroupSendTaskBehalfAnotherPersonName = "USER_GROUP_SEND_TASKS_BEHALF_ANOTHER_PERSON";


		public static readonly ASInterfaces.OID Registers = OID.FromString( "000000006A5CC072C96A4B689929D3D956180E82" );	//регистраторы
		public static readonly ASInterfaces.OID CanPrepareResolution = OID.FromString( "000000000B12D94C9E1D49789EA76D9CBA6A29A2" );	//могут формировать резолюции и поручения
		public static readonly ASInterfaces.OID CanSetResolution = OID.FromString( "00000000876EEB09AD114D1B82E0F09C49F14257" );	//могут выставлять резолюции
		public static readonly ASInterfaces.OID ExecutionOperators = OID.FromString( "00000000C818583B8ABF4D9CA713F641023118FE" );	//исполнители
		/// <summary>
		/// A static readonly field rather than a const, so it is read at run time; it sits next to
		/// the ExecutionOperators OID that its name follows.
		/// </summary>
		public static readonly string ExecutionOperatorsGroupName = "Execution operators";
		public static readonly ASInterfaces.OID Monitors = OID.FromString( "00000000295114624D6C44C5BA35BDAE9704D339" );	//мониторы
		public static readonly ASInterfaces.OID Visers = OID.FromString( "00000000F7EA4B2FFE1841D7B2D59EF8A40D979B" );	//визеры
		public static readonly ASInterfaces.OID CloseDocuments = OID.FromString( "0000000040FA6BC765684C0E82FD81CBBA578738" );	//могут закрывать документы
		public static readonly ASInterfaces.OID SpecialDocumentEditingRights = OID.FromString( "00000000450D23A17AAC411CA855D82712606964" );	//Особые права на редактирование документов
		public static readonly ASInterfaces.OID Administrators = OID.FromString( "00000000CADBC63081D64738B9D90B3DF455760E" );	//администраторы
		/// <summary>
		/// The OIDs from here down have no text name field beside them.
		/// </summary>
		public static readonly ASInterfaces.OID UserGroupDistributionList = OID.FromString( "000000043DDD368199314B64925BD2BE4FFFA8FE" ); //Группа адресатов, которым разрешено отсылать сообщения большим группам пользователей

		public static readonly ASInterfaces.OID UserGroupCorrectionPeriodInTasks = OID.FromString( "00000004DF708F357843432281EE6708899806A0" ); //Пользователи могут корректировать сроки исполнения, поручений
		public static readonly ASInterfaces.OID UserGroupSendTaskBehalfAnotherPerson = OID.FromString( "00000004F7EB7FBE17FE4DA696259AB58C6499A2" ); //Пользователи могут отправлять поручения от имени других
	}
}
