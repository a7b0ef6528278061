using System;
using System.IO;

namespace Dravodor.InternetMail.SMTP.AntiSpamFilters
{
    /// <summary>
    /// Класс с устройствами вводы-вывода для системы защиты от спама
    /// </summary>
    public class AntiSpamFiltersStreamManager : IAntiSpamFiltersStreamManager
    {
        System.IO.Stream _GreyListStream;
        System.IO.Stream _BlackListStream;
        System.IO.Stream _BlackListServersStream;
        System.IO.Stream _WhiteListStream;

        string _Path;

        /// <summary>
        /// Конструктор для получения пути к системой папке текущего пользователя
        /// </summary>
        public AntiSpamFiltersStreamManager()
        {
            _Init(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
        }

        public AntiSpamFiltersStreamManager(string folderPath)
        {
            _Init(folderPath);
        }

        private void _Init(string folderPath)
        {
            _Path = Path.Combine(folderPath, "AntiSpamFiltersManager");
            if (!Directory.Exists(_Path))
                Directory.CreateDirectory(_Path);

            this.GreyListFilePath = Path.Combine(_Path, "GreyListAllowedAddresses.lst");
            this.BlackListFilePath = Path.Combine(_Path, "BlackListAddresses.lst");
            this.BlackListServersListFilePath = Path.Combine(_Path, "BlackListServers.lst");
            this.WhiteListFilePath = Path.Combine(_Path, "WhiteListAllowedAddresses.lst");

            _ReadDataFromFiles();
        }

        private void _ReadDataFromFiles()
        {
            if (!File.Exists(this.GreyListFilePath))
                File.Create(this.GreyListFilePath).Dispose();
            _GreyListStream = File.OpenRead(this.GreyListFilePath);

            if (!File.Exists(this.BlackListFilePath))
                File.Create(this.BlackListFilePath).Dispose();
            _BlackListStream = File.OpenRead(this.BlackListFilePath);

            if (!File.Exists(this.BlackListServersListFilePath))
                File.Create(this.BlackListServersListFilePath).Dispose();
            _BlackListServersStream = File.OpenRead(this.BlackListServersListFilePath);

            if (!File.Exists(this.WhiteListFilePath))
                File.Create(this.WhiteListFilePath).Dispose();
            _WhiteListStream = File.OpenRead(this.WhiteListFilePath);
        }

        /// <summary>
        /// Путь к файлу списка серых адресов
        /// </summary>
        public string GreyListFilePath { get; private set; }

        /// <summary>
        /// Путь к файлу списка черных адресов
        /// </summary>
        public string BlackListFilePath { get; private set; }

        /// <summary>
        /// Путь к файлу списка черных серверов
        /// </summary>
        public string BlackListServersListFilePath { get; private set; }

        /// <summary>
        /// Путь к файлу списка белых адресов
        /// </summary>
        public string WhiteListFilePath { get; private set; }

        /// <summary>
        /// Поток для чтения списка серых адресов
        /// </summary>
        public System.IO.Stream GreyListStream
        {
            get
            {
                return _GreyListStream;
            }
        }

        /// <summary>
        /// Поток для чтения списка черных адресов
        /// </summary>
        public System.IO.Stream BlackListStream
        {
            get
            {
                return _BlackListStream;
            }
        }

        /// <summary>
        /// Поток для чтения списка белых адресов
        /// </summary>
        public System.IO.Stream WhiteListStream
        {
            get
            {
                return _WhiteListStream;
            }
        }

        /// <summary>
        /// Поток для чтения списка черных серверов
        /// </summary>
        public System.IO.Stream BlackListServersStream
        {
            get
            {
                return _BlackListServersStream;
            }
        }
    }
}
