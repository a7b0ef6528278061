using System;
using System.Diagnostics.CodeAnalysis;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using DS;
using TOID = DS.OID;

namespace Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager
{
  namespace Schema
  {
    /// <summary>Содержит строковые константы, определяющие категории задачек.</summary>
    public abstract class Categories
    {
      /// <summary>Категория словаря задач в дереве категорий App-сервера.</summary>
      public const string TaskDictionaryCategoryUniqName = "JalmeZo.System.Task dictionary";
      /// <summary>
      /// Конструктор.
      /// </summary>
      protected Categories () { }
      /// <summary>Категория задач в дереве категорий App-сервера.</summary>
      public static readonly TOID TaskCategoryOID = Converters.OID.FromString("000000043C8E7CF6248F4DCB89E3E367A5C4A700");
      /// <summary>Уникальное имя категории задач в дереве категорий App-сервера.</summary>
      public static readonly string TaskCategoryUniqName = "JalmeZo.System.Task";
      /// <summary>Категория словаря задач в дереве категорий App-сервера.</summary>
      public static readonly TOID TaskDictionaryCategoryOID = Converters.OID.FromString("00000004B3F1E56FBED943F19846AAB84D5B4A9B");
      
      /// <summary>Категория повторяющихся задач.</summary>
      public static readonly TOID CategoryRecurrentOID = Converters.OID.FromString("00000004B2093FB00F3C456D94AFA4316A8F0992");
      
      /// <summary>Категория задач архивирования.</summary>
      public static readonly TOID CategoryArchiverOID = Converters.OID.FromString("0000000481BC0840A29342A3B44F8CFB71EC13EA");

      /// <summary>Категория повторяющихся задач.</summary>
      public static readonly string CategoryRecurrentUniqName = "JalmeZo.System.Task.Recurrent tasks.Recurrent";
      /// <summary>Категория свойства "Тип повторяющейся задачи".</summary>
      public static readonly TOID CategoryTypeOfRecurrentOID = Converters.OID.FromString("00000004F87A2DE3A8E84AE8BCA03446A6283BD0");
      /// <summary>"Категория повторяющихся задач".</summary>
      public static readonly TOID CategoryRecurrentTasksOID = Converters.OID.FromString("00000004DB413CA8AF9A4D54A87A9D76A88D0EBD");
      /// <summary>Категория выпадающего списка "Тип повторяющейся задачи".</summary>
      public static readonly TOID CategoryDictionaryTypeOfRecurrentOID = Converters.OID.FromString("000000045DA05D42B7234845AC7F13BA9E00D8E0");
      /// <summary>Категория хранилища повторяющихся задач.</summary>
      public static readonly TOID CategoryRecurrentStorageOID = Converters.OID.FromString("000000040C15F9215B4143918F0B854FE7585095");
      /// <summary>
      /// Категория свойства скрипт в задачах.
      /// </summary>
      public static readonly TOID CategoryStartOfScriptOID = Converters.OID.FromString("000000040CD561DB947D4DA680D18DB03ACD8EC2");

    }

    /// <summary>Содержит идентификаторы системных объектов, связанных с задачками.</summary>
    public abstract class Objects
    {
      /// <summary>Конструктор.</summary>
      protected Objects () { }
      /// <summary>Идентификатор словаря задач.</summary>
      public static readonly TOID TaskDictionaryOID = Converters.OID.FromString("00000000A2F960148F7B4B6B87DCC86C94082CB6");
      /// <summary>Идентификатор источника данных для категории повторяющихся задач.</summary>
      public static readonly TOID RecurrentTasksOID = Converters.OID.FromString("00000000317D019A81AF44C5A2DA79AAA24C93BC");
      /// <summary>Идентификатор повторяющегося объекта.</summary>
      public static readonly TOID RecurrentDictionaryOID = Converters.OID.FromString("000000004901105B59754FD591FA0F8EF1909038");
      /// <summary>Идентификатор значения "Ежедневно" выпадающего списка "Тип повторяющейся задачи".</summary>
      public static readonly TOID DailyOID = Converters.OID.FromString("0000000038E4FA83D83746EE96AD2656D24A555F");
      /// <summary>Идентификатор значения "Еженедельно" выпадающего списка "Тип повторяющейся задачи".</summary>
      public static readonly TOID WeeklyOID = Converters.OID.FromString("0000000026F544040BCD4552AA52E374642BD77F");
      /// <summary>Идентификатор значения "Ежемесячно" выпадающего списка "Тип повторяющейся задачи".</summary>
      public static readonly TOID MonthlyOID = Converters.OID.FromString("00000000AD24495535BB4D87859BA7FEB4117E45");
      /// <summary>Идентификатор значения "Ежеквартально" выпадающего списка "Тип повторяющейся задачи".</summary>
      public static readonly TOID QuarterOID = Converters.OID.FromString("00000000DF256275B78A43C19F2E90B1599B6698");
      /// <summary>Идентификатор значения "Ежегодно" выпадающего списка "Тип повторяющейся задачи".</summary>
      public static readonly TOID YearlyOID = Converters.OID.FromString("00000000F898E273929842E39A342E0F99FF06DE");
      /// <summary>Идентификатор значения "Однократно" выпадающего списка "Тип повторяющейся задачи".</summary>
      public static readonly TOID OnceOID = Converters.OID.FromString("000000007433AA01A5BB49B2BE079B3A299A9714");
      
      /// <summary>Идентификатор объекта "Храниище повторяющихся задач"</summary>
      public static readonly TOID RecurrentStorageOID = Converters.OID.FromString("000000005DFF35A57B79495EAEC9F058A2991E19");

      /// <summary>Идентификатор значения "Через указанное количество дней" выпадающего списка "Тип повторяющейся задачи".</summary>
      public static readonly TOID PeriodInDaysOID = Converters.OID.FromString("00000004ABCA0E293C724041A77C074C1ED856B9");

      /// <summary>
      /// Задача очистки журнала интернет почты.
      /// </summary>
      public static readonly TOID InternetMailLogsArchivingTask = Converters.OID.FromString("00000004F873F54C465240578D8059700BC47136");
      
      /// <summary>
      /// Задача очистки журнала сообщений.
      /// </summary>
      public static readonly TOID LogsArchivingTask = Converters.OID.FromString("000000044A5FD1F462BA4FC296C2A91B3C136B54");
    }

    /// <summary>Содержит свойства, связанные с задачками.</summary>
    public abstract class PropertyTags
    {
      /// <summary>Время запуска.</summary>
      public static readonly TPropertyTag StartTime;
      /// <summary>Ограничение на отведенное на работу время.</summary>
      public static readonly TPropertyTag ExecutionPeriod;
      /// <summary>Определяет, разрешено ли выполнение задачи.</summary>
      public static readonly TPropertyTag Enabled;
      /// <summary>Идентификатор внешнего ActiveX.</summary>
      public static readonly TPropertyTag ResponsibleExternalModuleName;
      /// <summary>Иерархия задач.</summary>
      public static readonly TPropertyTag TaskHierarchy;
      /// <summary>День.</summary>
      public static readonly TPropertyTag Day;
      /// <summary>Месяц.</summary>
      public static readonly TPropertyTag Month;
      /// <summary>Тип повторяющейся задачи.</summary>
      public static readonly TPropertyTag TypeOfRecurrent;
      /// <summary>Тип повторяющейся задачи.</summary>
      public static readonly TPropertyTag DictionaryValueTypeOfRecurrent;
      /// <summary>Объекты.</summary>
      public static readonly TPropertyTag Objects;
      /// <summary>Повторяющаяся задача.</summary>
      public static readonly TPropertyTag Recurrent;
      /// <summary>Окончание работы.</summary>
      public static readonly TPropertyTag FinishTime;
      /// <summary>Период опроса.</summary>
      public static readonly TPropertyTag IntervalOfQuestioning;
      /// <summary>Последний запланированный запуск задачи</summary>
      public static readonly TPropertyTag LastPlannedStartTime;
      /// <summary>Время работы. Если значение не установлено - задача завершается вручную.</summary>
      public static readonly TPropertyTag DurationLimit;

      /// <summary>
      /// Очередной запланированный запуск задачи.
      /// </summary>
      public static readonly TPropertyTag NextPlannedStartTime;

      /// <summary>
      /// Путь к каталогу сохранения создаваемого архива.
      /// </summary>
      public static readonly TPropertyTag PathToStoreArchive;
      /// <summary>
      /// Путь к архивируемому каталогу.
      /// </summary>
      public static readonly TPropertyTag PathToFolderAddedToArchive;
      /// <summary>
      /// Наименование создаваемого архива.
      /// </summary>
      public static readonly TPropertyTag ArchiveFileName;
      /// <summary>
      /// Удалять архивированные файлы.
      /// </summary>
      public static readonly TPropertyTag DeleteSourceFilesAfterArchiving;
      /// <summary>
      /// Расширение имён архивируемых файлов.
      /// </summary>
      public static readonly TPropertyTag ArchivedFilesExtension;


      /// <summary>
      /// Текст скрипта.
      /// </summary>
      public static readonly TPropertyTag Script;
      /// <summary>
      /// Периодичность запусков скриптов.
      /// </summary>
      public static readonly TPropertyTag IntervalTriggering;

      /// <summary>
      /// The tags are mutable structs and are assigned here field by field, so every tag must be
      /// set in this constructor before any use. The Id is the high 16 bits and the Type the low 16
      /// bits; for example, 0x40070003 gives Id 0x4007 and Type 0x0003.
      /// </summary>
      static PropertyTags()
      {
        StartTime.Id = 0x4001;
        StartTime.Type = DS.ptTime.ConstVal;
        LastPlannedStartTime.Id = 0x4005;
        LastPlannedStartTime.Type = DS.ptTime.ConstVal;
        ExecutionPeriod.Id = 0x4002;
        ExecutionPeriod.Type = DS.ptUnicodeString.ConstVal;
        Enabled.Id = 0x4003;
        Enabled.Type = DS.ptBoolean.ConstVal;
        ResponsibleExternalModuleName.Id = 0x4004;
        ResponsibleExternalModuleName.Type = DS.ptUnicodeString.ConstVal;
        TaskHierarchy.Id = 0x5001;
        // Some types are written as raw numbers rather than PropertyType names; keep the same
        // value when editing.
        TaskHierarchy.Type = 0x1F00;
        Day.Id = 0x6669;
        Day.Type = 0x0002;
        Month.Id = 0x666A;
        Month.Type = 0x0002;
        TypeOfRecurrent.Id = 0x6668;
        TypeOfRecurrent.Type = 0x0F00;
        DictionaryValueTypeOfRecurrent.Id = 0x360F;
        DictionaryValueTypeOfRecurrent.Type = 0x1F00;
        // Ids above 0x7FFF don't fit in a signed short, so unchecked is needed; 0x8059 is stored
        // as a negative value.
        Objects.Id = unchecked((short)0x8059);
        Objects.Type = 0x1F00;
        Recurrent.Id = 0x6667;
        Recurrent.Type = 0x1F00;
        FinishTime.Id = 0x6672;
        FinishTime.Type = DS.ptTime.ConstVal;
        IntervalOfQuestioning.Id = 0x667C;
        IntervalOfQuestioning.Type = 0x001E;
        // From here on, whole tags are built from their combined 32-bit form instead of from
        // separate Id and Type.
        DurationLimit = PropertyTag.FromUInt32(0x40070003);
        NextPlannedStartTime = PropertyTag.FromUInt32(0x66750040);


        // These tags are parsed from hexadecimal strings, so the "0x" prefix and eight digits must
        // be kept.
        PathToStoreArchive = PropertyTag.FromString("0xC021001E");


        PathToFolderAddedToArchive = PropertyTag.FromString("0xC020001E");
        ArchiveFileName = PropertyTag.FromString("0xC023001E");
        DeleteSourceFilesAfterArchiving = PropertyTag.FromString("0xC024000B");
        ArchivedFilesExtension = PropertyTag.FromString("0xC025001E");

        Script = PropertyTag.FromString("0x80D00F00");
        IntervalTriggering = PropertyTag.FromString("0x80D10040");
      }

      /// <summary>Конструктор.</summary>
      protected PropertyTags () { }
    }
  }
}
