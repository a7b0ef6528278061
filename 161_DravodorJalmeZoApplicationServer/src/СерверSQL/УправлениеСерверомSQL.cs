/*
 * Finds, starts or installs a local SQL Server and then gives the product a database on it.
 * УправлениеСерверомSQL looks among Windows services for a SQL Server service and starts it,
 * remembering its service name in _ИмяСлужбыСервераSQL. НастройкаБазыРешенияВСерверSQL then turns
 * that name into an integrated-security connection string, picks a database name that is not
 * taken, and either restores a backup file under that name or creates an empty database. The
 * caller gets back the database name and a connection string that includes it.
 * УстановкаСервераSQLИнфо looks for setup.exe in the MSDE subfolder of an install folder, reads
 * the setup file's product version and builds the matching silent-install command line, which
 * УстановитьСерверSQL runs. One of the ЗапускСервераSQL overloads must run before
 * НастройкаБазыРешенияВСерверSQL, because only they set the service name that method reads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Resources;
using System.Diagnostics;
using System.Data.SqlClient;
using System.Text;
using System.ServiceProcess;
using System.Data.Common;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator.СерверSQL
{
    /// <summary>
    /// Управление сервером SQL.
    /// </summary>
    internal class УправлениеСерверомSQL
    {
        #region .ctor
        /// <summary>
        /// The install info is kept only for УстановитьСерверSQL; the service and database methods
        /// do not use it.
        /// </summary>
        public УправлениеСерверомSQL(УстановкаСервераSQLИнфо установкаСервераSQLИнфо)
        {
            _УстановкаСервераSQLИнфо = установкаСервераSQLИнфо;
        }
        #endregion // .ctor

        ///<summary>
        /// Имя службы MSSQL
        ///</summary>
        public string ИмяСлужбыСервераSQL { get { return _ИмяСлужбыСервераSQL; } }
        /// <summary>
        /// Ищет имеющейся сервер SQL.
        /// </summary>
        /// <returns>Возвращает первую найденную службу сервера SQL, если она запущена, иначе null</returns>
        public ServiceController НайтиСуществующийСерверSQL()
        {
            ServiceController serviceController = null;
            // GetServices returns a snapshot of the services installed on the local machine when
            // it is called.
            ServiceController[] controllers = ServiceController.GetServices();
            List<ServiceController> controllersSQL = new List<ServiceController>();
            for (int i = 0; i < controllers.Length; ++i)
            {
                ServiceController controller = controllers[i];
                string controllerName = controller.ServiceName;
                // A default instance is registered as the MSSQLSERVER service and a named instance
                // as MSSQL$<instance>, so a substring test matches both kinds.
                if (controllerName.Contains("MSSQLSERVER") ||
                    controllerName.Contains("MSSQL$"))
                {
                    controllersSQL.Add(controller);
                    // The loop ends at the first matching service in enumeration order, so if that
                    // one is not running the method returns null even when a later match is
                    // running.
                    if (controller.Status != ServiceControllerStatus.Running)
                        break;
                    serviceController = controller;
                    break;
                }
            }
            return serviceController;
        }
        /// <summary>
        /// Запускает сервер SQL.
        /// </summary>
        public bool ЗапускСервераSQL(ServiceController sqlService)
        {
            // Storing the service name here is what lets НастройкаБазыРешенияВСерверSQL work out
            // which server instance to connect to.
            _ИмяСлужбыСервераSQL = sqlService.ServiceName;
            return _ЗапуститьСлужбуСервераSQL(sqlService);
        }
        public bool ЗапускСервераSQL(string имяСервераSQL)
        {
            // For instance "SQLEXPRESS" this gives "MSSQL$SQLEXPRESS". The field is set even when
            // no such service exists and false is returned.
            _ИмяСлужбыСервераSQL = string.Format("MSSQL${0}", имяСервераSQL);
            ServiceController sqlService = _ПолучитьСлужбуСервераSQL(_ИмяСлужбыСервераSQL);
            if (null == sqlService)
                return false;
            return _ЗапуститьСлужбуСервераSQL(sqlService);
        }
        /// <summary>
        /// Настраивает базу SQL Server.
        /// </summary>
        /// <param name="log">Журнал.</param>
        /// <param name="путьКФайлуРешения">Путь к файлу бекапа. Если не указывается, создается "пустая" база.</param>
        /// <param name="строкаПодключенияКБазе">Строка подключения к базе.</param>
        public string НастройкаБазыРешенияВСерверSQL(LogFile log, string путьКФайлуРешения, out string строкаПодключенияКБазе, out bool sqlBackupRestoreFailed)
        {
            sqlBackupRestoreFailed = false;
            string базаДанныхName = string.Empty;

            string serviceName = ИмяСлужбыСервераSQL;
            // "MSSQL$SQLEXPRESS" splits into two parts and gives server (local)\SQLEXPRESS, while
            // "MSSQLSERVER" has no '$' and gives (local). If neither start overload has run, the
            // name is null and Split throws.
            string[] localServerName = serviceName.Split('$');
            StringBuilder connectionStringBuilder = new StringBuilder();
            // The same builder is reused after the connection closes to append the initial
            // catalog, so the first connection is made without a catalog and opens the login's
            // default database.
            DbConnectionStringBuilder.AppendKeyValuePair(connectionStringBuilder, "Integrated Security", "true");
            if (localServerName.Length > 1)
            {
                DbConnectionStringBuilder.AppendKeyValuePair(connectionStringBuilder, "server", string.Format(@"(local)\{0}", localServerName[1]));
            }
            else
            {
                DbConnectionStringBuilder.AppendKeyValuePair(connectionStringBuilder, "server", @"(local)");
            }
            string connectionString = connectionStringBuilder.ToString();
            log.Trace("Строка подключения к серверу SQL: {0}", connectionString);

            using (SqlConnection sqlConnection = new SqlConnection(connectionString))
            {
                sqlConnection.Open();
                log.Trace("Подключение к SQL Server успешно");

                // The free name is chosen before the restore or create, and both paths below use
                // it as their starting name.
                базаДанныхName = _ПоискИмениДляБазыДанныхJalmeZo(sqlConnection);
                log.Trace("Имя базы:{0}", базаДанныхName);
                if (string.IsNullOrEmpty(путьКФайлуРешения))
                {
                    log.Trace(@"String.IsNullOrEmpty(путьКФайлуРешения) выполняем создание пустой базы");
                    базаДанныхName = _СозданиеБазыДанных(sqlConnection, базаДанныхName);
                    log.Trace(@"Имя базы: {0}", базаДанныхName);
                    
                }
                else
                {
                    // Granting folder access is best effort: any failure is only logged and the
                    // restore is still attempted.
                    try
                    {
                        string directoryName = Path.GetDirectoryName(путьКФайлуРешения);
                        _GrantReadAccessToFolder(directoryName);
                    }
                    catch (Exception exc)
                    {
                        log.Trace(@"Ошибка (нефатальная) выдачи прав доступа на папку с бекапом: '{0}'", exc.ToString());
                    }

                    // Errors from opening the connection or from the name search are not caught
                    // and reach the caller. Only the restore is guarded, and on its failure
                    // sqlBackupRestoreFailed is set and an empty database is made instead.
                    try
                    {
                        _ЗагрузкаРенешенияИзФайлаВСереверSQL(sqlConnection, базаДанныхName, путьКФайлуРешения);
                        log.Trace(@"База '{0}' восстановлена из бекапа '{1}' успешно", базаДанныхName, путьКФайлуРешения);
                    }
                    catch (Exception exc)
                    {
                        sqlBackupRestoreFailed = true;
                        log.Trace(@"Ошибка восстановления базы из бекапа: {0}", exc.ToString());
                        log.Trace(@"Создаем пустую базу");
                        // The create step can return a suffixed name if the chosen one was taken
                        // in the meantime, so the result is assigned back.
                        базаДанныхName = _СозданиеБазыДанных(sqlConnection, базаДанныхName);
                        log.Trace(@"Имя базы: {0}", базаДанныхName);
                    }
                }
            }
            // With instance SQLEXPRESS and database Name1 the result holds Integrated
            // Security=true, server=(local)\SQLEXPRESS and initial catalog=Name1, in that order.
            DbConnectionStringBuilder.AppendKeyValuePair(connectionStringBuilder, "initial catalog", базаДанныхName);
            строкаПодключенияКБазе = connectionStringBuilder.ToString();
            log.Trace(@"строкаПодключенияКБазе={0}", строкаПодключенияКБазе);
            return базаДанныхName;
        }

        /// <summary>
        /// Adds an Allow rule for the world (Everyone) SID with ReadAndExecute rights, inherited by
        /// subfolders and files. Returns false for an empty path or a missing folder, and lets ACL
        /// errors throw to the caller.
        /// </summary>
        public bool _GrantReadAccessToFolder(string folderName)
        {
            if (string.IsNullOrEmpty(folderName))
                return false;
            if (!Directory.Exists(folderName))
                return false;
            DirectoryInfo dInfo = new DirectoryInfo(folderName);
            System.Security.AccessControl.DirectorySecurity dSecurity = dInfo.GetAccessControl();

            // Translating the SID to an NTAccount yields the group's name as it appears on this
            // machine, whatever the system language.
            System.Security.Principal.SecurityIdentifier sid = new System.Security.Principal.SecurityIdentifier(
                System.Security.Principal.WellKnownSidType.WorldSid, null);
            System.Security.Principal.NTAccount account = (System.Security.Principal.NTAccount)
                sid.Translate(typeof(System.Security.Principal.NTAccount));

            System.Security.AccessControl.FileSystemAccessRule fsAccessRule = new System.Security.AccessControl.FileSystemAccessRule(
                account,
                System.Security.AccessControl.FileSystemRights.ReadAndExecute,
                System.Security.AccessControl.InheritanceFlags.ContainerInherit | System.Security.AccessControl.InheritanceFlags.ObjectInherit,
                System.Security.AccessControl.PropagationFlags.None,
                System.Security.AccessControl.AccessControlType.Allow);
            // SetAccessRule replaces any Allow rules already held by that account rather than
            // adding a second one.
            dSecurity.SetAccessRule(fsAccessRule);
            dInfo.SetAccessControl(dSecurity);
            return true;
        }

        /// <summary>
        /// Загружает решение в сервер SQL.
        /// </summary>
        private void _ЗагрузкаРенешенияИзФайлаВСереверSQL(SqlConnection соединениеКСерверуSQL, string имяБазыДанных, string путьКФайлуРешения)
        {
            // Restored files are placed in the folder that holds the master database's data file,
            // under names that do not yet exist there. If the backup lists no files, the built
            // command is empty and nothing is executed.
            string путьКФайламБазы = _ПолучитьПутьКМастерБазе(соединениеКСерверуSQL);
            Dictionary<string, string> имяИПутькБазам = _ПолучитьИзДампаИмяИПутькБазам(соединениеКСерверуSQL, путьКФайламБазы, путьКФайлуРешения);
            string команда = _СформироватьКомандуЗапросаНаЗагрузкуБекапа(имяИПутькБазам, имяБазыДанных, путьКФайлуРешения);
            if (string.IsNullOrEmpty(команда))
                return;
            _ЗагрузкаРенешения(соединениеКСерверуSQL, команда);
        }
        /// <summary>
        /// Выполняет загрузку решения.
        /// </summary>
        private void _ЗагрузкаРенешения(SqlConnection соединениеКСерверуSQL, string команда)
        {
            SqlCommand sqlCommand = new SqlCommand(команда, соединениеКСерверуSQL);
            // CommandTimeout is in seconds, so a restore may run for 60000 s, about 16.7 hours,
            // before the client gives up.
            sqlCommand.CommandTimeout = 60000;
            try
            {
                sqlCommand.ExecuteNonQuery();
            }
            catch (Exception exc)
            {
                // Only the inner error's message is kept, appended to the resource text.
                throw new Exception(Resource.UnableLoadTheSolution + exc.Message);
            }
        }
        /// <summary>
        /// Формирует строку запроса для загрузки бекапа.
        /// </summary>
        private string _СформироватьКомандуЗапросаНаЗагрузкуБекапа(Dictionary<string, string> имяИПутиКБазам, string имяБазыДанных, string путьКФайлуРешения)
        {
            if (null == имяИПутиКБазам || имяИПутиКБазам.Count < 1)
                return string.Empty;
            // Example: database "Db", backup "C:\b\x.bak" with one file Db_Data gives RESTORE
            // DATABASE [Db] FROM DISK = N'C:\b\x.bak' WITH FILE = 1,MOVE N'Db_Data' TO
            // N'D:\Data\Db_Data.mdf', NOUNLOAD, STATS = 10. FILE = 1 picks the first backup set in
            // the file, and each MOVE sends a logical file to its new path.
            string командаЗагрузкиБекапа = string.Format(@"RESTORE DATABASE [{0}] FROM  DISK = N'{1}' WITH  FILE = 1,", _ЭкранироватьИмя(имяБазыДанных), _ЭкранироватьСтроку(путьКФайлуРешения));
            string[] имена = Sets.GetKeyArray<string, string>(имяИПутиКБазам);
            for (int i = 0; i < имена.Length; i++)
            {
                // Each MOVE clause ends with ", ", so the fixed tail appended next always follows
                // a comma and the option list stays well formed.
                командаЗагрузкиБекапа = командаЗагрузкиБекапа + string.Format(@"MOVE N'{0}' TO N'{1}', ", _ЭкранироватьСтроку(имена[i]), _ЭкранироватьСтроку(имяИПутиКБазам[имена[i]]));
            }
            // STATS = 10 makes the server report progress in steps of ten percent.
            командаЗагрузкиБекапа = командаЗагрузкиБекапа + @"NOUNLOAD, STATS = 10";
            return командаЗагрузкиБекапа;
        }
        /// <summary>
        /// Экранирует значение для строкового литерала SQL.
        /// </summary>
        private static string _ЭкранироватьСтроку(string значение)
        {
            if (null == значение)
                return значение;
            // Doubling quotes keeps the value inside an N'...' literal, for example O'Brien
            // becomes O''Brien. Null is returned unchanged.
            return значение.Replace("'", "''");
        }
        /// <summary>
        /// Экранирует значение для имени SQL в квадратных скобках.
        /// </summary>
        private static string _ЭкранироватьИмя(string значение)
        {
            if (null == значение)
                return значение;
            // Inside [..] only the closing bracket needs doubling, for example a]b becomes a]]b.
            // Null is returned unchanged.
            return значение.Replace("]", "]]");
        }
        /// <summary>
        /// Возвращает штатный путь к файлам базы.
        /// </summary>
        /// <returns>Штатный путь к файлам базы.</returns>
        private string _ПолучитьПутьКМастерБазе(SqlConnection соединениеКСерверуSQL)
        {
            // The row whose logical name is 'master' holds the physical path of the master data
            // file, and its directory becomes the target folder for restored files.
            SqlCommand sqlCommand = new SqlCommand("select filename from master..sysfiles where name = 'master'", соединениеКСерверуSQL);
            SqlDataReader reader = sqlCommand.ExecuteReader();
            try
            {
                while (reader.Read())
                {
                    // Only the first row is used, and the finally block closes the reader before
                    // the value is returned. With no rows the result is an empty string.
                    return Path.GetDirectoryName(reader[0].ToString());
                }
            }
            finally
            {
                reader.Close();
            }
            return string.Empty;
        }
        /// <summary>
        /// Возвращает имена файлов и штатные пути к файлам с файлов дампа.
        /// </summary>
        /// <param name="путьКФайламБазы">Штатный путь к файлам базы.</param>
        /// <returns>Имена файлов и штатные пути к файлам с файлов дампа.</returns>
        private Dictionary<string, string> _ПолучитьИзДампаИмяИПутькБазам(SqlConnection соединениеКСерверуSQL, string путьКФайламБазы, string путьКФайлуРешения)
        {
            // RESTORE FILELISTONLY reads the backup header without restoring and returns one row
            // per database file, with LogicalName and PhysicalName columns.
            SqlCommand sqlCommand = new SqlCommand(string.Format("RESTORE FILELISTONLY FROM DISK = N'{0}'", _ЭкранироватьСтроку(путьКФайлуРешения)), соединениеКСерверуSQL);
            Dictionary<string, string> имяИПутиКБазам = new Dictionary<string, string>();
            SqlDataReader reader = sqlCommand.ExecuteReader();
            try
            {
                while (reader.Read())
                {
                    // The key is the logical name that MOVE expects. Assigning through the indexer
                    // means a repeated logical name keeps the last path.
                    имяИПутиКБазам[reader["LogicalName"].ToString()] = _СформироватьПутьКНовомуФайлу(reader["PhysicalName"].ToString(), путьКФайламБазы);
                }
            }
            finally
            {
                reader.Close();
            }
            return имяИПутиКБазам;
        }
        /// <summary>
        /// Формирует путь кфайлу базы памяти в качестве файла загружаемой базы памятис соответсвующим именем.
        /// </summary>
        /// <param name="путьКФалуУказаныйвДампе">Оригинальный путь к файлу из базы дампа.</param>
        /// <param name="путьКФайламБазы">Штатный путь к файлам базы.</param>
        private string _СформироватьПутьКНовомуФайлу(string путьКФалуУказаныйвДампе, string путьКФайламБазы)
        {
            // Example: dump path C:\Old\Db_Data.mdf with target D:\Data tries D:\Data\Db_Data.mdf,
            // then Db_Data1.mdf, Db_Data2.mdf and so on, keeping the extension and returning the
            // first path with no file on disk.
            string именаФайла = Path.GetFileNameWithoutExtension(путьКФалуУказаныйвДампе);
            string имяФайла = именаФайла;
            for (int i = 0; i < 10000; ++i)
            {
                if (0 != i)
                    имяФайла = string.Format("{0}{1}", именаФайла, i);
                string prospectivePath = Path.Combine(путьКФайламБазы, имяФайла + Path.GetExtension(путьКФалуУказаныйвДампе));
                if (!File.Exists(prospectivePath))
                    return prospectivePath;
            }
            // Reached only when all 10000 candidates, from the bare name up to suffix 9999,
            // already exist.
            throw new Exception(Resource.UnableSuitableNameForFileBase);
        }
        /// <summary>
        /// Создает базу данных.
        /// </summary>
        private string _СозданиеБазыДанных(SqlConnection соединениеКСерверуSQL, string имяБазыДанных)
        {
            string изначальноеИмяБазыДанных = имяБазыДанных;
            // A CREATE DATABASE failure that says the name or file is taken moves on to the next
            // name. The method tries the name, then name1 up to name9999, and throws after that.
            for (int i = 0; i < 10000; ++i)
            {
                if (0 != i)
                    имяБазыДанных = изначальноеИмяБазыДанных + i.ToString();

                // The name is bracket-escaped so that a name containing ']' still forms a single
                // identifier.
                SqlCommand sqlCommand = new SqlCommand(string.Format("CREATE DATABASE [{0}]", _ЭкранироватьИмя(имяБазыДанных)), соединениеКСерверуSQL);
                try
                {
                    sqlCommand.ExecuteNonQuery();
                }
                catch (SqlException exc)
                {
                    // Only "database already exists" (1801) and "file already exists" (5170)
                    // mean the name is taken; any other failure is raised to the caller.
                    if (1801 != exc.Number && 5170 != exc.Number)
                        throw;
                    continue;
                }

                // The name actually created is returned, and it can differ from the one passed in.
                return имяБазыДанных;
            }
            throw new Exception(string.Format(Resource.UnableCreateDatabase, изначальноеИмяБазыДанных));
        }

        /// <summary>
        /// Ищет имя для базы данных продукта.
        /// </summary>
        private string _ПоискИмениДляБазыДанныхJalmeZo(SqlConnection соединениеКСерверуSQL)
        {
            // The template lets the same code make the bare product name (suffix empty) and Name1
            // to Name9999.
            string вариантИмениБазы = ProductName.Name + "{0}";
            string новоеИмяБазы = string.Format(вариантИмениБазы, string.Empty);
            if (_ПроверкаИмениБазы(соединениеКСерверуSQL, новоеИмяБазы))
                return новоеИмяБазы;
            for (int i = 1; i < 10000; ++i)
            {
                новоеИмяБазы = string.Format(вариантИмениБазы, i.ToString());
                if (_ПроверкаИмениБазы(соединениеКСерверуSQL, новоеИмяБазы))
                    return новоеИмяБазы;
            }
            // Thrown only after the bare name and every suffix from 1 to 9999 are reported as
            // taken.
            throw new Exception(string.Format(Resource.UnableFindSuitableName, ProductName.Name));
        }
        /// <summary>
        /// Проверяет наличие имени базы.
        /// </summary>
        /// <param name="вариантИмениБазы">Вариант имени базы.</param>
        /// <returns>true - имя свободно.</returns>
        private bool _ПроверкаИмениБазы(SqlConnection соединениеКСерверуSQL, string вариантИмениБазы)
        {
            // Both sides are upper-cased, so names that differ only in letter case count as the
            // same name. The name is passed as a parameter, not pasted into the SQL text.
            SqlCommand sqlCommand = new SqlCommand("SELECT name FROM master.dbo.sysdatabases where upper(name) like upper(@name)", соединениеКСерверуSQL);
            sqlCommand.Parameters.AddWithValue("@name", (object)вариантИмениБазы ?? DBNull.Value);
            SqlDataReader reader = sqlCommand.ExecuteReader();
            try
            {
                while (reader.Read())
                {
                    // Any returned row means the name is taken. The finally block still closes the
                    // reader before false is returned.
                    return false;
                }
            }
            finally
            {
                reader.Close();
            }
            return true;
        }
        /// <summary>
        /// Устанавливает сервер SQL.
        /// </summary>
        /// <returns>true - установка завершилась успешно.</returns>
        public bool УстановитьСерверSQL(string имяЭкземпляараСервера)
        {
            // The MSXML2 path is filled in only when the detected setup is SQL2000. It runs with
            // /quiet, is waited for, and its exit code is not checked.
            if (!string.IsNullOrEmpty(_УстановкаСервераSQLИнфо.ПутьКФайлуУстановкиMSXML2))
            {
                Process процессУстановкаMSXML2 = Process.Start(_УстановкаСервераSQLИнфо.ПутьКФайлуУстановкиMSXML2, @"/quiet");
                процессУстановкаMSXML2.WaitForExit();
            }

            string s1 = _УстановкаСервераSQLИнфо.ПутьКФайлуУстановкиСервераSQL;
            // The arguments depend on the version detected from setup.exe and are empty when no
            // known version was found.
            string s2 = _УстановкаСервераSQLИнфо.СформироватьКоманднуюСтрокуУстановкиСервераSQL(имяЭкземпляараСервера);
            Process процессУстановки = Process.Start(s1, s2);
            процессУстановки.WaitForExit();
            // The method waits for setup to finish and counts only exit code 0 as success.
            return 0 == процессУстановки.ExitCode;
        }
        /// <summary>
        /// Запускает службу сервера SQL.
        /// </summary>
        /// <returns>true - успех.</returns>
        public bool _ЗапуститьСлужбуСервераSQL(ServiceController cлужубаСервераSQL)
        {

            // Null and an already running service are handled before any control call, so those
            // cases never wait.
            if (null == cлужубаСервераSQL)
                return false;
            if (ServiceControllerStatus.Running == cлужубаСервераSQL.Status)
                return true;
            try
            {
                // Start is issued from Stopped and Continue from Paused. From a pending state the
                // method just waits for it to settle.
                if (ServiceControllerStatus.Stopped == cлужубаСервераSQL.Status)
                    cлужубаСервераSQL.Start();
                else if (ServiceControllerStatus.Paused == cлужубаСервераSQL.Status)
                    cлужубаСервераSQL.Continue();
                // WaitForStatus refreshes the status while it waits and throws
                // System.ServiceProcess.TimeoutException after one minute. That exception, or an
                // InvalidOperationException from Start or Continue, is caught below and turns into
                // false.
                cлужубаСервераSQL.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(0, 1, 0));
                if (ServiceControllerStatus.Running == cлужубаСервераSQL.Status)
                    return true;
            }
            catch { }
            return false;
        }
        /// <summary>
        /// Ищет службу сервера SQL по ее имени, в противном случае возвращается NULL.
        /// </summary>
        private ServiceController _ПолучитьСлужбуСервераSQL(string имяСервиса)
        {
            // The comparison is exact and case-sensitive, so the name must match the registered
            // service name character for character.
            ServiceController[] controllers = ServiceController.GetServices();
            for (int i = 0; i < controllers.Length; ++i)
            {
                if (controllers[i].ServiceName == имяСервиса)
                    return controllers[i];
            }
            return null;
        }
        #region Поля
        /// <summary>
        /// Supplies the setup paths and command line used by УстановитьСерверSQL.
        /// </summary>
        private УстановкаСервераSQLИнфо _УстановкаСервераSQLИнфо;

        /// <summary>
        /// Set by both ЗапускСервераSQL overloads and read through ИмяСлужбыСервераSQL when the
        /// connection string is built.
        /// </summary>
        protected string _ИмяСлужбыСервераSQL;
        #endregion // Поля
    }

    /// <summary>
    /// Установка сервера SQL.
    /// </summary>
    public class УстановкаСервераSQLИнфо
    {
        #region .ctor

        /// <summary>
        /// Предопределенный конструктор.
        /// </summary>
        public УстановкаСервераSQLИнфо(string папкаИзКоторойПроизводитсяИнсталляция)
        {
            // Each step depends on the one before it: version detection reads the setup.exe found
            // first, and the MSXML2 lookup needs the detected version. If the folder is empty or
            // setup.exe is missing, the constructor stops early, leaving the MSXML2 path null and
            // the version at the enum's default.
            _ПапкаИзКоторойПроизводитсяИнсталляция = папкаИзКоторойПроизводитсяИнсталляция;
            if (string.IsNullOrEmpty(_ПапкаИзКоторойПроизводитсяИнсталляция))
                return;
            if (!_НайтиФайлСУстановкойСервераSQL())
                return;
            _ОпределитьВерсиюУстановкиСервераSQL();
            _НайтиФайлСУстановкойMSXML2();
        }
        #endregion // .ctor
        /// <summary>
        /// Индниформация об замеченной версии сервера SQL.
        /// </summary>
        public НайденыеСервераSQL ВерисяСервераSQL { get { return _ВерисяСервераSQL; } }
        /// <summary>
        /// Формирует командную строку установки сервера SQL.
        /// </summary>
        public string СформироватьКоманднуюСтрокуУстановкиСервераSQL(string имяЭкземпляараСервераSQL)
        {
            // Example: instance "JZ" with SQL2008 gives /q /hideconsole /action=Install ...
            // /instancename="JZ" .... All three command lines set Cyrillic_General_CI_AS
            // collation, and any other version gives an empty string.
            switch (_ВерисяСервераSQL)
            {
                case НайденыеСервераSQL.SQL2000:
                    return string.Format("BLANKSAPWD=1 INSTANCENAME=\"{0}\" /qb COLLATION=Cyrillic_General_CI_AS", имяЭкземпляараСервераSQL);
                case НайденыеСервераSQL.SQL2005:
                    return string.Format("ADDLOCAL=SQL_Engine,SQL_Data_Files INSTANCENAME=\"{0}\" /qb /SECURITYMODE=\"SQL\" /SAPWD=\"<SA_PASSWORD>\"  SQLCOLLATION=Cyrillic_General_CI_AS SQLACCOUNT=\"NT AUTHORITY\\LOCAL SERVICE\"", имяЭкземпляараСервераSQL);
                case НайденыеСервераSQL.SQL2008:
                    return string.Format(@"/q /hideconsole /action=Install /features=SQL /SQLCOLLATION=Cyrillic_General_CI_AS /instancename=""{0}"" /enableranu=1 /sqlsvcaccount=""NT Authority\Network Service"" /AddCurrentUserAsSqlAdmin /skiprules=RebootRequiredCheck", имяЭкземпляараСервераSQL);
            }
            return string.Empty;
        }
        /// <summary>
        /// Строка для связи с сервером SQL.
        /// </summary>
        public string СтрокаДляПодключенияКСерверуSQL { get; set; }
        /// <summary>
        /// Путь к файлу установки сервера SQL.
        /// </summary>
        public string ПутьКФайлуУстановкиСервераSQL { get { return _ПутьКФайлуУстановкиСервераSQL; } }
        /// <summary>
        /// Ищет файл с установкой сервера SQL.
        /// </summary>
        private bool _НайтиФайлСУстановкойСервераSQL()
        {
            // For install folder E:\Dist this gives E:\Dist\MSDE\setup.exe. If the file is missing
            // the path is reset to empty, so later checks see "not found".
            _ПутьКФайлуУстановкиСервераSQL = Path.Combine(_ПолучитьПутьКПапкеСУтоновкойСервераSQL(), @"setup.exe");
            bool ok = File.Exists(_ПутьКФайлуУстановкиСервераSQL);
            if(!ok)
                _ПутьКФайлуУстановкиСервераSQL = string.Empty;
            return ok;
        }

        /// <summary>
        /// Возвращает путь к папке с установкойю
        /// </summary>
        private string _ПолучитьПутьКПапкеСУтоновкойСервераSQL()
        {
            return Path.Combine(_ПапкаИзКоторойПроизводитсяИнсталляция, @"MSDE");
        }

        /// <summary>
        /// Путь к файлу с установкой MSXML2.
        /// </summary>
        public string ПутьКФайлуУстановкиMSXML2 { get { return _ПутьКФайлуУстановкиMSXML2; } }
        /// <summary>
        /// Ищет файл с установкой MSXML2.
        /// </summary>
        private bool _НайтиФайлСУстановкойMSXML2()
        {
            // Only a SQL2000 setup looks for msxml2.msi, in the same MSDE folder. For other
            // versions the path stays as it was.
            if (_ВерисяСервераSQL != НайденыеСервераSQL.SQL2000)
                return false;

            _ПутьКФайлуУстановкиMSXML2 = Path.Combine(_ПолучитьПутьКПапкеСУтоновкойСервераSQL(), @"msxml2.msi");
            bool ok = File.Exists(_ПутьКФайлуУстановкиMSXML2);
            if(!ok)
                _ПутьКФайлуУстановкиMSXML2 = string.Empty;
            return ok;
        }
        /// <summary>
        /// Определяет версию файла установки сервера SQL.
        /// </summary>
        private void _ОпределитьВерсиюУстановкиСервераSQL()
        {
            // The constructor calls this only after setup.exe was found, but an empty path still
            // maps to Ненайдено.
            if (string.IsNullOrEmpty(ПутьКФайлуУстановкиСервераSQL))
            {
                _ВерисяСервераSQL = НайденыеСервераSQL.Ненайдено;
                return;
            }
            FileVersionInfo версияФайла = FileVersionInfo.GetVersionInfo(ПутьКФайлуУстановкиСервераSQL);
            // ProductVersion comes from the file's version resource and can be null or empty, in
            // which case the version field is left unchanged.
            string версия = версияФайла.ProductVersion;
            if (string.IsNullOrEmpty(версия))
                return;
            // "8.00.194" maps to SQL2000 and "9.00.1399" to SQL2005 by their first character. A
            // version starting with "10" starts with '1', so it cannot match these tests and is
            // checked separately. Others such as "11.0" leave the field unchanged.
            if ('8' == версия[0])
            {
                _ВерисяСервераSQL = НайденыеСервераSQL.SQL2000;
                return;
            }
            if ('9' == версия[0])
            {
                _ВерисяСервераSQL = НайденыеСервераSQL.SQL2005;
                return;
            }
            if (версия.StartsWith("10"))
            {
                _ВерисяСервераSQL = НайденыеСервераSQL.SQL2008;
                return;
            }
        }
        #region Поля

        /// <summary>
        /// Путь к файлу с установкой сервера SQL.
        /// </summary>
        private string _ПутьКФайлуУстановкиСервераSQL = string.Empty;
        /// <summary>
        /// Обнаруженная версия сервера SQL.
        /// </summary>
        private НайденыеСервераSQL _ВерисяСервераSQL;
        /// <summary>
        /// Путь к утилите установки MSXML2.
        /// </summary>
        private string _ПутьКФайлуУстановкиMSXML2;
        /// <summary>
        /// Папка из которой производится инсталляция.
        /// </summary>
        private string _ПапкаИзКоторойПроизводитсяИнсталляция = string.Empty;
	    #endregion // Поля
    }
}
