using System;
using System.IO;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.Resources;
using Dravodor.TemplateLibrary;
using System.Resources;
using System.Globalization;

namespace Dravodor.JalmeZo.ObjectDeployment.Plugin.SchemaManagement.Deployment
{
    /// <summary>
    /// Менеджер поиска локализованных ресурсов.
    /// </summary>
    public class ResourceManager : DisposableMarshalByRefObject, IResourceManager
    {
        /// <summary>
        /// Создает новый экземпляр класса <see cref="ResourceManager"/>.
        /// </summary>
        /// <param name="resx">Путь к файлу глобалных ресурсов сборки (resx).</param>
        /// <param name="defaultCulture">Культура, используемая по умолчанию.</param>
        public ResourceManager(string resx, CultureInfo defaultCulture, bool overrideCulture)
        {
            // The resx path is taken relative to the current directory, because callers pass a
            // bare file name.
            _DefaultResx = resx;
            _DefaultPath = Directory.GetParent(_DefaultResx).ToString();
            // Collects localized siblings. For example, "a.xml" gives "a.resx", and siblings such
            // as "a.ru.resx" or "a.en.resx" are picked up by the "a.*.resx" pattern.
            _Files = Directory.GetFiles(_DefaultPath, Path.GetFileNameWithoutExtension(_DefaultResx) + ".*.resx");
            _DefaultCulture = defaultCulture;
            _OverrideCulture = overrideCulture;
        }

        private string _DefaultPath;
        private string _DefaultResx;
        private string[] _Files;
        private CultureInfo _DefaultCulture;
        private bool _OverrideCulture;

        /// <summary>
        /// Returns the resx whose culture suffix equals the culture's IETF tag, or the default resx
        /// when none matches.
        /// </summary>
        private string _GetCultureFile(CultureInfo cInfo)
        {
            // Only two-letter suffixes are recognised, so a tag such as "en-US" never matches and
            // falls back to the default file.
            string id = cInfo.IetfLanguageTag;

            for (int i = 0; i < _Files.Length; i++)
            {
                if (_GetLocalizationID(_Files[i]).Equals(id))
                    return _Files[i];
            }

            return _DefaultResx;
        }

        private string _GetLocalizationID(string filename)
        {
            // For "a.ru.resx" this gives "ru". For the default file "a.resx" the extension is
            // empty, so it gives "".
            string str = Path.GetExtension(Path.GetFileNameWithoutExtension(filename)).Trim(new char[] {'.'});
            if (str.Length > 2)
                str = string.Empty;
            return str;
        }

        /// <summary>
        /// Looks in the culture file first, then in the default resx. Returns null when neither
        /// holds the name. Both files are reparsed on every lookup.
        /// </summary>
        private object _GetResource(string name, CultureInfo cultureInfo)
        {
            // In override mode the caller's culture is ignored and the constructor's culture is
            // always used.
            CultureInfo cInfo = _OverrideCulture ? _DefaultCulture : cultureInfo;
            string f = _GetCultureFile(cInfo);
            if (File.Exists(f))
                using (ResXResourceReader res = new ResXResourceReader(f))
                {
                    foreach(System.Collections.DictionaryEntry entry in res)
                    {
                        if (name.Equals(entry.Key))
                            return entry.Value;
                    }
                }
            if (File.Exists(_DefaultResx))
                using (ResXResourceReader res = new ResXResourceReader(_DefaultResx))
                {
                    foreach(System.Collections.DictionaryEntry entry in res)
                    {
                        if (name.Equals(entry.Key))
                            return entry.Value;
                    }
                }

            return null;
        }

        private StreamEx _GetStream(string name, CultureInfo cultureInfo)
        {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException("name");

            if (cultureInfo == null)
                throw new ArgumentNullException("cultureInfo");

            // A non-byte[] value under this name throws InvalidCastException.
            byte[] data = (byte[])_GetResource(name, cultureInfo);
            if (data == null)
                return null;

            return new StreamExWrapper(new MemoryStream(data));
        }

        /// <summary>
        /// Возвращает поток для заданного ресурса.
        /// </summary>
        /// <param name="name">Имя ресурса, для которого требуется извлечь поток.</param>
        /// <returns>Поток для заданного ресурса (если найден) или null в противном случае.</returns>
        public StreamEx GetStream(string name)
        {
            return _GetStream(name, _DefaultCulture);
        }

        /// <summary>
        /// Возвращает поток для заданного ресурса на локализованном языке.
        /// </summary>
        /// <param name="name">Имя ресурса, для которого требуется извлечь поток.</param>
        /// <param name="cultureName">Имя языка (<see cref="System.Globalization.CultureInfo"/>), для которого требуется извлечь ресурс.</param>
        /// <returns>Поток для заданного ресурса (если найден) или null в противном случае.</returns>
        public StreamEx GetStream(string name, string cultureName)
        {
            // An unknown tag throws ArgumentException from GetCultureInfoByIetfLanguageTag.
            return _GetStream(name, CultureInfo.GetCultureInfoByIetfLanguageTag(cultureName));
        }

        private string _GetString(string name, CultureInfo cultureInfo)
        {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException("name");

            if (cultureInfo == null)
                throw new ArgumentNullException("cultureInfo");

            // A non-string value under this name throws InvalidCastException.
            return (string)_GetResource(name, cultureInfo);
        }

        /// <summary>
        /// Возвращает строку (если есть) для заданного имени.
        /// </summary>
        /// <param name="name">Имя строки, которую нужно извлечь.</param>
        /// <returns>Строка (если найдена) или null в противном случае.</returns>
        public string GetString(string name)
        {
            return _GetString(name, _DefaultCulture);
        }

        /// <summary>
        /// Возвращает локализованную строку (если есть) для заданного имени.
        /// </summary>
        /// <param name="name">Имя строки, которую нужно извлечь.</param>
        /// <param name="cultureName">Имя языка (<see cref="System.Globalization.CultureInfo"/>), для которого требуется извлечь ресурс.</param>
        /// <returns>Строка (если найдена) или null в противном случае.</returns>
        public string GetString(string name, string cultureName)
        {
            return _GetString(name, CultureInfo.GetCultureInfoByIetfLanguageTag(cultureName));
        }

        private string[] _GetStrings(string[] names, CultureInfo cultureInfo)
        {
            if (names == null)
                throw new ArgumentNullException("names");

            string[] result = new string[names.Length];

            for (int i = 0; i < names.Length; i++)
            {
                // Null or empty names stay null in the result, so the positions still line up with
                // the input.
                if (!string.IsNullOrEmpty(names[i]))
                    result[i] = _GetString(names[i], cultureInfo);
            }

            return result;
        }

        /// <summary>
        /// Возвращает строки для заданных имен.
        /// </summary>
        /// <param name="names">Имена строк, которые требуется извлечь</param>
        /// <returns>Строки, массив равен количеству имен. Если строка отсутствует по указанному имени, вместо этой строки указывается null.</returns>
        public string[] GetStrings(string[] names)
        {
            return _GetStrings(names, _DefaultCulture);
        }

        /// <summary>
        /// Возвращает локализованные строки для заданных имен.
        /// </summary>
        /// <param name="names">Имена строк, которые требуется извлечь.</param>
        /// <param name="cultureName">Имя языка (<see cref="System.Globalization.CultureInfo"/>), для которого требуется извлечь ресурс.</param>
        /// <returns>Строки, массив равен количеству имен. Если строка отсутствует по указанному имени, вместо этой строки указывается null.</returns>
        public string[] GetStrings(string[] names, string cultureName)
        {
            return _GetStrings(names, CultureInfo.GetCultureInfoByIetfLanguageTag(cultureName));
        }

        /// <summary>
        /// Освобождает ресурсы, занятые объектом.
        /// </summary>
        /// <param name="disposing">Логическое значение; если pравдa, освобождение обоих управляемых и неуправляемых ресурсов, ложь, чтобы освободить только неуправляемые ресурсы.</param>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
    }
}
