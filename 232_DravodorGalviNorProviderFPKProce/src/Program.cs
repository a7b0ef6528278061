/*
 * Command-line utility that runs one action per invocation and reports results through files named
 * in its arguments. The actions cover message packages handled through native package functions,
 * plus queue, routing and configuration calls. Main parses the arguments and hands them to
 * _Processing, which switches on the action. Package builders (_SaveTo and the two report
 * builders) allocate a native handle, fill its units and files, pack it and write the resulting
 * name. _ParseFPK loads a package into an FPK object for XML serialization and fills static state
 * (plugin flags, body path and type, a header snapshot) that later lookups and _SaveTo read. Most
 * failures are serialized as an Error to the error file path; only exceptions that reach Main give
 * exit code 1 and a temp log entry.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

using Dravodor.GalviNor.Provider.FPKProcessor.PInvoke;
using Dravodor.GalviNor.Provider.FPKProcessor.BoxesState;
using Dravodor.TemplateLibrary;
using Dravodor.GalviNor.RPCInvoke;


namespace Dravodor.GalviNor.Provider.FPKProcessor
{
    /// <summary>
    /// Static entry class; every action reads and writes the same static fields, which keep their
    /// values for the rest of the process.
    /// </summary>
    class Program
    {
        #region Members

        // Существующие параметры библиотек необходимо указывать явно.
        // Константные значения нельзя определять на основании значений предопределённых константных значений
        // из неуправляемых библиотек, т.к решарпер не отслеживает такие зависимости, и значения могут
        // быть переопределены в библиотеках без ребилда нашей - приведёт к ошибкам совместимости.
        public static readonly string Codepage = ".CP";

        /// <summary>
        /// Set by _CollectPluginsData from the plugin flags during a parse; _LoadAttachments checks
        /// it before unpacking, and _ParseFPK copies it into the result.
        /// </summary>
        private static bool _IsEncrypted;
        /// <summary>
        /// Reset to false together with _IsEncrypted at the start of each plugin scan, then set if
        /// any plugin carries the signature bit.
        /// </summary>
        private static bool _IsDigitallySigned;

        /// <summary>
        /// Path of the unpacked body file found by _LoadAttachments and copied into the parse
        /// result. It is not reset at the start of a parse, so a package without a body leaves
        /// whatever value was already there.
        /// </summary>
        private static string _BodyFilePath;
        /// <summary>
        /// Body type detected together with _BodyFilePath; _ParseFPK resets it to None before
        /// unpacking, and _SaveTo uses it to name the body file when it copies a parsed body.
        /// </summary>
        private static BodyTypes _BodyType;

        /// <summary>
        /// Snapshot of all envelope header pairs taken by _LoadHeaders. While it is null,
        /// _ExtractStrings queries the native handle; once it is filled, every later lookup in the
        /// process reads this snapshot instead, whichever handle is passed.
        /// </summary>
        private static NameValueCollection _Headers;

        /// <summary>
        /// Fixed file name written into the directory of the boxes list file by the box-state
        /// action.
        /// </summary>
        private const string _BOX_MSG_COUNT_LST_FILENAME = "boxes_msg_count.lst";

        #endregion

        #region 方法
        /// <summary>
        /// Optionally logs the arguments, parses them, runs the chosen action and exits with code
        /// 0. Any exception that escapes the action is logged and ends the process with code 1.
        /// </summary>
        static void Main(string[] args)
        {
            // Shows how far Main got before an exception: empty means the argument parser itself
            // failed, and the set value means parsing finished and the action threw.
            string debugMessage = string.Empty;
            try
            {

                // Null or empty arguments end the run with exit code 0 and no output.
                if (args == null || args.Length == 0)
                    return;

                try { _LogArguments(args); }
                catch (Exception) { }                  // неудачное логирование просто пропускаем

                // Parsing runs after the optional argument logging, so even a command line that
                // the parser rejects has already been recorded.
                ArgumentParser _argParser = new ArgumentParser(args);
                debugMessage = "Arguments parsing done";

                Console.Title = "JalmeZo FPK exchange utility";

                _Processing(_argParser);

                // The explicit exit code 0 marks success; the catch below is the only path that
                // ends with 1.
                Environment.Exit(0);
            }
            catch (Exception exc)
            {
                // Up to two attempts are made to write the log, with a 500 ms pause after a failed
                // attempt, for example when the log file cannot be opened.
                int tryCountdown = 2;
                while (tryCountdown > 0)
                {
                    --tryCountdown;
                    try
                    {
                        // CreateDirectory also succeeds when the directory already exists.
                        // System.IO.DirectoryInfo is spelled out in full because a type named
                        // DirectoryInfo with Priority and IsEnabled members is also in scope and
                        // is used by _DirGetByName.
                        System.IO.DirectoryInfo _ErrorDirectory = Directory.CreateDirectory((Path.Combine(Path.GetTempPath(), @"Dravodor-On-Line")));
                        string _ErrorFileFullName = Path.Combine(_ErrorDirectory.FullName, @"Dravodor.GalviNor.Provider.FPKProcessor.log");

                        List<string> logLines = new List<string>();
                        logLines.Add(string.Empty);
                        logLines.Add(string.Format("{0} GalviNor FPKProcessor exception", DateTime.Now.ToString()));

                        // For a missing file, the file name is logged on a separate line ahead of
                        // the full exception text.
                        FileNotFoundException notFoundExc = exc as FileNotFoundException;
                        if (notFoundExc != null)
                            logLines.Add(notFoundExc.FileName);

                        logLines.Add(exc.ToString());
                        logLines.Add(string.Empty);
                        logLines.Add(debugMessage);

                        // The event log is written inside the retry loop, so a second attempt
                        // repeats the event entry.
                        _LogToAppLog(logLines);

                        // AppendText creates the file if it is absent and appends otherwise, so
                        // entries from several runs collect in one file, each preceded by a blank
                        // line.
                        using (StreamWriter w = File.AppendText(_ErrorFileFullName))
                        {
                            foreach (string str in logLines)
                                w.WriteLine(str);
                        }

                        // return error + код возврата	в случае исключения
                        Console.WriteLine(exc.ToString());

                        // The loop is left only after the file write and the console output
                        // succeed; an exception from either goes to the inner catch and triggers
                        // the retry.
                        break;
                    }
                    catch (Exception)
                    {
                        Thread.Sleep(500);
                    }
                }
                // The exit code is 1 whether or not logging succeeded.
                Environment.Exit(1);
            }
        }
        /// <summary>
        /// Метод записывает строки в журнал событий приложений.
        /// </summary>
        /// <param name="lines">Строки для записи</param>
        private static void _LogToAppLog(List<string> lines)
        {
            // Joins the lines with newlines into one Error entry; any failure is swallowed so that
            // the caller's file logging still runs.
            try
            {
                string logMessage = string.Join(Environment.NewLine, lines);
                EventLog.WriteEntry("Dravodor.GalviNor.Provider.FPKProcessor.exe", logMessage, EventLogEntryType.Error);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Логирует аргументы, которые передаются в _FPKProcessor, если это разрешено переменной окружения FMAIL_PROCESSOR_LOGGING.
        /// </summary>
        /// <param name="args"></param>
        private static void _LogArguments(string[] args)
        {
            // Logging is opt-in: the variable must parse as boolean true, case-insensitively, such
            // as "True" or "true". An absent or empty value, "1" or "yes" all leave it off.
            string _value = Environment.GetEnvironmentVariable("FMAIL_PROCESSOR_LOGGING");
            if (string.IsNullOrEmpty(_value))
                return;

            bool _enabled;
            if (!bool.TryParse(_value, out _enabled) || !_enabled)
                return;

            // Arguments are written only when at least one of them contains the saveTo or parseFPK
            // text, so other actions are never logged. All arguments are collected first, so the
            // whole command line is written once that condition holds.
            bool _take = false;
            List<string> _lines = new List<string>();
            foreach (string _str in args)
            {
                _lines.Add(_str);
                if (!string.IsNullOrEmpty(_str))
                {
                    if (_str.Contains("saveTo") || _str.Contains("parseFPK"))
                    {
                        _take = true;
                    }
                }
            }

            if (!_take)
                return;

            // One log file per day, named from the current date in day.month.year form and placed
            // in the same temp directory as the error log.
            string argFilePath = Path.Combine((Directory.CreateDirectory((Path.Combine(Path.GetTempPath(), @"Dravodor-On-Line")))).FullName, string.Format("Dravodor.GalviNor.Provider.FPKProcessor.Args.{0:dd.MM.yyyy}.log", DateTime.Now));

            using (StreamWriter w = File.AppendText(argFilePath))
            {
                // Each run is preceded by a blank line and a rule line, so separate invocations
                // can be told apart.
                w.WriteLine();
                w.WriteLine("___________________________________________");
                foreach (string _str in _lines)
                    w.WriteLine(_str);
                w.Flush();
            }
        }

        /// <summary>
        /// Dispatches on the parsed action. Only parseFPK and the read and delivery report actions
        /// are wrapped here so that exceptions become an Error file; the other actions handle their
        /// own errors or let them reach Main. An unlisted action does nothing, and the process
        /// still exits with 0.
        /// </summary>
        private static void _Processing(ArgumentParser argParser)
        {
            switch (argParser.Action)
            {
                case Actions.parseFPK:
                    {
                        try
                        {
                            // All three paths are required for parsing. A missing one throws into
                            // the catch below, which can write an Error only when the error path
                            // itself was given.
                            if (string.IsNullOrEmpty(argParser.ParsedFPKXmlFilePath))
                                throw new ApplicationException("Parsed FPK xml file path not in arguments");

                            if (string.IsNullOrEmpty(argParser.TemporaryDirectoryPath))
                                throw new ApplicationException("temporary directory path not in arguments");

                            if (string.IsNullOrEmpty(argParser.ErrorFilePath))
                                throw new ApplicationException("Error file path not in arguments");


                            // _ParseFPK reports failures after allocation by writing the error
                            // file and returns a partial result, so the next check uses the error
                            // file, not an exception, as the failure signal. An error file left
                            // over from an earlier run also stops serialization.
                            FPK fpk = _ParseFPK(argParser);

                            if (File.Exists(argParser.ErrorFilePath))
                                return;

                            // Serialized only when no error file exists at this point.
                            fpk.Serialize(argParser.ParsedFPKXmlFilePath);
                        }
                        catch (Exception e)
                        {
                            // An existing error file is never replaced here, so the first recorded
                            // error is kept, for example one that carries the native result code
                            // from _ValidateFPKResult.
                            if (!string.IsNullOrEmpty(argParser.ErrorFilePath))
                            {
                                if (!File.Exists(argParser.ErrorFilePath))
                                {
                                    Error error = new Error();
                                    error.Message = e.Message;
                                    error.ExMessage = e.ToString();
                                    error.Serialize(argParser.ErrorFilePath);
                                }
                            }
                        }
                    }
                    break;
                case Actions.saveTo:
                    // _SaveTo catches its own errors once its try block is entered; only failures
                    // of the allocation and plugin setup before that block reach Main.
                    _SaveTo(argParser);
                    break;
                case Actions.saveReadReportTo:
                    {
                        try
                        {
                            // Only exceptions raised before the method's own try block, such as an
                            // allocation failure, arrive in this catch; later ones are written by
                            // the method itself.
                            _SaveReadReportTo(argParser);
                        }
                        catch (Exception e)
                        {
                            if (!string.IsNullOrEmpty(argParser.ErrorFilePath))
                            {
                                if (!File.Exists(argParser.ErrorFilePath))
                                {
                                    Error error = new Error();
                                    error.Message = e.Message;
                                    error.ExMessage = e.ToString();
                                    error.Serialize(argParser.ErrorFilePath);
                                }
                            }
                        }
                    }
                    break;
                case Actions.saveDeliveryReportTo:
                    {
                        try
                        {
                            // The same split applies as for the read report: only failures before
                            // the method's own try block reach this catch.
                            _SaveDeliveryReportTo(argParser);
                        }
                        catch (Exception e)
                        {
                            if (!string.IsNullOrEmpty(argParser.ErrorFilePath))
                            {
                                if (!File.Exists(argParser.ErrorFilePath))
                                {
                                    Error error = new Error();
                                    error.Message = e.Message;
                                    error.ExMessage = e.ToString();
                                    error.Serialize(argParser.ErrorFilePath);
                                }
                            }
                        }
                    }
                    break;
                case Actions.dirAdd:
                    _DirAdd(argParser);
                    break;
                case Actions.dirDelete:
                    _DirDelete(argParser);
                    break;
                case Actions.addRouteItem:
                    _AddRouteItem(argParser);
                    break;
                case Actions.getAbonentInfo:
                    _GetAbonentInfo(argParser);
                    break;
                case Actions.getSMTPGateActive:
                    _GetSMTPGateActive(argParser);
                    break;
                case Actions.createAddress:
                    _CreateAddress(argParser);
                    break;
                case Actions.getQueueFolderPath:
                    _GetQueueFolderPath(argParser);
                    break;
                case Actions.getClientFolderPath:
                    _GetClientFolderPath(argParser);
                    break;
                case Actions.getX400GateName:
                    _GetX400GateName(argParser);
                    break;
                case Actions.getBoxFolderPath:
                    _GetBoxFolderPath(argParser);
                    break;
                case Actions.getBadFolderPath:
                    _GetBadFolderPath(argParser);
                    break;
                case Actions.getGalviNorVersion:
                    _GetGalviNorVersion(argParser);
                    break;
                case Actions.getHostAddress:
                    _GetHostAddress(argParser);
                    break;
                case Actions.getGalviNorPath:
                    _GetGalviNorPath(argParser);
                    break;
                case Actions.getRouteFolderPath:
                    _GetRouteFolderPath(argParser);
                    break;
                case Actions.constructFpkPath:
                    _ConstructFpkPath(argParser);
                    break;
                case Actions.getRoutList:
                    _GetRoutList(argParser);
                    break;
                case Actions.deleteAccount:
                    _DeleteAccount(argParser);
                    break;
                case Actions.checkDirectionIsLocked:
                    _CheckDirectionIsLocked(argParser);
                    break;
                case Actions.dirGetByName:
                    _DirGetByName(argParser);
                    break;
                case Actions.dirModify:
                    _DirModify(argParser);
                    break;
                case Actions.getMessageForSend:
                    _GetMessageForSend(argParser);
                    break;
                case Actions.reportSend:
                    _ReportSend(argParser);
                    break;
                case Actions.reportSendEx:
                    _ReportSendEx(argParser);
                    break;
                case Actions.newFpk:
                    _NewFpk(argParser);
                    break;
                case Actions.unPack:
                    _UnPack(argParser);
                    break;
                case Actions.fpkDestroyPlugins:
                    _FPKDestroyPlugins();
                    break;
                case Actions.iniParserParse:
                    _INIParserParse(argParser);
                    break;
                case Actions.getMessageForSendBoxState:
                    _GetMsgForSendBoxState(argParser);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The count list goes into the directory of the boxes list file under a fixed name. A bare
        /// file name gives an empty directory, so the list lands in the current directory; a null
        /// path makes Path.Combine throw.
        /// </summary>
        private static void _GetMsgForSendBoxState(ArgumentParser argParser)
        {
            string _lstFilePath = Path.Combine(Path.GetDirectoryName(argParser.BoxesListFilePath), Program._BOX_MSG_COUNT_LST_FILENAME);

            GetMsgForSendBoxState _processObj = new GetMsgForSendBoxState();
            _processObj.Process(argParser.ApfName, argParser.BoxesListFilePath, _lstFilePath);
        }

# region INIParser.dll
        /// <summary>
        /// Reads the abonents INI file and parses it into section, key and value, with
        /// case-insensitive section names. Each key is serialized as an AbonentInfo that carries
        /// its section name. A missing INI file or empty content writes nothing.
        /// </summary>
        private static void _INIParserParse(ArgumentParser argParser)
        {
            if (!File.Exists(argParser.AbonentsIniPath))
                return;

            string content = null;
            int tryCount = 0;
            // Up to 21 read attempts (tryCount 0 to 20) with a 500 ms pause after each
            // IOException, about ten seconds in all. If every attempt fails, content stays null
            // and nothing is written; other exception types are not caught here and reach Main.
            while (tryCount <= 20)
            {
                try
                {
                    content = File.ReadAllText(argParser.AbonentsIniPath, Encoding.GetEncoding(1251));
                }
                catch (IOException)
                {
                    tryCount++;
                    Thread.Sleep(500);
                    continue;
                }
                break;
            }

            if (!string.IsNullOrEmpty(content))
            {
                Dictionary<string, Dictionary<string, string>> result = new Dictionary<string, Dictionary<string, string>>(StringComparer.InvariantCultureIgnoreCase);
                // The parser fills the result dictionary in place, using the default section
                // argument.
                Dravodor.INIParser.Parse(content, argParser.DefaultSection, result);

                // Serialization needs both an output path and at least one parsed section.
                if (!string.IsNullOrEmpty(argParser.AbonentInfoPath) && result.Count > 0)
                {
                    AbonentsInfo abInfo = new AbonentsInfo();

                    List<AbonentInfo> infos = new List<AbonentInfo>();
                    foreach (KeyValuePair<string, Dictionary<string, string>> keyPair in result)
                    {
                        // A section with a null dictionary ends the whole method at once, so
                        // nothing is serialized, not even the sections collected before it.
                        if (keyPair.Value == null)
                            return;

                        foreach (KeyValuePair<string, string> kv in keyPair.Value)
                        {
                            AbonentInfo inf = new AbonentInfo();
                            inf.Name = keyPair.Key;
                            inf.Key = kv.Key;
                            inf.Value = kv.Value;

                            infos.Add(inf);
                        }
                    }
                    // Sections without keys add no entries; if no keys are found at all, no file
                    // is written.
                    if (infos.Count > 0)
                    {
                        abInfo.Infos = infos.ToArray();
                        abInfo.Serialize(argParser.AbonentInfoPath);
                    }
                }
            }
        }
#endregion

# region FServDll.dll
        /// <summary>
        /// Works without a package handle, so the action needs no arguments.
        /// </summary>
        private static void _FPKDestroyPlugins()
        {
            FServDll.fpk_destroy_plugins();
        }


        private static void _UnPack(ArgumentParser argParser)
        {
            // Writes no result file; only an exception from the call reaches Main.
            FServDll.UnPack(argParser.InDir, argParser.OutDir);
        }
#endregion

# region native in RPCInvoke.dll
        private static void _NewFpk(ArgumentParser argParser)
        {
            // Forwards the mailbox, the package path and the file size. Nothing is recorded, so a
            // failure shows only as an exception in Main.
            Router.NewFpk(argParser.ApfName, argParser.BoxName, argParser.FPKPath, argParser.FileSize);
        }


        private static void _ReportSendEx(ArgumentParser argParser)
        {
            // The multi-name variant sends a list of package names with one report code that
            // applies to all of them.
            QueueManager.ReportSendEx(argParser.ApfName, argParser.BoxName, argParser.FpkFileNames, argParser.ReportSendReportCodeArg);
        }


        private static void _ReportSend(ArgumentParser argParser)
        {
            QueueManager.ReportSend(argParser.ApfName, argParser.BoxName, argParser.FPKFileName, argParser.ReportSendReportCodeArg);
        }


        private static void _GetMessageForSend(ArgumentParser argParser)
        {
            int count;
            string[] fpkList = null;
            string boxName = argParser.BoxName;

            // GetMessageForSend fills fpkList by reference and returns the count, which is stored
            // as the number of inbound messages. fpkList can stay null and is serialized as null.
            count = QueueManager.GetMessageForSend(argParser.ApfName, boxName, ref fpkList);

            MessagesForSend messagesForSend = new MessagesForSend();
            messagesForSend.NumberOfInboundMessages = count;
            messagesForSend.FPKNames = fpkList;

            // The list is written before any reporting below, so the output file holds the fetched
            // names even if a later report call throws.
            if (!string.IsNullOrEmpty(argParser.MessageForSendFilePath))
                messagesForSend.Serialize(argParser.MessageForSendFilePath);

            // Если опция /pi, то возвращаем все сообщения полготовленные при вызове метода GetMessageForSend по одному на исходящие
            if (argParser.PollInbound)
            {
                // All fetched names go back in one ReportSendEx call with the TCPAPF_LASYTOWORK
                // code. A null or empty list skips this call, but the closing ReportSend below is
                // still sent.
                if (fpkList != null && fpkList.Length != 0)
                    QueueManager.ReportSendEx(argParser.ApfName, boxName, fpkList, QueueManager.ReportSendReportCode.TCPAPF_LASYTOWORK);

                // возвращаем "нулевое" сообщение,-ReportSend с параметром cReportCode = 0, критерием снятия ящика с занятия
                QueueManager.ReportSend(argParser.ApfName, boxName, string.Empty, QueueManager.ReportSendReportCode.TCPAPF_OK);
            }
        }


        /// <summary>
        /// Sends the old and new box names together with the settings in one RPC call, then appends
        /// the numeric result, or the exception message on failure, to the result file.
        /// </summary>
        private static void _DirModify(ArgumentParser argParser)
        {
            try
            {
                int rpcInvokeResult;
                // Priority and call interval are 0 when absent or not an integer, so "abc" and ""
                // both send 0. No range check is made, so "-5" is sent as -5.
                int priority = 0;

                int parsed;
                if (!string.IsNullOrEmpty(argParser.Priority) && int.TryParse(argParser.Priority, out parsed))
                    priority = parsed;

                int callInterval = 0;
                int parsedCallInterval;
                if (!string.IsNullOrEmpty(argParser.CallInterval) && int.TryParse(argParser.CallInterval, out parsedCallInterval))
                    callInterval = parsedCallInterval;

                rpcInvokeResult = QueueManager.DirModify(argParser.BoxName, argParser.BoxNameNew, priority, argParser.Locked, argParser.IsCallEvenEmpty, argParser.IsOnlyIncommimg, callInterval);

                // AppendAllText adds to existing content without a separator, so a reused result
                // file holds the codes run together; two results of 0 read as 00.
                if (!string.IsNullOrEmpty(argParser.RPCInvokeCodeFilePath))
                    File.AppendAllText(argParser.RPCInvokeCodeFilePath, rpcInvokeResult.ToString());
            }
            catch (Exception exc)
            {
                if (!string.IsNullOrEmpty(argParser.RPCInvokeCodeFilePath))
                    File.AppendAllText(argParser.RPCInvokeCodeFilePath, exc.Message);
            }
        }


        /// <summary>
        /// Reads a direction's settings through out parameters, serializes them to
        /// DirectoryInfoFilePath when that path is given, and appends the RPC result code.
        /// DirectoryInfo here is the serializable settings type, not System.IO.DirectoryInfo.
        /// </summary>
        private static void _DirGetByName(ArgumentParser argParser)
        {
            try
            {
                int priority;
                bool isEnabled;
                bool isCallEvenEmpty;
                bool isOnlyIncommimg;

                int callInterval;
                // The out values are serialized whatever code is returned, so only the code
                // appended below separates success from failure.
                int rpcInvokeResult = QueueManager.DirGetByName(argParser.BoxName, out priority, out isEnabled, out isCallEvenEmpty, out isOnlyIncommimg, out callInterval);

                DirectoryInfo dirInfo = new DirectoryInfo();
                dirInfo.Priority = priority;
                dirInfo.IsEnabled = isEnabled;
                dirInfo.IsCallEvenEmpty = isCallEvenEmpty;
                dirInfo.IsOnlyIncommimg = isOnlyIncommimg;
                dirInfo.CallInterval = callInterval;

                if (!string.IsNullOrEmpty(argParser.DirectoryInfoFilePath))
                    dirInfo.Serialize(argParser.DirectoryInfoFilePath);

                if (!string.IsNullOrEmpty(argParser.RPCInvokeCodeFilePath))
                    File.AppendAllText(argParser.RPCInvokeCodeFilePath, rpcInvokeResult.ToString());
            }
            catch (Exception exc)
            {
                if (!string.IsNullOrEmpty(argParser.RPCInvokeCodeFilePath))
                    File.AppendAllText(argParser.RPCInvokeCodeFilePath, exc.Message);
            }
        }


        /// <summary>
        /// Writes True or False, as Boolean.ToString gives them, to the configuration file. The
        /// path is required: AppendAllText throws on a null path, and that exception reaches Main.
        /// </summary>
        private static void _CheckDirectionIsLocked(ArgumentParser argParser)
        {
            bool locked = QueueManager.CheckDirectionIsLocked(argParser.BoxName);
            File.AppendAllText(argParser.ConfigurationFilePath, locked.ToString());
        }


        /// <summary>
        /// Sends the box name, route level and modifier; the result code or exception message goes
        /// to the result file, as in the other RPC actions.
        /// </summary>
        private static void _DeleteAccount(ArgumentParser argParser)
        {
            try
            {
                int rpcInvokeResult = Router.DeleteAccount(argParser.BoxName, argParser.RouteLevel, argParser.RouteModifier);

                if (!string.IsNullOrEmpty(argParser.RPCInvokeCodeFilePath))
                    File.AppendAllText(argParser.RPCInvokeCodeFilePath, rpcInvokeResult.ToString());
            }
            catch (Exception exc)
            {
                if (!string.IsNullOrEmpty(argParser.RPCInvokeCodeFilePath))
                    File.AppendAllText(argParser.RPCInvokeCodeFilePath, exc.Message);
            }
        }


        /// <summary>
        /// Only the keys of the route dictionary are kept, and the values filled in by GetRoutList
        /// are dropped. Without an output path the call still runs, but nothing is saved.
        /// </summary>
        private static void _GetRoutList(ArgumentParser argParser)
        {
            Dictionary<string, object> _routeList = new Dictionary<string, object>();

            Router.GetRoutList(argParser.RouteLevel, _routeList);

            if (!string.IsNullOrEmpty(argParser.RouteListFilePath))
            {
                // The keys are stored in the dictionary's enumeration order.
                string[] keysArray = new string[_routeList.Count];
                _routeList.Keys.CopyTo(keysArray, 0);
                RouteList routeList = new RouteList();
                routeList.List = keysArray;
                routeList.Serialize(argParser.RouteListFilePath);
            }
        }


        /// <summary>
        /// Each configuration getter from here on appends one value to ConfigurationFilePath with
        /// no separator and no null check. Each run therefore needs its own file, and a missing
        /// path throws into Main.
        /// </summary>
        private static void _ConstructFpkPath(ArgumentParser argParser)
        {
            string configValue = Configuration.Instance.ConstructFpkPath(argParser.BoxName, argParser.FPKFileName);
            File.AppendAllText(argParser.ConfigurationFilePath, configValue);
        }


        private static void _GetRouteFolderPath(ArgumentParser argParser)
        {
            string configValue = Configuration.Instance.RouteFolderPath;
            File.AppendAllText(argParser.ConfigurationFilePath, configValue);
        }


        private static void _GetGalviNorPath(ArgumentParser argParser)
        {
            string configValue = Configuration.Instance.GalviNorPath;
            File.AppendAllText(argParser.ConfigurationFilePath, configValue);
        }


        private static void _GetHostAddress(ArgumentParser argParser)
        {
            string configValue = Configuration.Instance.HostAddress;
            File.AppendAllText(argParser.ConfigurationFilePath, configValue);
        }


        private static void _GetGalviNorVersion(ArgumentParser argParser)
        {
            // Version.ToString writes the dotted form with as many components as the version
            // holds.
            Version configValue = Configuration.Instance.GalviNorVersion;
            File.AppendAllText(argParser.ConfigurationFilePath, configValue.ToString());
        }


        private static void _GetBadFolderPath(ArgumentParser argParser)
        {
            string configValue = Configuration.Instance.BadFolderPath;
            File.AppendAllText(argParser.ConfigurationFilePath, configValue);
        }


        private static void _GetBoxFolderPath(ArgumentParser argParser)
        {
            string configValue = Configuration.Instance.BoxFolderPath;
            File.AppendAllText(argParser.ConfigurationFilePath, configValue);
        }


        private static void _GetX400GateName(ArgumentParser argParser)
        {
            string configValue = Configuration.Instance.X400GateName;
            File.AppendAllText(argParser.ConfigurationFilePath, configValue);
        }


        private static void _GetClientFolderPath(ArgumentParser argParser)
        {
            string configValue = Configuration.Instance.ClientFolderPath;
            File.AppendAllText(argParser.ConfigurationFilePath, configValue);
        }


        private static void _GetQueueFolderPath(ArgumentParser argParser)
        {
            string configValue = Configuration.Instance.QueueFolderPath;
            File.AppendAllText(argParser.ConfigurationFilePath, configValue);
        }


        private static void _CreateAddress(ArgumentParser argParser)
        {
            string configValue = Configuration.Instance.CreateAddress(argParser.BoxName);
            File.AppendAllText(argParser.ConfigurationFilePath, configValue);
        }


        private static void _GetSMTPGateActive(ArgumentParser argParser)
        {
            // Written as True or False.
            bool configValue = Configuration.Instance.IsSMTPGateActive;
            File.AppendAllText(argParser.ConfigurationFilePath, configValue.ToString());
        }
        
        
        /// <summary>
        /// Fetches abonent fields from the router into a case-insensitive section dictionary,
        /// serializes them in the same Name, Key and Value form as _INIParserParse, then appends
        /// the RPC code. As there, a null section ends the method early, and then no RPC code is
        /// appended either.
        /// </summary>
        private static void _GetAbonentInfo(ArgumentParser argParser)
        {
            try 
            {
                int rpcInvokeResult;
                Dictionary<string, Dictionary<string, string>> abInfo = new Dictionary<string, Dictionary<string, string>>(StringComparer.InvariantCultureIgnoreCase);

                // The route level is fixed to GetAbonentFields, whatever RouteLevel argument was
                // given.
                rpcInvokeResult = Router.GetAbonentInfo(Router.RouteLevel.GetAbonentFields, argParser.BoxName, abInfo);
                
                if (!string.IsNullOrEmpty(argParser.AbonentInfoPath) && abInfo.Count > 0)
                {
                    AbonentsInfo abInfoLocal = new AbonentsInfo();

                    List<AbonentInfo> infos = new List<AbonentInfo>();
                    foreach (KeyValuePair<string, Dictionary<string, string>> keyPair in abInfo)
                    {
                        if (keyPair.Value == null)
                            return;

                        foreach (KeyValuePair<string, string> kv in keyPair.Value)
                        {
                            AbonentInfo inf = new AbonentInfo();
                            inf.Name = keyPair.Key;
                            inf.Key = kv.Key;
                            inf.Value = kv.Value;

                            infos.Add(inf);
                        }
                    }
                    if (infos.Count > 0)
                    {
                        abInfoLocal.Infos = infos.ToArray();
                        abInfoLocal.Serialize(argParser.AbonentInfoPath);
                    }
                }

                if (!string.IsNullOrEmpty(argParser.RPCInvokeCodeFilePath))
                    File.AppendAllText(argParser.RPCInvokeCodeFilePath, rpcInvokeResult.ToString());
            }
            catch (Exception exc)
            {
                if (!string.IsNullOrEmpty(argParser.RPCInvokeCodeFilePath))
                    File.AppendAllText(argParser.RPCInvokeCodeFilePath, exc.Message);
            }
        }


        /// <summary>
        /// Adds a route for the address and box. A non-empty WithoutAbonentParametrs selects the
        /// overload without properties. Otherwise properties are read from the XML file when it
        /// exists, and without that file an empty dictionary is sent.
        /// </summary>
        private static void _AddRouteItem(ArgumentParser argParser)
        {
            int rpcInvokeResult;
            Dictionary<string, string> accountProperties = new Dictionary<string, string>();

            if (string.IsNullOrEmpty(argParser.WithoutAbonentParametrs) &&
                !string.IsNullOrEmpty(argParser.AccountPropertiesFilePath) &&
                    File.Exists(argParser.AccountPropertiesFilePath))
            {
                try
                {
                    Dictionaries dics;

                    // без using файл остается залоченным до выгрузки процесса
                    using (FileStream accountPropertiesStream = File.Open(argParser.AccountPropertiesFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        // The stream was opened with FileShare.ReadWrite, so the read succeeds
                        // while another process still holds the file open for writing.
                        dics = Dictionaries.Deserialize(accountPropertiesStream);
                    }

                    if (dics != null && dics.KeyAndValue != null)
                    {
                        for (int i = 0; i < dics.KeyAndValue.Length; i++)
                        {
                            // The indexer keeps the last value of a repeated key instead of
                            // throwing. A null key would throw, and like any deserialization error
                            // it is swallowed, so the call goes ahead with the properties read up
                            // to that point.
                            accountProperties[dics.KeyAndValue[i].Key] = dics.KeyAndValue[i].Value;
                        }
                    }
                }
                catch
                {
                }
            }

            try
            {
                if (string.IsNullOrEmpty(argParser.WithoutAbonentParametrs))
                {
                    rpcInvokeResult = Router.AddRouteItem(argParser.Address,
                                                                argParser.BoxName,
                                                                    accountProperties,
                                                                        argParser.RouteLevel,
                                                                            argParser.RouteModifier);
                }
                else
                {
                    // This overload sends no properties, even when the properties file exists.
                    rpcInvokeResult = Router.AddRouteItem(argParser.Address,
                                                                argParser.BoxName,
                                                                    argParser.RouteLevel,
                                                                        argParser.RouteModifier);
                }

                if (!string.IsNullOrEmpty(argParser.RPCInvokeCodeFilePath))
                    File.AppendAllText(argParser.RPCInvokeCodeFilePath, rpcInvokeResult.ToString());
            }
            catch (Exception exc)
            {
                if (!string.IsNullOrEmpty(argParser.RPCInvokeCodeFilePath))
                    File.AppendAllText(argParser.RPCInvokeCodeFilePath, exc.Message);
            }
        }


        /// <summary>
        /// The result code or exception message is appended to the result file.
        /// </summary>
        private static void _DirDelete(ArgumentParser argParser)
        {
            try
            {
                int rpcInvokeResult = QueueManager.DirDelete(argParser.BoxName);

                if (!string.IsNullOrEmpty(argParser.RPCInvokeCodeFilePath))
                    File.AppendAllText(argParser.RPCInvokeCodeFilePath, rpcInvokeResult.ToString());
            }
            catch (Exception exc)
            {
                if (!string.IsNullOrEmpty(argParser.RPCInvokeCodeFilePath))
                    File.AppendAllText(argParser.RPCInvokeCodeFilePath, exc.Message);
            }
        }


        /// <summary>
        /// Uses the same defaults as _DirModify: priority and call interval become 0 unless they
        /// parse as integers. int.TryParse does not throw, so only the RPC call and the file write
        /// need the try block.
        /// </summary>
        private static void _DirAdd(ArgumentParser argParser)
        {
            int rpcInvokeResult;
            int priority = 0;

            int parsed;
            if (!string.IsNullOrEmpty(argParser.Priority) && int.TryParse(argParser.Priority, out parsed))
                priority = parsed;

            int callInterval = 0;
            int parsedCallInterval;
            if (!string.IsNullOrEmpty(argParser.CallInterval) && int.TryParse(argParser.CallInterval, out parsedCallInterval))
                callInterval = parsedCallInterval;

            try
            {
                rpcInvokeResult = QueueManager.DirAdd(argParser.BoxName, priority, argParser.IsEnabled, argParser.IsCallEvenEmpty, argParser.IsOnlyIncommimg, callInterval);

                if (!string.IsNullOrEmpty(argParser.RPCInvokeCodeFilePath))
                    File.AppendAllText(argParser.RPCInvokeCodeFilePath, rpcInvokeResult.ToString());
            }
            catch (Exception exc)
            {
                if (!string.IsNullOrEmpty(argParser.RPCInvokeCodeFilePath))
                    File.AppendAllText(argParser.RPCInvokeCodeFilePath, exc.Message);
            }
        }

#endregion


        /// <summary>
        /// Builds a new package that reports a delivery result. It uses a fresh handle with the
        /// plugin, a random name inside FPKPath and the envelope loaded from HeadersPath, then
        /// calls the native delivery-report function and packs. The packed name is written to
        /// LastNameFilePath with an empty ID. Errors inside the try go to the error file without
        /// the existence check used elsewhere, and the handle is freed in finally.
        /// </summary>
        private static void _SaveDeliveryReportTo(ArgumentParser argParser)
        {
            // INT_PTR fpk_alloc(void);
            // port to INT32 fpk_alloc(void);
            int fpk = FServDll.fpk_alloc();
            // A negative handle means allocation failed. The value becomes the HRESULT of the
            // COMException, which is thrown before the try block and so reaches the caller.
            if (fpk < 0)
                throw new COMException("fpk_alloc", fpk);

            // int fpk_use_plugin(void* fpk, void* dll_name, void* tf_init, void* tf_read_frt, void* tf_get_tran_by_ord, void* plg_data);
            FServDll.fpk_use_plugin(fpk, "DravodorZip.dll", 0U, null, 0U, IntPtr.Zero);

            try
            {
                // int fpk_setfpkdir(void* fpk, const char* dirname);
                FServDll.fpk_setfpkdir(fpk, argParser.FPKPath);

                //int fpk_setname(void* fpk, const char* fpkname);
                string firstFPkName = FServDll.GetRandomUniqueName();
                // The package path is the FPK directory plus a random unique name. A missing or
                // unnamed headers file is skipped without error, and then no envelope is loaded.
                FServDll.fpk_setname(fpk, Path.Combine(argParser.FPKPath, firstFPkName));

                // int fpk_envfromfile(void* fpk, const char* filename)
                if (!string.IsNullOrEmpty(argParser.HeadersPath) && File.Exists(argParser.HeadersPath))
                    FServDll.fpk_envfromfile(fpk, argParser.HeadersPath);

                // No report call is made when ReportCode is absent or not an integer: res stays 0,
                // and the package is still packed and its name written. For example, ReportCode
                // "x" takes this path.
                int res = 0;
                // int fpk_do_rreport(void* fpk, int code, char* dnl)
                if (!string.IsNullOrEmpty(argParser.ReportCode))
                {
                    int parsedReportCode = -1;
                    if (int.TryParse(argParser.ReportCode, out parsedReportCode))
                    {
                        // The extended call is used only when a description is given, which it
                        // passes as the extra argument.
                        if (string.IsNullOrEmpty(argParser.ReportCodeDescription))
                            res = FServDll.fpk_do_rreport(fpk, parsedReportCode, argParser.Sender);
                        else
                            res = FServDll.fpk_do_rreport_ex(fpk, parsedReportCode, argParser.Sender, argParser.ReportCodeDescription);
                    }
                }

                // A non-zero native result aborts before packing.
                if (res != 0)
                    throw new InvalidOperationException("fpk_do_rreport return error code " + res);

                //int fpk_pack(void* fpk);
                int packResult = 0;
                packResult = FServDll.fpk_pack(fpk);

                // On pack failure the message combines the code with the native last-error text in
                // quotes.
                if (packResult != 0)
                {
                    // IntPtr fpk_lasterror(void* fpk);
                    IntPtr packError = FServDll.fpk_lasterror(fpk);
                    System.Text.StringBuilder message = new System.Text.StringBuilder();
                    message.Append("Error packing fpk, code: ");
                    message.Append(packResult);
                    message.Append(".");
                    message.Append(Environment.NewLine);
                    message.Append("Description: '");
                    message.Append(FServDll.StringFromIntPtr(packError));
                    message.Append("'");
                    throw new Exception(message.ToString());
                }

                //IntPtr fpk_lastname(void* fpk);
                string lastFpkName = FServDll.StringFromIntPtr(FServDll.fpk_lastname(fpk));
                // This check runs only after fpk_pack has succeeded, so a missing output path is
                // reported after the package has been packed.
                if (string.IsNullOrEmpty(argParser.LastNameFilePath))
                    throw new Exception("Path file for last fpk name not specified");

                NameAndID nameAndId = new NameAndID();
                nameAndId.Name = lastFpkName;
                // Report packages always return an empty ID in the name file.
                nameAndId.ID = string.Empty;
                nameAndId.Serialize(argParser.LastNameFilePath);
            }
            catch (Exception exc)
            {
                if (!string.IsNullOrEmpty(argParser.ErrorFilePath))
                {
                    Error error = new Error();
                    error.Message = exc.Message;
                    error.ExMessage = exc.ToString();
                    error.Serialize(argParser.ErrorFilePath);
                }
            }
            finally
            {
                // void fpk_free(void* fpk);
                FServDll.fpk_free(fpk);
            }
        }


        /// <summary>
        /// Follows the same sequence as _SaveDeliveryReportTo, but the report is made by
        /// fpk_do_report with 0 as the first code. Packing goes ahead whatever that call returns.
        /// </summary>
        private static void _SaveReadReportTo(ArgumentParser argParser)
        {
            // INT_PTR fpk_alloc(void);
            // port to INT32 fpk_alloc(void);
            int fpk = FServDll.fpk_alloc();
            if (fpk < 0)
                throw new COMException("fpk_alloc", fpk);

            // int fpk_use_plugin(void* fpk, void* dll_name, void* tf_init, void* tf_read_frt, void* tf_get_tran_by_ord, void* plg_data);
            FServDll.fpk_use_plugin(fpk, "DravodorZip.dll", 0U, null, 0U, IntPtr.Zero);

            try {
                // int fpk_setfpkdir(void* fpk, const char* dirname);
                FServDll.fpk_setfpkdir(fpk, argParser.FPKPath);

                //int fpk_setname(void* fpk, const char* fpkname);
                string firstFPkName = FServDll.GetRandomUniqueName();
                FServDll.fpk_setname(fpk, Path.Combine(argParser.FPKPath, firstFPkName));

                // int fpk_envfromfile(void* fpk, const char* filename)
                if (!string.IsNullOrEmpty(argParser.HeadersPath) && File.Exists(argParser.HeadersPath))
                    FServDll.fpk_envfromfile(fpk, argParser.HeadersPath);

                // int fpk_do_report(void* fpk, int ferr, int code, char* dnl)
                if (!string.IsNullOrEmpty(argParser.ReportCode))
                {
                    int parsedReportCode = -1;
                    if (int.TryParse(argParser.ReportCode, out parsedReportCode))
                        FServDll.fpk_do_report(fpk, 0, parsedReportCode, argParser.Sender);
                }

                //int fpk_pack(void* fpk);
                int packResult = 0;
                packResult = FServDll.fpk_pack(fpk);

                if (packResult != 0)
                {
                    // IntPtr fpk_lasterror(void* fpk);
                    IntPtr packError = FServDll.fpk_lasterror(fpk);
                    System.Text.StringBuilder message = new System.Text.StringBuilder();
                    message.Append("Error packing fpk, code: ");
                    message.Append(packResult);
                    message.Append(".");
                    message.Append(Environment.NewLine);
                    message.Append("Description: '");
                    message.Append(FServDll.StringFromIntPtr(packError));
                    message.Append("'");
                    throw new Exception(message.ToString());
                }

                //IntPtr fpk_lastname(void* fpk);
                string lastFpkName = FServDll.StringFromIntPtr(FServDll.fpk_lastname(fpk));
                if (string.IsNullOrEmpty(argParser.LastNameFilePath))
                    throw new Exception("Path file for last fpk name not specified");

                NameAndID nameAndId = new NameAndID();
                nameAndId.Name = lastFpkName;
                nameAndId.ID = string.Empty;
                nameAndId.Serialize(argParser.LastNameFilePath);
            }
            catch (Exception exc)
            {
                if (!string.IsNullOrEmpty(argParser.ErrorFilePath))
                {
                    Error error = new Error();
                    error.Message = exc.Message;
                    error.ExMessage = exc.ToString();
                    error.Serialize(argParser.ErrorFilePath);

                }
            }
            finally
            {
                // void fpk_free(void* fpk);
                FServDll.fpk_free(fpk);
            }
        }


        /// <summary>
        /// Builds or updates a package from the arguments and, optionally, from a fully parsed
        /// existing package whose non-empty values override the arguments. Units are written in a
        /// fixed order: name, report envelope, times, sender fields, recipients, report info,
        /// priority, subject, body, attachments, explicit headers, ID. The handle is then packed or
        /// repacked, and the resulting name and ID are written. Exceptions after allocation go to
        /// the error file together with the last stage marker and are not rethrown.
        /// </summary>
        private static void _SaveTo(ArgumentParser argParser)
        {
            #region Debug Messages
            // Updated at each step; its last value is appended to the error message, so a failure
            // while copying a parsed body reports "stage 21".
            string debugMessage = string.Empty;
            #endregion

            // INT_PTR fpk_alloc(void);
            // port to INT32 fpk_alloc(void);
            int fpk = FServDll.fpk_alloc();

            if (fpk < 0)
                throw new COMException("fpk_alloc", fpk);

            // int fpk_use_plugin(void* fpk, void* dll_name, void* tf_init, void* tf_read_frt, void* tf_get_tran_by_ord, void* plg_data);
            FServDll.fpk_use_plugin(fpk, "DravodorZip.dll", 0U, null, 0U, IntPtr.Zero);

            FPK _fpk = null;
            debugMessage = "stage 1";
            try
            {
                // SaveToExisting starts from the package at FPKPath. With FullLoadIfExists that
                // package is parsed into a managed FPK whose values are merged below; otherwise it
                // is loaded straight into this handle, so its units stay and some are replaced
                // later. Without SaveToExisting, FPKPath is only the output directory for a new
                // package.
                if (argParser.SaveFlags != null && argParser.SaveFlags.Contains("SaveToExisting"))
                {
                    // INT_PTR fpk_load_ex(void* fpk, const char* fpkname);
                    if (argParser.SaveFlags.Contains("FullLoadIfExists"))
                    {
                        // _ParseFPK uses and frees its own native handle; on this path the current
                        // handle gets neither the loaded package nor an output directory.
                        _fpk = _ParseFPK(argParser);

                        // _ParseFPK does not throw; a failure shows up only as an existing error file.
                        if (!string.IsNullOrEmpty(argParser.ErrorFilePath) && File.Exists(argParser.ErrorFilePath))
                            return;
                    }
                    else
                    {
                        // Units loaded here stay on the handle unless later steps detach them.
                        FServDll.fpk_load_ex(fpk, argParser.FPKPath);
                    }
                }
                else
                {
                    // int fpk_setfpkdir(void* fpk, const char* dirname);
                    FServDll.fpk_setfpkdir(fpk, argParser.FPKPath);
                }
                #region Debug Messages
                debugMessage = "stage 2";
                #endregion

                // When the arguments carry headers, that same collection object is used, so parsed
                // headers added below go into it too; headers from both sources are written at
                // stage 29.
                NameValueCollection headersToSetUp = new NameValueCollection();
                if (argParser.Headers != null)
                    headersToSetUp = argParser.Headers;

                // original message fields
                string sender = argParser.Sender;
                string senderName = argParser.SenderName;
                string senderRepresenting = argParser.SenderRepresenting;
                string senderRepresentingName = argParser.SenderRepresentingName;

                string type = argParser.FPKType;
                // Creation time defaults to the current UTC time. The original time defaults to
                // MinValue, which _TryAddFpkTimeField treats as not to be written.
                DateTime creationTime = DateTime.UtcNow;
                DateTime originalMessageCreationTime = DateTime.MinValue;

                string priority = argParser.Priority;
                string subject = argParser.Subject;
                string id = argParser.ID;
                bool deliveredReportRequested = argParser.DeliveredReportRequested;
                bool readReportRequested = argParser.ReadReportRequested;
                string[] recepientReports = argParser.RecipientsReport;

                // For a parsed package, each string field replaces the argument only when it is
                // non-empty, while the two report-request flags are always taken from the package.
                if (_fpk != null)
                {
                    #region Debug Messages
                    debugMessage = "stage 3";
                    #endregion

                    // headers
                    if (_fpk.Headers != null && _fpk.Headers.Length != 0)
                    {
                        for (int headerIndex = 0; headerIndex < _fpk.Headers.Length; headerIndex++)
                        {
                            Header headerFromParsedFPK = _fpk.Headers[headerIndex];
                            if (headerFromParsedFPK == null)
                                throw new ApplicationException(string.Format("_fpk.Headers[{0}] is null", headerIndex));

                            // Add keeps duplicates: a key present both in the arguments and in the
                            // parsed package ends up with both values, and stage 29 writes all of
                            // them.
                            headersToSetUp.Add(headerFromParsedFPK.Key, headerFromParsedFPK.Value);
                        }
                    }

                    #region Debug Messages
                    debugMessage = "stage 4";
                    #endregion

                    if (!string.IsNullOrEmpty(_fpk.Sender))
                        sender = _fpk.Sender;

                    if (!string.IsNullOrEmpty(_fpk.SenderName))
                        senderName = _fpk.SenderName;

                    if (!string.IsNullOrEmpty(_fpk.SenderRepresenting))
                        senderRepresenting = _fpk.SenderRepresenting;

                    if (!string.IsNullOrEmpty(_fpk.SenderRepresentingName))
                        senderRepresentingName = _fpk.SenderRepresentingName;

                    if (!string.IsNullOrEmpty(_fpk.Type))
                        type = _fpk.Type;

                    // A time that fails to parse is ignored and the default stays; a too-short
                    // string, for example, keeps the current UTC time for .ST.
                    if (!string.IsNullOrEmpty(_fpk.CreationTime))
                    {
                        try
                        {
                            // Parsed with Local kind, so the later ToLocalTime leaves the value
                            // unchanged.
                            creationTime = ParseTimeString(_fpk.CreationTime, DateTimeKind.Local);
                        }
                        catch
                        {
                        }
                    }

                    if (!string.IsNullOrEmpty(_fpk.OriginalMessageCreationTime))
                    {
                        try
                        {
                            originalMessageCreationTime = ParseTimeString(_fpk.OriginalMessageCreationTime, DateTimeKind.Local);
                        }
                        catch
                        {
                        }
                    }

                    #region Debug Messages
                    debugMessage = "stage 5";
                    #endregion

                    if (!string.IsNullOrEmpty(_fpk.Priority))
                        priority = _fpk.Priority;

                    if (!string.IsNullOrEmpty(_fpk.Subject))
                        subject = _fpk.Subject;

                    if (!string.IsNullOrEmpty(_fpk.ID))
                        id = _fpk.ID;

                    deliveredReportRequested = _fpk.DeliveredReportRequested;
                    readReportRequested = _fpk.ReadReportRequested;

                    #region Debug Messages
                    debugMessage = "stage 6";
                    #endregion

                    // recipients
                    if (_fpk.RecipientReports != null && _fpk.RecipientReports.Length != 0)
                    {
                        List<string> list = new List<string>();

                        for (int recIndex = 0; recIndex < _fpk.RecipientReports.Length; recIndex++)
                        {
                            string recipientReportString = _fpk.RecipientReports[recIndex];
                            // A null or empty report entry aborts the whole save with an exception
                            // that names its index.
                            if (string.IsNullOrEmpty(recipientReportString))
                                throw new ApplicationException(string.Format("_fpk.RecipientReports[{0}] is null or empty", recIndex));

                            // parse and re-format rep report information to needed format
                            RecipientReportInfo recipientReportInfo = new RecipientReportInfo(recipientReportString);
                            list.Add(recipientReportInfo.ToString());
                        }

                        // The reformatted reports replace any reports from the arguments entirely.
                        recepientReports = list.ToArray();
                    }

                    #region Debug Messages
                    debugMessage = "stage 7";
                    #endregion
                }


                #region Debug Messages
                debugMessage = "stage 8";
                #endregion

                // rename fpk file
                string newFpkFileName = FServDll.GetRandomUniqueName();
                // Even an existing package is given a new random name inside FPKPath and is packed
                // under that name; an empty name aborts the save before the rename.
                if (string.IsNullOrEmpty(newFpkFileName))
                    throw new ApplicationException("FServDll.GetRandomUniqueName returns empty");

                // int fpk_setname(void* fpk, const char* fpkname);
                FServDll.fpk_setname(fpk, Path.Combine(argParser.FPKPath, newFpkFileName));

                // ok, file name formed

                if (!string.IsNullOrEmpty(argParser.HeadersPath))
                {
                    // _DoReport loads the envelope from the headers file into this handle and, for
                    // read and non-read reports, makes the native read-report call. Then the whole
                    // directory that holds the headers file is deleted recursively, ignoring
                    // errors, so that file must sit in a directory used for nothing else.
                    _DoReport(fpk, argParser.HeadersPath, type, sender);

                    try
                    {
                        Directory.Delete(Path.GetDirectoryName(argParser.HeadersPath), true);
                    }
                    catch
                    {
                    }
                }

                #region Debug Messages
                debugMessage = "stage 9";
                #endregion

                // Written as local time in YYYYMMDDHHMMSS form, replacing any existing .ST.
                _TryAddFpkTimeField(fpk, ".ST", creationTime);

                #region Debug Messages
                debugMessage = "stage 10";
                #endregion

                // Skipped when no original time was parsed, which leaves any .ST_O already on the
                // handle.
                _TryAddFpkTimeField(fpk, ".ST_O", originalMessageCreationTime);

                #region Debug Messages
                debugMessage = "stage 11";
                #endregion

                // Sender units are written only when the explicit headers lack them, because stage
                // 29 writes those headers anyway. .DL always takes the Sender argument, while the
                // name fields below use the merged values and are skipped when empty.
                if (headersToSetUp == null || string.IsNullOrEmpty(headersToSetUp.Get(".DL")))
                {
                    FServDll.fpk_detachunits(fpk, ".DL");
                    FServDll.fpk_add(fpk, ".DL", argParser.Sender);
                }


                #region Debug Messages
                debugMessage = "stage 12";
                #endregion

                if (headersToSetUp == null || string.IsNullOrEmpty(headersToSetUp.Get(".DL_N")))
                {

                    if (!string.IsNullOrEmpty(senderName))
                    {
                        FServDll.fpk_detachunits(fpk, ".DL_N");
                        FServDll.fpk_add(fpk, ".DL_N", senderName);
                    }
                }


                #region Debug Messages
                debugMessage = "stage 13";
                #endregion

                if (headersToSetUp == null || string.IsNullOrEmpty(headersToSetUp.Get(".DL_R")))
                {
                    if (!string.IsNullOrEmpty(senderRepresenting))
                    {
                        FServDll.fpk_detachunits(fpk, ".DL_R");
                        FServDll.fpk_add(fpk, ".DL_R", senderRepresenting);
                    }
                }


                #region Debug Messages
                debugMessage = "stage 14";
                #endregion

                if (headersToSetUp == null || string.IsNullOrEmpty(headersToSetUp.Get(".DL_RN")))
                {
                    if (!string.IsNullOrEmpty(senderRepresentingName))
                    {
                        FServDll.fpk_detachunits(fpk, ".DL_RN");
                        FServDll.fpk_add(fpk, ".DL_RN", senderRepresentingName);
                    }
                }

                #region Debug Messages
                debugMessage = "stage 15";
                #endregion

                // recipients
                if (argParser.CopyFlags == null || !argParser.CopyFlags.Contains("SkipRecipients"))
                {
                    // Unless SkipRecipients is set, every recipient unit is removed and rebuilt
                    // only from the argument lists; recipients of a parsed package are not carried
                    // over.
                    FServDll.fpk_detachunits(fpk, ".RP");
                    FServDll.fpk_detachunits(fpk, ".RP_N");
                    FServDll.fpk_detachunits(fpk, ".*RP");
                    FServDll.fpk_detachunits(fpk, ".*RP_N");
                    FServDll.fpk_detachunits(fpk, ".*RP_T");

                    if (argParser.DeclarativeRecipients != null && argParser.DeclarativeRecipients.Length != 0)
                    {
                        for (int decrIndex = 0; decrIndex < argParser.DeclarativeRecipients.Length; decrIndex ++)
                        {
                            Recipient decrRecipient = argParser.DeclarativeRecipients[decrIndex];
                            if (decrRecipient == null)
                                throw new ApplicationException(string.Format("argParser.DeclarativeRecipients[{0}] is null", decrIndex));

                            // A display name is added only when present, and an address type only
                            // when a display name was added. The .*RP, .*RP_N and .*RP_T lists can
                            // therefore differ in length: three recipients, only one with a name,
                            // give three .*RP units but one .*RP_N.
                            FServDll.fpk_add(fpk, ".*RP", decrRecipient.Address);
                            if (!string.IsNullOrEmpty(decrRecipient.DisplayName))
                            {
                                FServDll.fpk_add(fpk, ".*RP_N", decrRecipient.DisplayName);

                                if (!string.IsNullOrEmpty(decrRecipient.AddressType))
                                    FServDll.fpk_add(fpk, ".*RP_T", decrRecipient.AddressType);
                            }
                        }
                    }


                    #region Debug Messages
                    debugMessage = "stage 16";
                    #endregion

                    if (argParser.Recipients != null && argParser.Recipients.Length != 0)
                    {
                        for (int recipientIndex = 0; recipientIndex < argParser.Recipients.Length; recipientIndex++)
                        {
                            Recipient recipient = argParser.Recipients[recipientIndex];
                            if (recipient == null)
                                throw new ApplicationException(string.Format("argParser.Recipients[{0}] is null", recipientIndex));

                            // Address types of ordinary recipients also go under .*RP_T, the key
                            // used for declarative ones, and the parser reads that key into a
                            // single address-to-type map.
                            FServDll.fpk_add(fpk, ".RP", recipient.Address);
                            if (!string.IsNullOrEmpty(recipient.DisplayName))
                            {
                                FServDll.fpk_add(fpk, ".RP_N", recipient.DisplayName);
                                if (!string.IsNullOrEmpty(recipient.AddressType))
                                {
                                    FServDll.fpk_add(fpk, ".*RP_T", recipient.AddressType);
                                }
                            }
                        }
                    }

                    #region Debug Messages
                    debugMessage = "stage 17";
                    #endregion
                }


                #region Debug Messages
                debugMessage = "stage 18";
                #endregion

                // Replaces the type, report and report-request units according to the merged type,
                // which must not be null.
                _SaveReportInfos(fpk, type, recepientReports, deliveredReportRequested, readReportRequested);


                #region Debug Messages
                debugMessage = "stage 19";
                #endregion

                // Priority names are converted by PriorityToString, which reads Length, so
                // priority must not be null here.
                if (headersToSetUp == null || string.IsNullOrEmpty(headersToSetUp.Get(".PR")))
                {
                    FServDll.fpk_detachunits(fpk, ".PR");
                    FServDll.fpk_add(fpk, ".PR", PriorityToString(priority));
                }


                #region Debug Messages
                debugMessage = "stage 20";
                #endregion

                if (headersToSetUp == null || string.IsNullOrEmpty(headersToSetUp.Get(".TH")))
                {
                    FServDll.fpk_detachunits(fpk, ".TH");
                    // A null subject is written as an empty string, so .TH is always present
                    // unless the headers supply it.
                    FServDll.fpk_add(fpk, ".TH", subject ?? string.Empty);
                }


                // Unless SkipBody is set, the body comes from the parsed package when it has one,
                // otherwise from the body file argument.
                if (argParser.CopyFlags == null || !argParser.CopyFlags.Contains("SkipBody"))
                {
                    if (_fpk != null && !string.IsNullOrEmpty(_fpk.BodyFilePath))

                    {
                        #region Debug Messages
                        debugMessage = "stage 21";
                        #endregion

                        #region NOT EFFECTIVE FOR LARGE FILES
                        // The whole body is held in memory and then copied to an array for the
                        // native call, so it needs about twice its size in memory.
                        using (MemoryStream body = new MemoryStream())
                        {
                            // The body file name follows _BodyType, which _ParseFPK set while
                            // unpacking this package.
                            string bodyFileName = BodyFileNames.GetFileName(_BodyType);

                            using (FileStream stream = File.Open(_fpk.BodyFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                            {
                                stream.Position = 0;
                                StreamCopy.Copy(stream, body, 32768);
                            }

                            // An empty body file adds neither the file nor .NBODY.
                            if (body.Length > 0)
                            {
                                // int fpk_add_file_buf(void* fpk,const char* filename, uint32_t size, const void* Buffer);
                                FServDll.fpk_add_file_buf(fpk, bodyFileName, Convert.ToUInt32(body.Length), body.ToArray());
                                
                                FServDll.fpk_add(fpk, ".NBODY", "0");
                            }
                        }
                        #endregion

                        // int fpk_add(void* fpk, char* key, void* header);
                        if (_fpk.BodyEncoding != -1)
                        {
                            // -1 means the parse found no code page; otherwise any existing .CP
                            // unit is replaced with the parsed number.
                            FServDll.fpk_detachunits(fpk, Codepage);
                            FServDll.fpk_add(fpk, Codepage, _fpk.BodyEncoding.ToString());
                        }

                        #region Debug Messages
                        debugMessage = "stage 22";
                        #endregion
                    }
                    else
                    {
                        #region Debug Messages
                        debugMessage = "stage 23";
                        #endregion

                        // Body type names must match exactly, including case; anything else, such
                        // as "html", falls back to Win1251.
                        BodyTypes bodyType = BodyTypes.Win1251;
                        int encoding = -1;

                        if (!string.IsNullOrEmpty(argParser.BodyType))
                        {
                            if (argParser.BodyType.CompareTo("Win1251") == 0)
                            {
                                bodyType = BodyTypes.Win1251;
                            }

                            if (argParser.BodyType.CompareTo("Rtf") == 0)
                            {
                                bodyType = BodyTypes.Rtf;
                            }

                            if (argParser.BodyType.CompareTo("Html") == 0)
                                bodyType = BodyTypes.Html;
                        }

                        if (!string.IsNullOrEmpty(argParser.BodyEncoding))
                        {
                            // An encoding that is not an integer leaves -1, so no .CP unit is
                            // written.
                            try
                            {
                                int parsed = -1;
                                if (int.TryParse(argParser.BodyEncoding, out parsed))
                                    encoding = parsed;
                            }
                            catch
                            {
                            }
                        }


                        // Without a body file argument no body is added, but a given encoding is
                        // still written.
                        if (!string.IsNullOrEmpty(argParser.BodyFilePath))
                        {

                            #region NOT EFFECTIVE FOR LARGE FILES
                            using (MemoryStream body = new MemoryStream())
                            {
                                string bodyFileName = BodyFileNames.GetFileName(bodyType);

                                using (FileStream stream = File.Open(argParser.BodyFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                                {
                                    stream.Position = 0;
                                    StreamCopy.Copy(stream, body, 32768);
                                }
                                if (body.Length > 0)
                                {
                                    FServDll.fpk_add_file_buf(fpk, bodyFileName, Convert.ToUInt32(body.Length), body.ToArray());
                                    FServDll.fpk_add(fpk, ".NBODY", "0");
                                }
                            }
                            #endregion
                        }

                        // int fpk_add(void* fpk, char* key, void* header);
                        if (encoding != -1)
                        {
                            FServDll.fpk_detachunits(fpk, Codepage);
                            FServDll.fpk_add(fpk, Codepage, encoding.ToString());
                        }

                        #region Debug Messages
                        debugMessage = "stage 24";
                        #endregion
                    }
                }


                #region Debug Messages
                debugMessage = "stage 25";
                #endregion

                // attachments
                if (argParser.CopyFlags == null || !argParser.CopyFlags.Contains("SkipAttachments"))
                {
                    #region Debug Messages
                    debugMessage = "stage 26";
                    #endregion

                    List<FPKAttachment> attachedFiles = new List<FPKAttachment>();

                    // Attachments of the parsed package take precedence; the attachment list file
                    // is read only when the parsed package has none.
                    if (_fpk != null && _fpk.Files != null && _fpk.Files.Length != 0)
                    {
                        attachedFiles.AddRange(_fpk.Files);
                    }
                    else if (!string.IsNullOrEmpty(argParser.AttachmentFilesPath))
                    {
                        FPKAttachments attachments;
                        // The list file is opened for read and write access, so it must be
                        // writable even though it is only read.
                        using (FileStream attachmentsStream = File.Open(argParser.AttachmentFilesPath, FileMode.Open, FileAccess.ReadWrite))
                        {
                            attachments = FPKAttachments.Deserialize(attachmentsStream);
                        }

                        if (attachments != null && attachments.Files != null && attachments.Files.Length != 0)
                            attachedFiles.AddRange(attachments.Files);
                    }


                    #region Debug Messages
                    debugMessage = "stage 27";
                    #endregion

                    // An empty list adds nothing.
                    _ProccessAttachment(fpk, attachedFiles);

                    #region Debug Messages
                    debugMessage = "stage 28";
                    #endregion
                }


                #region Debug Messages
                debugMessage = "stage 29";
                #endregion

                // Explicit headers are applied near the end, so they override the units written
                // earlier, except .IN, which is written after them.
                if (headersToSetUp != null)
                {
                    foreach (string key in headersToSetUp.Keys)
                    {
                        // Every existing unit under the key is detached once, and then each value
                        // is added, so all values of a multi-valued key are kept.
                        FServDll.fpk_detachunits(fpk, key);
                        foreach (string value in headersToSetUp.GetValues(key))
                        {
                            FServDll.fpk_add(fpk, key, value);
                        }
                    }
                }


                #region Debug Messages
                debugMessage = "stage 30";
                #endregion

                // Written after the explicit headers, so a non-empty ID replaces any .IN they set.
                if (!string.IsNullOrEmpty(id))
                {
                    FServDll.fpk_detachunits(fpk, ".IN");
                    FServDll.fpk_add(fpk, ".IN", id);
                }


                #region Debug Messages
                debugMessage = "stage 31";
                #endregion

                // The Repack flag selects fpk_repack instead of fpk_pack; in both cases a non-zero
                // result aborts with the native error text.
                int res = 0;

                // int fpk_pack(void* fpk);
                // int fpk_repack(void* fpk);
                if (argParser.SaveFlags != null && argParser.SaveFlags.Contains("Repack"))
                {
                    res = FServDll.fpk_repack(fpk);
                }
                else
                {
                    res = FServDll.fpk_pack(fpk);
                }


                if (res != 0)
                {
                    // IntPtr fpk_lasterror(void* fpk);
                    IntPtr packError = FServDll.fpk_lasterror(fpk);
                    System.Text.StringBuilder message = new System.Text.StringBuilder();
                    message.Append("Error packing fpk, code: ");
                    message.Append(res);
                    message.Append(".");
                    message.Append(Environment.NewLine);
                    message.Append("Description: '");
                    message.Append(FServDll.StringFromIntPtr(packError));
                    message.Append("'");
                    throw new Exception(message.ToString());
                }

                #region Debug Messages
                debugMessage = "stage 32";
                #endregion

                // The ID is read back after packing instead of taken from the variable. Once a
                // parse in this process has filled _Headers, this lookup answers from that
                // snapshot.
                string lastFpkName = FServDll.StringFromIntPtr(FServDll.fpk_lastname(fpk));
                if (!string.IsNullOrEmpty(argParser.LastNameFilePath))
                {
                    id = _ExtractString(@".IN", fpk);
                    NameAndID nameAndId = new NameAndID();
                    nameAndId.Name = lastFpkName;
                    nameAndId.ID = id;
                    nameAndId.Serialize(argParser.LastNameFilePath);
                }

                #region Debug Messages
                debugMessage = "stage 33";
                #endregion
            }
            catch (Exception exc)
            {
                // The stage marker is appended to the message; unlike the parse path, an existing
                // error file is not checked first.
                if (!string.IsNullOrEmpty(argParser.ErrorFilePath))
                {
                    Error error = new Error();
                    error.Message = exc.Message + " - FpkProc " + debugMessage;
                    error.ExMessage = exc.ToString();
                    error.Serialize(argParser.ErrorFilePath);
                }
            }
            finally
            {
                // void fpk_free(void* fpk);
                FServDll.fpk_free(fpk);
            }
        }

        /// <summary>
        /// Adds each attachment as a .FL unit followed by fields whose keys end in a number. That
        /// number is the file count read from the handle at the start of each iteration, before
        /// this attachment's .FL is added; with two files already listed, the fields use suffix 2.
        /// _LoadAttachments reads the same numbered fields back by list index. Only the .FL and
        /// file name additions are checked for errors.
        /// </summary>
        private static void _ProccessAttachment(int fpk, List<FPKAttachment> attachedFiles)
        {
            for (int index = 0; index < attachedFiles.Count; index++)
            {
                // int fpk_add(void* fpk, char* key, void* header);
                int filesCount = FServDll.flist_getcount(fpk);
                if (!string.IsNullOrEmpty(attachedFiles[index].FullFileName))
                {
                    string key = @".FL";
                    string value = attachedFiles[index].FullFileName;
                    _Validate_Fpk_Add(FServDll.fpk_add(fpk, key, value), key, value);
                }
                if (!string.IsNullOrEmpty(attachedFiles[index].FileName))
                {
                    string key = AttachmentFields.FileName + filesCount.ToString();
                    string value = attachedFiles[index].FileName;
                    _Validate_Fpk_Add(FServDll.fpk_add(fpk, key, value), key, value);
                }

                if (!string.IsNullOrEmpty(attachedFiles[index].ContentId))
                {
                    FServDll.fpk_add(fpk, AttachmentFields.ContentId + filesCount.ToString(), attachedFiles[index].ContentId);
                }
                if (!string.IsNullOrEmpty(attachedFiles[index].MediaType))
                {
                    FServDll.fpk_add(fpk, AttachmentFields.ContentType + filesCount.ToString(), attachedFiles[index].MediaType);
                }
                if (!string.IsNullOrEmpty(attachedFiles[index].RenderingPosition))
                {
                    FServDll.fpk_add(fpk, AttachmentFields.RenderingPosition + filesCount.ToString(), attachedFiles[index].RenderingPosition);                    
                }
            }
        }

        /// <summary>
        /// Turns a non-zero fpk_add result into an exception that names the code, the key and the
        /// value.
        /// </summary>
        private static void _Validate_Fpk_Add(int resultCode, string field, string fileName)
        {
            if (resultCode != 0)
                throw new ApplicationException(string.Format("fpk_add error code {0} ({1}, {2})", resultCode, field, fileName));
        }

        /// <summary>
        /// Clears the type and report units, then maps the type string to a single letter. A type
        /// containing "Address" or equal to "A" becomes A, "Message" or "M" becomes M, and any
        /// other value becomes R. "DeliveryReport" gives R with .RCODE 0; "NonReadReport" gives R
        /// with .RCODE 0 and .ERCODE -1. _LoadReportInfo reads these same units back.
        /// </summary>
        private static void _SaveReportInfos(int fpk, string type, string[] recepientReports, bool deliveredReportRequested, bool readReportRequested)
        {
            // int fpk_detachunits(void* fpk,char* key);
            // int fpk_add(void* fpk, char* key, void* header);

            FServDll.fpk_detachunits(fpk, ".OT");
            FServDll.fpk_detachunits(fpk, ".RCODE");
            FServDll.fpk_detachunits(fpk, ".ERCODE");
            FServDll.fpk_detachunits(fpk, ".RT");
            FServDll.fpk_detachunits(fpk, ".TYPE");

            string fpkTypeString = "M";
            if (type.Contains("Address") || type.CompareTo("A") == 0)
            {
                fpkTypeString = "A";
            }

            // Report packages copy the recipient report strings into .OT; an unrecognized type
            // such as "Foo" still becomes R, only without code units.
            if (type.CompareTo("Message") != 0 && type.CompareTo("M") != 0 && !type.Contains("Address") && type.CompareTo("A") != 0)
            {
                fpkTypeString = "R";

                // recepientReports
                if (recepientReports != null && recepientReports.Length != 0)
                {
                    for (int index = 0; index < recepientReports.Length; index++)
                        FServDll.fpk_add(fpk, ".OT", recepientReports[index]);
                }

                if (type.CompareTo("ReadReport") == 0)
                {
                    FServDll.fpk_add(fpk, ".RCODE", "0");
                    FServDll.fpk_add(fpk, ".ERCODE", "0");
                }

                if (type.CompareTo("NonReadReport") == 0)
                {
                    FServDll.fpk_add(fpk, ".RCODE", "0");
                    FServDll.fpk_add(fpk, ".ERCODE", "-1");
                }
                
                if (type.CompareTo("DeliveryReport") == 0)
                {
                    FServDll.fpk_add(fpk, ".RCODE", "0");
                }

                if (type.CompareTo("NonDeliveryReport") == 0)
                {
                    FServDll.fpk_add(fpk, ".RCODE", "-1");
                }
            }
            else
            {
                // For M and A packages the request flags form a bitmask: delivery adds 1 and read
                // adds 2, so both give .RT 3, and neither writes no .RT.
                int reportTypeFlags = 0;

                if (deliveredReportRequested)
                {
                    reportTypeFlags |= 1;
                }

                if (readReportRequested)
                {
                    reportTypeFlags |= 2;
                }

                if (reportTypeFlags != 0)
                    FServDll.fpk_add(fpk, ".RT", reportTypeFlags.ToString());
            }

            FServDll.fpk_add(fpk, ".TYPE", fpkTypeString);
        }

        /// <summary>
        /// Skips MinValue, so an absent time leaves the existing unit untouched. Otherwise it
        /// replaces the unit with the time converted to local and formatted by TimeToString; a UTC
        /// value is shifted by the machine's offset, while a Local one stays as it is.
        /// </summary>
        private static void _TryAddFpkTimeField(int fpk, string fieldName, DateTime time)
        {
            // int fpk_detachunits(void* fpk,char* key);
            // int fpk_add(void* fpk, char* key, void* header);

            if (time == DateTime.MinValue)
                return;

            FServDll.fpk_detachunits(fpk, fieldName);
            FServDll.fpk_add(fpk, fieldName, TimeToString(time.ToLocalTime()));
        }

        /// <summary>
        /// Loads the envelope from the headers file into the handle. For ReadReport and
        /// NonReadReport it then calls the native read-report function with code 0 or 7 and a fixed
        /// text; other types get only the envelope. The native results are not read.
        /// </summary>
        private static void _DoReport(int fpk, string filePathHeaders, string fpkType, string sender)
        {
            //int fpk_envfromfile(void* fpk, const char* filename)
            FServDll.fpk_envfromfile(fpk, filePathHeaders);

            // int fpk_do_rreport_ex(void* fpk, int rr_code, const char* dnl, const char* dl_n, void* dl_r, void* dl_rn, void* th);
            if (fpkType.CompareTo("ReadReport") == 0)
            {
                FServDll.fpk_do_rreport_ex(fpk, 0, (sender), "All ok");
            }

            if (fpkType.CompareTo("NonReadReport") == 0)
            {
                FServDll.fpk_do_rreport_ex(fpk, 7, sender, "All ok");
            }
        }

        /// <summary>
        /// Loads a package into a fresh handle and copies its plugin flags, attachments, body,
        /// headers and typed fields into an FPK object. Failures after allocation are written to
        /// the error file, which is left as it is if it already exists, and the partly filled
        /// result is still returned, so callers test for the error file. Plugin flags must be known
        /// before _LoadAttachments, and the type before _LoadReportRequests.
        /// </summary>
        private static FPK _ParseFPK(ArgumentParser argParser)
        {
            // INT_PTR fpk_alloc(void);
            // port to INT32 fpk_alloc(void);
            int fpk = FServDll.fpk_alloc();
            if (fpk < 0)
                throw new COMException("fpk_alloc", fpk);

            // int fpk_use_plugin(void* fpk, void* dll_name, void* tf_init, void* tf_read_frt, void* tf_get_tran_by_ord, void* plg_data);
            FServDll.fpk_use_plugin(fpk, "DravodorZip.dll", 0U, null, 0U, IntPtr.Zero);

            FPK result = new FPK();

            try
            {
                int loadResult;
                // Packages flagged as crypted use the extended loader, with every option taken
                // from the arguments.
                if (argParser.FPKCrypted)
                {
                    // int fpk_load_ex2(void* fpk, const char*fpkname, int is_use_long_file_names, int is_analyze_plugin,
                    // int if_plg_not_found_skip_plugins_support, int close_fpk, int can_show_dlg, const char* profile_name, unsigned int hWnd);

                    loadResult = FpkLoadEx2(fpk, argParser.FPKPath, argParser.IsUseLongFileNames,
                                                    argParser.IsAnalyzePlugin,
                                                        argParser.IfPlgNotFoundSkipPluginsSupport,
                                                            argParser.CloseFPK,
                                                                argParser.CanShowDlg,
                                                                    argParser.ProfileName,
                                                                        argParser.HWnd);
                }
                else
                {
                    // int fpk_load_ex(void* fpk, const char* fpkname);
                    loadResult = FpkLoadEx(fpk, argParser.FPKPath);
                }

                // A non-zero load result writes an Error with the native code and throws; the
                // outer catch then finds that file and keeps it.
                _ValidateFPKResult(fpk, loadResult, argParser.ErrorFilePath);

                // Unpacked files go to the temporary directory set here; any failure in this block
                // deletes that whole directory and rethrows to the outer catch.
                try
                {
                    // int fpk_setfildir(void* fpk, const char* dirname);
                    FServDll.fpk_setfildir(fpk, argParser.TemporaryDirectoryPath);
                    _CollectPluginsData(fpk);

                    result.IsEncrypted = _IsEncrypted;
                    result.IsDigitallySigned = _IsDigitallySigned;

                    // _BodyType is reset before unpacking, so a package without a body reports
                    // None.
                    _BodyType = BodyTypes.None;
                    result.Files = _LoadAttachments(fpk, argParser);

                    result.BodyFilePath = _BodyFilePath;

                    result.BodyType = _BodyType.ToString();

                    // строки
                    _LoadHeaders(fpk);

                    // From here on _Headers is filled, so _ExtractString reads the snapshot;
                    // _LoadAttachments above queried the handle directly, provided _Headers was
                    // still null.
                    result.ID = _ExtractString(@".IN", fpk);
                    string tempPriority = _ExtractString(@".PR", fpk);
                    // A missing priority (null) defaults to N, while an empty value is kept as
                    // empty.
                    if (tempPriority != null)
                        result.Priority = tempPriority;
                    else
                        result.Priority = @"N";

                    _LoadFPKType(result, fpk);
                    int bodyEncoding = _LoadBodyEncoding(fpk);
                    if (bodyEncoding != -1)
                        result.BodyEncoding = bodyEncoding;
                    _LoadReportRequests(result, fpk);

                    // заполняем отчеты о доставке
                    string[] recipientsReport = _LoadRecipientReportInfos(fpk);
                    if (recipientsReport != null && recipientsReport.Length != 0)
                        result.RecipientReports = recipientsReport;

                    string sender = _ExtractString(@".DL", fpk);
                    if (sender != null)
                        result.Sender = sender;

                    string tempSubject = _ExtractString(@".TH", fpk);
                    if (tempSubject != null)
                        result.Subject = tempSubject;

                    string tempSenderName = _ExtractString(@".DL_N", fpk);
                    if (tempSenderName != null)
                        result.SenderName = tempSenderName;

                    string tempSenderRepresenting = _ExtractString(@".DL_R", fpk);
                    if (tempSenderRepresenting != null)
                        result.SenderRepresenting = tempSenderRepresenting;

                    string tempSenderRepresentingName = _ExtractString(@".DL_RN", fpk);
                    if (tempSenderRepresentingName != null)
                        result.SenderRepresentingName = tempSenderRepresentingName;


                    string tempCreationTime = _ExtractString(@".ST", fpk);
                    if (tempCreationTime != null)
                        result.CreationTime = tempCreationTime;

                    string tempOriginalMessageCreationTime = _ExtractString(@".ST_O", fpk);
                    if (tempOriginalMessageCreationTime != null)
                        result.OriginalMessageCreationTime = tempOriginalMessageCreationTime;

                    // .T1, .T2, .T3 ... - время доставки; берётся последнее из имеющихся значений.
                    #region Delivery time

                    string deliveryTime = null;
                    // With .T1 and .T2 present and .T3 missing, the loop stops at 3 and keeps the
                    // .T2 value.
                    int dtCount = 1;
                    while (true)
                    {
                        string deliveryNStr = @".T" + dtCount.ToString();
                        string currentdeliveryTime = _ExtractString(deliveryNStr, fpk);

                        if (currentdeliveryTime == null) break;
                        deliveryTime = currentdeliveryTime;
                        dtCount++;
                    }

                    if (!string.IsNullOrEmpty(deliveryTime))
                        result.DeliveryTime = deliveryTime;
                    #endregion

                    // Entries are "address;name" strings. Those from .*RP_N are applied after
                    // .RP_N, so for the same address, compared case-insensitively, the .*RP_N name
                    // wins.
                    Dictionary<string, string> addressToDisplayName = new Dictionary<string, string>(StringComparer.CurrentCultureIgnoreCase);
                    _FillAssociatedAddrInfo(addressToDisplayName, _ExtractStrings(@".RP_N", fpk));
                    _FillAssociatedAddrInfo(addressToDisplayName, _ExtractStrings(@".*RP_N", fpk));

                    if (addressToDisplayName.Count > 0)
                    {
                        List<AddressToDisplayName> directMappings = new List<AddressToDisplayName>();

                        foreach (KeyValuePair<string, string> pair in addressToDisplayName)
                        {
                            AddressToDisplayName addrToDisplayName = new AddressToDisplayName();
                            addrToDisplayName.Address = pair.Key;
                            addrToDisplayName.Name = pair.Value;
                            directMappings.Add(addrToDisplayName);
                        }

                        result.AddressToDisplayNames = directMappings.ToArray();
                    }


                    // Types are read only from .*RP_T, the key under which _SaveTo writes the
                    // types of both recipient kinds.
                    Dictionary<string, string> addressToTypes = new Dictionary<string, string>(StringComparer.CurrentCultureIgnoreCase);
                    _FillAssociatedAddrInfo(addressToTypes, _ExtractStrings(@".*RP_T", fpk));

                    if (addressToTypes.Count > 0)
                    {
                        List<AddressToType> directMappings = new List<AddressToType>();

                        foreach (KeyValuePair<string, string> pair in addressToTypes)
                        {
                            AddressToType addrToType = new AddressToType();
                            addrToType.Address = pair.Key;
                            addrToType.Type = pair.Value;
                            directMappings.Add(addrToType);
                        }

                        result.AddressToTypes = directMappings.ToArray();
                    }

                    List<string> allRecipients = new List<string>();
                    // Recipients are read from the handle directly, not from the header snapshot,
                    // with ordinary recipients first.
                    allRecipients.AddRange(_CollectRecipients(fpk, @".RP"));
                    allRecipients.AddRange(_CollectRecipients(fpk, @".*RP"));
                    if (allRecipients.Count > 0)
                        result.Recipients = allRecipients.ToArray();
                    
                    // Every header value is emitted, so a key with two values becomes two Header
                    // items with the same key.
                    if (_Headers != null && _Headers.Count > 0)
                    {
                        List<Header> headers = new List<Header>();

                        foreach (string key in _Headers.Keys)
                        {
                            foreach (string value in _Headers.GetValues(key))
                            {
                                Header header = new Header();
                                header.Key = key;
                                header.Value = value;
                                headers.Add(header);
                            }
                        }
                        result.Headers = headers.ToArray();
                    }
                }
                catch (Exception)
                {
                    CleanupTemporaryFiles(argParser.TemporaryDirectoryPath);

                    throw;
                }
            }
            catch (Exception exc)
            {
                if (!string.IsNullOrEmpty(argParser.ErrorFilePath))
                {
                    if (!File.Exists(argParser.ErrorFilePath))
                    {
                        Error error = new Error();
                        error.Message = exc.Message;
                        error.ExMessage = exc.ToString();
                        error.Serialize(argParser.ErrorFilePath);
                    }
                }
            }
            finally
            {
                // void fpk_free(void* fpk);
                FServDll.fpk_free(fpk);
            }

            return result;
        }


        /// <summary>
        /// Walks all values of the key with the native find-first and find-next pair. find-next
        /// takes only the handle, so the walk position is kept on the handle and no other find may
        /// run in between. A key with no values gives an empty array.
        /// </summary>
        private static string[] _CollectRecipients(int fpk, string key)
        {
            List<string> list = new List<string>();

            // const char* fpk_env_findfirst(void* fpk, const char* key);
            // const char* fpk_env_findnext(void* fpk);
            for (IntPtr env_recip = FServDll.env_findfirst(fpk, key);
                        env_recip != IntPtr.Zero;
                         env_recip = FServDll.env_findnext(fpk))
            {
                string recipient = Marshal.PtrToStringAnsi(env_recip);

                list.Add(recipient);
            }

            return list.ToArray();
        }


        /// <summary>
        /// Splits each "address;name" entry at the first semicolon and stores the name under the
        /// address, later entries overwriting earlier ones. Entries are skipped when empty, without
        /// a semicolon, starting with one or ending right after it: ";x" and "a;" are ignored,
        /// while "a;b;c" maps a to "b;c".
        /// </summary>
        private static void _FillAssociatedAddrInfo(Dictionary<string, string> addressToDisplayNames, string[] names)
        {
            if (names == null) return;

            for (int index = 0; index < names.Length; index++)
            {
                string name = names[index];

                if (string.IsNullOrEmpty(name))
                    continue;

                int pos = name.IndexOf(';');
                if (pos <= 0)
                    continue;

                string addr = name.Substring(0, pos);
                pos++;

                if (pos == name.Length)
                    continue;

                string disp_name = name.Substring(pos, name.Length - pos);

                if (string.IsNullOrEmpty(disp_name))
                    continue;

                addressToDisplayNames[addr] = disp_name;
            }
        }


        /// <summary>
        /// Never returns null: a missing .OT key gives an empty array.
        /// </summary>
        private static string[] _LoadRecipientReportInfos(int fpk)
        {
            string[] recipientsReport = _ExtractStrings(@".OT", fpk);
            if (recipientsReport == null)
                recipientsReport = new string[] { };

            return recipientsReport;
        }

        /// <summary>
        /// Reads the request flags only for plain messages, so it must run after _LoadFPKType. A
        /// missing or non-numeric .RT leaves both false; .RT 3 sets both, and 2 sets only the read
        /// flag.
        /// </summary>
        private static void _LoadReportRequests(FPK _fpk, int fpk)
        {
            _fpk.ReadReportRequested = false;
            _fpk.DeliveredReportRequested = false;

            // заполняем данные о запросах отчётов:
            // * 1 - о доставке
            // * 2 - о прочтении
            int reportRequestFlags;
            if (!_ExtractInt(@".RT", fpk, out reportRequestFlags))
                return;

            if (_fpk.Type.CompareTo("Message") == 0)
            {
                if ((reportRequestFlags & 1) != 0)
                    _fpk.DeliveredReportRequested = true;

                if ((reportRequestFlags & 2) != 0)
                    _fpk.ReadReportRequested = true;
            }
        }

        /// <summary>
        /// Returns the .CP code page number, or -1 when it is absent or not an integer.
        /// </summary>
        private static int _LoadBodyEncoding(int fpk)
        {
            int result = -1;
            string bodyEncoding = _ExtractString(Program.Codepage, fpk);
            if (!string.IsNullOrEmpty(bodyEncoding))
            {
                int parsedEncoding = 0;
                if (int.TryParse(bodyEncoding, out parsedEncoding))
                    result = parsedEncoding;
            }
            return result;
        }

        /// <summary>
        /// The type defaults to Message, and only R/r and A/a change it. A report package with
        /// neither a parseable .ERCODE nor a parseable .RCODE keeps Message.
        /// </summary>
        private static void _LoadFPKType(FPK _fpk, int fpk)
        {
            _fpk.Type = @"Message";

            string fpkTypeValue = _ExtractString(@".TYPE", fpk);
            if (fpkTypeValue == "R" || fpkTypeValue == "r")
            {
                // FPK shows above are messages about delivery or read ('report').
                _LoadReportInfo(_fpk, fpk);
            }
            else if (fpkTypeValue == "A" || fpkTypeValue == "a")
            {
                // FPK shows above is notification about user display name and address.
                _fpk.Type = @"AddressBook";
            }
        }

        /// <summary>
        /// A parseable .ERCODE marks a read report (0 read, anything else not read); only without
        /// it is .RCODE used for delivery (0 delivered, anything else not). An .ERCODE that is
        /// present but not a number falls through to .RCODE, so .ERCODE "x" with .RCODE 0 gives
        /// DeliveryReport.
        /// </summary>
        private static void _LoadReportInfo(FPK _fpk, int fpk)
        {
            // filling report info
            int resultCode;

            if (!_ExtractInt(".ERCODE", fpk, out resultCode))
            {
                if (_ExtractInt(".RCODE", fpk, out resultCode))
                {
                    if (resultCode == 0)
                        _fpk.Type = @"DeliveryReport";
                    else
                        _fpk.Type = @"NonDeliveryReport";
                }
            }
            else
            {
                if (resultCode == 0)
                    _fpk.Type = @"ReadReport";
                else
                    _fpk.Type = @"NonReadReport";
            }
        }

        /// <summary>
        /// Rebuilds the snapshot by ordinal from the handle's envelope. Each call replaces the
        /// previous snapshot, and a repeated key keeps all its values.
        /// </summary>
        private static void _LoadHeaders(int fpk)
        {
            _Headers = new NameValueCollection();

            // int fpk_env_getcount(void* fpk);
            // const char* fpk_env_at_key(void* fpk, int ord);
            // const char* fpk_env_at_value(void* fpk, int ord);
            int headersCount = FServDll.env_getcount(fpk);

            for (int idx = 0; idx < headersCount; idx++)
            {
                string headerKey = Marshal.PtrToStringAnsi(FServDll.env_at_key(fpk, idx));
                string headerValue = Marshal.PtrToStringAnsi(FServDll.env_at_value(fpk, idx));
                _Headers.Add(headerKey, headerValue);
            }
        }

        /// <summary>
        /// Unpacks each listed file and sorts it into the body or an attachment entry with its
        /// numbered fields. An encrypted or signed package is not unpacked unless it was opened as
        /// crypted; then null is returned and the body state is left untouched. Returns null rather
        /// than an empty array when no attachment is found.
        /// </summary>
        private static FPKAttachment[] _LoadAttachments(int fpk, ArgumentParser argParser)
        {
            if (!argParser.FPKCrypted)
            {
                if (_IsEncrypted || _IsDigitallySigned)
                    return null;
            }

            List<FPKAttachment> attachedFiles = new List<FPKAttachment>();

            // Unpack the file list
            // int fpk_flist_getcount(void* fpk);
            // const char* fpk_unpackfile_ex(void* fpk, INT_PTR ord, uint32_t flags);
            int fileCount = FServDll.flist_getcount(fpk);
            // A loaded package lists its envelope as the last entry, after its files, so the loop
            // stops before it.
            for (int fileIndex = 0; fileIndex < fileCount - 1; fileIndex++)
            {
                // An empty unpack result aborts the parse, which then deletes the temporary
                // directory.
                string fileName = FServDll.StringFromIntPtr(FServDll.fpk_unpackfile_ex(fpk, fileIndex, 0U));
                if (string.IsNullOrEmpty(fileName))
                    throw new ApplicationException("An error occurred while calling the function 'fpk_unpackfile_ex', the return value is 'null'");

                BodyTypes bodyType;
                // A recognized body file sets the shared body path and type; if several files
                // match, the last one wins.
                if (BodyFileNames.IsBodyFile(fileName, out bodyType))
                {
                    _BodyFilePath = fileName;
                    _BodyType = bodyType;
                }
                else
                {
                    FPKAttachment attachedFile = new FPKAttachment();//привязанный файл
                    // The fields use the list index as suffix, the same number _ProccessAttachment
                    // wrote. A missing display name falls back to the name of the unpacked file.
                    attachedFile.FileName = _ExtractString(AttachmentFields.FileName + fileIndex.ToString(), fpk);
                    attachedFile.MediaType = _ExtractString(AttachmentFields.ContentType + fileIndex.ToString(), fpk);
                    attachedFile.FullFileName = fileName;
                    if (string.IsNullOrEmpty(attachedFile.FileName))
                        attachedFile.FileName = Path.GetFileName(attachedFile.FullFileName);
                    attachedFile.ContentId = _ExtractString(AttachmentFields.ContentId + fileIndex.ToString(), fpk);

                    string renderingPosition = _ExtractString(AttachmentFields.RenderingPosition + fileIndex.ToString(), fpk);
                    if (!string.IsNullOrEmpty(renderingPosition))
                        attachedFile.RenderingPosition = renderingPosition;


                    attachedFiles.Add(attachedFile);
                }
            }

            if (attachedFiles.Count > 0)
                return attachedFiles.ToArray();

            return null;
        }

        /// <summary>
        /// Queries plugin names by ordinal from 0 until an empty name is returned, combining the
        /// flags of all plugins. Bit 0x200 sets the encrypted flag and bit 0x400 the signed flag,
        /// so one plugin with a bit set is enough.
        /// </summary>
        private static void _CollectPluginsData(int fpk)
        {
            _IsEncrypted = false;
            _IsDigitallySigned = false;

            // возвращает : имя плагина, по порядковому номеру, и заодно заполняет флаги :
            // инкапсуляции и подписи
            UInt32 pluginOrdinalIndex = 0;
            UInt32 pluginFlages = 0;

            for (; ;)
            {
                // const char* fpk_get_plugin_name(void* fpk, uint32_t plugin_ord, uint32_t* p_plugin_flags);
                if (string.IsNullOrEmpty(FServDll.StringFromIntPtr(FServDll.fpk_get_plugin_name(fpk, pluginOrdinalIndex++, out pluginFlages))))
                    break;

                if ((pluginFlages & 0x200U) != 0)
                    _IsEncrypted = true;

                if ((pluginFlages & 0x400U) != 0)
                    _IsDigitallySigned = true;
            }
        }


        /// <summary>
        /// Returns normally only for 0. Otherwise it writes the native last-error text and the code
        /// to the error file, when a path is given, and throws with the same text.
        /// </summary>
        private static int _ValidateFPKResult(int fpk, int result, string errorFilePath)
        {
            if (result != 0)
            {
                // const char* fpk_lasterror(INT_PTR fpk);
                string errorMessage = FServDll.StringFromIntPtr(FServDll.fpk_lasterror(fpk));

                if (!string.IsNullOrEmpty(errorFilePath))
                {
                    Error error = new Error();
                    error.Message = errorMessage;
                    error.Code = result.ToString();
                    error.Serialize(errorFilePath);
                }

                throw new Exception(errorMessage);
            }

            return result;
        }

        /// <summary>
        /// get access to library fpk_load_ex function by name
        /// </summary>
        /// <param name="fpk">int fpk</param>
        /// <param name="fileFullPath">Path to file to load</param>
        /// <returns></returns>
        private static int FpkLoadEx(int fpk, string fileFullPath)
        {
            return FServDll.fpk_load_ex(fpk, fileFullPath);
        }

        /// <summary>
        /// get access to library fpk_load_ex2 function by name
        /// </summary>
        /// <param name="fpk">int fpk</param>
        /// <param name="fileFullPath">path to file to load</param>
        /// <param name="isUseLongFileNames">Setting allows to extract long file names, specific option for FCRYPT.DLL</param>
        /// <param name="isAnalyzePlugin">analyse plugin</param>
        /// <param name="ifPlgNotFoundSkipPluginsSupport">skip plugins support if the plugin is not found</param>
        /// <param name="closeFPK">close fpk after loading</param>
        /// <param name="can_show_dlg">if showing dialogs is allowed</param>
        /// <param name="profile_name">name of the profile to be used</param>
        /// <param name="hWnd">parent window handle</param>
        /// <returns></returns>
        private static int FpkLoadEx2(int fpk, string fileFullPath, int isUseLongFileNames, int isAnalyzePlugin, int ifPlgNotFoundSkipPluginsSupport, int closeFPK, int can_show_dlg, string profile_name, uint hWnd)
        {
            return FServDll.fpk_load_ex2(fpk, fileFullPath, isUseLongFileNames, isAnalyzePlugin, ifPlgNotFoundSkipPluginsSupport, closeFPK, can_show_dlg, profile_name, hWnd);
        }

        /// <summary>
        /// Deletes the directory and everything in it. A null or empty path does nothing, and any
        /// failure, such as a file that is still open, is ignored.
        /// </summary>
        public static void CleanupTemporaryFiles(string path)
        {
            if (string.IsNullOrEmpty(path))
                return;

            try
            {
                Directory.Delete(path, true);
            }
            catch
            {
            }
        }

        /// <summary>
        /// return value for given key, using resulting key
        /// </summary>
        /// <param name="key">key which value to find</param>
        /// <param name="fpk">int fpk</param>
        /// <returns></returns>
        private static string _ExtractString(string key, int fpk)
        {
            // Returns the first value, or null when the key has no value; callers rely on null,
            // not an empty string, to mean absent.
            string[] keyArray = _ExtractStrings(key, fpk);

            if (keyArray != null && keyArray.Length != 0)
                return keyArray[0];

            return null;
        }


        /// <summary>
        /// Get array of all values for given key
        /// </summary>
        /// <param name="key">key which values to find</param>
        /// <param name="fpk">int fpk</param>
        /// <returns></returns>
        private static string[] _ExtractStrings(string key, int fpk)
        {
            // With a snapshot, NameValueCollection.GetValues returns null for an absent key, while
            // the native path below returns an empty array, so callers handle both.
            if (_Headers != null)
                return _Headers.GetValues(key);

            // const char* fpk_env_findfirst(void* fpk, const char* key);
            // const char* fpk_env_findnext(void* fpk);
            List<string> list = new List<string>();

            // Same find-first and find-next walk as _CollectRecipients, so no other find may run
            // during it.
            for (IntPtr env = FServDll.env_findfirst(fpk, key);
                    env.ToInt64() != 0;
                        env = FServDll.env_findnext(fpk))
            {
                list.Add(Marshal.PtrToStringAnsi(env));
            }

            return list.ToArray();
        }

        /// <summary>
        /// Extract integer value
        /// </summary>
        /// <param name="key">key value to find</param>
        /// <param name="fpk">int fpk</param>
        /// <returns></returns>
        private static bool _ExtractInt(string key, int fpk, out int value)
        {
            // value is 0 whenever false is returned, including for a non-numeric string.
            value = 0;

            string temp = _ExtractString(key, fpk);

            if (string.IsNullOrEmpty(temp))
                return false;

            return int.TryParse(temp, out value);
        }

        /// <summary>
        /// Wraps ParseTimeString: null or empty input, and any parse error, give false with
        /// MinValue.
        /// </summary>
        public static bool TryParseTimeString(string fpkTimeString, DateTimeKind dateTimeKind, out DateTime result)
        {
            try
            {
                if (!string.IsNullOrEmpty(fpkTimeString))
                {
                    result = ParseTimeString(fpkTimeString, dateTimeKind);
                    return true;
                }
            }
            catch
            {
            }

            result = DateTime.MinValue;

            return false;
        }

        // fpkTimeString format : YYYYMMDDHHMMSS
        public static DateTime ParseTimeString(string fpkTimeString, DateTimeKind dateTimeKind)
        {
            // Reads fixed positions of a YYYYMMDDHHMMSS string. A string shorter than 14
            // characters throws from Substring, characters after the 14th are ignored, and an
            // impossible part such as month 13 throws from the DateTime constructor.
            if (fpkTimeString == null)
                throw new ArgumentNullException("fpkTimeString");

            int year = Int32.Parse(fpkTimeString.Substring(0, 4));
            int month = Int32.Parse(fpkTimeString.Substring(4, 2));
            int day = Int32.Parse(fpkTimeString.Substring(6, 2));
            int hours = Int32.Parse(fpkTimeString.Substring(8, 2));
            int minutes = Int32.Parse(fpkTimeString.Substring(10, 2));
            int seconds = Int32.Parse(fpkTimeString.Substring(12, 2));

            return new DateTime(year, month, day, hours, minutes, seconds, 0, dateTimeKind);
        }

        //			YYYYMMDDHHMMSS
        public static string TimeToString(DateTime value)
        {
            // Inverse of ParseTimeString: each part is zero-padded with invariant digits, so hour
            // 7, minute 5 and second 3 end the string as 070503.
            return string.Format(CultureInfo.InvariantCulture, @"{0:D4}{1:D2}{2:D2}{3:D2}{4:D2}{5:D2}",
                value.Year, value.Month, value.Day, value.Hour, value.Minute, value.Second);
        }

        /// <summary>
        /// Any one-character value passes through unchanged, even one other than A, H, L or N. The
        /// four names map to their initials only on an exact, case-sensitive match, and anything
        /// else, such as "high", becomes N. A null value throws when Length is read.
        /// </summary>
        public static string PriorityToString(string priority)
        {
            if (priority.Length == 1)
                return priority;

            if (priority.CompareTo("Absolute") == 0)
                return @"A";
            else if (priority.CompareTo("High") == 0)
                return @"H";
            else if (priority.CompareTo("Low") == 0)
                return @"L";
            else if (priority.CompareTo("Normal") == 0)
                return @"N";

            return @"N";
        }
        #endregion
    }
}
