using System;
using System.Linq;
using System.Reflection;
using System.Globalization;
using System.Web;


namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator.Утилиты
{
    /// <summary>
    /// Формирование ссылок на разные разделы сайта в зависимости
    /// от того - RalteVan или JalmeZo
    /// </summary>
    class СсылкиНаСайт
    {
        #region Константы

        /// <summary>
        /// Ссылка на сайт JalmeZo
        /// </summary>
        const string JALMEZO_SITE = "https://jalmezo.example/Demo/Site.htm";
        /// <summary>
        /// Ссылка на форум JalmeZo
        /// </summary>
        const string JALMEZO_FORUM = "https://jalmezo.example/Demo/Forum.htm";
        /// <summary>
        /// Материалы JalmeZo
        /// </summary>
        const string JALMEZO_HELP_MATERIALS = "https://jalmezo.example/Demo/Documentation.htm";
        /// <summary>
        /// Как устновить JalmeZo
        /// </summary>
        const string JALMEZO_HOW_TO_INSTALL = "https://jalmezo.example/Demo/HowToInstall.htm";
        /// <summary>
        /// Почта поддержки JalmeZo и RalteVan
        /// </summary>
        const string SUPPORT_EMAIL = "support@jalmezo.example";
        /// <summary>
        /// Дополнительная строка, проверяя которую можно понять,
        /// наша программа или нет
        /// </summary>
        const string RALTEVAN_DETECT_STRING = "RalteVan";



        #endregion Константы

        #region Поля

        /// <summary>
        /// true - ссылки на сайт RalteVan, false - ссылки на сайт JalmeZo
        /// </summary>
        bool _IsRalteVan;
        #endregion Поля

        #region Методы

        /// <summary>
        /// Конструктор класса
        /// </summary>
        public СсылкиНаСайт()
        {
            // The product is decided once per instance. It is RalteVan if the assembly's
            // CodeBase (its load location as a URI) contains "RalteVan" with that exact case,
            // otherwise JalmeZo.
            Assembly ПриложениеАссемблея = Assembly.GetExecutingAssembly();
            string строкаЗапуска = ПриложениеАссемблея.CodeBase;
            if (строкаЗапуска.Contains(RALTEVAN_DETECT_STRING))
            {
                _IsRalteVan = true;
            }
        }

        /// <summary>
        /// Свойство возвращает ссылку на русскоязычный сайт RalteVan, если в текущей культуре русский 
        /// либо украинский язык, и ссылку на международный сайт RalteVan иначе
        /// </summary>
        private string RALTEVAN_SITE
        {
            get
            {
                // Substring test on the culture name. "ru-RU" and "uk-UA" pick the
                // Russian-language site, as does any name containing these letters.
                if (CultureInfo.CurrentCulture.Name.Contains("ru") || CultureInfo.CurrentCulture.Name.Contains("uk"))
                {
                    return "https://raltevan-ru.example";
                }
                else
                {
                    return "https://raltevan.example";
                }
            }
        }

        /// <summary>
        /// Ссылка на форум RalteVan
        /// </summary>
        const string RALTEVAN_FORUM = "http://community.jalmezo.example/forum/viewforum.php?f=27";


        /// <summary>
        /// Свойство возвращает ссылку на сайт RalteVan где написано где появились материалы RalteVan в зависимости от культуры
        /// </summary>
        private string RALTEVAN_HELP_MATERIALS
        {
            get
            {
                if (CultureInfo.CurrentCulture.Name.Contains("ru") || CultureInfo.CurrentCulture.Name.Contains("uk"))
                {
                    return "https://raltevan-ru.example/info";
                }
                else
                {
                    return "https://raltevan.example/info";
                }
            }
        }
        /// <summary>
        /// Свойство возвращает ссылку на сайт где написано как установить RalteVan в зависимости от культуры
        /// </summary>
        private string RALTEVAN_HOW_TO_INSTALL
        {
            get
            {
                // Same addresses as the help-materials links.
                if (CultureInfo.CurrentCulture.Name.Contains("ru") || CultureInfo.CurrentCulture.Name.Contains("uk"))
                {
                    return "https://raltevan-ru.example/info";
                }
                else
                {
                    return "https://raltevan.example/info";
                }
            }
        }
        #endregion Методы

        #region Свойства
        /// <summary>
        /// Ссылка на сайт, где есть материалы
        /// </summary>
        public string HelpMaterialsLink
        {
            get
            {
                string ссылка = _IsRalteVan ? RALTEVAN_HELP_MATERIALS : JALMEZO_HELP_MATERIALS;
                return ссылка;
            }
        }

        /// <summary>
        /// Ссылка на сайт
        /// </summary>
        public string SiteLink
        {
            get
            {
                string ссылка = _IsRalteVan ? RALTEVAN_SITE : JALMEZO_SITE;
                return ссылка;
            }
        }
        /// <summary>
        /// Ссылка на форум
        /// </summary>
        public string ForumLink
        {
            get
            {
                string ссылка = _IsRalteVan ? RALTEVAN_FORUM : JALMEZO_FORUM;
                return ссылка;
            }
        }
        /// <summary>
        /// Ссылка на сайт,где описывается как установить программу
        /// </summary>
        public string HowToInstall
        {
            get
            {
                string ссылка = _IsRalteVan ? RALTEVAN_HOW_TO_INSTALL : JALMEZO_HOW_TO_INSTALL;
                return ссылка;
            }
        }

        /// <summary>
        /// Ссылка на почту поддержки
        /// </summary>
        /// <param name="errorText">Текст ошибки</param>
        public string SupportMail(string errorText)
        {
            // For JalmeZo the product name is filled into the subject's format string.
            // RalteVan uses its resource text as is.
            string subj = _IsRalteVan ? Resource.RalteVanInstallation : string.Format(Resource.JalmeZoInstallation, ProductName.Name);
            return string.Format("mailto:{0}?subject={1}&body={2}", SUPPORT_EMAIL, Uri.EscapeDataString(subj), Uri.EscapeDataString(errorText ?? string.Empty));
        }

        /// <summary>
        /// Ссылка на страничку поддержки сайта с указанием сообщения об ошибке, которая передаётся в запросе
        /// </summary>
        /// <param name="errorText">Текст ошибки</param>
        public string SupportPage(string errorText)
        {
            // The text is cut to 500 characters before URL encoding, so the encoded query can be
            // several times longer.
            const int LENGHT = 500;
            if (errorText.Length > LENGHT)
                errorText = errorText.Substring(0, LENGHT);


            string message = HttpUtility.UrlEncode(errorText);
            string href = string.Empty;
            if (CultureInfo.CurrentCulture.Name.Contains("ru") || CultureInfo.CurrentCulture.Name.Contains("uk"))
            {
                href = @"https://raltevan-ru.example/contacts";
            }
            else
            {
                href = @"https://raltevan.example/contacts";
            }
            // Only the JalmeZo address carries the error text. The culture choice above affects
            // only the RalteVan contact page, which gets no message.
            if (!_IsRalteVan)
            {
                href = @"https://jalmezo.example/Contacts.aspx?body=" + message;
            }
            return href;
        }
        #endregion Свойства
    }
}
