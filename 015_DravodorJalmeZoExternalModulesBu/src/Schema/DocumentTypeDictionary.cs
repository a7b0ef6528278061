/*
 * Collects fixed identifiers for the business-logic schemas of the document type dictionary,
 * departments, the department and department template dictionaries, the registry of service
 * dictionaries, employees, the employee position, state and template dictionaries, and folders.
 * Each top-level class pairs a category, given as a const display name and an OID, with nested
 * classes for particular objects or folders and for attributes, most of which carry a name, an OID
 * and a property tag. There is no behaviour: the OID and tag fields are static and are computed by
 * the converter helpers once, no later than the first use of their nested class.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema
{
	/// <summary>
	/// Схема словаря документов
	/// </summary>
	public static class DocumentTypeDictionary
	{
		/// <summary>
		/// Name fields declared const, as here, are copied into every assembly that reads them when
		/// that assembly is compiled, so a change to the text reaches those assemblies only after
		/// they are rebuilt; the static OID and Tag fields, by contrast, are read at run time.
		/// </summary>
		public static class Category
		{
			public const string Name = "JalmeZo.Business logic.Document type dictionary";
			/// <summary>
			/// OID.FromString runs during type initialization of Category; if it throws, the first
			/// read of Category.OID fails with a TypeInitializationException wrapping that error,
			/// and every later read fails the same way for as long as the program runs.
			/// </summary>
			public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004074C2377B6F64F58A07D2EFFEB516E30");
		}

		/// <summary>
		/// Within DocumentTypeDictionary the simple name Object refers to this nested class rather
		/// than System.Object, even with using System in effect; the object keyword still means
		/// System.Object.
		/// </summary>
		public static class Object
		{
			public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000000000004000000000000000000000000");
		}

		public static class Attributes
		{
			public static class DocumentTypes
			{
				public static string Name = "Document types";
				/// <summary>
				/// Tag value 906895104 is also used by Department.Attributes.Departments,
				/// DepartmentDictionary.Attributes.Departments and Folder.Attributes.Folders, so
				/// the tag alone does not say which of these schemas a value belongs to; this class
				/// has no OID field.
				/// </summary>
				public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(906895104);
			}
		}
	}

	/// <summary>
	/// Схема подразделения
	/// </summary>
	public static class Department
	{
		/// <summary>
		/// Категория подразделений
		/// </summary>
		public static class Category
		{
			public const string Name = "JalmeZo.Business logic.Department";
			public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004D9E68BF55ED340E381AA02A6E7DAA8B0");
		}

		/// <summary>
		/// Атрибуты подразделения
		/// </summary>
		public static class Attributes
		{
			/// <summary>
			/// Организация
			/// </summary>
			public static class Organization
			{
				public const string Name = "Organization";
				/// <summary>
				/// The department's Organization has only a name and a tag; its tag 872943360 is
				/// the same as that of Employee.Attributes.Organization, which also carries an OID.
				/// </summary>
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(872943360);
			}

			/// <summary>
			/// Шаблон
			/// </summary>
			public static class Template
			{
				public const string Name = "Template";
				public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004373A87AF252B442F9D9F085B72CAAC7D");
				/// <summary>
				/// The department Template tag 906628864 differs from
				/// Employee.Attributes.Template's 872877824, even though both Name strings are
				/// Template.
				/// </summary>
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(906628864);
			}

			/// <summary>
			/// Головной каталог
			/// </summary>
			public static class Folder
			{
				public const string Name = "Folder";
				/// <summary>
				/// Inside Department.Attributes the simple name Folder refers to this nested class,
				/// so code placed there that needs the top-level Folder schema declared later in
				/// this file has to qualify it.
				/// </summary>
				public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000486FDC3656EE64E7EBBABEA1112F6943C");
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(906694400);
			}

			public static class Department
			{
				public const string Name = "Department";
				public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004880C61E9183241629B631F526CBF2AA4");
				/// <summary>
				/// Same name and tag 872681216 as Employee.Attributes.Department, but a different
				/// OID, so only the OID distinguishes the two.
				/// </summary>
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(872681216);
			}

			/// <summary>
			/// Подразделение
			/// </summary>
			public static class Departments
			{
				public const string Name = "Departments";
				public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000042D4E19021D1F428EBEE42F32B45288FB");
				/// <summary>
				/// Shares both the Name text and the tag with
				/// DepartmentDictionary.Attributes.Departments; their OIDs differ.
				/// </summary>
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(906895104);
			}

			public static class LinkedEmployee
			{
				public const string Name = "Linked employee";
				public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004B3468F56E7174CB0B1A306714A53643A");
				/// <summary>
				/// LinkedEmployee's tag fits in an int and goes through FromInt32, while
				/// LinkedGroup's below does not and goes through FromUInt32.
				/// </summary>
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(1728057088);
			}

			public static class LinkedGroup
			{
				public const string Name = "Linked group";
				public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000041DEC711EF7734A0F8F5E9E8820A28E9A");
				/// <summary>
				/// 2415988480 is above Int32.MaxValue (2147483647), so it cannot be held in an int
				/// and the tag is built with FromUInt32 instead of the FromInt32 used by the
				/// neighbouring attributes.
				/// </summary>
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(2415988480);
			}
		}
	}

	/// <summary>
	/// Схема справочника подразделений
	/// </summary>
	public static class DepartmentDictionary
	{
		/// <summary>
		/// Категория справочника подразделений
		/// </summary>
		public static class Category
		{
			public const string Name = "JalmeZo.Business logic.Department dictionary";
			public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004C46306F415BD41EFBDF9CF33733F984F");
		}

		/// <summary>
		/// Within DepartmentDictionary, as in EmployeePositionDictionary and
		/// EmployeeTemplateDictionary, the simple name Folder means this OID-only nested class, not
		/// the top-level Folder schema.
		/// </summary>
		public static class Folder
		{
			public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000000F2D25111C72C4CC290187F45BD552F1B");
		}

		public static class Attributes
		{
			/// <summary>
			/// Схема атрибута "Подразделения"
			/// </summary>
			public static class Departments
			{
				public const string Name = "Departments";
				public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000044E9D736983E341D48475CB6DC9A4C29D");
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(906895104);
			}

			/// <summary>
			/// Атрибут "Все подразделения"
			/// </summary>
			public static class AllDepartments
			{
				public const string Name = "All Departments";
				public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004440EA602336D44A98DA7A97C14F37E02");
				/// <summary>
				/// Tag 906960640 is shared with EmployeePositionDictionary.Attributes.Positions and
				/// Folder.Attributes.Documents; only the OIDs of the three differ.
				/// </summary>
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(906960640);
			}
		}
	}

	/// <summary>
	/// Схема справочника шаблонов подразделений
	/// </summary>
	public static class DepartmentTemplateDictionary
	{
		/// <summary>
		/// Категория справочника шаблонов подразделений
		/// </summary>
		public static class Category
		{
			public const string Name = "JalmeZo.Business logic.Department template dictionary";
			public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000048C0550A09E32403FBF883B4C4379505B");
		}

		/// <summary>
		/// Атрибуты справочника
		/// </summary>
		public static class Attributes
		{
			/// <summary>
			/// Шаблон подразделения по умолчанию
			/// </summary>
			public static class DefaultTemplate
			{
				public const string Name = "Default template";
				/// <summary>
				/// DefaultTemplate and Templates here have the same Name texts as the pair in
				/// EmployeeTemplateDictionary, but all four OIDs and all four tags differ.
				/// </summary>
				public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000492EAA87EAA0543E8A92523339689886E");
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(973213440);
			}

			/// <summary>
			/// Шаблоны подразделений
			/// </summary>
			public static class Templates
			{
				public const string Name = "Templates";
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(973152000);
				/// <summary>
				/// Here Tag is declared before OID, the reverse of the other attribute classes;
				/// static field initializers run in textual order, which only matters if one
				/// initializer reads another, and none here does.
				/// </summary>
				public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004A127FA93B639F86BEFEC7E0B3FC31AD4");
			}
		}
	}

	/// <summary>
	/// Схема справочника словаря сервисных справочников
	/// </summary>
	public static class DictionaryOfServiceDictionaries
	{
		/// <summary>
		/// The attribute classes below are named after the dictionary schemas defined in this file,
		/// EmployeeStateDictionary, EmployeePositionDictionary, EmployeeTemplateDictionary,
		/// DepartmentDictionary and DepartmentTemplateDictionary, plus AuxilaryFolderRoot. Inside
		/// Attributes those simple names resolve to the nested attribute classes, so the top-level
		/// schemas must be written with their namespace there; the attribute OIDs also differ from
		/// the category OIDs of those schemas.
		/// </summary>
		static public class Category
		{
			public const string Name = "JalmeZo.Business logic.Dictionary of service dictionaries";
			public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000040E25F10D0C5749569CAD47D25B4A80C6");
		}

		/// <summary>
		/// Определение атрибутов, хранящих сервисные справочники
		/// </summary>
		static public class Attributes
		{
			public static class EmployeeStateDictionary
			{
				public const string Name = "Employee state dictionary";
				public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000490B4ACE8FC73495DA289F584D037073F");
				/// <summary>
				/// The six tags of this class are distinct from each other and from every other tag
				/// in this file.
				/// </summary>
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(889261824);
			}

			public static class EmployeePositionDictionary
			{
				public const string Name = "Employee position dictionary";
				public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000048281AA3888A74600B215CEBB38640896");
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(889327360);
			}

			public static class EmployeeTemplateDictionary
			{
				public const string Name = "Employee template dictionary";
				public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000470CD2587415A4D71906E295CCF2606D3");
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(889523968);
			}

			public static class DepartmentDictionary
			{
				public const string Name = "Department dictionary";
				public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000049DD253EB3AB34F3C89BD292B91366440");
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(889392896);
			}

			public static class DepartmentTemplateDictionary
			{
				public const string Name = "Department template dictionary";
				public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004D6A5213A383042D1AA2FBD561B38710E");
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(889589504);
			}

			static public class AuxilaryFolderRoot
			{
				public const string Name = "Auxilary folder root";
				public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004ECB0B834AAB1427D878D663F5B10CA48");
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(889458432);
			}
		}
	}

	/// <summary>
	/// Схема участника
	/// </summary>
	public static class Employee
	{
		/// <summary>
		/// Employee.Attributes has eight classes with a name, an OID and a tag, and one,
		/// EmployeeNumber, with only a name and a tag.
		/// </summary>
		public static class Category
		{
			public const string Name = "JalmeZo.Business logic.Employee";
			public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004E502AEC72DB44F34AD082BD7E7A24584");
		}

		/// <summary>
		/// Атрибуты участника
		/// </summary>
		public static class Attributes
		{
			/// <summary>
			/// Доолжность
			/// </summary>
			public static class Position
			{
				public const string Name = "Position";
				public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000049130037A34474050BD0D89A9C7BC4550");
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(872484608);
			}

			/// <summary>
			/// Состояние участника в документообороте
			/// </summary>
			public static class State
			{
				public const string Name = "State";
				public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000408B618D8C5074B85AED5EF39F64F6912");
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(872615680);
			}

			/// <summary>
			/// Подразделение
			/// </summary>
			public static class Department
			{
				/// <summary>
				/// Inside Employee.Attributes the simple name Department refers to this class, so
				/// the top-level Department schema must be qualified in code placed there.
				/// </summary>
				public const string Name = "Department";
				public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000464720071F5AF4458B4F56B3A4191DF0A");
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(872681216);
			}

			/// <summary>
			/// Организация
			/// </summary>
			public static class Organization
			{
				public const string Name = "Organization";
				public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004B4A4070DF6C1496CBDF538537305F289");
				/// <summary>
				/// Same name and tag as Department.Attributes.Organization; only this employee
				/// version has an OID.
				/// </summary>
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(872943360);
			}

			/// <summary>
			/// Шаблон
			/// </summary>
			public static class Template
			{
				public const string Name = "Template";
				public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000494916E2AD7ED4E488FB34248D51A85FA");
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(872877824);
			}

			/// <summary>
			/// Руководитель
			/// </summary>
			public static class Manager
			{
				public const string Name = "Manager";
				public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000048593614DE9364B9F9425E4BB81E7E9E7");
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(872550144);
			}

			/// <summary>
			/// Рабочий кабинет
			/// </summary>
			public static class Office
			{
				public const string Name = "Office";
				public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000048992A1C3F0F94939A3C61A890C2943F6");
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(872742942);
			}

			/// <summary>
			/// Внутренний номер телефона
			/// </summary>
			public static class LocalTelephoneNumber
			{
				public const string Name = "Local telephone number";
				public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000040E189F8A62394AC585BAF291FC1E1F51");
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(872812574);
			}

			/// <summary>
			/// Табельный номер участника
			/// </summary>
			public static class EmployeeNumber
			{
				public const string Name = "Employee number";
				/// <summary>
				/// Has a name and a tag but no OID; 2150629406 exceeds Int32.MaxValue, hence
				/// FromUInt32.
				/// </summary>
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(2150629406);
			}
		}
	}

	/// <summary>
	/// Схема справочника должностей
	/// </summary>
	public static class EmployeePositionDictionary
	{
		/// <summary>
		/// Категория "Справочник должностей"
		/// </summary>
		public static class Category
		{
			public const string Name = "JalmeZo.Business logic.Employee position dictionary";
			public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004280ABA9D92CF4D05ABFFF9EFB5999100");
		}

		/// <summary>
		/// Каталог, хранящий справочник должностей
		/// </summary>
		public static class Folder
		{
			public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000000B2D76CF7005F4487BB1029939C938A50");
		}

		/// <summary>
		/// Атрибуты справочника должностей
		/// </summary>
		public static class Attributes
		{
			public static class Positions
			{
				public const string Name = "Positions";
				public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004732AC2A527EC470A85AB06DAD1A623AE");
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(906960640);
			}
		}
	}

	/// <summary>
	/// Схема справочника состояний участников
	/// </summary>
	public static class EmployeeStateDictionary
	{
		/// <summary>
		/// Defines only the category;
		/// DictionaryOfServiceDictionaries.Attributes.EmployeeStateDictionary is a different
		/// schema, with its own OID and a tag.
		/// </summary>
		public static class Category
		{
			public const string Name = "JalmeZo.Business logic.Employee state dictionary";
			public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000458F24E8CFB7C4451B0DAE915CD87FA27");
		}
	}

	/// <summary>
	/// Схема справочника шаблонов участников
	/// </summary>
	public static class EmployeeTemplateDictionary
	{
		/// <summary>
		/// Категория справочника шаблонов участников
		/// </summary>
		public static class Category
		{
			public const string Name = "JalmeZo.Business logic.Employee template dictionary";
			public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004B026A69FD3864FA0893170100769EB46");
		}

		/// <summary>
		/// Каталог для хранения справочника шаблонов участников
		/// </summary>
		public static class Folder
		{
			/// <summary>
			/// An OID-only folder, like the folders of the department and position dictionaries;
			/// none of the dictionaries in this file defines its folder with a Name or a Tag.
			/// </summary>
			public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000003C47B700026F460D95E418BFA5BAD17E");
		}

		/// <summary>
		/// Атрибуты справочника
		/// </summary>
		public static class Attributes
		{
			/// <summary>
			/// Шаблон участника по умолчанию
			/// </summary>
			public static class DefaultTemplate
			{
				public const string Name = "Default template";
				public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004038E9065E9FE47C3AAA1B6DDCC96D1A9");
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(939659008);
			}

			/// <summary>
			/// Шаблоны участников
			/// </summary>
			public static class Templates
			{
				public const string Name = "Templates";
				public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000421BACC8C11434163A3339015382966FF");
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(939597568);
			}
		}
	}

	/// <summary>
	/// Схема каталога
	/// </summary>
	public static class Folder
	{
		/// <summary>
		/// Категория каталогов
		/// </summary>
		public static class Category
		{
			/// <summary>
			/// This is the top-level business-logic Folder; Schema.MAPI.Folder is a separate class
			/// with a different category OID, and a bare Folder resolves to one or the other by the
			/// namespace of the code using it.
			/// </summary>
			public const string Name = "JalmeZo.Business logic.Folder";
			public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000416E4BD378BFB423EB95870DA3DB2BB51");
		}

		/// <summary>
		/// Атрибуты каталога
		/// </summary>
		public static class Attributes
		{
			public static class Documents
			{
				public const string Name = "Documents";
				public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000484EC907EEB4342E1A1409369CF4285CE");
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(906960640);
			}

			public static class Folders
			{
				public const string Name = "Folders";
				public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000046F838EEB9F024C5FADA83F3B621679DB");
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(906895104);
			}

			public static class Scripts
			{
				public const string Name = "Scripts";
				public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004A81F16838F674C1C92B8AC88E6612E0D");
				/// <summary>
				/// Scripts, DocumentFilters, DocumentTemplates and DocumentTypesAvailableToCreate
				/// have tag values above Int32.MaxValue, so each is built with FromUInt32.
				/// </summary>
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(4033486592);
			}

			public static class DocumentFilters
			{
				public const string Name = "Document filters";
				public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000404E5F67D334044139E0B708BA78FEA80");
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(4032831232);
			}

			public static class DocumentTemplates
			{
				/// <summary>
				/// The Name text is Templates rather than the class name, the same text as
				/// DepartmentTemplateDictionary.Attributes.Templates and
				/// EmployeeTemplateDictionary.Attributes.Templates; the three tags differ.
				/// </summary>
				public const string Name = "Templates";
				public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004E6834BBC2B1C45D1BBB47E204C4295B5");
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(4031848192);
			}

			public static class DocumentTypesAvailableToCreate
			{
				public const string Name = "Document types available to create";
				public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000047301C49DAD1C4B40A033DC58EDA3319B");
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(4028243712);
			}

			public static class Views
			{
				public const string Name = "Views";
				public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004321802F521C04896840BDECB1AB2657F");
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(907026176);
			}

			public static class WastebasketFolder
			{
				public const string Name = "Wastebasket folder";
				public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004C067A45552AE4EFDB1AB8B95FD5DD36E");
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(904072960);
			}

			public static class SortTagFoldersInTree
			{
				/// <summary>
				/// The Name text is worded differently from the class name, so a lookup by name
				/// must use this exact string rather than one derived from SortTagFoldersInTree.
				/// </summary>
				public const string Name = "Sort tag of folders in a tree";
				public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004C067A47772AE4EFDB1DB8B95FD5EE78F");
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(922681347);
			}

			public static class OrderOfFolderInTree
			{
				public const string Name = "Order of a folder in a tree";
				public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004A4F8A60080A24FAF9EA224077410C4B7");
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(939458563);
			}

			public static class UniqueFolderNameForSharing
			{
				public const string Name = "Unique folder name for sharing";
				public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004D8F6303C695A492F8F04069FB77C6F7C");
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(920453150);
			}

			public static class DontLoadDocumentsContainerAfterFolderActivation
			{
				public const string Name = "Don't load documents container after folder activation";
				/// <summary>
				/// Like DocumentTypes and EmployeeNumber, this attribute has a name and a tag but
				/// no OID.
				/// </summary>
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(1694564363);
			}
		}
	}
}
