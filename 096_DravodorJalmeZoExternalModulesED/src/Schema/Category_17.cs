using System;

using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema
{
	/// <summary>
	/// 00000004A390A7A9 6DBD430C 8960894A 91E9EE20
	/// Категория Параметры регистрации документа
	/// </summary>
	public class DocumentRegistrationSettings
	{
		/// <summary>
		/// Every class in this file pairs a unique category name with its OID. Both must match the
		/// category as stored, so change them together.
		/// </summary>
		public const string Name = "JalmeZo.Business logic.Document registration settings";
		public static DS.OID CategoryId = Converters.OID.FromString ("00000004A390A7A96DBD430C8960894A91E9EE20");
	}
	/// <summary>
	/// 00000004BB4BCDF4BACE4FD0B03F2D3FF239FEB5
	/// Категория Подразделение Документооборот.
	/// </summary>
	public class Department_EDMS
	{
		/// <summary>
		/// Document management extension of a department. Autoregistration settings are a separate
		/// category, Department_EDMS_Autoregistration.
		/// </summary>
		public const string Name = "JalmeZo.Business logic.Department.EDMS";
		public static DS.OID CategoryId = Converters.OID.FromString ("00000004BB4BCDF4BACE4FD0B03F2D3FF239FEB5");
	}
	/// <summary>
	/// 00000004 1B9C888C 970F4C3F AE1889B9 78C6D1B6
	/// Категория Пользователь АС Документооборот
	/// </summary>
	public class User_Subsystem
	{
		/// <summary>
		/// User extension for the document management subsystem. Task and project user extensions
		/// are the separate classes further down.
		/// </summary>
		public const string Name = "JalmeZo.Business logic.User.Subsystem";
		public static DS.OID CategoryId = Converters.OID.FromString ("000000041B9C888C970F4C3FAE1889B978C6D1B6");
	}
	/// <summary>
	/// 00000004 AF6D713F 4AEB4690 AFB539FA 48E5308C
	/// Категория Работа с задачами. Для них описаны специализированные списки и формы.
	/// </summary>
	public class TaskSubsystem
	{
		/// <summary>
		/// Category of objects handled as tasks, for which dedicated lists and forms exist.
		/// </summary>
		public const string Name = "JalmeZo.Business logic.Task Subsystem";
		public static DS.OID CategoryId = Converters.OID.FromString ("00000004AF6D713F4AEB4690AFB539FA48E5308C");
	}
	/// <summary>
	/// 00000004 76191B5F 36D449AB 81BC2CCD 0FEDBE10
	/// Категория Типы задач.
	/// </summary>
	public class TaskSubsystem_TaskType
	{
		/// <summary>
		/// Category of task type records. The dictionary that holds them is
		/// TaskSubsystem_TaskTypeDictionary.
		/// </summary>
		public const string Name = "JalmeZo.Business logic.Task Subsystem.Task Type";
		public static DS.OID CategoryId = Converters.OID.FromString ("0000000476191B5F36D449AB81BC2CCD0FEDBE10");
	}

	/// <summary>
	/// Категория Отложенные.
	/// </summary>
	public class TaskSubsystem_DelayedTask
	{
	}

	/// <summary>
	/// Категория Метка задач.
	/// </summary>
	public class TaskSubsystem_TaskMark
	{
	}

	/// <summary>
	/// Dictionary holding the TaskSubsystem_TaskType records.
	/// </summary>
	public class TaskSubsystem_TaskTypeDictionary
	{
		public const string Name = "JalmeZo.Business logic.Task Subsystem.Task Type dictionary";
		/// <summary>
		/// Parsed on first use of the class, like the other CategoryId fields.
		/// </summary>
		public static DS.OID CategoryId = Converters.OID.FromString ("0000000449F8750F97404F0C8BF511FCA864EBBA");
	}

	public class TaskSubsystem_TaskMarkDictionary
	{
	}
	/// <summary>
	/// OID категории "JalmeZo.Business logic.Project Subsystem" - дополнительные поля для категории "Проект документа"
	/// 00000004 86550 8A2 60 E1 4264 BD65554F460964F4
	/// </summary>
	public class ProjectSubsystem
	{
		/// <summary>
		/// Adds extra fields to the "document project" category.
		/// </summary>
		public const string Name = "JalmeZo.Business logic.Project Subsystem";

		public static DS.OID CategoryId = Converters.OID.FromString ("00000004865508A260E14264BD65554F460964F4");
	}
	/// <summary>
	/// 00000004E9132FFE F35B4916 80778786 DABAB102
	/// </summary>
	public class ProjectSubsystem_DesignedDocumentType
	{
		/// <summary>
		/// Category describing which document type a project produces.
		/// </summary>
		public const string Name = "JalmeZo.Business logic.Project Subsystem.Designed document type";
		public static DS.OID CategoryId = Converters.OID.FromString ("00000004E9132FFEF35B491680778786DABAB102");
	}
	/// <summary>
	/// 00000004 2715E49D F4D14A4F 8CB917EC 07B58E43
	/// </summary>
	public class ProjectSubsystem_DesignedDocumentType_ParentDocumentType
	{
		/// <summary>
		/// Links a designed document type to its parent document type.
		/// </summary>
		public const string Name = "JalmeZo.Business logic.Project Subsystem.Designed document type.Parent document type";
		public static DS.OID CategoryId = Converters.OID.FromString ("000000042715E49DF4D14A4F8CB917EC07B58E43");
	}
	/// <summary>
	/// 00000004 AB34F2E1 E4404A5A 9BA5E35A A9F5D504
	/// </summary>
	public class ProjectSubsystem_CreatedDocumentTypesDictionary
	{
		/// <summary>
		/// Dictionary of document types that a project can create.
		/// </summary>
		public const string Name = "JalmeZo.Business logic.Project Subsystem.Created document types dictionary";
		public static DS.OID CategoryId = Converters.OID.FromString ("00000004AB34F2E1E4404A5A9BA5E35AA9F5D504");
	}
	/// <summary>
	/// 00000004 DAB0FABE 277B4995 BBC3387C 0EE97F08
	/// </summary>
	public class User_WorkTasks_Subsystem
	{
		/// <summary>
		/// Имя категории
		/// </summary>
		public const string Name = "JalmeZo.EDMS.WorkTask.Employee";
		/// <summary>
		/// Идентификатор категории
		/// </summary>
		public static DS.OID CategoryId = Converters.OID.FromString ("00000004DAB0FABE277B4995BBC3387C0EE97F08");
	}

	/// <summary>
	/// User extension for the task subsystem. It is distinct from User_WorkTasks_Subsystem, whose
	/// name is "JalmeZo.EDMS.WorkTask.Employee".
	/// </summary>
	public class User_TaskSubsystem
	{
		public const string Name = "JalmeZo.Business logic.User.Task Subsystem";
		public static DS.OID CategoryId = Converters.OID.FromString ("00000004414C9B6FB2EB47C8A804609FEABFF3D5");
	}
	/// <summary>
	/// 00000004 C2052FF8 48EE4A87 8DC59372 615D2C43
	/// </summary>
	public class User_ProjectSubsystem
	{
		/// <summary>
		/// User extension for the project subsystem.
		/// </summary>
		public const string Name = "JalmeZo.Business logic.User.Project Subsystem";
		public static DS.OID CategoryId = Converters.OID.FromString ("00000004C2052FF848EE4A878DC59372615D2C43");
	}
	/// <summary>
	/// 00000004D0D27B04 0E584567 B9CB56DF 8E2156FF
	/// Категория Служебная папка.
	/// </summary>
	public class ServiceFolder
	{
		/// <summary>
		/// Category of service folders.
		/// </summary>
		public const string Name = "JalmeZo.Business logic.Service folder";
		public static DS.OID CategoryId = Converters.OID.FromString ("00000004D0D27B040E584567B9CB56DF8E2156FF");
	}
	/// <summary>
	/// 00000004821A8BDA 72B74A00 94F60144 7E2E7180
	/// Дополнительное параметры для типа документа.
	/// Параметры устанавливаются администратором и определяют права на редактирование документов  (логика доступа) в различных сферах документооборота.
	/// </summary>
	public class DocumentType_PhaseRoleSettings
	{
		/// <summary>
		/// Administrator-set per document type. It governs editing rights in the different areas of
		/// document flow.
		/// </summary>
		public const string Name = "JalmeZo.Business logic.Document type.PhaseRoleSettings";
		public static DS.OID CategoryId = Converters.OID.FromString ("00000004821A8BDA72B74A0094F601447E2E7180");
	}
	/// <summary>
	/// 00000004 9866A72B 21544E23 A9FFBCF6 51399053
	/// Настройка видимости имен документов в рамках типов документов
	/// </summary>
	public class DocumentType_DisplayNameFormatting
	{
		/// <summary>
		/// Controls how document names are displayed within a document type.
		/// </summary>
		public const string Name = "JalmeZo.Business logic.Document type.Display name formatting";
		public static DS.OID CategoryId = Converters.OID.FromString ("000000049866A72B21544E23A9FFBCF651399053");
	}
	/// <summary>
	/// 00000004 1EAF6697 17F849BF 9572B93E 8C9D766D
	/// Данная категория определяет тип документа исполняемым. Может как сама по себе, так и наследоваться другими категориями.
	/// </summary>
	public class DocumentTemplate_Executable
	{
		/// <summary>
		/// Marks a document type as executable. It can be used on its own or inherited by other
		/// categories.
		/// </summary>
		public const string Name = "JalmeZo.Business logic.Document template.Executable";
		public static DS.OID CategoryId = Converters.OID.FromString ("000000041EAF669717F849BF9572B93E8C9D766D");
	}
	/// <summary>
	/// 00000004E45760E2 A0C24FE1 98E6D8B8 6B65551B
	/// Категория «Контролируемый исполнением документ». Тип документа исполняемый, обязательно наличие в наследовании от категории «Исполняемый шаблон документа».
	/// </summary>
	public class ExecutionControllableDocument
	{
		/// <summary>
		/// A document type in this category must also inherit DocumentTemplate_Executable.
		/// </summary>
		public const string Name = "JalmeZo.Business logic.Execution controllable document";
		public static DS.OID CategoryId = Converters.OID.FromString ("00000004E45760E2A0C24FE198E6D8B86B65551B");
	}
	/// <summary>
	/// OID категории "JalmeZo.Business logic.Объект с меткой"
	/// 00000004C76BFE6C55E5 4620BDBE580C9978 0B36
	/// </summary>
	public class DocumentWithMark
	{
		/// <summary>
		/// Category of objects that carry a mark.
		/// </summary>
		public const string Name = "JalmeZo.Business logic.Document with mark";
		public static DS.OID CategoryId = Converters.OID.FromString ("00000004C76BFE6C55E54620BDBE580C99780B36");
	}
	/// <summary>
	/// 00000004 16E4BD37 8BFB423E B95870DA 3DB2BB51
	/// Папка объектов
	/// </summary>
	public class Folder
	{
		/// <summary>
		/// Generic object folder category.
		/// </summary>
		public const string Name = "JalmeZo.Business logic.Folder";
		public static DS.OID CategoryId = Converters.OID.FromString ("0000000416E4BD378BFB423EB95870DA3DB2BB51");
	}
	/// <summary>
	/// 00000004 CDFF7C2F A36E4555 8347001C 7A1A81F3
	/// Содержит описание персоны. Наследует категории "JalmeZo.Категория объекта с уникальным именем" и "ContactPerson".
	/// Этот OID дублирует категорию JalmeZo.Business logic.Human который в настоящий момент указывает на категорию персоны по которой описаны объекты КУ. Этот ID будет использоваться для категории персоны как единой для всех объектов. 
	/// </summary>
	public class Human
	{
		/// <summary>
		/// The single person category, meant to be shared by all objects. It inherits
		/// ObjectWithUniqueName and ContactPerson.
		/// </summary>
		public const string Name = "JalmeZo.Business logic.Human";
		public static DS.OID CategoryId = Converters.OID.FromString ("00000004CDFF7C2FA36E45558347001C7A1A81F3");
	}
	/// <summary>
	/// 000000046C0E2F02 E59C47DB B9DAC3EF 17B2E86F
	/// </summary>
	public class EDMS_ObjectWithState
	{
		/// <summary>
		/// Category for objects that carry a state.
		/// </summary>
		public const string Name = "JalmeZo.EDMS.Object with state";
		public static DS.OID CategoryId = Converters.OID.FromString ("000000046C0E2F02E59C47DBB9DAC3EF17B2E86F");
	}
	/// <summary>
	/// 000000045C65ABB3 3992450B B83AD15A B1A3A321
	/// </summary>
	public class EDMS_DigitalSignature_DSTypesDictionary
	{
		/// <summary>
		/// Dictionary of digital signature types. Its entries use EDMS_DigitalSignature_DSType.
		/// </summary>
		public const string Name = "JalmeZo.EDMS.DigitalSignature.DS types dictionary";
		public static DS.OID CategoryId = Converters.OID.FromString ("000000045C65ABB33992450BB83AD15AB1A3A321");
	}
	/// <summary>
	/// 000000040BF4CCF7 5E7045388F879A7309C508B4
	/// </summary>
	public class EDMS_DigitalSignature_DSType
	{
		/// <summary>
		/// Category of a single digital signature type record.
		/// </summary>
		public const string Name = "JalmeZo.EDMS.DigitalSignature.DSType";
		public static DS.OID CategoryId = Converters.OID.FromString ("000000040BF4CCF75E7045388F879A7309C508B4");
	}
	/// <summary>
	/// 0000000434163264 E54E4927 9AC0B840 CF836256
	/// </summary>
	public class EDMS_DigitalSignature_ObjectDigitialSignature
	{
		/// <summary>
		/// This is the EDMS-level signature category. DigitialSignature_ObjectDigitialSignature
		/// below is a separate system-level category with its own OID.
		/// </summary>
		public const string Name = "JalmeZo.EDMS.DigitalSignature.Object digitial signature";
		public static DS.OID CategoryId = Converters.OID.FromString ("0000000434163264E54E49279AC0B840CF836256");
	}
	/// <summary>
	/// 00000004F2D8682F BC2F40EC 95F73AC5 7AB5080C
	/// </summary>
	public class DigitialSignature_ObjectDigitialSignature
	{
		/// <summary>
		/// System-level signature category. Do not confuse it with the EDMS one above.
		/// </summary>
		public const string Name = "JalmeZo.System.Data.Digitial signature.Object digitial signature";
		public static DS.OID CategoryId = Converters.OID.FromString ("00000004F2D8682FBC2F40EC95F73AC57AB5080C");
	}
	/// <summary>
	/// 00000004 CF0E81EB D0B44B7C A35B7130 E6526609
	/// </summary>
	public class DigitalSignature_ObjectWithDigitalSignatures
	{
		/// <summary>
		/// Category of objects that hold a set of digital signatures.
		/// </summary>
		public const string Name = "JalmeZo.System.Data.DigitalSignature.Object with digital signatures";
		public static DS.OID CategoryId = Converters.OID.FromString ("00000004CF0E81EBD0B44B7CA35B7130E6526609");
	}
	/// <summary>
	/// 00000004 86EA897B ED24435F 92808607 E1653F57
	/// </summary>
	public class ObjectWithUniqueName
	{
		/// <summary>
		/// Base category for objects whose name must be unique.
		/// </summary>
		public const string Name = "JalmeZo.System.Data.Object with unique name";
		public static DS.OID CategoryId = Converters.OID.FromString ("0000000486EA897BED24435F92808607E1653F57");
	}
	/// <summary>
	/// 00000004 86593891 5D5C48D9 8E3EB6A6 82FF6BA2
	/// Служебная категория, на базе которой создаются другие категории
	/// </summary>
	public class Category
	{
		/// <summary>
		/// Base from which other categories are built. Inside the WorkTask namespace, the name
		/// Category resolves to the nested WorkTask.Category instead, so refer to this one by its
		/// full name there.
		/// </summary>
		public const string Name = "JalmeZo.System.Category";
		public static DS.OID CategoryId = Converters.OID.FromString ("00000004865938915D5C48D98E3EB6A682FF6BA2");
	}
	/// <summary>
	/// Категория "исходящий документ"
	/// Используется для отправки или хранения документов, кроме писем, для которых определена категория "исходящие письма"
	/// 00000004 21EC357D 0B884660 A9C37A55 73E0A81C
	/// </summary>
	public class CA_OutgoingDocumentType
	{
		/// <summary>
		/// For outgoing documents other than letters. Outgoing letters use CA_OutgoingLetter.
		/// </summary>
		public const string Name = "Dravodor.Document.CA.OutgoingDocumentType";
		public static DS.OID CategoryId = Converters.OID.FromString ("0000000421EC357D0B884660A9C37A5573E0A81C");
	}
	/// <summary>
	/// Категория "входящий документ". Используется для приема и хранения входящих документов, кроме писем, для которых определена категория "входящие письма"
	/// 00000004 E4B732EB 7EAA4E5E 8DB57C26 1B0EE273
	/// </summary>
	public class CA_IncomingDocumentType
	{
		/// <summary>
		/// For incoming documents other than letters. Incoming letters use CA_IncomingLetter.
		/// </summary>
		public const string Name = "Dravodor.Document.CA.IncomingDocumentType";
		public static DS.OID CategoryId = Converters.OID.FromString ("00000004E4B732EB7EAA4E5E8DB57C261B0EE273");
	}
	/// <summary>
	/// Категория "Тип обращения" (папка)	
	/// 00000004 D86BD7A1 3F4D4F93 8C47DC62 C15EA5DF
	/// </summary>
	public class CitizensRequests_RequestType
	{
		/// <summary>
		/// Folder category for request types.
		/// </summary>
		public const string Name = "JalmeZo.EDMS.Citizens requests.Request Type";
		public static DS.OID CategoryId = Converters.OID.FromString ("00000004D86BD7A13F4D4F938C47DC62C15EA5DF");
	}
	/// <summary>
	/// Категория "Гриф секретности" (справочник)	
	/// 00000004 D11B78F8 600F44FF 89D351D6 5E7C98CA
	/// </summary>
	public class SB_SecurityType
	{
		/// <summary>
		/// Dictionary of security classification marks.
		/// </summary>
		public const string Name = "Dravodor.JalmeZo.SB.SecurityType";
		public static DS.OID CategoryId = Converters.OID.FromString ("00000004D11B78F8600F44FF89D351D65E7C98CA");
	}
	/// <summary>
	/// Категория Ответ (папка документов)
	/// 00000004 5B3AC2B7 B2044C00 B4296172 14EBE037
	/// </summary>
	public class CA_OutgoingLetter
	{
		/// <summary>
		/// Reply letters, kept as a document folder.
		/// </summary>
		public const string Name = "Dravodor.Document.CA.OutgoingLetter";
		public static DS.OID CategoryId = Converters.OID.FromString ("000000045B3AC2B7B2044C00B429617214EBE037");
	}
	/// <summary>
	/// Категория Вид документа (папка списка)
	/// 00000004 7FA25634 AC3D4740 BC4DC932 0BE511D0
	/// </summary>
	public class CA_NoteType
	{
		/// <summary>
		/// Document kind, kept as a list folder.
		/// </summary>
		public const string Name = "Dravodor.Document.CA.NoteType";
		public static DS.OID CategoryId = Converters.OID.FromString ("000000047FA25634AC3D4740BC4DC9320BE511D0");
	}
	/// <summary>
	/// Категория Входящее письмо (папка документов)
	/// 00000004 64E9942A D4944EF7 B8BEA52E 080C8F9E
	/// </summary>
	public class CA_IncomingLetter
	{
		/// <summary>
		/// Incoming letters, kept as a document folder.
		/// </summary>
		public const string Name = "Dravodor.Document.CA.IncomingLetter";
		public static DS.OID CategoryId = Converters.OID.FromString ("0000000464E9942AD4944EF7B8BEA52E080C8F9E");
	}
	/// <summary>
	/// Категория Поручение (папка документов)
	/// 00000004 2F0D8352 BF654462 978A19CD E7886081
	/// </summary>
	public class CA_Task
	{
		/// <summary>
		/// Assignments, kept as a document folder.
		/// </summary>
		public const string Name = "Dravodor.Document.CA.Task";
		public static DS.OID CategoryId = Converters.OID.FromString ("000000042F0D8352BF654462978A19CDE7886081");
	}
	/// <summary>
	/// Категория "Заявка" (папка)
	/// 00000004 F6FE4FD9 A7784A6A 833E8B07 B1D1CB9C
	/// </summary>
	public class CitizensRequests_Request
	{
		/// <summary>
		/// Request folder category.
		/// </summary>
		public const string Name = "JalmeZo.EDMS.Citizens requests.Request";
		public static DS.OID CategoryId = Converters.OID.FromString ("00000004F6FE4FD9A7784A6A833E8B07B1D1CB9C");
	}
	/// <summary>
	/// Категория Регистрационная карточка
	/// 00000004 1B819947 AB994564 871EE9C8 4C524C53
	/// </summary>
	public class CitizensRequests_Codifier
	{
		public const string Name = "JalmeZo.EDMS.Citizens requests.Codifier";
		/// <summary>
		/// Record of the codifiers dictionary, held alongside the category id. Unlike CategoryId,
		/// it is readonly.
		/// </summary>
		public static readonly DS.OID CodifiersDictionary = Converters.OID.FromString ("00000000CE51975878614A849F2415B9E415A6FC");
		/// <summary>
		/// Category of the registration card.
		/// </summary>
		public static DS.OID CategoryId = Converters.OID.FromString ("000000041B819947AB994564871EE9C84C524C53");
	}
	/// <summary>
	/// Категория Контактные данные лица		
	/// 00000004 D8431A31 B6FF4D51 8B3F051F 21FEEB72
	/// </summary>
	public class ContactPerson
	{
		public const string Name = "Dravodor.JalmeZo.ContactPerson";
		/// <summary>
		/// Contact details of a person. It is inherited by Human.
		/// </summary>
		public static DS.OID CategoryId = Converters.OID.FromString ("00000004D8431A31B6FF4D518B3F051F21FEEB72");
	}
	/// <summary>
	/// Категория Контрагент		
	/// 00000004 932EC7D4 3BFC4047 B950D723 7834FA7C
	/// </summary>
	public class Kontragent
	{
		public const string Name = "Dravodor.Document.Kontragent";
		/// <summary>
		/// Counterparty category.
		/// </summary>
		public static DS.OID CategoryId = Converters.OID.FromString ("00000004932EC7D43BFC4047B950D7237834FA7C");
	}
	/// <summary>
	/// Категория "Документ" для дополнительных полей в Форме внутреннего письма, Форме резолюции, Форме служебной записки, Форме заявки
	/// 00000004 02B904AD BC2D40D6 9E3469D3 89B9E355
	/// </summary>
	public class Document11608359
	{
		public const string Name = "IPM.Dravodor.Document.11608359";
		/// <summary>
		/// Extra fields used on the internal letter, resolution, memo and request forms.
		/// </summary>
		public static DS.OID CategoryId = Converters.OID.FromString ("0000000402B904ADBC2D40D69E3469D389B9E355");
	}
	/// <summary>
	/// 00000004 E9050133 E2F94889 8DBAB3CE 787D1E18
	/// Категория содержит ряд полей (Клас, ERD, Пояснительная записка, ...). Использующтся при формировании резолюции
	/// </summary>
	public class SB_Pologennya
	{
		public const string Name = "JalmeZo.EDMS.Document.Position";
		/// <summary>
		/// Fields used when a resolution is formed.
		/// </summary>
		public static DS.OID CategoryId = Converters.OID.FromString ("00000004E9050133E2F948898DBAB3CE787D1E18");
	}
	/// <summary>
	/// Категория "Справочник видов документов(без проекта). "
	/// 00000004 C49003F8 DA33449C A869C29A 784ECF89
	/// </summary>
	public class Document11621406
	{
		public const string Name = "IPM.Dravodor.Document.11621406";
		/// <summary>
		/// Dictionary of document kinds that have no project.
		/// </summary>
		public static DS.OID CategoryId = Converters.OID.FromString ("00000004C49003F8DA33449CA869C29A784ECF89");
	}
	/// <summary>
	/// Категория "Справочник видов документов, имеющих действие. "
	/// 00000004 8CD89403 7FC64F91 93E46982 5188A180
	/// </summary>
	public class Document11636281
	{
		public const string Name = "IPM.Dravodor.Document.11636281";
		/// <summary>
		/// Dictionary of document kinds that have an action.
		/// </summary>
		public static DS.OID CategoryId = Converters.OID.FromString ("000000048CD894037FC64F9193E469825188A180");
	}
	/// <summary>
	/// Категория "Выражение веб-поиска"
	/// 00000004 0BD9F4CE 45E74825 BF7D4370 2BE50683
	/// </summary>
	public class WebSearchDescription
	{
		public const string Name = "Dravodor.Document.WebSearchDescription";
		/// <summary>
		/// Category of a stored web search expression.
		/// </summary>
		public static DS.OID CategoryId = Converters.OID.FromString ("000000040BD9F4CE45E74825BF7D43702BE50683");
	}
	/// <summary>
	/// 00000004 447F775A 5AF64BF4 80DEC723 D9D87662
	/// </summary>
	public class RegistrationRecord
	{
		public const string Name = "JalmeZo.Business logic.Registration record";
		/// <summary>
		/// Category of registration records.
		/// </summary>
		public static DS.OID CategoryId = Converters.OID.FromString ("00000004447F775A5AF64BF480DEC723D9D87662");
	}
	/// <summary>
	/// 00000004 F6B192A2 8C9F41D6 BEA3AD2A 87593B65
	/// </summary>
	public class EDMS_ResultOfDecision
	{
		public const string Name = "JalmeZo.Business logic.EDMS.Result of decision";
		/// <summary>
		/// Category holding the result of a decision.
		/// </summary>
		public static DS.OID CategoryId = Converters.OID.FromString ("00000004F6B192A28C9F41D6BEA3AD2A87593B65");
	}
	/// <summary>
	/// 00000004DA50465D 2B404AFF 888F0C83 B349435E
	/// OID категории справочника типов результатов обращений
	/// </summary>
	public class CitizensRequests_RequestResult
	{
		public const string Name = "JalmeZo.EDMS.Citizens requests.Request Result";
		/// <summary>
		/// Category of request result entries.
		/// </summary>
		public static DS.OID CategoryId = Converters.OID.FromString ("00000004DA50465D2B404AFF888F0C83B349435E");
	}
	/// <summary>
	/// Категория "Справочник видов обращений получателей
	/// 00000004 3C95680323014BDFA2722FB3063B5F35
	/// </summary>
	public class Document1118141109
	{
		public const string Name = "IPM.Dravodor.Document.1118141109";
		/// <summary>
		/// Dictionary of recipients' request kinds.
		/// </summary>
		public static DS.OID CategoryId = Converters.OID.FromString ("000000043C95680323014BDFA2722FB3063B5F35");
	}
	/// <summary>
	/// 00000004 19D9EBD9 117149FD 857FBB54 E35515BB
	/// Категория описывает служебное письмо, желательно ей пользоваться (в вн.прикладных назначениях)
	/// </summary>
	public class CA_OutgoingInternal
	{
		public const string Name = "JalmeZo.EDMS.Document.Internal letter";
		/// <summary>
		/// Preferred category for internal service letters.
		/// </summary>
		public static DS.OID CategoryId = Converters.OID.FromString ("0000000419D9EBD9117149FD857FBB54E35515BB");
	}
	/// <summary>
	/// 00000004AFD88F3F 5635494BBDD00953925CFCD6
	/// Категория электронного сообщения
	/// Разработчик должен обратить внимание, что категория IPM.Note является категорией полноценного отправляемого сообщения, документ, созданный по этой категории, никогда не исполняется автоматически, потому, при отправке на задачу, следует использовать категорию вставляемого сообщения IPM.Note.Inline.JalmeZo (0x00000004F9E5361D A3BB4F39 8CF07A00 ED081770)
	/// </summary>
	public class IPM_Note
	{
		public const string Name = "IPM.Note";
		/// <summary>
		/// A document in this category is never executed automatically. When sending to a task, use
		/// the inline message category named in the summary instead.
		/// </summary>
		public static DS.OID CategoryId = Converters.OID.FromString ("00000004AFD88F3F5635494BBDD00953925CFCD6");
	}
	/// <summary>
	/// Категория "Статус"(члены справочника)
	/// 00000004 3DBE6440 290E41FF 8834BCE2 8FBAB820
	/// </summary>
	public class SB_Status
	{
		public const string Name = "Dravodor.Document.SB.Status";
		/// <summary>
		/// Status entries, as dictionary members.
		/// </summary>
		public static DS.OID CategoryId = Converters.OID.FromString ("000000043DBE6440290E41FF8834BCE28FBAB820");
	}
	/// <summary>
	/// Категория "Форма обращения" (папка)
	/// 00000004 B7728D7B 7910406A 93DC637C 289844DF
	/// </summary>
	public class CitizensRequests_RequestForm
	{
		public const string Name = "JalmeZo.EDMS.Citizens requests.Request Form";
		/// <summary>
		/// Folder category for request forms.
		/// </summary>
		public static DS.OID CategoryId = Converters.OID.FromString ("00000004B7728D7B7910406A93DC637C289844DF");
	}
	/// <summary>
	/// Категория "Characteristic Type" (папка)
	/// 00000004 2DD054AE 1E6049F3 B8CE9749 FEB5CD4A
	/// </summary>
	public class CitizensRequests_CharacteristicType
	{
		public const string Name = "JalmeZo.EDMS.Citizens requests.Characteristic Type";
		/// <summary>
		/// Folder category for characteristic types.
		/// </summary>
		public static DS.OID CategoryId = Converters.OID.FromString ("000000042DD054AE1E6049F3B8CE9749FEB5CD4A");
	}
	/// <summary>
	/// 00000004 0FBE4410 D68148B0 960B36E4 D7985172
	/// Категория "Качество"(члены справочника)
	/// </summary>
	public class CA_Quality
	{
		public const string Name = "Dravodor.Document.CA.Quality";
		/// <summary>
		/// Quality entries, as dictionary members.
		/// </summary>
		public static DS.OID CategoryId = Converters.OID.FromString ("000000040FBE4410D68148B0960B36E4D7985172");
	}
	/// <summary>
	/// 00000004 00000000 00020000 00000000 00000000
	/// Категория содержащая поля категории Object
	/// 00000000-0000-0000-0002-000000000000
	/// </summary>
	public class Object
	{
		/// <summary>
		/// Inside this namespace the bare name Object binds to this class, not to System.Object.
		/// Use the keyword object, or System.Object, when the base type is meant.
		/// </summary>
		public const string Name = "JalmeZo.System.Object";
		public static DS.OID CategoryId = Converters.OID.FromString ("0000000400000000000200000000000000000000");
	}
	/// <summary>
	/// 00000004 05737 2B5 35F3 40EF 8838 F83FDA87273B
	/// </summary>
	public class Messaging_ObjectWithAttachedFile
	{
		public const string Name = "JalmeZo.System.Messaging.Object with attached file";
		/// <summary>
		/// Category for objects with an attached file.
		/// </summary>
		public static DS.OID CategoryId = Converters.OID.FromString ("00000004057372B535F340EF8838F83FDA87273B");
	}
	/// <summary>
	/// OID категории "JalmeZo.Business logic.Department.EDMS.Autoregistration"
	/// 00000004 1A181FE9 522B48F2 83FCBA0D D4EECD44
	/// </summary>
	public class Department_EDMS_Autoregistration
	{
		public const string Name = "JalmeZo.Business logic.Department.EDMS.Autoregistration";
		/// <summary>
		/// Autoregistration settings of a department.
		/// </summary>
		public static DS.OID CategoryId = Converters.OID.FromString ("000000041A181FE9522B48F283FCBA0DD4EECD44");
	}
	/// <summary>
	/// OID категории "JalmeZo.EDMS.Hidden document information"
	/// 00000004 B0A4688D 46C14D90 9CA2F17E DCCF5988
	/// </summary>
	public class EDMS_HiddenDocumentInformation
	{
		public const string Name = "JalmeZo.EDMS.Hidden document information";
		/// <summary>
		/// Category for hidden document information.
		/// </summary>
		public static DS.OID CategoryId = Converters.OID.FromString ("00000004B0A4688D46C14D909CA2F17EDCCF5988");
	}

	/// <summary>
	/// 00000004 B2114FF1 12FB4FFF 9E958E12 7C4C4112
	/// </summary>
	public class TypeActivity
	{
		public const string Name = "Dravodor.Document.CA.TypeActivity";
		/// <summary>
		/// Category of activity types.
		/// </summary>
		public static DS.OID CategoryId = Converters.OID.FromString ("00000004B2114FF112FB4FFF9E958E127C4C4112");
	}
	/// <summary>
	/// Категория "JalmeZo.System.Task.Recurrent tasks.Recurrent.EDMS"
	/// 00000004 1FA78FEB 8E344922 843BF594 43D26A29
	/// </summary>
	public class RecurrentEDMS
	{
		public const string Name = "JalmeZo.System.Task.Recurrent tasks.Recurrent.EDMS";
		/// <summary>
		/// EDMS recurrent task category.
		/// </summary>
		public static DS.OID CategoryId = Converters.OID.FromString ("000000041FA78FEB8E344922843BF59443D26A29");
	}
	/// <summary>
	/// 00000004 B7E96A3D DCED4AA0 960E38FD 29A18D14
	/// Категория плановой задачи Документооборот.
	/// </summary>
	public class EDMSNotificationsTask
	{
		public const string Name = "JalmeZo.EDMS.Notifications task";
		/// <summary>
		/// Category of the EDMS scheduled notifications task.
		/// </summary>
		public static DS.OID CategoryId = Converters.OID.FromString ("00000004B7E96A3DDCED4AA0960E38FD29A18D14");
		/// <summary>
		/// The task record itself, as distinct from its category above.
		/// </summary>
		public static DS.OID TaskID = Converters.OID.FromString ("0000000002DFD173C5E24752ACFDFA7CE97EDC3F");
	}
	/// <summary>
	/// Категория "Базовая точка (JalmeZo.EDMS.Routes.Base point)"
	/// 00000004 938A81D2 898E46C2 8B2F65CD BDAD47F6
	/// </summary>
	public class EDMS_Routes_BasePoint
	{
		public const string Name = "JalmeZo.EDMS.Routes.Base point";
		/// <summary>
		/// Base category of route points. The vise and execution points below specialise it.
		/// </summary>
		public static DS.OID CategoryId = Converters.OID.FromString ("00000004938A81D2898E46C28B2F65CDBDAD47F6");
	}
	/// <summary>
	/// Категория "Точка согласования (JalmeZo.EDMS.Routes.Vise point)"
	/// 00000004 FC1D9BA5 3A414754 A2E746F6 EBD58EE4
	/// </summary>
	public class EDMS_Routes_VisePoint
	{
		public const string Name = "JalmeZo.EDMS.Routes.Vise point";
		/// <summary>
		/// Approval point of a route.
		/// </summary>
		public static DS.OID CategoryId = Converters.OID.FromString ("00000004FC1D9BA53A414754A2E746F6EBD58EE4");
	}
	/// <summary>
	/// Категория "Точка исполнения (JalmeZo.EDMS.Routes.Execution point)"
	/// 00000004 EFC624C5 F7FA477F A2DA5E38 7127383D
	/// </summary>
	public class EDMS_Routes_ExecutionPoint
	{
		public const string Name = "JalmeZo.EDMS.Routes.Execution point";
		/// <summary>
		/// Execution point of a route.
		/// </summary>
		public static DS.OID CategoryId = Converters.OID.FromString ("00000004EFC624C5F7FA477FA2DA5E387127383D");
	}

	/// <summary>
	/// Категория "JalmeZo.EDMS.Routes.Copy reference point"
	/// 00000004 FED24EDC 1D9945A0 AA50A334 29B63FAD
	/// </summary>
	public class EDMS_Routes_CopyReferencePoint
	{
		public const string Name = "JalmeZo.EDMS.Routes.Copy reference point";
		/// <summary>
		/// This member is spelled CategoryID, unlike the CategoryId used elsewhere, so references
		/// must use this exact spelling.
		/// </summary>
		public static DS.OID CategoryID = Converters.OID.FromString ("00000004FED24EDC1D9945A0AA50A33429B63FAD");
	}

	/// <summary>
	/// 00000000 ABF7E181 1E7C48C1 99045 9C8B524E 283
	/// </summary>
	public class TaskSubsystem_Folder
	{
		/// <summary>
		/// Object id of the task subsystem folder. It is not a category id.
		/// </summary>
		public static DS.OID OID = Converters.OID.FromString ("00000000ABF7E1811E7C48C1990459C8B524E283");
	}

	/// <summary>
	/// Категория типовых текстов.
	/// </summary>
	public class TypicalText
	{
		#region ns
		/// <summary>
		/// Группы типовых текстов.
		/// </summary>
		public class Groups
		{
			#region ns

			/// <summary>
			/// Группа "Текст в задачи".
			/// 00000000 F52BE6C2 24674 2DF 9A935BBD 7B045ED9
			/// </summary>
			public class Task
			{
				/// <summary>
				/// Group record for texts inserted into tasks.
				/// </summary>
				public static DS.OID ID = Converters.OID.FromString ("00000000F52BE6C2246742DF9A935BBD7B045ED9");
			}

			/// <summary>
			/// Группа "Текст в резолюцию".
			/// 00000000 D769B8E7 C3904526 A1AC90FA 9607EC88
			/// </summary>
			public class Resolution
			{
				/// <summary>
				/// Group record for texts inserted into resolutions.
				/// </summary>
				public static DS.OID ID = Converters.OID.FromString ("00000000D769B8E7C3904526A1AC90FA9607EC88");
			}
			#endregion
		}
		#endregion
	}

	/// <summary>
	/// Trigger object ids, grouped by the document kind they serve.
	/// </summary>
	public class Triger
	{
		public class IncomingLetter
		{
			/// <summary>
			/// '0000000044BFB515 C1194E5E 9527BA53 FA211B0B'
			/// '{44BFB515-C119-4E5E-9527-BA53FA211B0B}'
			/// </summary>
			public static DS.OID OID = Converters.OID.FromString ("0000000044BFB515C1194E5E9527BA53FA211B0B");
		}
	}

	/// <summary>
	/// 0000000417B77C59 8C7943F1 9A329131 9D279CBC
	/// OID категории "JalmeZo.EDMS.WorkTask"
	/// </summary>
	namespace WorkTask
	{
		/// <summary>
		/// Ids and property tags of work task objects. Its nested Category hides the outer
		/// Schema.Category within this scope.
		/// </summary>
		public class WorkTask
		{
			#region ns
			/// <summary>
			/// Перечень категорий плановых задач.
			/// </summary>
			public class Category
			{
				/// <summary>
				/// OID категории "JalmeZo.EDMS.WorkTask"
				/// 00000004 17B77C59 8C7943F1 9A329131 9D279CBC
				/// </summary>
				public static DS.OID Id = Converters.OID.FromString ("0000000417B77C598C7943F19A3291319D279CBC");
				/// <summary>
				/// Уникальнюе имя категории "JalmeZo.EDMS.WorkTask"
				/// </summary>
				public static readonly string UniqueName = "JalmeZo.EDMS.WorkTask";
			}
			#endregion

			#region nested
			/// <summary>
			/// Перечень добавленных атрибутов категории.
			/// </summary>
			public class Attributes
			{

				/// <summary>
				/// Автор задачи. Атрибут определяет автора плановой задачи.
				/// 0x50870F00
				/// </summary>
				public static readonly DS.TPropertyTag Author =
						Converters.PropertyTag.FromUInt32 (0x50870F00);
				/// <summary>
				/// Дата окончания (Фактическая установка срока окончания работ по задаче).
				/// 0x50A60040
				/// </summary>
				public static readonly DS.TPropertyTag DateFinishDeadlineReal =
						Converters.PropertyTag.FromUInt32 (0x50A60040);
				/// <summary>
				/// Содержимый документ. 0x8065001E
				/// </summary>
				public static readonly DS.TPropertyTag Content =
						Converters.PropertyTag.FromUInt32 (2154102814);
				/// <summary>
				/// Встроенные файлы(объекты). 
				/// 0x84391F00
				/// </summary>
				public static readonly DS.TPropertyTag FilesInlaid =
						Converters.PropertyTag.FromUInt32 (2218336000);
				/// <summary>
				/// Связанные документы. 
				/// 0x50AB1F00
				/// </summary>
				public static readonly DS.TPropertyTag LinkedDocuments =
						Converters.PropertyTag.FromUInt32 (0x50AB1F00);
				/// <summary>
				/// Срок выполнения. 
				/// 0x84360040
				/// </summary>
				public static readonly DS.TPropertyTag TermImplementation =
						Converters.PropertyTag.FromUInt32 (0x84360040);
				/// <summary>
				/// Маршруты. 
				/// 0x85421F00
				/// </summary>
				public static readonly DS.TPropertyTag Routes =
						Converters.PropertyTag.FromUInt32 (0x85421F00);

				/// <summary>
				/// Отображаемое имя. 0x3001001E
				/// </summary>
				public static readonly DS.TPropertyTag DispalayName =
						Converters.PropertyTag.FromUInt32 (805371934);
				/// <summary>
				/// Дата документа. 0x30070040
				/// </summary>
				public static readonly DS.TPropertyTag DateDocument =
						Converters.PropertyTag.FromUInt32 (805765184);
			}
			#endregion
		}
		#region nested
		/// <summary>
		/// Tags of the employee-side lists of work tasks: current tasks and finished tasks.
		/// </summary>
		public class WorkTaskEmployee
		{
			/// <summary>
			/// 0x7FFD0F00
			/// </summary>
			public static DS.TPropertyTag WorkTasks =
					Converters.PropertyTag.FromUInt32 (0x7FFD0F00);

			/// <summary>
			/// 0x7FFA0F00
			/// </summary>
			public static DS.TPropertyTag WorkTasksFinished =
					Converters.PropertyTag.FromUInt32 (0x7FFA0F00);
		}
		#endregion
	}
}
