using System;
using System.Windows.Forms;
using System.Collections.Generic;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema
{
    /// <summary>
    /// Each class in this file pairs a category's full dotted name with its OID. Name is a const,
    /// so the compiler copies its value into every calling assembly, and those assemblies must be
    /// rebuilt after a change.
    /// </summary>
    public class Document_UserRole
    {
/// <summary>
/// Категория "Роль пользователя для документов"
/// </summary>
public const String Name = "JalmeZo.Business logic.Document.User Role";

/// <summary>
/// This is a plain static field, not readonly, so any code in the process can assign it and every
/// later reader sees the new value. It is set once, when the type is first used; if FromString
/// throws there, the type becomes unusable through a TypeInitializationException.
/// </summary>
public static DS.OID CategoryId = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004B882374CD77440C6AB7F65A667740022"); // Категория "Роль пользователя для документов"
    }
    /// <summary>
    /// The summary is the same as for Document_UserRole, but the dotted name adds ".Base
    /// Collection" and the OID is different, so this is a separate category.
    /// </summary>
    public class Document_UserRole_BaseCollection
    {
/// <summary>
/// Категория "Роль пользователя для документов"
/// </summary>
public const String Name = "JalmeZo.Business logic.Document.User Role.Base Collection";

public static DS.OID CategoryId = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004346F253BC67F48ADAB8D44FFCBF95252"); // Категория "Роль пользователя для документов"
    }
    /// <summary>
    /// The "Phase" category for documents, kept under the "Document" branch of business logic.
    /// </summary>
    public class Document_Phase
    {
/// <summary>
/// Категория "Операция (фаза)"
/// </summary>
public const String Name = "JalmeZo.Business logic.Document.Phase";

public static DS.OID CategoryId = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000048E2C1550D0B540E5949DDEFB70E29346"); // Категория "Операция (фаза)"
    }
    /// <summary>
    /// This sits one level under Document_Phase in the dotted name and has its own OID. Do not swap
    /// the two.
    /// </summary>
    public class Document_Phase_BaseCollection
    {
/// <summary>
/// Категория "Операция (фаза)"
/// </summary>
public const String Name = "JalmeZo.Business logic.Document.Phase.Base Collection";

public static DS.OID CategoryId = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000043EF765D31C4745CEB22B0E3E217C95F0"); // Категория "Операция (фаза)"
    }
    /// <summary>
    /// The name places this under "Numerator", so it sits beside the general Numerator class
    /// further down.
    /// </summary>
    public class Numerator_NumeratorForDocumentsTypes
    {
/// <summary>
/// Категория "Нумератор для типа документов"
/// </summary>
public const String Name = "JalmeZo.Business logic.Numerator.Numerator for documents types";

public static DS.OID CategoryId = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000040CDA6A948AA848FEAC5B2D7FFC70B461"); // Категория "Нумератор для типа документов"
    }
    /// <summary>
    /// This is the root of the physical person subsystem. The classes that follow extend its dotted
    /// name by one or two levels.
    /// </summary>
    public class PhysicalPersonSubsystem
    {
/// <summary>
/// Категория "Подсистема физических лиц"
/// </summary>
public const String Name = "JalmeZo.Business logic.Physical person subsystem";

public static DS.OID CategoryId = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004D3C037319A84474EBC7C5E3A7D276FFA"); // Категория "Подсистема физических лиц"
    }
    public class PhysicalPersonSubsystem_Country
    {
/// <summary>
/// Категория "Страна"
/// </summary>
public const String Name = "JalmeZo.Business logic.Physical person subsystem.Country";

public static DS.OID CategoryId = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004EE50169CE51246BBB00E29F20AF2D46B"); // Категория "Страна"
    }
    public class PhysicalPersonSubsystem_DateLastUpdate
    {
/// <summary>
/// Категория "Дата последнего обновление"
/// </summary>
public const String Name = "JalmeZo.Business logic.Physical person subsystem.Date last update";

public static DS.OID CategoryId = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004D7BA161EEE0D4D5BB0DFE17FF0FBD0C9"); // Категория "Дата последнего обновление"
    }
    public class PhysicalPersonSubsystem_FirstName
    {
/// <summary>
/// Категория "Имя (нового)"
/// </summary>
public const String Name = "JalmeZo.Business logic.Physical person subsystem.First name";

public static DS.OID CategoryId = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000046B3A4367E56A486D9C4F81EE8A084193"); // Категория "Имя (нового)"
    }
    public class PhysicalPersonSubsystem_Invalidnote
    {
/// <summary>
/// Категория "Отметка о недействительности"
/// </summary>
public const String Name = "JalmeZo.Business logic.Physical person subsystem.Invalidnote";

public static DS.OID CategoryId = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000443F93C0BBA38437183632AE91421E5B8"); // Категория "Отметка о недействительности"
    }
    public class PhysicalPersonSubsystem_History
    {
/// <summary>
/// Категория "История"
/// </summary>
public const String Name = "JalmeZo.Business logic.Physical person subsystem.History";

public static DS.OID CategoryId = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004322EB0D32B4C44B08A4ECC4864648E68"); // Категория "История"
    }
    /// <summary>
    /// Here the dotted name has three levels under the subsystem root, inside History.
    /// </summary>
    public class PhysicalPersonSubsystem_History_UniqueName
    {
/// <summary>
/// Категория "Уникальное имя"
/// </summary>
public const String Name = "JalmeZo.Business logic.Physical person subsystem.History.Unique name";

public static DS.OID CategoryId = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004361C59826C854AF2894D4A33C39F997B"); // Категория "Уникальное имя"
    }
    public class PhysicalPersonSubsystem_SourceInformation
    {
/// <summary>
/// Категория "Исходная информация"
/// </summary>
public const String Name = "JalmeZo.Business logic.Physical person subsystem.Source information";

public static DS.OID CategoryId = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000042078162B2F174F59B90F6EBBB2FEDC4E"); // Категория "Исходная информация"
    }
    public class PhysicalPersonSubsystem_CategoryPhysicalPerson
    {
/// <summary>
/// Категория "Категория физ.лица"
/// </summary>
public const String Name = "JalmeZo.Business logic.Physical person subsystem.Category physical person";

public static DS.OID CategoryId = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004523F89B0785F4084AEF995484A06963D"); // Категория "Категория физ.лица"
    }
    public class PhysicalPersonSubsystem_Settlement
    {
/// <summary>
/// Категория "Населенный пункт"
/// </summary>
public const String Name = "JalmeZo.Business logic.Physical person subsystem.Settlement";

public static DS.OID CategoryId = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000481ADD78C730A4C7597A10C42D158F5A0"); // Категория "Населенный пункт"
    }
    public class PhysicalPersonSubsystem_Region
    {
/// <summary>
/// Категория "Область"
/// </summary>
public const String Name = "JalmeZo.Business logic.Physical person subsystem.Region";

public static DS.OID CategoryId = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000466300153F1044C8B9C26EEB4248FEF7B"); // Категория "Область"
    }
    public class PhysicalPersonSubsystem_MiddleName
    {
/// <summary>
/// Категория "Отчество"
/// </summary>
public const String Name = "JalmeZo.Business logic.Physical person subsystem.Middle name";

public static DS.OID CategoryId = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004ADF576A5402645568A9DAC7D161DE1DF"); // Категория "Отчество"
    }
    public class PhysicalPersonSubsystem_Folder
    {
/// <summary>
/// Категория "Папка"
/// </summary>
public const String Name = "JalmeZo.Business logic.Physical person subsystem.Folder";

public static DS.OID CategoryId = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004BDA9F5A1195E48118255A961EF3817A4"); // Категория "Папка"
    }
    public class PhysicalPersonSubsystem_ChangeReason
    {
/// <summary>
/// Категория "Причина изменения"
/// </summary>
public const String Name = "JalmeZo.Business logic.Physical person subsystem.Change reason";

public static DS.OID CategoryId = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004B568484E04EF46AFB3FF2E1251A27484"); // Категория "Причина изменения"
    }
    public class PhysicalPersonSubsystem_ReasonException
    {
/// <summary>
/// Категория "Причина исключения"
/// </summary>
public const String Name = "JalmeZo.Business logic.Physical person subsystem.Reason exception";

public static DS.OID CategoryId = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000479E8C962C23B4DF4A04AC1265B64323B"); // Категория "Причина исключения"
    }
    public class PhysicalPersonSubsystem_District
    {
/// <summary>
/// Категория "Район"
/// </summary>
public const String Name = "JalmeZo.Business logic.Physical person subsystem.District";

public static DS.OID CategoryId = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004FC7E55BAD2834806BE092ACD3FD63821"); // Категория "Район"
    }
    /// <summary>
    /// The dotted name ends in "Dictionary.Folder", which is different from
    /// PhysicalPersonSubsystem_Folder and PhysicalPersonSubsystem_PhysicalPerson_Folder. Each of
    /// the three has its own OID.
    /// </summary>
    public class PhysicalPersonSubsystem_Dictionary_Folder
    {
/// <summary>
/// Категория "Справочник папок"
/// </summary>
public const String Name = "JalmeZo.Business logic.Physical person subsystem.Dictionary.Folder";

public static DS.OID CategoryId = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000045E3DCE22552943ACA9902DF97FA98FC9"); // Категория "Справочник папок"
    }
    public class PhysicalPersonSubsystem_StatusPhysicalPerson
    {
/// <summary>
/// Категория "Статус физ.лица"
/// </summary>
public const String Name = "JalmeZo.Business logic.Physical person subsystem.Status physical person";

public static DS.OID CategoryId = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000457EC56C890F342349024E61A39A4F123"); // Категория "Статус физ.лица"
    }
    public class PhysicalPersonSubsystem_Street
    {
/// <summary>
/// Категория "Улица"
/// </summary>
public const String Name = "JalmeZo.Business logic.Physical person subsystem.Street";

public static DS.OID CategoryId = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004537A2AC7DE244ACFB8ADCDE6FB286B18"); // Категория "Улица"
    }
    public class PhysicalPersonSubsystem_LastName
    {
/// <summary>
/// Категория "Фамилия (нового)"
/// </summary>
public const String Name = "JalmeZo.Business logic.Physical person subsystem.Last name";

public static DS.OID CategoryId = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004E7981C75DD1A43759697327FD7A9FB9F"); // Категория "Фамилия (нового)"
    }
    public class PhysicalPersonSubsystem_PhysicalPerson
    {
/// <summary>
/// Категория "Физическое лицо"
/// </summary>
public const String Name = "JalmeZo.Business logic.Physical person subsystem.Physical person";

public static DS.OID CategoryId = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004EB9DAA7E4F094EE298EB88EACB3B9A49"); // Категория "Физическое лицо"
    }
    public class PhysicalPersonSubsystem_PhysicalPersonInAISVibors
    {
/// <summary>
/// Категория "Физ. лицо в АИС Выборов"
/// </summary>
public const String Name = "JalmeZo.Business logic.Physical person subsystem.Physical person in AIS Vibors";

public static DS.OID CategoryId = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004659F8881B1DF45D4A903D1608C4D83C1"); // Категория "Физ. лицо в АИС Выборов"
    }
    /// <summary>
    /// This folder sits under "Physical person" in the dotted name, not directly under the
    /// subsystem root.
    /// </summary>
    public class PhysicalPersonSubsystem_PhysicalPerson_Folder
    {
/// <summary>
/// Категория "Папка объекта"
/// </summary>
public const String Name = "JalmeZo.Business logic.Physical person subsystem.Physical person.Folder";

public static DS.OID CategoryId = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004135D06315A20454BA64DB50910051626"); // Категория "Папка объекта"
    }
    /// <summary>
    /// The summary says "Документ", the same as DocumentRegistration_Document, but the names and
    /// OIDs differ. Pick by the dotted name, not by the summary.
    /// </summary>
    public class BL_Document
    {
/// <summary>
/// Категория "Документ"
/// </summary>
public const String Name = "JalmeZo.Business logic.Document";

public static DS.OID CategoryId = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004D1E030D9CE6A4771B2B0546D78686020"); // Категория "Документ"
    }
    public class Numerator
    {
/// <summary>
/// Категория "Нумератор документов"
/// </summary>
public const String Name = "JalmeZo.Business logic.Numerator";

public static DS.OID CategoryId = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004B058D0978AF34703A977EA7FC397A7C2"); // Категория "Нумератор документов"
    }
    public class Department
    {
/// <summary>
/// Категория "Подразделение"
/// </summary>
public const String Name = "JalmeZo.Business logic.Department";

public static DS.OID CategoryId = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004D9E68BF55ED340E381AA02A6E7DAA8B0"); // Категория "Подразделение"
    }
    public class DocumentType
    {
/// <summary>
/// Категория "Тип документа"
/// </summary>
public const String Name = "JalmeZo.Business logic.Document type";

public static DS.OID CategoryId = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000458925B5007B14F9E8701BF31A503D7D9"); // Категория "Тип документа"
    }
    public class DepartmentTemplate
    {
/// <summary>
/// Категория "Шаблон подразделения"
/// </summary>
public const String Name = "JalmeZo.Business logic.Department template";

public static DS.OID CategoryId = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000049DE0BDE324504747845EE19ECB43FC3D"); // Категория "Шаблон подразделения"
    }
    public class EmployeeTemplate
    {
/// <summary>
/// Категория "Шаблон сотрудника"
/// </summary>
public const String Name = "JalmeZo.Business logic.Employee template";

public static DS.OID CategoryId = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004CF6E73C6A08744F3A2476DD8D42EECB9"); // Категория "Шаблон сотрудника"
    }
    /// <summary>
    /// This name starts with "JalmeZo.System.Data" instead of the business logic branch used
    /// above.
    /// </summary>
    public class ObjectWithVersion
    {
/// <summary>
/// Категория "Объект с версией"
/// </summary>
public const String Name = "JalmeZo.System.Data.Object with version";

public static DS.OID CategoryId = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004B7C4127EC9B8491A89E83C21FD123CB2"); // Категория "Объект с версией"
    }
    public class ObjectWithDescription
    {
/// <summary>
/// Категория "Объект с описанием"
/// </summary>
public const String Name = "JalmeZo.System.Data.Object with description";

public static DS.OID CategoryId = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000048957D00102814EB888C4E565312D2959"); // Категория "Объект с описанием"
    }
    public class UserSession
    {
/// <summary>
/// Категория "Сессия пользователя"
/// </summary>
public const String Name = "JalmeZo.System.User session";

public static DS.OID CategoryId = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000041922C41EEACE4CD191FBCADC8721B3B2"); // Категория "Сессия пользователя"
    }
    public class StoredLogic_DotNET_UsingAssemblies
    {
/// <summary>
/// Категория "Подключаемая сборка"
/// </summary>
public const String Name = "JalmeZo.Stored logic.Dot NET.Using assemblies";

public static DS.OID CategoryId = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004CF31E1C57C3E40179C82CC2C28AC375F"); // Категория "Подключаемая сборка"
    }
    /// <summary>
    /// The summary covers two kinds of assemblies, while StoredLogic_DotNET_Assembly below covers
    /// only one.
    /// </summary>
    public class StoredLogic_DotNET_Container
    {
/// <summary>
/// Категория ".NET сборка, сборка разметки .NET"
/// </summary>
public const String Name = "JalmeZo.Stored logic.Dot NET.Container";

public static DS.OID CategoryId = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004F22104DF4ED14C449297707DA69B2DF5"); // Категория ".NET сборка, сборка разметки .NET"
    }
    public class StoredLogic_DotNET_Assembly
    {
/// <summary>
/// Категория ".NET сборка"
/// </summary>
public const String Name = "JalmeZo.Stored logic.Dot NET.Assembly";

public static DS.OID CategoryId = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000044E5271FABD6444E98D214EE6ABAF382E"); // Категория ".NET сборка"
    }
    /// <summary>
    /// This name and AgreementResult start with "Dravodor.Document", unlike the "JalmeZo" names
    /// around them. Lookups by name must use the exact string.
    /// </summary>
    public class SB_Resolution
    {
/// <summary>
/// Категория "Резолюция"
/// </summary>
public const String Name = "Dravodor.Document.SB.Resolution";

public static DS.OID CategoryId = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004779AB636B76A45C481635B3F4111891E"); // Категория "Резолюция"
    }
    public class EDMS_ObjectWithResolutions
    {
/// <summary>
/// Категория "Объекты с резолюциями"
/// </summary>
public const String Name = "JalmeZo.EDMS.Object with resolutions";

public static DS.OID CategoryId = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000043632E143B96C482190F6A71B0B006DE2"); // Категория "Объекты с резолюциями"
    }
    public class AgreementResult
    {
/// <summary>
/// Категория "Результат согласования"
/// </summary>
public const String Name = "Dravodor.Document.Agreement Result";

public static DS.OID CategoryId = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004489AE617229A4D74A95FD4A2CE05F684"); // Категория "Результат согласования"
    }
    public class Employee
    {
/// <summary>
/// Категория "Сотрудник"
/// </summary>
public const String Name = "JalmeZo.Business logic.Employee";

public static DS.OID CategoryId = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004E502AEC72DB44F34AD082BD7E7A24584"); // Категория "Сотрудник"
    }
    public class EDMS_ObjectWithLinkToTask
    {
/// <summary>
/// Категория "Объект со ссылкой на задачу"
/// </summary>
public const String Name = "JalmeZo.EDMS.Object with link to task";

public static DS.OID CategoryId = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000486FFF3F1FDA14ABF9DAB2FCCCA4F1806"); // Категория "Объект со ссылкой на задачу"
    }
    /// <summary>
    /// This shares the summary "Документ" with BL_Document but lives under "Document registration"
    /// and has a different OID.
    /// </summary>
    public class DocumentRegistration_Document
    {
/// <summary>
/// Категория "Документ"
/// </summary>
public const String Name = "JalmeZo.Business logic.Document registration.Document";

public static DS.OID CategoryId = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004DAF6C73AB514402788F4301920078671"); // Категория "Документ"
    }
    public class DocumentRegistration_RegistrationRecord
    {
/// <summary>
/// Категория "Регистрационная запись"
/// </summary>
public const String Name = "JalmeZo.Business logic.Document registration.Registration record";

public static DS.OID CategoryId = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004B18194549EE641439987C45027463C1F"); // Категория "Регистрационная запись"
    }
    public class Coordination_CoordinatePoint
    {
/// <summary>
/// Категория "Точка согласования"
/// </summary>
public const String Name = "JalmeZo.Business logic.Coordination.Coordinate point";

public static DS.OID CategoryId = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000488A5C86766414E5D84E6143243DD9137"); // Категория "Точка согласования"
    }
}
