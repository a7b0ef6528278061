/*
 * Resolves and caches full paths to the configurator assembly and to executables under the server
 * and configurator folders. Each property fills its static field on first read and returns the
 * stored string after that, so a search that succeeds runs only once. Each getter is static and
 * Synchronized, so all five share one lock on the type, and concurrent first reads cannot compute
 * a field twice.
 */
using System.Reflection;
using System.IO;
using System.Runtime.CompilerServices;
using Dravodor.JalmeZo.ApplicationServer.Host.Configurator.СборИнформации;

namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator.СборИнформации
{
    /// <summary>
    /// Предоставляет функции поиска приложений при отдельной конфигурации
    /// JalmeZo
    /// </summary>
    internal static class ЛокаторПриложений
    {
        /// <summary>
        /// A null field means the path has not been resolved yet. A lookup that throws leaves the
        /// field null, so the next read searches again.
        /// </summary>
        private static string _Конфигуратор;
        private static string _СерверПриложенийJalmeZo;
        private static string _BuiltInMySQLServer;
        private static string _DigitalSignatureProcessor;
        private static string _УтилитаИмпортаЭкспортаРешенийJalmeZo;
        /// <summary>
        /// Возвращает полный путь к конфигуратору
        /// </summary>
        public static string Конфигуратор
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                if (_Конфигуратор == null)
                {
                    // Location is the full path of the assembly file itself, including its file
                    // name, not just its folder.
                    _Конфигуратор = Assembly.GetExecutingAssembly().Location;
                }
                return _Конфигуратор;
            }
        }

        public static string СерверПриложенийJalmeZo
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                if (_СерверПриложенийJalmeZo == null)
                {
                    // ЛокаторПапкиСервера.Найти throws ApplicationException when none of its
                    // candidate folders holds "JalmeZo Application Server.exe.config". The
                    // exception reaches the caller and the field stays null.
                    _СерверПриложенийJalmeZo = Path.Combine(ЛокаторПапкиСервера.Найти(ЛокаторПапкиКонфигуратора.Найти()),
                        "JalmeZo Application Server.exe");
                }
                return _СерверПриложенийJalmeZo;
            }
        }

        public static string BuiltInMySQLServer
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                if (_BuiltInMySQLServer == null)
                {
                    // For a server folder D:\Srv this gives D:\Srv\MySQL\bin\mysqld.exe. Whether
                    // the file exists is not checked here.
                    _BuiltInMySQLServer = Path.Combine(ЛокаторПапкиСервера.Найти(ЛокаторПапкиКонфигуратора.Найти()),
                        "MySQL\\bin\\mysqld.exe");
                }
                return _BuiltInMySQLServer;
            }
        }

        public static string DigitalSignatureProcessor
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                if (_DigitalSignatureProcessor == null)
                {
                    _DigitalSignatureProcessor = System.IO.Path.Combine(ЛокаторПапкиСервера.Найти(ЛокаторПапкиКонфигуратора.Найти()),
                        @"EM\Digital Signature\Dravodor.JalmeZo.DigitalSignature.Processor.exe");
                }
                return _DigitalSignatureProcessor;
            }
        }

        public static string УтилитаИмпортаЭкспортаРешенийJalmeZo
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                if (_УтилитаИмпортаЭкспортаРешенийJalmeZo == null)
                {
                    // Whatever the variable name suggests, the deployer path is built from the
                    // configurator folder, not from the server folder that the other server-based
                    // properties use.
                    string папкаСервераJalmeZo = ЛокаторПапкиКонфигуратора.Найти();
                    _УтилитаИмпортаЭкспортаРешенийJalmeZo = Path.Combine(папкаСервераJalmeZo,
                        "JalmeZo Solution Deployer.exe");
                }
                return _УтилитаИмпортаЭкспортаРешенийJalmeZo;
            }
        }
    }
}
