/*
 * Reads a module's autoconfig XML file and turns it into the argument structures used to register
 * an external module. _ReadXml deserializes the file into AutoconfigParameters and picks the
 * display name, description and site address for the solution's culture. When no entry matches, it
 * uses the entry with no localization attribute. It gathers the result into a ModuleInformation.
 * ReadAutoconfig and ReadAutoconfig2 copy that into ExternalModuleInformation or
 * ExternalModuleInformation2 and build the connection URL through ConstructUrl, which expands the
 * mask with FillUrlMask and then wraps it with ConstructConnectionString by module type. Each call
 * reopens the file, and no state is kept between calls.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using Dravodor.JalmeZo.ApplicationServer.Localization.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.TemplateLibrary.IO;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Xml.Serialization;

namespace Dravodor.JalmeZo.ApplicationServer.Utilities.ExternalModules
{
    /// <summary>
    /// XML shape of the autoconfig file as XmlSerializer reads it; element names follow the
    /// property names unless an attribute renames them. The three nested classes pair an element's
    /// text with an optional localization attribute. When that attribute is absent, the
    /// deserialized Localization is null, and _ReadXml treats such an entry as the default.
    /// </summary>
    [Serializable]
    public class AutoconfigParameters
    {
        /// <summary>
        /// Конструктор без параметров
        /// </summary>
        public AutoconfigParameters()
        {
        }

        /// <summary>
        /// Класс для хранения локализации
        /// </summary>
        public class Descriptions
        {
            /// <summary>
            /// Локализованное описание
            /// </summary>
            [XmlText]
            public string Description { get; set; }

            /// <summary>
            /// Локализация
            /// </summary>
            [XmlAttribute("localization")]
            public string Localization { get; set; }
        }

        /// <summary>
        /// Класс для хранения локализации
        /// </summary>
        public class SiteURLs
        {
            /// <summary>
            /// Локализованное описание
            /// </summary>
            [XmlText]
            public string SiteURL { get; set; }

            /// <summary>
            /// Локализация
            /// </summary>
            [XmlAttribute("localization")]
            public string Localization { get; set; }
        }

        /// <summary>
        /// Класс для хранения локализации отображаемого имени
        /// </summary>
        public class DisplayNames
        {
            /// <summary>
            /// Локализованное описание
            /// </summary>
            [XmlText]
            public string DisplayName { get; set; }

            /// <summary>
            /// Локализация
            /// </summary>
            [XmlAttribute("localization")]
            public string Localization { get; set; }
        }

        /// <summary>
        ///     Уникальное имя модуля
        /// </summary>
        public string UniqName { get; set; }

        /// <summary>
        ///     Описание
        /// </summary>
        [XmlArray("Descriptions")]
        [XmlArrayItem("Description", typeof(Descriptions))]
        public List<Descriptions> LocalizationAndDescription { get; set; }

        /// <summary>
        ///     Относительный путь к исполняемым файлам
        /// </summary>
        public string RelativePath { get; set; }

        /// <summary>
        ///     Адрес сайта
        /// </summary>
        [XmlArray("SiteURLs")]
        [XmlArrayItem("SiteURL", typeof(SiteURLs))]
        public List<SiteURLs> LocalizationAndSiteURL { get; set; }

        /// <summary>
        /// Ключи лицензии
        /// </summary>
        public string LicenseKeys { get; set; }

        /// <summary>
        ///     Тип модуля
        /// </summary>
        public string ModuleType { get; set; }

        /// <summary>
        /// Computed from ModuleType and excluded from serialization, so the file stores only the
        /// text. Text that parses as an enum member gives that member, for example "Remote" gives
        /// Remote. A null or empty value gives Embedded, and any other text, including "remote"
        /// since the parse is case-sensitive, gives Unknown.
        /// </summary>
        [XmlIgnore]
        public ExternalModuleInformation.ModuleTypeEnum ModuleTypeEnum
        {
            get
            {
                ExternalModuleInformation.ModuleTypeEnum etype;
                if (Enum.TryParse(ModuleType, out etype))
                    return etype;
                return string.IsNullOrEmpty(ModuleType)
                    ? ExternalModuleInformation.ModuleTypeEnum.Embedded
                    /*
                     NOTICE: Сделано как заглушка для обратной совместимости, т.к. при появлении нового типа модулей,
                             БД обновляется позже Autoconfig файлов. Эта строка не даст вместо удалённых и реинсталлированных
                             модулей, структура которых обновилась, создать новые и оставить старые.
                     */
                    : ExternalModuleInformation.ModuleTypeEnum.Unknown;
            }
        }

        /// <summary>
        /// Версия модуля
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        ///     Имя маски подключения
        /// </summary>
        public string ConnectionUrlMask { get; set; }

        /// <summary>
        ///     Отображаемое имя
        /// </summary>
        [XmlArray("DisplayNames")]
        [XmlArrayItem("DisplayName", typeof(DisplayNames))]
        public List<DisplayNames> LocalizationAndDisplayNames { get; set; }
    }

    /// <summary>
    /// Builds external module descriptors and connection strings from autoconfig files; it holds no
    /// state, so its methods can be called in any order.
    /// </summary>
    public static class Helper
    {
        /// <summary>
        /// Scheme prefixes that ConstructConnectionString puts in front of the module path: fdeem
        /// for Embedded, fdeiem for EmbeddedIsolated and fdlem for Local.
        /// </summary>
        public const string FDEEMPrefix = "fdeem://";
        public const string FDEIEMPrefix = "fdeiem://";
        public const string FDLEMPrefix = "fdlem://";
        public const string FDREM_IIOPPrefix = "iiop://";
        public const string FDREM_TCPPrefix = "tcp://";
        /// <summary>
        /// Together with ConnectionStringParameterSeparator this forms the "?url=" part that
        /// carries the expanded mask for isolated and local modules.
        /// </summary>
        public const string URLParamterPrefix = "url=";
        public const char ConnectionStringParameterSeparator = '?';

        /// <summary>
        /// Создать все аргументы для создания дескриптора внешнего модуля
        /// </summary>
        /// <param name="session">Сессия</param>
        /// <param name="pathToAutoconfig">Путь до файла автоконфигурации</param>
        /// <returns>Заполненная структура <seealso cref="ExternalModuleInformation"/></returns>
        public static ExternalModuleInformation ReadAutoconfig(ISession session, string pathToAutoconfig)
        {
            // Any failure to open or deserialize the file propagates to the caller; nothing is
            // caught here.
            var moduleInfo = _ReadXml(session, pathToAutoconfig);
            // ObjectID and UserAccount are set to OID.Unspecified, and fields the file did not
            // supply arrive here as null because ModuleInformation leaves them unset.
            var args = new ExternalModuleInformation
            {
                ObjectID = OID.Unspecified,
                DisplayName = moduleInfo.DisplayName,
                UniqueName = moduleInfo.UniqName,
                Description = moduleInfo.Description,
                URL = ConstructUrl(moduleInfo),
                UserAccount = OID.Unspecified,
                RelativePath = moduleInfo.RelPath,
                ConnectionUrlMask = moduleInfo.ConnectionUrlMask,
                ModuleType = moduleInfo.ModuleType
            };
            return args;
        }

        /// <summary>
        /// Создать все аргументы для создания дескриптора внешнего модуля
        /// </summary>
        /// <param name="session">Сессия</param>
        /// <param name="pathToAutoconfig">Путь до файла автоконфигурации</param>
        /// <returns>Заполненная структура <seealso cref="ExternalModuleInformation2"/></returns>
        public static ExternalModuleInformation2 ReadAutoconfig2(ISession session, string pathToAutoconfig)
        {
            var moduleInfo = _ReadXml(session, pathToAutoconfig);
            // Same reading as ReadAutoconfig, plus site address, version, license keys and a hash
            // computed by reading the file again after _ReadXml has closed it.
            var args = new ExternalModuleInformation2
            {
                ObjectID = OID.Unspecified,
                DisplayName = moduleInfo.DisplayName,
                UniqueName = moduleInfo.UniqName,
                Description = moduleInfo.Description,
                URL = ConstructUrl(moduleInfo),
                UserAccount = OID.Unspecified,
                RelativePath = moduleInfo.RelPath,
                ConnectionUrlMask = moduleInfo.ConnectionUrlMask,
                SiteURL = moduleInfo.SiteURL,
                Version = moduleInfo.Version,
                AutoConfigHash = FileHelper.GetMD5HashFromFile(pathToAutoconfig),
                LicenseKeys = moduleInfo.LicenseKeys,
                ModuleType = moduleInfo.ModuleType
            };
            return args;
        }

        public static string ConstructUrl(ModuleInformation moduleInfo)
        {
            var connectionUrlMask = FillUrlMask(moduleInfo.ModuleType, moduleInfo.ConnectionUrlMask);
            return ConstructConnectionString(moduleInfo.ModuleType, moduleInfo.RelPath, connectionUrlMask);
        }

        public static string FillUrlMask(ExternalModuleInformation.ModuleTypeEnum moduleType, string connectionUrlMask)
        {
            // A null or empty mask gives an empty string for every module type, so
            // ConstructConnectionString then appends nothing after "url=".
            if (string.IsNullOrEmpty(connectionUrlMask))
                return string.Empty;
            // Replace expands every occurrence of %host% for Embedded, EmbeddedIsolated and Local;
            // Remote masks come back unchanged, %host% included.
            switch (moduleType)
            {
                case ExternalModuleInformation.ModuleTypeEnum.Embedded:
                case ExternalModuleInformation.ModuleTypeEnum.EmbeddedIsolated:
                case ExternalModuleInformation.ModuleTypeEnum.Local:
                    // %host% becomes the name of the machine running this code. Unknown
                    // types yield an empty mask.
                    return connectionUrlMask.Replace("%host%", Dns.GetHostName());
                case ExternalModuleInformation.ModuleTypeEnum.Remote:
                    return connectionUrlMask;
            }
            return string.Empty;
        }

        public static string ConstructConnectionString(ExternalModuleInformation.ModuleTypeEnum moduleType, string filePath, string сonnectionUrlMask, string additionalParameters = null)
        {
            StringBuilder connectionStringBuilder = new StringBuilder();
            switch (moduleType)
            {
                case ExternalModuleInformation.ModuleTypeEnum.Embedded:
                    connectionStringBuilder.Append(FDEEMPrefix).Append(filePath);
                    break;
                case ExternalModuleInformation.ModuleTypeEnum.EmbeddedIsolated:
                    // EmbeddedIsolated and Local differ only in their prefix; both carry the mask
                    // after "?url=", which stays bare when FillUrlMask returned an empty string.
                    connectionStringBuilder.Append(FDEIEMPrefix).Append(filePath).Append(ConnectionStringParameterSeparator).Append(URLParamterPrefix).Append(сonnectionUrlMask);
                    break;
                case ExternalModuleInformation.ModuleTypeEnum.Local:
                    connectionStringBuilder.Append(FDLEMPrefix).Append(filePath).Append(ConnectionStringParameterSeparator).Append(URLParamterPrefix).Append(сonnectionUrlMask);
                    break;
                case ExternalModuleInformation.ModuleTypeEnum.Remote:
                    connectionStringBuilder.Append(сonnectionUrlMask);
                    break;
                default:
                    // Unknown types return an empty string at once, so additionalParameters are
                    // dropped too.
                    return string.Empty;
            }
            // Extra parameters always follow another '?' separator, even after an existing "?url="
            // part.
            if (!string.IsNullOrEmpty(additionalParameters))
                connectionStringBuilder.Append(ConnectionStringParameterSeparator).Append(additionalParameters);
            return connectionStringBuilder.ToString();
        }

        private static ModuleInformation _ReadXml(ISession session, string pathToAutoconfig)
        {
            var moduleInfo = new ModuleInformation();
            // The using block closes the stream once the settings are read, so the file is free
            // again when ReadAutoconfig2 hashes it.
            using (FileStream f = File.OpenRead(pathToAutoconfig))
            {
                // A new serializer for AutoconfigParameters is created on every call.
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(AutoconfigParameters));

                // Получение настроек из autoconfig.xml
                AutoconfigParameters xmlSettings = (AutoconfigParameters)xmlSerializer.Deserialize(f);

                // Определение культуры для локализации
                string defaultCulture = string.Empty;

                // The culture comes from the solution's culture property when the first returned
                // property carries that tag. Otherwise the current culture's IETF tag, such as
                // "ru-RU", is used.
                var props = session.ObjectDataManager.GetProperties(LocalizationSettings.Category.ObjectOID, LocalizationSettings.Attributes.SolutionCultureTag);
                if ((props != null) && (PropertyTag.Equals(props[0].PropertyTag, LocalizationSettings.Attributes.SolutionCultureTag)))
                    defaultCulture = props[0].Value.GetstrVal();
                else
                    defaultCulture = CultureInfo.CurrentCulture.IetfLanguageTag;

                // Выбор отображаемого имени
                if ((xmlSettings.LocalizationAndDisplayNames != null) && (xmlSettings.LocalizationAndDisplayNames.Count > 0))
                {
                    string defaultName = string.Empty;
                    bool foundDefaultName = false;
                    bool foundCurrentName = false;

                    // Searches for an entry whose localization equals the culture and remembers
                    // the first unlocalized entry as a fallback. With culture "en-US" and entries
                    // (none, "A"), ("de-DE", "B") and ("en-US", "C"), the result is "C"; with
                    // "fr-FR" it is "A". With neither a match nor an unlocalized entry, it is an
                    // empty string. The comparison is case-sensitive, and a missing or empty list
                    // leaves DisplayName null.
                    for (int i = 0; i < xmlSettings.LocalizationAndDisplayNames.Count; i++)
                    {
                        // Если локализации нет значит это вариант по умолчанию
                        if ((!foundDefaultName) && (xmlSettings.LocalizationAndDisplayNames[i].Localization == null))
                        {
                            foundDefaultName = true;
                            defaultName = xmlSettings.LocalizationAndDisplayNames[i].DisplayName;
                        }
                        // Если встретили запись которая соответствует текущей локализации
                        if (string.Compare(defaultCulture, xmlSettings.LocalizationAndDisplayNames[i].Localization) == 0)
                        {
                            foundCurrentName = true;
                            moduleInfo.DisplayName = xmlSettings.LocalizationAndDisplayNames[i].DisplayName;
                            break;
                        }
                    }
                    // Не нашли такую локализацию, берём вариант по умолчанию
                    if (!foundCurrentName)
                        moduleInfo.DisplayName = defaultName;
                }

                // Выбор описания
                if ((xmlSettings.LocalizationAndDescription != null) && (xmlSettings.LocalizationAndDescription.Count > 0))
                {
                    string defaultDesc = string.Empty;
                    bool foundDefaultDesc = false;
                    bool foundCurrentDesc = false;

                    // Same selection rule as for display names, applied to descriptions.
                    for (int i = 0; i < xmlSettings.LocalizationAndDescription.Count; i++)
                    {
                        // Если локализации нет значит это вариант по умолчанию
                        if ((!foundDefaultDesc) && (xmlSettings.LocalizationAndDescription[i].Localization == null))
                        {
                            foundDefaultDesc = true;
                            defaultDesc = xmlSettings.LocalizationAndDescription[i].Description;
                        }
                        // Если встретили запись которая соответствует текущей локализации
                        if (string.Compare(defaultCulture, xmlSettings.LocalizationAndDescription[i].Localization) == 0)
                        {
                            foundCurrentDesc = true;
                            moduleInfo.Description = xmlSettings.LocalizationAndDescription[i].Description;
                            break;
                        }
                    }
                    // Не нашли такую локализацию, берём вариант по умолчанию
                    if (!foundCurrentDesc)
                        moduleInfo.Description = defaultDesc;
                }

                // Выбор уникального имени
                if (!string.IsNullOrEmpty(xmlSettings.UniqName))
                    moduleInfo.UniqName = xmlSettings.UniqName;

                // Выбор относительного пути
                if (!string.IsNullOrEmpty(xmlSettings.RelativePath))
                    moduleInfo.RelPath = xmlSettings.RelativePath;

                // Выбор маски строки подключения
                if (!string.IsNullOrEmpty(xmlSettings.ConnectionUrlMask))
                    moduleInfo.ConnectionUrlMask = xmlSettings.ConnectionUrlMask;

                // Выбор адреса сайта
                if ((xmlSettings.LocalizationAndSiteURL != null) && (xmlSettings.LocalizationAndSiteURL.Count > 0))
                {
                    string defaultSiteURL = string.Empty;
                    bool foundDefaultSiteURL = false;
                    bool foundCurrentSiteURL = false;
                    // This loop does not stop at a match, so if several entries carry the culture,
                    // the last one is kept.
                    for (int i = 0; i < xmlSettings.LocalizationAndSiteURL.Count; i++)
                    {
                        // Если локализации нет значит это вариант по умолчанию
                        if ((!foundDefaultSiteURL) && (xmlSettings.LocalizationAndSiteURL[i].Localization == null))
                        {
                            foundDefaultSiteURL = true;
                            defaultSiteURL = xmlSettings.LocalizationAndSiteURL[i].SiteURL;
                        }
                        // Если встретили запись которая соответствует текущей локализации
                        if (string.Compare(defaultCulture, xmlSettings.LocalizationAndSiteURL[i].Localization) == 0)
                        {
                            foundCurrentSiteURL = true;
                            moduleInfo.SiteURL = xmlSettings.LocalizationAndSiteURL[i].SiteURL;
                        }
                    }
                    // Не нашли такую локализацию, берём вариант по умолчанию
                    if (!foundCurrentSiteURL)
                        moduleInfo.SiteURL = defaultSiteURL;
                }

                // Выбор типа модуля
                moduleInfo.ModuleType = xmlSettings.ModuleTypeEnum;

                // Выбор версии модуля
                if (!string.IsNullOrEmpty(xmlSettings.Version))
                    moduleInfo.Version = xmlSettings.Version;

                // Выбор ключей лицензии
                if (!string.IsNullOrEmpty(xmlSettings.LicenseKeys))
                    moduleInfo.LicenseKeys = xmlSettings.LicenseKeys.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
            }
            // UniqName, RelPath, ConnectionUrlMask, Version and LicenseKeys stay null when the
            // file leaves them empty, while ModuleType is always set. License keys are split on
            // commas and semicolons with empty parts dropped, so "A,,B;C" becomes three keys.
            return moduleInfo;
        }
    }

    /// <summary>
    /// Holds one chosen value per field after localization; string and array properties remain null
    /// whenever _ReadXml does not assign them.
    /// </summary>
    public class ModuleInformation
    {
        public string ConnectionUrlMask { get; set; }
        public string RelPath { get; set; }
        public string Description { get; set; }
        public string UniqName { get; set; }
        public string DisplayName { get; set; }
        public string SiteURL { get; set; }
        public ExternalModuleInformation.ModuleTypeEnum ModuleType { get; set; }
        public string Version { get; set; }
        public string[] LicenseKeys { get; set; }
    }
}
