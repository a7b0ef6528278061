using System.IO;
using System.Diagnostics;

namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator.СерверJalmeZo
{
    /// <summary>
    /// Предоставляет функции для загрузки решения JalmeZo на новосозданный
    /// сервер JalmeZo
    /// </summary>
    internal class ЗагрузкаРешенияВСерверJalmeZo
    {
        /// <summary>
        /// Контейнер с настройками, установленными пользователем
        /// </summary>
        private РежимРаботы _РежимРаботы;

        /// <summary>
        /// Конструктор экземпляра описываемого класса
        /// </summary>
        /// <param name="режимРаботы"></param>
        public ЗагрузкаРешенияВСерверJalmeZo(РежимРаботы режимРаботы)
        {
            _РежимРаботы = режимРаботы;
        }
        /// <summary>
        /// Возвращает true, если был указан файл решения JalmeZo
        /// </summary>
        public bool ЕстьФайлСРешением
        {
            get
            {
                // True only for a non-null, non-empty path; whether the file exists is not checked
                // here.
                return string.IsNullOrEmpty(_РежимРаботы.Авто.ФайлРешения.ПутьКФалуРешенияJalmeZo) == false;
            }
        }
        /// <summary>
        /// Выполняет загрузку указанного решения в новый сервер JalmeZo через
        /// строку подключения, переданную в параметрах
        /// </summary>
        /// <param name="файлРешения"></param>
        /// <param name="строкаПодключения"></param>
        private void _ВыполнитьЗагрузкуРешения(string файлРешения, string строкаПодключения)
        {
            // FileInfo.Length throws FileNotFoundException when the file is missing, so a wrong
            // configured path ends in an exception, not a silent skip.
            FileInfo fi = new FileInfo(файлРешения);
            if (fi.Length == 0)
            {
                //Файл не содержит данных, дальнейшие действия не нужны
                return;
            }
            string путьКПрограммеЗагрузкиРешения = _ПолучитьПутьКПрограммеЗагрузкиРешения();
            string строкаПараметров = _СформироватьСтрокуПараметров(строкаПодключения, файлРешения);
            _ЗапускЗагрузкиРешения(путьКПрограммеЗагрузкиРешения, строкаПараметров);
        }
        /// <summary>
        /// Проверяет наличие резервного файла решения (demo.fdmp или solution.fdmp)
        /// в папке файла лицензии и загружает его
        /// </summary>
        /// <param name="строкаПодключения">Строка подключения к серверу БД</param>
        /// <param name="файлЛицензии">полный путь к файлу лицензии </param>
        public void ВыполнитьЗагрузкуРешенияИзРезервногоФайла(string файлЛицензии, string строкаПодключения)
        {
            string путьКПапкеЛицензии = Path.GetDirectoryName(файлЛицензии);
            string старыйРезервныйЛИКФайл = Path.Combine(путьКПапкеЛицензии, "demo.fdmp");
            string текущийРезервныйЛИКФайл = Path.Combine(путьКПапкеЛицензии, "solution.fdmp");

            string файлРешения = null;

            // demo.fdmp wins when both files exist; solution.fdmp is used only when demo.fdmp is
            // absent.
            if (File.Exists(старыйРезервныйЛИКФайл))
            {
                файлРешения = старыйРезервныйЛИКФайл;
            }
            else if(File.Exists(текущийРезервныйЛИКФайл))
            {
                файлРешения = текущийРезервныйЛИКФайл;
            }

            // Neither backup file is present, so there is nothing to import.
            if (string.IsNullOrEmpty(файлРешения))
                return;

            FileInfo fi = new FileInfo(файлРешения);

            if (fi.Length == 0)
            {
                //Файл не содержит данных, дальнейшие действия не нужны
                return;
            }
            string путьКПрограммеЗагрузкиРешения = _ПолучитьПутьКПрограммеЗагрузкиРешения();

            // Unlike the configured-file import, this one authenticates with fixed JalmeZo
            // administrator settings instead of the connection-string fragment from the settings.
            строкаПодключения = строкаПодключения + ";AuthenticationAlgorithm=JalmeZo;Login=Administrator;Password=<ADMIN_PASSWORD>";

            // Each value is wrapped in double quotes so paths and connection strings with spaces
            // stay one argument; a value containing a double quote would end its argument early.
            string строкаПараметров = string.Format("-cs \"{0}\" -f \"{1}\" -m import -c",
                строкаПодключения, файлРешения);

            _ЗапускЗагрузкиРешения(путьКПрограммеЗагрузкиРешения, строкаПараметров);
        }

        /// <summary>
        /// Выполняет загрузку решения из файла, указанного в настройках
        /// </summary>
        /// <param name="строкаПодключения"></param>
        public void ВыполнитьЗагрузкуРешения(string строкаПодключения)
        {
            if (!ЕстьФайлСРешением)
            {
                //Файл решения не был указан, загрузка не нужна
                return;
            }
            string файлРешения = _РежимРаботы.Авто.ФайлРешения.ПутьКФалуРешенияJalmeZo;
            _ВыполнитьЗагрузкуРешения(файлРешения, строкаПодключения);
        }
        /// <summary>
        /// Выполняет загрузку решения
        /// </summary>
        /// <param name="путьКПрограммеЗагрузкеРешения"></param>
        /// <param name="строкаПараметров"></param>
        /// <returns></returns>
        private bool _ЗапускЗагрузкиРешения(string путьКПрограммеЗагрузкеРешения, string строкаПараметров)
        {
            // Blocks the caller until the deployer exits; only exit code 0 counts as success.
            using (Process p = System.Diagnostics.Process.Start(путьКПрограммеЗагрузкеРешения, строкаПараметров))
            {
                p.WaitForExit();
                return p.ExitCode == 0;
            }
        }

        /// <summary>
        /// Возвращает полный путь к программе загрузки решений JalmeZo
        /// </summary>
        /// <returns></returns>
        private string _ПолучитьПутьКПрограммеЗагрузкиРешения()
        {
            // The folder search is repeated on every call; the deployer is expected in the server
            // folder.
            string путьК1СПредприятию = УправлениеАвтоматическойУстановкой.ИмяПапкиСервера;
            return Path.Combine(путьК1СПредприятию, "JalmeZo Solution Deployer.exe");
        }
        /// <summary>
        /// Выполняет формирование строки параметров командной строки для режима
        /// автоматической установки
        /// </summary>
        /// <param name="строкаПодключения"></param>
        /// <param name="путиКФайлуДампа"></param>
        /// <returns></returns>
        private string _СформироватьСтрокуПараметров(string строкаПодключения, string путиКФайлуДампа)
        {
            // The settings' fragment is appended after a ';', so "Server=x" plus "Login=a" gives
            // "Server=x;Login=a".
            строкаПодключения = строкаПодключения + ";" + _РежимРаботы.Авто.СтрокаПодключения;

            string режим = "import";

            string строкаПараметров = string.Format("-cs \"{0}\" -f \"{1}\" -m {2} -c",
                строкаПодключения, путиКФайлуДампа, режим);


            return строкаПараметров;
        }
    }
}
