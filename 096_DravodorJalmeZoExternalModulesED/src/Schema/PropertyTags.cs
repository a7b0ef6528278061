using System;
using System.Diagnostics.CodeAnalysis;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Microsoft.Win32;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema
{
	/// <summary>
	/// Содержит константы типа <see cref="TPropertyTag"/>, определенные в схеме.
	/// </summary>
	public class PropertyTags
	{
#region Type definitions
		///<summary>
		///Обработка документа
		///</summary>
		public class Approval
		{
			///<summary>
			///Виза регистрации
			///</summary>
			public static class ViseOfRegistration
			{
				///<summary>
				///Пункт регистрации
				///</summary>
				public static DS.TPropertyTag PointRegistration = PropertyTag.FromString("0x66B00F00");
				/// <summary>
				/// Хранит свойство "Пункт регистрации" как строку.
				/// </summary>
				public static string PointRegistration_Name = "Point registration";
			}
		}
		
		///<summary>
		///Задача по рассылке уведомлений
		///</summary>
		public class EDMSNotificationsTask
		{
			///<summary>
			///Время хранения уведомлений, дней
			///</summary>
			public static DS.TPropertyTag NotificationsLifetimeDays = PropertyTag.FromString("0x842F0003");
		}
		
		///<summary>
		///Документ с кодификатором
		///</summary>
		public class EDMS_DocumentWithCodifier
		{
			///<summary>
			///Кодификатор
			///</summary>
			public static DS.TPropertyTag Codifier = PropertyTag.FromUInt32(1377828894);
		}
		
		///<summary>
		///Словарь
		///</summary>
		public class CitizensRequests_Dictionary
		{
			///<summary>
			///Объекты
			///</summary>
			public static DS.TPropertyTag Objects = PropertyTag.FromUInt32(2153324288);
		}
		
		///<summary>
		///Словарь видов обращений
		///</summary>
		public class CitizensRequests_Dictionary_RequestTypes
		{
			///<summary>
			///Виды обращений
			///</summary>
			public static DS.TPropertyTag RequestsTypes = PropertyTag.FromUInt32(906960640);
		}
		
		///<summary>
		///Кодификатор обращений граждан
		///</summary>
		public class CitizensRequests_ViewDictionary_Codifier
		{
			///<summary>
			///Отображаемое имя
			///</summary>
			public static DS.TPropertyTag PR_DISPLAY_NAME = PropertyTag.FromUInt32(805371934);
			///<summary>
			///Кодификатор
			///</summary>
			public static DS.TPropertyTag Codifier = PropertyTag.FromUInt32(1377828894);
		}
		
		///<summary>
		///Словарь видов банковских операций
		///</summary>
		public class CitizensRequests_Dictionary_Codifiers
		{
			///<summary>
			///Взаимосвязанные банковские операции
			///</summary>
			public static DS.TPropertyTag Codifiers = PropertyTag.FromUInt32(906960640);
		}
		
		///<summary>
		///Словарь видов результатов обращения
		///</summary>
		public class CitizensRequests_Dictionary_RequestResults
		{
			///<summary>
			///Результат обращения
			///</summary>
			public static DS.TPropertyTag RequestResults = PropertyTag.FromUInt32(906960640);
		}
		
		///<summary>
		///Словарь видов обращений
		///</summary>
		public class CitizensRequests_Dictionary_RequestForms
		{
			///<summary>
			///Формы обращения
			///</summary>
			public static DS.TPropertyTag RequestsForms = PropertyTag.FromUInt32(906960640);
		}
		
		///<summary>
		///Словарь видов результатов обращения
		///</summary>
		public class CitizensRequests_Dictionary_RequestCharacteristics
		{
			///<summary>
			///Характеристики обращения
			///</summary>
			public static DS.TPropertyTag CharacteristicsTypes = PropertyTag.FromUInt32(906960640);
		}
		
		///<summary>
		///Настройки регистрации документа
		///</summary>
		public class DocumentRegistrationSettings
		{
			///<summary>
			///Проверять на корректность дату регистрации и дату подписания, дату принятия к исполнению
			///</summary>
			public static DS.TPropertyTag CheckValidRegistrationAndSignDate = PropertyTag.FromUInt32(1344602123);
		}
		
		///<summary>
		///Подразделение банка (EDMS)
		///</summary>
		public class Department_EDMS
		{
			///<summary>
			///Отправлять входящие на исполнения документы (после регистрации и сохранения) по журналам для авторегистрации
			///</summary>
			public static DS.TPropertyTag SendIncomingForExecutionDocumentsForRegistration = PropertyTag.FromUInt32(2702245899);
			///<summary>
			///Папка внутренних документов для внесения на рассмотрение
			///</summary>
			public static DS.TPropertyTag InternalFinishedFolder = PropertyTag.FromUInt32(2176913152);
			///<summary>
			///Папка входящих для внесения на рассмотрение
			///</summary>
			public static DS.TPropertyTag InboxFinishedFolder = PropertyTag.FromUInt32(1343360768);
			///<summary>
			///Довиренности на керiвникiв вiд iменi Голови правлiння Банку
			///</summary>
			public static DS.TPropertyTag DovirenostiNaKerivnikivVidImeniGolovyPravlinnyaBanky = PropertyTag.FromUInt32(2175799040);
			///<summary>
			///Накази з основної дiяльностi
			///</summary>
			public static DS.TPropertyTag NakazuZOsnovnoiDiyalnosti = PropertyTag.FromUInt32(2175995648);
			///<summary>
			///Установчi документи Банку
			///</summary>
			public static DS.TPropertyTag UstanovchiDocumentiBanku = PropertyTag.FromUInt32(2176323328);
			///<summary>
			///Наследовать папки отдела по умолчанию.
			///</summary>
			public static DS.TPropertyTag InheritFolders = PropertyTag.FromUInt32(2174418955);
			///<summary>
			///Постанови Правлiння Банку
			///</summary>
			public static DS.TPropertyTag PostanoviPravlinnyaBanky = PropertyTag.FromUInt32(2176126720);
			///<summary>
			///Протоколи профiльних комiтетiв Банку з окремих питань з НП, ЖХ та ск. ад. справ
			///</summary>
			public static DS.TPropertyTag ProtocoliProfilnihKomitetivBankuokremiVityagiZNuhJhSlkad = PropertyTag.FromUInt32(2176192256);
			///<summary>
			///Iншi внутрiшнi нормативно-правовi акти та адмiнiстративно-розпорядчi документи
			///</summary>
			public static DS.TPropertyTag InshhiVnutrishniNormativnopravoviAktuTaAdministrativnorosporyadchiDocumentu = PropertyTag.FromUInt32(2175930112);
			///<summary>
			///Положення про філії Банку
			///</summary>
			public static DS.TPropertyTag PolozhennyaProFiliiBanku = PropertyTag.FromUInt32(2176454400);
			///<summary>
			///Положення про постійнодіючі орган і Комітету Банку
			///</summary>
			public static DS.TPropertyTag PolozhennyaProPostijnoDiyuchiOrganiIKomotetuBanky = PropertyTag.FromUInt32(2176061184);
			///<summary>
			///Дозвіл на здійснення банківських операцій, наданих філіям Банку
			///</summary>
			public static DS.TPropertyTag DozvilNaZdisnenyaBankovskihOperaciyNadanihFiliyamBanky = PropertyTag.FromUInt32(2175864576);
			///<summary>
			///Розпорядження з основної діяльності
			///</summary>
			public static DS.TPropertyTag RozporyadjennyaZOsnovnojDiyalnosti = PropertyTag.FromUInt32(2176257792);
			///<summary>
			///Вихідні
			///</summary>
			public static DS.TPropertyTag OutboxFolder = PropertyTag.FromUInt32(2174095104);
			///<summary>
			///Положення, інструкції, практичні посібники, якими регулюють порядок здійснення банківських та інших операцій
			///</summary>
			public static DS.TPropertyTag PolozhennyaInstruckciiPraktichniPosibnikiyakiReguluyutPoryadokZdisnennyaBankivskuhTaInshuhOperacij = PropertyTag.FromUInt32(2176519936);
			///<summary>
			///Положення про структурні підрозділи Банку і типові посадові обов'язки працівників
			///</summary>
			public static DS.TPropertyTag PolozhennyaProStrukturniPidrozdiluBankuTaTipoviPosadoviObovyazkuPracivnikiv = PropertyTag.FromUInt32(2176585472);
			///<summary>
			///Внутренние
			///</summary>
			public static DS.TPropertyTag InternalFolder = PropertyTag.FromUInt32(2174160640);
			///<summary>
			///Входящие (регистрация)
			///</summary>
			public static DS.TPropertyTag InboxFolderForRegistration = PropertyTag.FromUInt32(2174226176);
			///<summary>
			///Использованные нумераторы
			///</summary>
			public static DS.TPropertyTag UsedNumerators = PropertyTag.FromUInt32(2174951168);
			///<summary>
			///Входящие
			///</summary>
			public static DS.TPropertyTag InboxFolder = PropertyTag.FromUInt32(2174029568);
			///<summary>
			///Канцелярия
			///</summary>
			public static DS.TPropertyTag CancelariaDepartment = PropertyTag.FromUInt32(2182352640);
			///<summary>
			///Хранит свойство "Канцелярия" как строку.
			///</summary>
			public static string CancelariaDepartmentName = "CancelariaDepartment";
			///<summary>
			///Обращения граждан
			///</summary>
			public static DS.TPropertyTag CitizenRequestsFolder = PropertyTag.FromUInt32(2173964032);
			///<summary>
			///Справочник номенклатуры дел
			///</summary>
			public static DS.TPropertyTag NomenclatureOfAffairs = PropertyTag.FromUInt32(1728122624);
			///<summary>
			///От других подразделений
			///</summary>
			public static DS.TPropertyTag FromOtherDepartmentsFolder = PropertyTag.FromUInt32(1345261312);
			///<summary>
			///Входящие в подразделение
			///</summary>
			public static DS.TPropertyTag IncomingToDepartment = PropertyTag.FromUInt32(1745751808);
			///<summary>
			///Индекс подразделения для формирования регистрационного номера
			///</summary>
			public static DS.TPropertyTag IndexForRegistrationNumber = PropertyTag.FromUInt32(2146566174);
		}
		
		///<summary>
		///Пользователь / Подсистема
		///</summary>
		public class User_Subsystem
		{
			///<summary>
			///Корень вспомогательных папок
			///</summary>
			public static DS.TPropertyTag AuxilaryFoldersRoot = PropertyTag.FromUInt32(2168721152);
		}
		
		///<summary>
		///Задачи и поручения / Подсистема
		///</summary>
		public class TaskSubsystem
		{
			///<summary>
			///Тип задачи по умолчанию
			///</summary>
			public static DS.TPropertyTag DefaultTaskType = PropertyTag.FromUInt32(2175143680);
			///<summary>
			///Справочник типов задач
			///</summary>
			public static DS.TPropertyTag TaskTypesDictionary = PropertyTag.FromUInt32(2175012608);
			///<summary>
			///Архив
			///</summary>
			public static DS.TPropertyTag TaskArchive = PropertyTag.FromUInt32(2168655616);
		}
		
		///<summary>
		///Тип задачи / Задачи и поручения / Подсистема
		///</summary>
		public class TaskSubsystem_TaskType
		{
			///<summary>
			///Категории точек маршрутов
			///</summary>
			public static DS.TPropertyTag RoutePointsCategories = PropertyTag.FromString("0x81A21F00");
			///<summary>
			///Блокировать создание новой задачи, если не завершена предыдущая для одного сотрудника
			///</summary>
			public static DS.TPropertyTag BlockNewIfOldNotClosedForOneUser = PropertyTag.FromUInt32(1342570507);
			///<summary>
			///Возможность выливать в диалоговое окно на исполнение группе исполнителей на вторых и последующих постановках
			///</summary>
			public static DS.TPropertyTag MultiSelectUsers = PropertyTag.FromUInt32(2175205387);
			///<summary>
			///Показывать в окне задач контроллера
			///</summary>
			public static DS.TPropertyTag ShowInTaskMaster = PropertyTag.FromUInt32(2175336459);
			///<summary>
			///Папка групп-получателей
			///</summary>
			public static DS.TPropertyTag UserGroup = PropertyTag.FromUInt32(2175274752);
			///<summary>
			///Содержание
			///</summary>
			public static DS.TPropertyTag PR_SUBJECT = PropertyTag.FromUInt32(3604510);
			///<summary>
			///Отображаемое имя
			///</summary>
			public static DS.TPropertyTag PR_DISPLAY_NAME = PropertyTag.FromUInt32(805371934);
			///<summary>
			///Редактор связанных документов
			///</summary>
			public static DS.TPropertyTag ShowLinkedDocument = PropertyTag.FromUInt32(1378025483);
			///<summary>
			///Исполнитель является ответственным
			///</summary>
			public static DS.TPropertyTag ExecutorReportRequired = PropertyTag.FromUInt32(2175074315);
			///<summary>
			///Текст документа
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_DOCUMENT_CONTENT = PropertyTag.FromUInt32(2154102814);
			///<summary>
			///Закрывать задачу в окне отчета исполнителя
			///</summary>
			public static DS.TPropertyTag CloseInFactOfReportExecutor = PropertyTag.FromUInt32(1718616075);
			///<summary>
			///Показывать в простой задаче
			///</summary>
			public static DS.TPropertyTag ShowInSimpleTask = PropertyTag.FromUInt32(1718681611);
			///<summary>
			///Уведомление о задачах типа
			///</summary>
			public static DS.TPropertyTag Notification = PropertyTag.FromUInt32(1600651275);
			///<summary>
			///Не удалять уведомление после чтения
			///</summary>
			public static DS.TPropertyTag DontDeleteNotificationAfterRead = PropertyTag.FromUInt32(1600716811);
			///<summary>
			///Задача не блокируется регистрацией документа в подразделении
			///</summary>
			public static DS.TPropertyTag TaskNotStoppedByRegistrationInDepartment = PropertyTag.FromUInt32(1601175563);
			
			///<summary>
			///Атрибуты документа задачи
			///</summary>
			public class Attributes
			{
				///<summary>
				///Срок задачи, дней
				///</summary>
				public static DS.TPropertyTag TERM_ON_EXECUTION = PropertyTag.FromUInt32(1676148739);
			}
		}
		
		///<summary>
		///Тип задачи (EDMS) / Задачи и поручения / Подсистема
		///</summary>
		public class TaskSubsystem_TaskType_EDMS
		{
		}
		
		///<summary>
		///Отложенные задачи / Задачи и поручения / Подсистема
		///</summary>
		public class TaskSubsystem_DelayedTask
		{
			///<summary>
			///Время отправки отложенной задачи
			///</summary>
			public static DS.TPropertyTag DelaySend = PropertyTag.FromUInt32(1378230016);
		}
		
		///<summary>
		///Примечание задач и поручений / Задачи и поручения / Подсистема
		///</summary>
		public class TaskSubsystem_TaskMark
		{
			///<summary>
			///Номер примечания
			///</summary>
			public static DS.TPropertyTag Mark = PropertyTag.FromUInt32(2187853827);
		}
		
		///<summary>
		///Словарь задач / Задачи и поручения / Подсистема
		///</summary>
		public class TaskSubsystem_TaskTypeDictionary
		{
			///<summary>
			///Задачи
			///</summary>
			public static DS.TPropertyTag TaskTypes = PropertyTag.FromUInt32(906960640);
		}
		
		///<summary>
		///Словарь отметок / Задачи и поручения / Подсистема
		///</summary>
		public class TaskSubsystem_TaskMarkDictionary
		{
			///<summary>
			///Принудительная отметка
			///</summary>
			public static DS.TPropertyTag ForceTaskMark = PropertyTag.FromUInt32(2182676491);
			///<summary>
			///Виды примечаний
			///</summary>
			public static DS.TPropertyTag MarkTypes = PropertyTag.FromUInt32(2182487808);
		}
		
		///<summary>
		///Подсистема &gt; Документ соглашений
		///</summary>
		public class ProjectSubsystem
		{
			///<summary>
			///Справочник типов документов для создания
			///</summary>
			public static DS.TPropertyTag DesignedDocumentTypes = PropertyTag.FromUInt32(2179796736);
			///<summary>
			///Архив
			///</summary>
			public static DS.TPropertyTag ProjectsArchive = PropertyTag.FromUInt32(2174291712);
			///<summary>
			///Архив подписанных
			///</summary>
			public static DS.TPropertyTag ProjectsSignedArchive = PropertyTag.FromUInt32(2174357248);
		}
		
		///<summary>
		///Тип создаваемого документа / Документ соглашений / Подсистема
		///</summary>
		public class ProjectSubsystem_DesignedDocumentType
		{
			///<summary>
			///Отображаемое имя
			///</summary>
			public static DS.TPropertyTag DisplayName = PropertyTag.FromUInt32(805371934);
			///<summary>
			///Категория нового документа
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_DOCUMENT_CREATION_CATEGORY = PropertyTag.FromUInt32(2156400384);
			///<summary>
			///Папка нового документа
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_DOCUMENT_CREATION_FOLDER = PropertyTag.FromUInt32(2156265502);
			///<summary>
			///Возможные типы документов основания
			///</summary>
			public static DS.TPropertyTag AvailableParentDocumentTypes = PropertyTag.FromUInt32(2187927296);
		}
		
		///<summary>
		///Возможные типы документов основания / Тип создаваемого документа / Документ соглашений / Подсистема
		///</summary>
		public class ProjectSubsystem_DesignedDocumentType_ParentDocumentType
		{
			///<summary>
			///Сложный тип документа
			///</summary>
			public static DS.TPropertyTag DocumentType = PropertyTag.FromUInt32(2187923200);
			///<summary>
			///Сложный тип атрибута
			///</summary>
			public static DS.TPropertyTag Attribute = PropertyTag.FromUInt32(2187988736);
		}
		
		///<summary>
		///Словарь типов создаваемых документов соглашений / Документ соглашений / Подсистема
		///</summary>
		public class ProjectSubsystem_CreatedDocumentTypesDictionary
		{
			///<summary>
			///Типы создаваемых документов соглашений
			///</summary>
			public static DS.TPropertyTag DesignedDocumentTypes = PropertyTag.FromUInt32(906960640);
		}
		
		///<summary>
		///Задачи и поручения &gt; Пользователь
		///</summary>
		public class User_TaskSubsystem
		{
			///<summary>
			///Исходящие
			///</summary>
			public static DS.TPropertyTag TaskOutBox = PropertyTag.FromUInt32(2173767424);
			///<summary>
			///Выполненные входящие
			///</summary>
			public static DS.TPropertyTag TaskInboxFinished = PropertyTag.FromUInt32(2173701888);
			///<summary>
			///Список рабочих
			///</summary>
			public static DS.TPropertyTag PersonalWorkersList = PropertyTag.FromUInt32(2174557952);
			///<summary>
			///Выполненные исходящие
			///</summary>
			public static DS.TPropertyTag TaskOutBoxFinished = PropertyTag.FromUInt32(2173832960);
			///<summary>
			///Входящие
			///</summary>
			public static DS.TPropertyTag TaskInbox = PropertyTag.FromUInt32(2173636352);
		}
		
		///<summary>
		///Документ соглашений &gt; Пользователь
		///</summary>
		public class User_ProjectSubsystem
		{
			///<summary>
			///Подписанные документы
			///</summary>
			public static DS.TPropertyTag ProjectsSigned = PropertyTag.FromUInt32(2173964032);
			///<summary>
			///Документы
			///</summary>
			public static DS.TPropertyTag Projects = PropertyTag.FromUInt32(2173898496);
			///<summary>
			///Хранит свойство "Документы" как строку.
			///</summary>
			public static string Projects_Name = "Projects";
		}
		
		///<summary>
		///Служебная папка
		///</summary>
		public class ServiceFolder
		{
			///<summary>
			///Объекты
			///</summary>
			public static DS.TPropertyTag Objects = PropertyTag.FromUInt32(2153324288);
		}
		
		///<summary>
		///Тип документа - настройки ролей по фазам
		///</summary>
		public class DocumentType_PhaseRoleSettings
		{
			///<summary>
			///Файл настроек полей
			///</summary>
			public static DS.TPropertyTag FieldsSettingsFileName = PropertyTag.FromUInt32(1378156575);
			///<summary>
			///Тело настроек ролей
			///</summary>
			public static DS.TPropertyTag SettingsBody = PropertyTag.FromUInt32(2150826242);
		}
		
		///<summary>
		///Тип документа / Формирование наименования
		///</summary>
		public class DocumentType_DisplayNameFormatting
		{
			///<summary>
			///Шаблон
			///</summary>
			public static DS.TPropertyTag Pattern = PropertyTag.FromUInt32(2182807582);
		}
		
		///<summary>
		///Шаблон документа / Исполняемый
		///</summary>
		public class DocumentTemplate_Executable
		{
		}
		
		///<summary>
		///Контролируемый документ, документ резолюции
		///</summary>
		public class ExecutionControllableDocument
		{
			///<summary>
			///Задачи на исполнение
			///</summary>
			public static DS.TPropertyTag ExecutionTasks = PropertyTag.FromUInt32(2168790784);
			///<summary>
			///Контролер
			///</summary>
			public static DS.TPropertyTag ControlExecution = PropertyTag.FromUInt32(2165440523);
		}
		
		///<summary>
		///Документ с примечанием
		///</summary>
		public class DocumentWithMark
		{
			///<summary>
			///Примечания
			///</summary>
			public static DS.TPropertyTag Mark = PropertyTag.FromUInt32(277872643);
		}
		
		///<summary>
		///Словарь типов ЭЦП / ЭЦП / EDMS
		///</summary>
		public class EDMS_DigitalSignature_DSTypesDictionary
		{
			///<summary>
			///Типы ЭЦП
			///</summary>
			public static DS.TPropertyTag DSTypes = PropertyTag.FromUInt32(2179866368);
		}
		
		///<summary>
		///Тип ЭЦП / ЭЦП / EDMS
		///</summary>
		public class EDMS_DigitalSignature_DSType
		{
			///<summary>
			///Поля для подписания
			///</summary>
			public static DS.TPropertyTag FieldsToBeSigned = PropertyTag.FromUInt32(2179928094);
			///<summary>
			///Допустимые типы документов
			///</summary>
			public static DS.TPropertyTag FastenedTypesOfDocument = PropertyTag.FromUInt32(1717706496);
		}
		
		///<summary>
		///Объект ЭЦП / ЭЦП / EDMS
		///</summary>
		public class EDMS_DigitalSignature_ObjectDigitialSignature
		{
			///<summary>
			///Тип ЭЦП
			///</summary>
			public static DS.TPropertyTag DSType = PropertyTag.FromUInt32(2179796736);
		}
		
		///<summary>
		///Объект ЭЦП / ЭЦП
		///</summary>
		public class DigitialSignature_ObjectDigitialSignature
		{
			///<summary>
			///Автор ЭЦП объекта
			///</summary>
			public static DS.TPropertyTag SignatureAuthor = PropertyTag.FromUInt32(2148536064);
			///<summary>
			///Значения подписанных атрибутов объекта
			///</summary>
			public static DS.TPropertyTag SignedObjectAttributes = PropertyTag.FromUInt32(2148667422);
			///<summary>
			///Подписанный объект
			///</summary>
			public static DS.TPropertyTag SignedObject = PropertyTag.FromUInt32(2148601600);
			///<summary>
			///Подпись
			///</summary>
			public static DS.TPropertyTag Signature = PropertyTag.FromUInt32(2148729090);
			///<summary>
			///Подписанные атрибуты
			///</summary>
			public static DS.TPropertyTag SignedObjectDisplayedAttributes = PropertyTag.FromUInt32(2148798494);
		}
		
		///<summary>
		///Объект с уникальным именем
		///</summary>
		public class ObjectWithUniqueName
		{
			///<summary>
			///Уникальное имя
			///</summary>
			public static DS.TPropertyTag UniqueName = PropertyTag.FromUInt32(943128607);
		}
		
		///<summary>
		///Справочник типов исходящих документов
		///</summary>
		public class CA_OutgoingDocumentType
		{
			///<summary>
			///Отображаемое имя
			///</summary>
			public static DS.TPropertyTag PR_DISPLAY_NAME = PropertyTag.FromUInt32(805371934);
		}
		
		///<summary>
		///Справочник типов входящих документов
		///</summary>
		public class CA_IncomingDocumentType
		{
			///<summary>
			///Отображаемое имя
			///</summary>
			public static DS.TPropertyTag PR_DISPLAY_NAME = PropertyTag.FromUInt32(805371934);
		}
		
		///<summary>
		///Тип документа
		///</summary>
		public class SB_DocType
		{
			///<summary>
			///Наименование
			///</summary>
			public static DS.TPropertyTag Name = PropertyTag.FromUInt32(943128607);
			///<summary>
			///Категория нового документа
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_DOCUMENT_CREATION_CATEGORY = PropertyTag.FromUInt32(2156400384);
			///<summary>
			///Отображаемое имя
			///</summary>
			public static DS.TPropertyTag PR_DISPLAY_NAME = PropertyTag.FromUInt32(805371934);
			///<summary>
			///Папка нового документа
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_DOCUMENT_CREATION_FOLDER = PropertyTag.FromUInt32(2156265502);
		}
		
		///<summary>
		///Тип задачи
		///</summary>
		public class CA_TaskType
		{
			///<summary>
			///Дата начала рассмотрения задачи, срок (дельта)
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_DATE_DELTA = PropertyTag.FromUInt32(2174681091);
		}
		
		///<summary>
		///Вид обращения
		///</summary>
		public class CitizensRequests_RequestType
		{
			///<summary>
			///Код
			///</summary>
			public static DS.TPropertyTag Codifier = PropertyTag.FromUInt32(1377828894);
			///<summary>
			///Отображаемое имя
			///</summary>
			public static DS.TPropertyTag PR_DISPLAY_NAME = PropertyTag.FromUInt32(805371934);
		}
		
		///<summary>
		///Тип степени секретности/важности документа
		///</summary>
		public class SB_SecurityType
		{
			///<summary>
			///Отображаемое имя
			///</summary>
			public static DS.TPropertyTag PR_DISPLAY_NAME = PropertyTag.FromUInt32(805371934);
		}
		
		///<summary>
		///Тип резолюции документа
		///</summary>
		public class SB_ResolutionType
		{
			///<summary>
			///Отображаемое имя
			///</summary>
			public static DS.TPropertyTag PR_DISPLAY_NAME = PropertyTag.FromUInt32(805371934);
			///<summary>
			///Вид (тип) документа
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_DOC_TYPE = PropertyTag.FromUInt32(1353453312);
			///<summary>
			///Уникальное имя
			///</summary>
			public static DS.TPropertyTag UNIQ_NAME = PropertyTag.FromUInt32(1359740958);
		}
		
		///<summary>
		///Справочник информации о публикуемом документе
		///</summary>
		public class CA_Publisher_Base
		{
			///<summary>
			///Отображаемое имя
			///</summary>
			public static DS.TPropertyTag PR_DISPLAY_NAME = PropertyTag.FromUInt32(805371934);
		}
		
		///<summary>
		///Исходящий документ
		///</summary>
		public class CA_OutgoingLetter
		{
			///<summary>
			///Вид доставки
			///</summary>
			public static DS.TPropertyTag ViewDelivery = PropertyTag.FromUInt32(1345130240);
			///<summary>
			///Корреспонденты исходящего
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_KORRESPONDENTS = PropertyTag.FromUInt32(2179866368);
			///<summary>
			///Пол рабочего
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_GENDER = PropertyTag.FromUInt32(1354239744);
			///<summary>
			///Рабочий
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_WORKER = PropertyTag.FromUInt32(1351028480);
			///<summary>
			///Дата подписания
			///</summary>
			[Obsolete]
			public static DS.TPropertyTag EDMS_FIELD_SIGNATURE_DATE = PropertyTag.FromUInt32(1359347776);
			///<summary>
			///Дата регистрации
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_DATE_CREATION = PropertyTag.FromUInt32(1352859712);
			///<summary>
			///Подписано
			///</summary>
			[Obsolete]
			public static DS.TPropertyTag EDMS_FIELD_SIGNATURE_AUTHOR = PropertyTag.FromUInt32(1353912064);
			///<summary>
			///Связанные документы
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_LINKED_DOCUMENTS = PropertyTag.FromUInt32(1353391872);
			///<summary>
			///Кому (группа адресатов)
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_TO_NUMBER = PropertyTag.FromUInt32(2155020318);
			///<summary>
			///Содержание
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_DOCUMENT_NOTE = PropertyTag.FromUInt32(2154237696);
			///<summary>
			///Номенклатура дел
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_NOMENCLATURE = PropertyTag.FromUInt32(2154303232);
			///<summary>
			///Адрес корреспондента
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_KORRESPONDENT_TEXT = PropertyTag.FromUInt32(2180972574);
			///<summary>
			///Связанный документ
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_LINKED_DOCUMENT = PropertyTag.FromUInt32(2178420480);
			///<summary>
			///Текст документа
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_DOCUMENT_CONTENT = PropertyTag.FromUInt32(2154102814);
			///<summary>
			///Вложения
			///</summary>
			public static DS.TPropertyTag AttachedFiles = PropertyTag.FromUInt32(236134144);
			///<summary>
			///Исходящий номер
			///</summary>
			public static DS.TPropertyTag PR_REGNUMBER = PropertyTag.FromUInt32(4027187230);
			///<summary>
			///Ответственный исполнитель
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_RESPONSIBLE_EXECUTOR = PropertyTag.FromUInt32(2154893056);
			///<summary>
			///Вид документа
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_OUTGOING_TYPE = PropertyTag.FromUInt32(2156007168);
			///<summary>
			///Отображаемое имя
			///</summary>
			public static DS.TPropertyTag PR_DISPLAY_NAME = PropertyTag.FromUInt32(805371934);
			///<summary>
			///Состав документа
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_COMPOSITION = PropertyTag.FromUInt32(2155347998);
			///<summary>
			///Резолюция документа
			///</summary>
			public static DS.TPropertyTag EDMS_RESOLUTION = PropertyTag.FromUInt32(1378098944);
			///<summary>
			///Кому (отдельные адресаты)
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_KORRESPONDENTS_PHYSICAL = PropertyTag.FromUInt32(1846550272);
			///<summary>
			///Регистрация документа
			///</summary>
			public static DS.TPropertyTag DocumentRegistration = PropertyTag.FromUInt32(2175409920);
			///<summary>
			///Исполнители
			///</summary>
			[Obsolete("Use schema in IncomingLetter")]
			public static DS.TPropertyTag EDMS_FIELD_DOCUMENT_EXECUTION = PropertyTag.FromUInt32(2154045184);
			///<summary>
			///Дата снятия с контроля
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_DATE_CLOSED = PropertyTag.FromUInt32(2154954816);
			///<summary>
			///Кто сняло с контроля
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_INITIATOR_CLOSED = PropertyTag.FromUInt32(2156203776);
			///<summary>
			///Почта
			///</summary>
			public static DS.TPropertyTag Mailing = PropertyTag.FromUInt32(2233540352);
		}
		
		///<summary>
		///Тип документа "Заметка"
		///</summary>
		public class CA_NoteType
		{
			///<summary>
			///Отображаемое имя
			///</summary>
			public static DS.TPropertyTag PR_DISPLAY_NAME = PropertyTag.FromUInt32(805371934);
		}
		
		///<summary>
		///Входящий документ
		///</summary>
		public class CA_IncomingLetter
		{
			///<summary>
			///Регистрационный номер
			///</summary>
			public static DS.TPropertyTag PR_REGNUMBER = PropertyTag.FromUInt32(4027187230);
			///<summary>
			///Отображаемое имя
			///</summary>
			public static DS.TPropertyTag PR_DISPLAY_NAME = PropertyTag.FromUInt32(805371934);
			///<summary>
			///Корреспондент
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_KORRESPONDENT = PropertyTag.FromUInt32(1356140288);
			///<summary>
			///Рег. номер корреспондента
			///</summary>
			public static DS.TPropertyTag PR_REGNUMBER_SOURCE = PropertyTag.FromUInt32(1356202014);
			///<summary>
			///Исполнитель
			///</summary>
			public static DS.TPropertyTag PR_SENDER_NAME = PropertyTag.FromUInt32(203030558);
			///<summary>
			///Дата регистрации входящего документа
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_CREATION_DATE_SOURCE = PropertyTag.FromUInt32(1359282240);
			///<summary>
			///Рабочий
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_WORKER = PropertyTag.FromUInt32(1351028480);
			///<summary>
			///Вид входящего документа
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_INCOMING_TYPE = PropertyTag.FromUInt32(2154172160);
			///<summary>
			///Номенклатура дел
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_NOMENCLATURE = PropertyTag.FromUInt32(2154303232);
			///<summary>
			///Регистрационная дата корреспондента
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_DATE_CREATION = PropertyTag.FromUInt32(1352859712);
			///<summary>
			///Дата снятия с контроля
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_DATE_CLOSED = PropertyTag.FromUInt32(2154954816);
			///<summary>
			///Кто сняло с контроля
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_INITIATOR_CLOSED = PropertyTag.FromUInt32(2156203776);
			///<summary>
			///Исходящий номер корреспондента
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_TO_NUMBER = PropertyTag.FromUInt32(2155020318);
			///<summary>
			///Текст документа
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_DOCUMENT_CONTENT = PropertyTag.FromUInt32(2154102814);
			///<summary>
			///Связанный документ
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_LINKED_DOCUMENT = PropertyTag.FromUInt32(2178420480);
			///<summary>
			///Состав документа
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_COMPOSITION = PropertyTag.FromUInt32(2155347998);
			///<summary>
			///Связанные документы
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_LINKED_DOCUMENTS = PropertyTag.FromUInt32(1353391872);
			///<summary>
			///Вложения
			///</summary>
			public static DS.TPropertyTag AttachedFiles = PropertyTag.FromUInt32(236134144);
			///<summary>
			///Степень секретности/важности документа
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_SECURITY_TYPE = PropertyTag.FromUInt32(2165509888);
			///<summary>
			///Содержание документа
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_DOCUMENT_NOTE = PropertyTag.FromUInt32(2154237696);
			///<summary>
			///Контрольные сроки
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_CONTROL_TERMS = PropertyTag.FromUInt32(2168790784);
			///<summary>
			///Регистрация документа
			///</summary>
			public static DS.TPropertyTag DocumentRegistration = PropertyTag.FromUInt32(2175409920);
			///<summary>
			///Резолюция документа
			///</summary>
			public static DS.TPropertyTag EDMS_RESOLUTION = PropertyTag.FromUInt32(1378098944);
			///<summary>
			///Исполнители
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_DOCUMENT_EXECUTION = PropertyTag.FromUInt32(2154045184);
			///<summary>
			///Контролер
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_CONTROL = PropertyTag.FromUInt32(2165440523);
			///<summary>
			///Текст ответа заявителю
			///</summary>
			public static DS.TPropertyTag CitizenRequestResultText = PropertyTag.FromUInt32(1342767134);
			///<summary>
			///В интерпретации
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_AS_DECIDED = PropertyTag.FromUInt32(1351552768);
			///<summary>
			///Почта
			///</summary>
			public static DS.TPropertyTag Mailing = PropertyTag.FromUInt32(2233540352);
			///<summary>
			///Для анализа
			///</summary>
			public static DS.TPropertyTag WhoSigned = PropertyTag.FromUInt32(1387462686);
			///<summary>
			///Срочно
			///</summary>
			public static DS.TPropertyTag Urgent = PropertyTag.FromUInt32(1387528203);
		}
		
		///<summary>
		///Поручение
		///</summary>
		public class CA_Task
		{
			///<summary>
			///Содержание
			///</summary>
			public static DS.TPropertyTag PR_SUBJECT = PropertyTag.FromUInt32(3604510);
			///<summary>
			///Содержание
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_NOTE = PropertyTag.FromUInt32(1352663070);
			///<summary>
			///Соисполнитель
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_WORKER = PropertyTag.FromUInt32(1351028480);
			///<summary>
			///Исполнитель
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_EXECUTOR = PropertyTag.FromUInt32(1352732416);
			///<summary>
			///Дата окончания периода
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_DATE_FINISH_DEADLINE = PropertyTag.FromUInt32(1352794176);
			///<summary>
			///Планируемая дата исполнения
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_DATE_CREATION = PropertyTag.FromUInt32(805765184);
			///<summary>
			///Дата обсуждения
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_DATE_EXAMINATION = PropertyTag.FromUInt32(1352925248);
			///<summary>
			///Дата отчета
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_REPORT_DATE = PropertyTag.FromUInt32(1352990784);
			///<summary>
			///Фактическая дата окончания периода
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_DATE_FINISH_DEADLINE_REAL = PropertyTag.FromUInt32(1353056320);
			///<summary>
			///Отчет исполнителя
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_EXECUTOR_REPORT = PropertyTag.FromUInt32(1353252894);
			///<summary>
			///Вид (тип) документа
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_DOC_TYPE = PropertyTag.FromUInt32(1353453312);
			///<summary>
			///Предшествующие документы
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_PREVIOUS_TASKS = PropertyTag.FromUInt32(1353326336);
			///<summary>
			///Связанный документ
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_LINKED_DOCUMENT = PropertyTag.FromUInt32(2178420480);
			///<summary>
			///Вложения
			///</summary>
			public static DS.TPropertyTag AttachedFiles = PropertyTag.FromUInt32(236134144);
			///<summary>
			///Текст документа
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_DOCUMENT_CONTENT = PropertyTag.FromUInt32(2154102814);
			///<summary>
			///Отображаемое имя
			///</summary>
			public static DS.TPropertyTag PR_DISPLAY_NAME = PropertyTag.FromUInt32(805371934);
			///<summary>
			///Примечания
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_MARK = PropertyTag.FromUInt32(1353125632);
			///<summary>
			///Связанные документы
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_LINKED_DOCUMENTS = PropertyTag.FromUInt32(1353391872);
			///<summary>
			///Рекурентная задача
			///</summary>
			public static DS.TPropertyTag Recurrent = PropertyTag.FromUInt32(1718034176);
			///<summary>
			///Фактическая дата снятия с контроля
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_AUTHOR_FINISH_DEADLINE_REAL = PropertyTag.FromUInt32(2152337152);
			///<summary>
			///Разница между периодом и датой отчета
			///</summary>
			public static DS.TPropertyTag DifferenceBetweenPeriodAndReportDate = PropertyTag.FromUInt32(2862612485);
			///<summary>
			///Фильтровать исполнителей по географии, если выполняется постановка в зарегистрированную в подразделении
			///</summary>
			public static DS.TPropertyTag FilterExecutorsByGeolocationIfSentToDepartment = PropertyTag.FromUInt32(2358247435);
			///<summary>
			///Первоначальный исполнитель
			///</summary>
			public static DS.TPropertyTag OriginalExecutor = PropertyTag.FromUInt32(692915968);
		}
		
		///<summary>
		///Обращение граждан
		///</summary>
		public class CitizensRequests_Request
		{
			///<summary>
			///Характеристики доставки
			///</summary>
			public static DS.TPropertyTag DeliveryDescription = PropertyTag.FromUInt32(1795362560);
			///<summary>
			///Вложения
			///</summary>
			public static DS.TPropertyTag AttachedFiles = PropertyTag.FromUInt32(236134144);
			///<summary>
			///Контролер
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_CONTROL = PropertyTag.FromUInt32(2165440523);
			///<summary>
			///Рабочий
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_WORKER = PropertyTag.FromUInt32(1351028480);
			///<summary>
			///Отображаемое имя
			///</summary>
			public static DS.TPropertyTag PR_DISPLAY_NAME = PropertyTag.FromUInt32(805371934);
			///<summary>
			///Вид обращения
			///</summary>
			public static DS.TPropertyTag CitizenRequestType = PropertyTag.FromUInt32(2179206912);
			///<summary>
			///Характеристики обращения
			///</summary>
			public static DS.TPropertyTag CitizenRequestCharacteristic = PropertyTag.FromUInt32(2179272448);
			///<summary>
			///Взаимосвязанные банковские операции
			///</summary>
			public static DS.TPropertyTag CitizenRequestCodifiers = PropertyTag.FromUInt32(2179342080);
			///<summary>
			///Количество заявителей
			///</summary>
			public static DS.TPropertyTag CitizensCount = PropertyTag.FromUInt32(1342832643);
			///<summary>
			///Дата реализации
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_DATE_CLOSED = PropertyTag.FromUInt32(2154954816);
			///<summary>
			///Текст ответа заявителю
			///</summary>
			public static DS.TPropertyTag CitizenRequestResultText = PropertyTag.FromUInt32(1342767134);
			///<summary>
			///Регистрационный номер
			///</summary>
			public static DS.TPropertyTag PR_REGNUMBER = PropertyTag.FromUInt32(4027187230);
			///<summary>
			///Регистрационная дата обращения
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_DATE_CREATION = PropertyTag.FromUInt32(1352859712);
			///<summary>
			///Текст вопроса
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_DOCUMENT_CONTENT = PropertyTag.FromUInt32(2154102814);
			///<summary>
			///Контрольные сроки
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_CONTROL_TERMS = PropertyTag.FromUInt32(2168790784);
			///<summary>
			///Регистрация документа
			///</summary>
			public static DS.TPropertyTag DocumentRegistration = PropertyTag.FromUInt32(2175409920);
			///<summary>
			///Резолюция документа
			///</summary>
			public static DS.TPropertyTag EDMS_RESOLUTION = PropertyTag.FromUInt32(1378098944);
			///<summary>
			///Состав документа
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_COMPOSITION = PropertyTag.FromUInt32(2155347998);
			///<summary>
			///Связанные документы
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_LINKED_DOCUMENTS = PropertyTag.FromUInt32(1353391872);
			///<summary>
			///Повторность обращения
			///</summary>
			public static DS.TPropertyTag Rerequest = PropertyTag.FromUInt32(1343225867);
			///<summary>
			///Кто сняло с контроля
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_INITIATOR_CLOSED = PropertyTag.FromUInt32(2156203776);
			///<summary>
			///Корреспондент
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_KORRESPONDENT = PropertyTag.FromUInt32(1356140288);
			///<summary>
			///Рег. номер корреспондента
			///</summary>
			public static DS.TPropertyTag PR_REGNUMBER_SOURCE = PropertyTag.FromUInt32(1356202014);
			///<summary>
			///Автор обращения грн. - АИС Цензор
			///</summary>
			public static DS.TPropertyTag CITIZEN_REQUEST_AUTHOR = PropertyTag.FromUInt32(2179665664);
			///<summary>
			///Личный прием
			///</summary>
			public static DS.TPropertyTag PersonalReception = PropertyTag.FromUInt32(1850343435);
			///<summary>
			///Формы обращения грн. - АИС Цензор
			///</summary>
			public static DS.TPropertyTag CitizenRequestForm = PropertyTag.FromUInt32(2179731200);
			///<summary>
			///Результат обращения
			///</summary>
			public static DS.TPropertyTag CitizenRequestResult = PropertyTag.FromUInt32(1850412800);
			///<summary>
			///Дата регистрации обращения грн. - источника
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_CREATION_DATE_SOURCE = PropertyTag.FromUInt32(1359282240);
			///<summary>
			///Территориальное подразделение куда направлено
			///</summary>
			public static DS.TPropertyTag TerritorialSubdivisionWhereSent = PropertyTag.FromUInt32(1850478336);
			///<summary>
			///Адрес физ. лица
			///</summary>
			public static DS.TPropertyTag PhysicalPersonAddress = PropertyTag.FromUInt32(1717567518);
			///<summary>
			///Категория физ. лица
			///</summary>
			public static DS.TPropertyTag CategoryPhysicalPerson = PropertyTag.FromUInt32(1717640960);
			///<summary>
			///Аспект доставки обращения
			///</summary>
			public static DS.TPropertyTag DeliveryAspect = PropertyTag.FromUInt32(1642532608);
			///<summary>
			///Как отвечать
			///</summary>
			public static DS.TPropertyTag HowToRespond = PropertyTag.FromUInt32(2412187392);
			///<summary>
			///Содержание
			///</summary>
			public static DS.TPropertyTag PR_SUBJECT = PropertyTag.FromUInt32(3604510);
			///<summary>
			///Индекс первичного документа для сдвоенности
			///</summary>
			public static DS.TPropertyTag DocumentIndexForDoubletRequest = PropertyTag.FromUInt32(1356857374);
		}
		
		///<summary>
		///Ключевое слово документа
		///</summary>
		public class SB_KeyWords
		{
			///<summary>
			///Отображаемое имя
			///</summary>
			public static DS.TPropertyTag PR_DISPLAY_NAME = PropertyTag.FromUInt32(805371934);
		}
		
		///<summary>
		///Кодификатор обращений граждан
		///</summary>
		public class CitizensRequests_Codifier
		{
			///<summary>
			///Отображаемое имя
			///</summary>
			public static DS.TPropertyTag PR_DISPLAY_NAME = PropertyTag.FromUInt32(805371934);
			///<summary>
			///Кодификатор
			///</summary>
			public static DS.TPropertyTag Codifier = PropertyTag.FromUInt32(1377828894);
		}
		
		///<summary>
		///Контактное лицо
		///</summary>
		public class ContactPerson
		{
			///<summary>
			///Пол
			///</summary>
			public static DS.TPropertyTag Gender = PropertyTag.FromUInt32(856690432);
			///<summary>
			///Отчество
			///</summary>
			public static DS.TPropertyTag SecondName = PropertyTag.FromUInt32(855834654);
			///<summary>
			///Телефонные примечания
			///</summary>
			public static DS.TPropertyTag PhoneNotes = PropertyTag.FromUInt32(856358942);
			///<summary>
			///Номер факса
			///</summary>
			public static DS.TPropertyTag Fax = PropertyTag.FromUInt32(856231966);
			///<summary>
			///Домашний телефон
			///</summary>
			public static DS.TPropertyTag HomeTelephoneNumber = PropertyTag.FromUInt32(856100894);
			///<summary>
			///Фамилия
			///</summary>
			public static DS.TPropertyTag LastName = PropertyTag.FromUInt32(855769118);
			///<summary>
			///Отображаемое имя
			///</summary>
			public static DS.TPropertyTag DisplayName = PropertyTag.FromUInt32(805371934);
			///<summary>
			///Корреспондент
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_KORRESPONDENT = PropertyTag.FromUInt32(1356140288);
			///<summary>
			///Веб-страница
			///</summary>
			public static DS.TPropertyTag WebPage = PropertyTag.FromUInt32(856494110);
			///<summary>
			///Номер телефона IP
			///</summary>
			public static DS.TPropertyTag IPPhone = PropertyTag.FromUInt32(856297502);
			///<summary>
			///День рождения
			///</summary>
			public static DS.TPropertyTag BirthDay = PropertyTag.FromUInt32(855900224);
			///<summary>
			///Имя
			///</summary>
			public static DS.TPropertyTag FirstName = PropertyTag.FromUInt32(855703582);
			///<summary>
			///Мобильный телефон
			///</summary>
			public static DS.TPropertyTag MobileTelephoneNumber = PropertyTag.FromUInt32(856166430);
			///<summary>
			///Адрес электронной почты
			///</summary>
			public static DS.TPropertyTag Email = PropertyTag.FromUInt32(856428574);
			///<summary>
			///Телефон (раб.)
			///</summary>
			public static DS.TPropertyTag BusinessTelephoneNumber = PropertyTag.FromUInt32(856756254);
		}
		
		///<summary>
		///Корреспондент
		///</summary>
		public class Kontragent
		{
			///<summary>
			///Адрес
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_ADDRESS_PHYSICAL = PropertyTag.FromUInt32(2314600478);
			///<summary>
			///Электронный адрес электронной почты
			///</summary>
			public static DS.TPropertyTag PR_EMAIL_ADDRESS = PropertyTag.FromUInt32(805503006);
			///<summary>
			///Номер факса
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_FAX = PropertyTag.FromUInt32(2326331422);
			///<summary>
			///Телефоны (телефонная сеть)
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_PHONE = PropertyTag.FromUInt32(2314534942);
			///<summary>
			///Отображаемое имя
			///</summary>
			public static DS.TPropertyTag PR_DISPLAY_NAME = PropertyTag.FromUInt32(805371934);
			///<summary>
			///Директор корреспондента
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_DIRECTOR = PropertyTag.FromUInt32(1342636062);
			///<summary>
			///Юридический адрес
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_ADDRESS_LEGAL = PropertyTag.FromUInt32(2314666014);
			///<summary>
			///Полное наименование корреспондента
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_NAME_LONG = PropertyTag.FromUInt32(1354367006);
			///<summary>
			///Должность контактного лица
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_JOB_POSITION_TEXT = PropertyTag.FromUInt32(1354432542);
			///<summary>
			///Адрес web-сайта
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_ADDRESS_WEB = PropertyTag.FromUInt32(1354498078);
			///<summary>
			///Номер свидетельства о регистрации плательщика НДС
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_VAT_LICENSE_NUMBER = PropertyTag.FromUInt32(1354563614);
			///<summary>
			///Идентификационный код ЕГРПОУ
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_PERSONAL_ID_CODE = PropertyTag.FromUInt32(2314862622);
			///<summary>
			///Учетный номер плательщика налогов
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_TAXES_CODE_COMPANY = PropertyTag.FromUInt32(1354629150);
			///<summary>
			///Форма налогообложения
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_FORM_OF_TAXATION = PropertyTag.FromUInt32(1354694686);
			///<summary>
			///Режим работы
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_WORK_TIME = PropertyTag.FromUInt32(1354760222);
			///<summary>
			///Содержание
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_NOTE = PropertyTag.FromUInt32(1352663070);
			///<summary>
			///Контактные лица
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_CONTACT_PERSONS = PropertyTag.FromUInt32(1359486720);
			///<summary>
			///Код
			///</summary>
			public static DS.TPropertyTag Codifier = PropertyTag.FromUInt32(1377828894);
			///<summary>
			///Контактное лицо по умолчанию
			///</summary>
			public static DS.TPropertyTag DafaultContact = PropertyTag.FromUInt32(2216955648);
			///<summary>
			///Основное контактное лицо
			///</summary>
			public static DS.TPropertyTag MainContact = PropertyTag.FromUInt32(2150698752);
		}
		
		///<summary>
		///Справочник номенклатуры дел
		///</summary>
		public class CA_Nomenclature
		{
			///<summary>
			///Отображаемое имя
			///</summary>
			public static DS.TPropertyTag PR_DISPLAY_NAME = PropertyTag.FromUInt32(805371934);
			///<summary>
			///Код
			///</summary>
			public static DS.TPropertyTag Codifier = PropertyTag.FromUInt32(1377828894);
		}
		
		///<summary>
		///Соглашение
		///</summary>
		public class CA_Agreement
		{
			///<summary>
			///Исполнитель
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_EXECUTOR = PropertyTag.FromUInt32(1352732416);
			///<summary>
			///Результат согласования
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_AGREEMENT_RESULT = PropertyTag.FromUInt32(1353715456);
			///<summary>
			///Дата обсуждения
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_DATE_EXAMINATION = PropertyTag.FromUInt32(1352925248);
			///<summary>
			///Дата отчета
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_REPORT_DATE = PropertyTag.FromUInt32(1352990784);
			///<summary>
			///Дата окончания периода
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_DATE_FINISH_DEADLINE = PropertyTag.FromUInt32(1352794176);
			///<summary>
			///Пол
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_GENDER = PropertyTag.FromUInt32(1354239744);
			///<summary>
			///Вложения
			///</summary>
			public static DS.TPropertyTag AttachedFiles = PropertyTag.FromUInt32(236134144);
			///<summary>
			///Текст документа
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_DOCUMENT_CONTENT = PropertyTag.FromUInt32(2154102814);
			///<summary>
			///Отображаемое имя
			///</summary>
			public static DS.TPropertyTag PR_DISPLAY_NAME = PropertyTag.FromUInt32(805371934);
		}
		
		///<summary>
		///Документ
		///</summary>
		public class Document11621406
		{
			///<summary>
			///Отображаемое имя
			///</summary>
			public static DS.TPropertyTag PR_DISPLAY_NAME = PropertyTag.FromUInt32(805371934);
		}
		
		///<summary>
		///Документ
		///</summary>
		public class Document11636281
		{
			///<summary>
			///Отображаемое имя
			///</summary>
			public static DS.TPropertyTag PR_DISPLAY_NAME = PropertyTag.FromUInt32(805371934);
		}
		
		///<summary>
		///Описание документа
		///</summary>
		public class WebSearchDescription
		{
			///<summary>
			///Дата подписания
			///</summary>
			[Obsolete]
			public static DS.TPropertyTag EDMS_FIELD_SIGNATURE_DATE = PropertyTag.FromUInt32(1359347776);
			///<summary>
			///Вложения
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_ATTACHED_FILES = PropertyTag.FromUInt32(236134144);
			///<summary>
			///Подписано
			///</summary>
			[Obsolete]
			public static DS.TPropertyTag EDMS_FIELD_SIGNATURE_AUTHOR = PropertyTag.FromUInt32(1353912064);
			///<summary>
			///Отображаемое имя
			///</summary>
			public static DS.TPropertyTag PR_DISPLAY_NAME = PropertyTag.FromUInt32(805371934);
			///<summary>
			///Дата регистрации
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_DATE_CREATION = PropertyTag.FromUInt32(1352859712);
			///<summary>
			///Текст документа
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_DOCUMENT_CONTENT = PropertyTag.FromUInt32(2154102814);
			///<summary>
			///Исходящий номер
			///</summary>
			public static DS.TPropertyTag PR_REGNUMBER = PropertyTag.FromUInt32(4027187230);
		}
		
		///<summary>
		///Внутренний документ
		///</summary>
		public class CA_OutgoingInternal
		{
			///<summary>
			///Внешний адрес внутреннего отправителя
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_INTERNAL_EXECUTOR_TEXT = PropertyTag.FromUInt32(1343291422);
			///<summary>
			///Вложения
			///</summary>
			public static DS.TPropertyTag AttachedFiles = PropertyTag.FromUInt32(236134144);
			///<summary>
			///Структурное подразделение разработчика
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_DEPARTMENT_AUTHOR = PropertyTag.FromUInt32(2155876096);
			///<summary>
			///Внутренний отправитель
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_INTERNAL_EXECUTOR = PropertyTag.FromUInt32(2155749120);
			///<summary>
			///Связанные документы
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_LINKED_DOCUMENTS = PropertyTag.FromUInt32(1353391872);
			///<summary>
			///Отображаемое имя
			///</summary>
			public static DS.TPropertyTag PR_DISPLAY_NAME = PropertyTag.FromUInt32(805371934);
			///<summary>
			///Дата регистрации
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_DATE_CREATION = PropertyTag.FromUInt32(1352859712);
			///<summary>
			///Дата подписания
			///</summary>
			[Obsolete]
			public static DS.TPropertyTag EDMS_FIELD_SIGNATURE_DATE = PropertyTag.FromUInt32(1359347776);
			///<summary>
			///Кому (внутренние)
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_TO_NUMBER = PropertyTag.FromUInt32(2155020318);
			///<summary>
			///Текст документа
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_DOCUMENT_CONTENT = PropertyTag.FromUInt32(2154102814);
			///<summary>
			///Рабочий
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_WORKER = PropertyTag.FromUInt32(1351028480);
			///<summary>
			///Подписано
			///</summary>
			[Obsolete]
			public static DS.TPropertyTag EDMS_FIELD_SIGNATURE_AUTHOR = PropertyTag.FromUInt32(1353912064);
			///<summary>
			///Регистрационный номер
			///</summary>
			public static DS.TPropertyTag PR_REGNUMBER = PropertyTag.FromUInt32(4027187230);
			///<summary>
			///Пол рабочего
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_GENDER = PropertyTag.FromUInt32(1354239744);
			///<summary>
			///Внутренний инициатор
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_INTERNAL_AUTHOR = PropertyTag.FromUInt32(2155679488);
			///<summary>
			///Резолюция документа
			///</summary>
			public static DS.TPropertyTag EDMS_RESOLUTION = PropertyTag.FromUInt32(1378098944);
			///<summary>
			///Регистрация документа
			///</summary>
			public static DS.TPropertyTag DocumentRegistration = PropertyTag.FromUInt32(2175409920);
			///<summary>
			///Ответственный исполнитель
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_RESPONSIBLE_EXECUTOR = PropertyTag.FromUInt32(2154893056);
			///<summary>
			///Контролер
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_CONTROL = PropertyTag.FromUInt32(2165440523);
			///<summary>
			///Контрольные сроки
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_CONTROL_TERMS = PropertyTag.FromUInt32(2168790784);
		}
		
		///<summary>
		///Электронное сообщение
		///</summary>
		public class IPM_Note
		{
			///<summary>
			///Электронный адрес отправителя
			///</summary>
			public static DS.TPropertyTag PR_SENDER_EMAIL_ADDRESS = PropertyTag.FromUInt32(203358238);
			///<summary>
			///Имя адресата сообщения
			///</summary>
			public static DS.TPropertyTag PR_SENDER_NAME = PropertyTag.FromUInt32(203030558);
			///<summary>
			///Время доставки
			///</summary>
			public static DS.TPropertyTag PR_MESSAGE_DELIVERY_TIME = PropertyTag.FromUInt32(235274304);
			///<summary>
			///Текст сообщения
			///</summary>
			public static DS.TPropertyTag PR_BODY = PropertyTag.FromUInt32(268435486);
			///<summary>
			///Содержание
			///</summary>
			public static DS.TPropertyTag PR_SUBJECT = PropertyTag.FromUInt32(3604510);
			///<summary>
			///Получатели
			///</summary>
			public static DS.TPropertyTag PR_MESSAGE_RECIPIENTS = PropertyTag.FromUInt32(236068608);
			///<summary>
			///Вложения
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_ATTACHED_FILES = PropertyTag.FromUInt32(236134144);
		}
		
		///<summary>
		///Состояние документа
		///</summary>
		public class SB_Status
		{
			///<summary>
			///Отображаемое имя
			///</summary>
			public static DS.TPropertyTag PR_DISPLAY_NAME = PropertyTag.FromUInt32(805371934);
		}
		
		///<summary>
		///Справочник тематики документа
		///</summary>
		public class CA_Subjects_Base
		{
			///<summary>
			///Отображаемое имя
			///</summary>
			public static DS.TPropertyTag PR_DISPLAY_NAME = PropertyTag.FromUInt32(805371934);
			///<summary>
			///Код
			///</summary>
			public static DS.TPropertyTag Codifier = PropertyTag.FromUInt32(1377828894);
		}
		
		///<summary>
		///Форма обращения
		///</summary>
		public class CitizensRequests_RequestForm
		{
			///<summary>
			///Код
			///</summary>
			public static DS.TPropertyTag Codifier = PropertyTag.FromUInt32(1377828894);
			///<summary>
			///Отображаемое имя
			///</summary>
			public static DS.TPropertyTag PR_DISPLAY_NAME = PropertyTag.FromUInt32(805371934);
		}
		
		///<summary>
		///Вид характеристики обращения
		///</summary>
		public class CitizensRequests_CharacteristicType
		{
			///<summary>
			///Код
			///</summary>
			public static DS.TPropertyTag Codifier = PropertyTag.FromUInt32(1377828894);
			///<summary>
			///Отображаемое имя
			///</summary>
			public static DS.TPropertyTag PR_DISPLAY_NAME = PropertyTag.FromUInt32(805371934);
		}
		
		///<summary>
		///Внутренний статус
		///</summary>
		public class CA_Internal_Status
		{
			///<summary>
			///Отображаемое имя
			///</summary>
			public static DS.TPropertyTag PR_DISPLAY_NAME = PropertyTag.FromUInt32(805371934);
		}
		
		///<summary>
		///Качество обслуживания
		///</summary>
		public class CA_Quality
		{
			///<summary>
			///Отображаемое имя
			///</summary>
			public static DS.TPropertyTag PR_DISPLAY_NAME = PropertyTag.FromUInt32(805371934);
			///<summary>
			///Оценка качества обслуживания
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_MARK_VALUE = PropertyTag.FromUInt32(1353973763);
		}
		
		///<summary>
		///Объект
		///</summary>
		public class Object
		{
			///<summary>
			///Отображаемое имя
			///</summary>
			public static DS.TPropertyTag DisplayName = PropertyTag.FromUInt32(805371934);
			///<summary>
			///Объекты
			///</summary>
			public static DS.TPropertyTag Objects = PropertyTag.FromUInt32(2153324288);
			///<summary>
			///Идентификатор
			///</summary>
			public static DS.TPropertyTag Identifier = PropertyTag.FromUInt32(4027387648);
			///<summary>
			///Категория
			///</summary>
			public static DS.TPropertyTag Category = PropertyTag.FromUInt32(4033679104);
			///<summary>
			///Родитель
			///</summary>
			public static DS.TPropertyTag Parent = PropertyTag.FromUInt32(4030402304);
			///<summary>
			///Фильтры
			///</summary>
			public static DS.TPropertyTag Filters = PropertyTag.FromUInt32(4032831232);
			///<summary>
			///Время создания
			///</summary>
			public static DS.TPropertyTag CreationTime = PropertyTag.FromUInt32(805765184);
			///<summary>
			///Время поздней модификации
			///</summary>
			public static DS.TPropertyTag ModificationTime = PropertyTag.FromUInt32(805830720);
			///<summary>
			///Захвативший объект
			///</summary>
			public static DS.TPropertyTag LockOwner = PropertyTag.FromUInt32(268504832);
			///<summary>
			///Время освобождения объекта
			///</summary>
			public static DS.TPropertyTag UnlockTime = PropertyTag.FromUInt32(393281600);
			///<summary>
			///Размер объекта
			///</summary>
			public static DS.TPropertyTag Size = PropertyTag.FromUInt32(235405332);
			///<summary>
			///Владелец (the owner the server keeps, its ObjectOwnerOID)
			///</summary>
			public static DS.TPropertyTag Owner = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ObjectOwnerOID;
		}
		
		///<summary>
		///Подразделение банка (EDMS) / Свойства авторегистрации
		///</summary>
		public class Department_EDMS_Autoregistration
		{
			///<summary>
			///Регистратор номеров для автоматической регистрации по умолчанию
			///</summary>
			public static DS.TPropertyTag DefaultRegistrator = PropertyTag.FromUInt32(2157186816);
			
			///<summary>
			///Нумераторы для автоматической регистрации
			///</summary>
			public class NumeratorsForAutomaticRegistration
			{
				///<summary>
				///The tag
				///</summary>
				public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(2157059840);
				/// <summary>
				/// Хранит значение свойства "Нумераторы для автоматической регистрации" 
				/// </summary>
				public static string Name = "Numerators for automatic registration";
			}
		}
		
		///<summary>
		///Служебное хранилище индексов и дат регистрации скрытых документов
		///</summary>
		public class EDMS_HiddenDocumentInformation
		{
			///<summary>
			///Индекс документа-источника
			///</summary>
			public static DS.TPropertyTag HiddenDocumentIndex = PropertyTag.FromUInt32(2974875678);
			///<summary>
			///Дата регистрации скрытого документа
			///</summary>
			public static DS.TPropertyTag HiddenRegistrationDate = PropertyTag.FromUInt32(1571553344);
			///<summary>
			///Регистрационный номер скрытого документа
			///</summary>
			public static DS.TPropertyTag HiddenRegistrationNumber = PropertyTag.FromUInt32(1571618846);
			///<summary>
			///Корреспондент скрытого документа
			///</summary>
			public static DS.TPropertyTag HiddenKorrespondent = PropertyTag.FromUInt32(2864189184);
			///<summary>
			///Содержание скрытого документа
			///</summary>
			public static DS.TPropertyTag HiddenDocumentContent = PropertyTag.FromUInt32(3511287838);
		}
		
		///<summary>
		///Вид деятельности документа
		///</summary>
		public class TypeActivity_Document
		{
			///<summary>
			///Отображаемое имя
			///</summary>
			public static DS.TPropertyTag PR_DISPLAY_NAME = PropertyTag.FromUInt32(805371934);
		}
		
		///<summary>
		///Маршруты / EDMS
		///</summary>
		public class EDMS_Routes_BasePoint
		{
			///<summary>
			///Режим рассылки уведомлений
			///</summary>
			public static DS.TPropertyTag NotificationMode = PropertyTag.FromString("0x8432000B");
			///<summary>
			///Хранит свойство "Режим рассылки уведомлений" как строку.
			///</summary>
			public const string NotificationMode_Name = "Notification mode";
			///<summary>
			///Уведомление о закрытии пункта
			///</summary>
			public static DS.TPropertyTag PointClosedNotification = PropertyTag.FromString("0x8430000B");
			///<summary>
			///Хранит свойство "Уведомление о закрытии пункта" как строку.
			///</summary>
			public static readonly string PointClosedNotification_Name = "Point closed notification";
			///<summary>
			///Уведомление о закрытии этапа
			///</summary>
			public static DS.TPropertyTag StepClosedNotification = PropertyTag.FromString("0x8431000B");
			///<summary>
			///Хранит свойство "Уведомление о закрытии этапа" как строку.
			///</summary>
			public static readonly string StepClosedNotification_Name = "Step closed notification";
			///<summary>
			///Разрешена ручная смена типа документа
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_DOC_TYPE = PropertyTag.FromString("0x50AC0F00");
			///<summary>
			///Содержание уведомления о поступлении
			///</summary>
			public static DS.TPropertyTag NotificationContents = PropertyTag.FromString("0x50AF001E");
			///<summary>
			///Хранит свойство "Содержание уведомления о поступлении" как строку.
			///</summary>
			public static readonly string NotificationContents_Name = "Notification contents";
			///<summary>
			///Допускаемые поправки в документ
			///</summary>
			public static DS.TPropertyTag DateCorrections = PropertyTag.FromUInt32(1718816798);
			///<summary>
			///Хранит свойство "Допускаемые поправки в документ" как строку.
			///</summary>
			public static readonly string DateCorrections_Name = "Date corrections";
			///<summary>
			///Ответственный за исполнение
			///</summary>
			public static DS.TPropertyTag ResponsibleExecutor = PropertyTag.FromString("0x843A000B");
			///<summary>
			///Хранит свойство "Ответственный за исполнение" как строку.
			///</summary>
			public static readonly string ResponsibleExecutor_Name = "Responsible executor";
		}
		
		///<summary>
		///Пункт визирования маршрутов / EDMS
		///</summary>
		public class EDMS_Routes_VisePoint
		{
			///<summary>
			///Результат согласования
			///</summary>
			public static DS.TPropertyTag CoordinationResult = PropertyTag.FromUInt32(1353715456);
			///<summary>
			///Хранит свойство "Результат согласования" как строку.
			///</summary>
			public static readonly string CoordinationResult_Name = "Coordination result";
			///<summary>
			///Дата обсуждения
			///</summary>
			public static DS.TPropertyTag ExaminationDate = PropertyTag.FromUInt32(1352925248);
			///<summary>
			///Хранит свойство "Дата обсуждения" как строку.
			///</summary>
			public static readonly string ExaminationDate_Name = "Examination date";
			///<summary>
			///Свойство "EDMS_FIELD_DATE_CREATION".
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_DATE_CREATION = PropertyTag.FromUInt32(1352859712);
			///<summary>
			///Хранит свойство "EDMS_FIELD_DATE_CREATION" как строку.
			///</summary>
			public static readonly string EDMS_FIELD_DATE_CREATION_Name = "EDMS_FIELD_DATE_CREATION";
			///<summary>
			///Вернуть автору документа
			///</summary>
			[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "bool")]
			public static DS.TPropertyTag SendToAuthor = PropertyTag.FromString("0x8091000B");
			/// <summary>
			/// Хранит значение свойства "Вернуть автору документа"
			/// </summary>
			[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "bool")]
			public static readonly string SendToAuthor_Name = "Send to author";
		}
		
		///<summary>
		///Пункт исполнения / EDMS / Маршруты
		///</summary>
		public class EDMS_Routes_ExecutionPoint
		{
			///<summary>
			///Свойство "EDMS_FIELD_WORKER".
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_WORKER = PropertyTag.FromUInt32(1351028480);
			///<summary>
			///Хранит свойство "EDMS_FIELD_WORKER" как строку.
			///</summary>
			public static readonly string EDMS_FIELD_WORKER_Name = "EDMS_FIELD_WORKER";
			///<summary>
			///Свойство "EDMS_FIELD_DOC_TYPE".
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_DOC_TYPE = PropertyTag.FromUInt32(1353453312);
			///<summary>
			///Хранит свойство "EDMS_FIELD_DOC_TYPE" как строку.
			///</summary>
			public static readonly string EDMS_FIELD_DOC_TYPE_Name = "EDMS_FIELD_DOC_TYPE";
			///<summary>
			///Дата обсуждения
			///</summary>
			public static DS.TPropertyTag ExaminationDate = PropertyTag.FromUInt32(1352925248);
			///<summary>
			///Хранит свойство "Дата обсуждения" как строку.
			///</summary>
			public static readonly string ExaminationDate_Name = "Examination date";
			///<summary>
			///Свойство "EDMS_FIELD_REPORT_DATE".
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_REPORT_DATE = PropertyTag.FromUInt32(1352990784);
			///<summary>
			///Хранит свойство "EDMS_FIELD_REPORT_DATE" как строку.
			///</summary>
			public static readonly string EDMS_FIELD_REPORT_DATE_Name = "EDMS_FIELD_REPORT_DATE";
			///<summary>
			///Свойство "EDMS_FIELD_EXECUTOR_REPORT".
			///</summary>
			public static DS.TPropertyTag EDMS_FIELD_EXECUTOR_REPORT = PropertyTag.FromUInt32(1353252894);
			///<summary>
			///Хранит свойство "EDMS_FIELD_EXECUTOR_REPORT" как строку.
			///</summary>
			public static readonly string EDMS_FIELD_EXECUTOR_REPORT_Name = "EDMS_FIELD_EXECUTOR_REPORT";
		}
		
		///<summary>
		///Пункт копирования ссылки
		///</summary>
		public class EDMS_Routes_CopyReferencePoint
		{
			///<summary>
			///Папка
			///</summary>
			public static DS.TPropertyTag Folder = PropertyTag.FromUInt32(2148011776);
			///<summary>
			///Хранит свойство "Папка" как строку.
			///</summary>
			public static readonly string Folder_Name = "Folder";
			///<summary>
			///Название папки при создании
			///</summary>
			public static DS.TPropertyTag FolderName = PropertyTag.FromUInt32(2148204574);
			///<summary>
			///Хранит свойство "Название папки при создании" как строку.
			///</summary>
			public static readonly string FolderName_Name = "Folder name";
			///<summary>
			///Расширенный поиск исполнителя в группе во входящих
			///</summary>
			public static DS.TPropertyTag SearchInDepartmentExecutor = PropertyTag.FromUInt32(2148859915);
			///<summary>
			///Хранит свойство "Расширенный поиск исполнителя в группе во входящих" как строку.
			///</summary>
			public static readonly string SearchInDepartmentExecutor_Name = "Search in department executor";
			///<summary>
			///Расширенный поиск исполнителя в группе во входящих в папке
			///</summary>
			public static DS.TPropertyTag SearchInFolderExecutor = PropertyTag.FromUInt32(2150563851);
			///<summary>
			///Хранит свойство "Расширенный поиск исполнителя в группе во входящих в папке" как строку.
			///</summary>
			public static readonly string SearchInFolderExecutor_Name = "Search in folder executor";
		}
		
		///<summary>
		///Задача
		///</summary>
		public class TaskSubsystem_Dictionary
		{
			
			///<summary>
			///Атрибуты документа задачи
			///</summary>
			public class Attributes
			{
				///<summary>
				///Нормативный срок, дней
				///</summary>
				public static DS.TPropertyTag EDMS_EXPECT_TERM_FROM_REGISTRATION_DATA = PropertyTag.FromUInt32(1695547403);
			}
		}
		
		#endregion

#region Sealed methods

		/// <summary>
		/// Создает экземпляр класса.
		/// </summary>
		public PropertyTags() { }

#endregion
	}
}
