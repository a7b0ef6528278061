/*
 * Creates and saves a new server instance without user input, taking its settings from
 * РежимРаботы.Авто. The constructor resolves the server folder once and binds an instance
 * controller to it. CформироватьНовыйЭкземплярСервера then picks a free name and a free base port
 * through the controller and the instance's own validators. It also sets the license file, the
 * MySQL provider and its connection string, and selects the MySQL configurator. It hooks the
 * folder-created event before saving. That event's handler copies a "data" folder found beside the
 * license file into the new instance folder.
 */
using System;
using System.Management;
using System.IO;
using Dravodor.JalmeZo.ApplicationServer.Host.Configurator;
using Dravodor.JalmeZo.ApplicationServer.Host.Configurator.ЭкземплярыСервера;
using Dravodor.TemplateLibrary.IO;
using Dravodor.JalmeZo.ApplicationServer.Host.Configurator.СборИнформации;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator.Template;

namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator.СерверJalmeZo
{
    /// <summary>
    /// Управление автоматической установкой сервера JalmeZo осуществляет установку
    /// сервера JalmeZo без участия пользователя
    /// </summary>
    internal class УправлениеАвтоматическойУстановкой
    {
        /// <summary>
        /// Контейнер для настроек, указанных в командной строке
        /// </summary>
        private РежимРаботы _РежимРаботы;
        /// <summary>
        /// Экземпляр класса, позволяющего создавать экземпляры сервера 
        /// </summary>
        private Контроллер _КонтроллерЭкземпляровСервера;
        /// <summary>
        /// Папка сервера
        /// </summary>
        private string _ИмяПапкиСервера;
        /// <summary>
        /// Лог
        /// </summary>
        LogFile _Log;

        /// <summary>
        /// Construction fails if the server folder cannot be found, because ИмяПапкиСервера lets
        /// ЛокаторПапкиСервера's ApplicationException pass through.
        /// </summary>
        public УправлениеАвтоматическойУстановкой(РежимРаботы режимРаботы, LogFile log)
        {
            _РежимРаботы = режимРаботы;
            _Log = log;
            _ИмяПапкиСервера = УправлениеАвтоматическойУстановкой.ИмяПапкиСервера;
            _КонтроллерЭкземпляровСервера = new Контроллер();
            _КонтроллерЭкземпляровСервера.ИмяПапкиСервера = _ИмяПапкиСервера;
        }
        /// <summary>
        /// Возвращает имя папки сервера
        /// </summary>
        public static string ИмяПапкиСервера
        {
            // The result is not cached: every read repeats both folder searches. Other callers,
            // such as the solution-deployer path lookup, also read this property.
            get
            {
                string имяПапкиКонфигуратора = 
                    ЛокаторПапкиКонфигуратора.Найти();
                return ЛокаторПапкиСервера.Найти(имяПапкиКонфигуратора);
            }
        }
        /// <summary>
        /// Формирует настройки для создаваемого экземпляра сервера
        /// </summary>
        /// <returns></returns>
        public ЭкземплярСервера CформироватьНовыйЭкземплярСервера()
        {

            // Steps run in order: name, license check, port, storage provider, configurator, event
            // hookup, and save last. A throw at any earlier step stops the method before
            // СохранитьИзменения.
            ЭкземплярСервера новыйЭкземплярСервера = _КонтроллерЭкземпляровСервера.СоздатьНовыйЭкземплярСервера();
            новыйЭкземплярСервера.Имя = _СформироватьИмяСерверуJalmeZo(новыйЭкземплярСервера, _РежимРаботы.Авто.ИмяЭкземпляраСервераПоУмолчанию);
            // This runs before the file name is assigned, so a license file that fails the check
            // is never stored on the instance.
            ЭкземплярСервера.УбедитьсяВПравильностиФайлаЛицензии(_РежимРаботы.Авто.ИмяФайлаЛицензии);
            новыйЭкземплярСервера.ИмяФайлаЛицензии = _РежимРаботы.Авто.ИмяФайлаЛицензии;
            новыйЭкземплярСервера.БазовыйСетевойПорт =_СформироватьСетевойПорт(новыйЭкземплярСервера);

            MySQLConnectionStringCreator creator = new MySQLConnectionStringCreator();
            // The connection string is derived from the base directory of the running application
            // domain, not from the server folder.
            string stringConnection = creator.GetConnectionString(AppDomain.CurrentDomain.BaseDirectory);

            новыйЭкземплярСервера.ПоставщикХранилищаДанных = "Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MySQL.dll";
            новыйЭкземплярСервера.СтрокаПодключенияПровайдераХранилищаДанных = stringConnection;
            новыйЭкземплярСервера.УстановитьСерверНаВсеСетевыеИнтерфейсы = false;

            // Only the first configurator whose DisplayName is exactly "MySQL" (case-sensitive
            // comparison) is assigned. If the result is null, empty or has no such entry,
            // Configurator is left unset here.
            IConfigurator[] configurators = КомпонентыНастройки.КонфигураторыПоставщиковХранилищДанных.Загрузчик.НайтиИЗагрузить(_КонтроллерЭкземпляровСервера.ИмяПапкиСервера);

            if (configurators != null && configurators.Length > 0)
            {
                for (int i = 0; i < configurators.Length; i++)
                {
                    if (string.Compare(((INonTemplatableConfigurator)configurators[i]).DisplayName, "MySQL") == 0)
                    {
                        новыйЭкземплярСервера.Configurator = configurators[i];
                        break;
                    }
                }
            }

            // The handler is attached before СохранитьИзменения, so a folder-created event raised
            // while saving reaches it.
            новыйЭкземплярСервера.OnNewServerFolderCreated += new ЭкземплярыСервера.ЭкземплярСервера.ServerInstanceFolderCreated(новыйЭкземплярСервера_OnNewServerFolderCreated);
            новыйЭкземплярСервера.СохранитьИзменения();
            return новыйЭкземплярСервера;
        }

        /// <summary>
        /// If the license file is C:\Lic\key.lic and C:\Lic\data exists, that folder is copied to
        /// &lt;instance folder&gt;\data and the instance is marked as having its database ready. If
        /// the folder is absent, nothing is copied and the flag is left as it was.
        /// </summary>
        void новыйЭкземплярСервера_OnNewServerFolderCreated(object sender, ЭкземплярыСервера.InstanceFolderArgs e)
        {
            _Log.Trace("новыйЭкземплярСервера_OnNewServerFolderCreated");

            var folderFull = Path.GetDirectoryName(_РежимРаботы.Авто.ИмяФайлаЛицензии);

            var демоБазаFolder = Path.Combine(folderFull, "data");
            if (Directory.Exists(демоБазаFolder))
            {
                _Log.Trace("новыйЭкземплярСервера_OnNewServerFolderCreated - найдена папка демо-базы " + демоБазаFolder);

                var destFolder = Path.Combine(e.InstanceFolderPath, "data");
                DirectoryHelper.CopyDirectory(демоБазаFolder, destFolder);

                // The cast assumes the event is raised by the ЭкземплярСервера that it was
                // attached to above.
                ЭкземплярСервера eser = (ЭкземплярСервера)sender;
                eser.DatabaseForNewInstanceReady = true;

                _Log.Trace("новыйЭкземплярСервера_OnNewServerFolderCreated - папка демо-базы скопирована " + destFolder);
            }
        }

        /// <summary>
        /// Формирует имя сервера JalmeZo
        /// </summary>
        /// <param name="новыйЭкземплярСервера"></param>
        /// <param name="имяЭкземпляраСервераПоУмолчанию"></param>
        /// <returns></returns>
        private string _СформироватьИмяСерверуJalmeZo(ЭкземплярСервера новыйЭкземплярСервера, string имяЭкземпляраСервераПоУмолчанию)
        {
            // The default name is used only if it passes validation and no instance with it
            // exists. Any exception from these checks is swallowed and name generation takes over.
            try
            {
                новыйЭкземплярСервера.УбедитьсяВПравильностиИмени(имяЭкземпляраСервераПоУмолчанию);

                if (!_КонтроллерЭкземпляровСервера.
                    ЭкземплярСервераСуществует(имяЭкземпляраСервераПоУмолчанию))
                {
                    return имяЭкземпляраСервераПоУмолчанию;
                }
            }
            catch
            { 
            
            }
            string итоговоеИмя;

            // Candidates are tried in order: first the bare product name, then the name with a
            // counter. For product name "X" that is "X", "X1", "X2" and so on, up to "X9999".
            итоговоеИмя = ProductName.Name;

            const int ОграничениеПоКоличествуПопыток = 10000;

            for ( int i = 0; i < ОграничениеПоКоличествуПопыток; i++)
            {
                if (i != 0)
                {
                    итоговоеИмя = ProductName.Name + i;
                }

                try
                {
                    новыйЭкземплярСервера.УбедитьсяВПравильностиИмени(итоговоеИмя);
                    //Если экземпляр сервера с таким именем существует
                    //продолжаем поиск
                    if (_КонтроллерЭкземпляровСервера.
                        ЭкземплярСервераСуществует(итоговоеИмя))
                    {
                        continue;
                    }
                    else
                    {
                        //Найден свободный слот для имени экземпляра сервера
                        return итоговоеИмя;
                    }
                }
                catch
                {
                    // A candidate that fails name validation is skipped like one that is already
                    // taken.
                    continue;
                }

            }
            // Reached only after all 10000 candidates were either taken or invalid.
            throw new Exception(string.Format(Resource.UnableInstanceName, ProductName.Name));
        }
        /// <summary>
        /// Подбирает свободный базовый сетевой порт для экземпляра сервера
        /// </summary>
        /// <param name="новыйЭкземплярСервера"></param>
        /// <returns></returns>
        private string _СформироватьСетевойПорт(ЭкземплярСервера новыйЭкземплярСервера)
        {
            // Candidate ports are 11301, 11401, 11501 and so on, up to 64901, which is the last
            // value below 65000: 537 ports in all. The first port that passes the instance's
            // validation is returned as a string. Any validation exception makes the loop try the
            // next port.
            const int ПервыйПроверяемыйПорт = 11301;
            const int МаксимальныйПорт = 65000;
            const int ШагПоискаНовогоПорта = 100;

            for (int i = ПервыйПроверяемыйПорт;
                i < МаксимальныйПорт;
                i = i + ШагПоискаНовогоПорта)
            {
                try
                {
                    новыйЭкземплярСервера.ВалидироватьНовыйБазовыйСетевойПорт(i.ToString());
                    //Порт подходит
                    return i.ToString();
                }
                catch
                {
                    continue;
                }
            }
            // Reached only when none of the 537 candidate ports passes validation.
            throw new Exception(string.Format(Resource.UnablePickPort, ProductName.Name));
        }
    }
}
