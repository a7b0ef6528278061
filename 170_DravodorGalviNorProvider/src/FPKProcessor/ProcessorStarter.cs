/*
 * Drives an external helper executable, one hidden process per operation, and exchanges data with
 * it only through command-line arguments and files. Each public member gets a scratch folder from
 * TempFolder.CreateTempFolder and builds an argument string whose -action value selects the
 * operation. That string also carries the paths the helper reads or writes. ProcessStart blocks
 * until the helper exits, then the member reads the result file and deletes the folder, ignoring
 * any deletion error. A missing result file yields a default value, while an integer code file
 * whose text does not parse raises a COMException carrying that text.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Dravodor.TemplateLibrary.IO;
using System.Reflection;

namespace Dravodor.GalviNor.Provider.FPKProcessor
{
    // Этот класс использует бинарник FPKProcessor для осуществления некоторых функций
    public class ProcessorStarter
    {
        /// <summary>
        /// Выполняет Processor с аргументами командной строки parameters
        /// </summary>
        /// <param name="parameters"> аргументы командной строки </param>
        public void ProcessStart(string parameters)
        {
            // Looks for the helper executable first in this assembly's own folder, then two levels
            // above it, and runs it with the given arguments. It returns only after the helper has
            // exited.
            ProcessStartInfo startInfo = new ProcessStartInfo();
            string codeBase = new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath;
            string path = Path.GetDirectoryName(codeBase);

            // Removes any literal file:\ text; a path produced by LocalPath usually contains none,
            // so the value is normally unchanged.
            path = path.Replace("file:\\", string.Empty);
            path.Trim();

            // бинарник должен находиться с путь path
            string proccessorFileName = Path.Combine(path, "Dravodor.GalviNor.Provider.FPKProcessor.exe");

            // Falls back to two levels up; for example C:\App\bin\Debug becomes
            // C:\App\bin\Debug\..\..\, which Windows resolves to C:\App\. The second location is
            // not checked, so a missing file there makes Process.Start throw.
            if (!File.Exists(proccessorFileName))
            {
                // бинарник должен находиться как бы на уровень выше
                path = Path.Combine(path, "..\\..\\");
                proccessorFileName = Path.Combine(path, "Dravodor.GalviNor.Provider.FPKProcessor.exe");
            }

            startInfo.FileName = proccessorFileName;
            // The helper runs without a visible window, so it cannot interact with a user.
            startInfo.WindowStyle = ProcessWindowStyle.Hidden;
            // The arguments go out as one string, and callers quote only the path-like values. An
            // unquoted value such as a box name must therefore contain no spaces, or the helper
            // receives it as several arguments.
            startInfo.Arguments = parameters;

            // The exit code is never read; results come back only through the files each caller
            // reads right after this returns. Those files are complete only once the process has
            // exited, which is why the wait here matters.
            using (Process process = Process.Start(startInfo))
            {
                // без Process.WaitForExit этот класс не будет корректно работать 
                process.WaitForExit();
            }
        }

        /// <summary>
        /// Every read of this property launches the helper, so reading it repeatedly (for example
        /// in a loop or a debugger watch) starts one process per read. It is true only when the
        /// result file exists and its text is accepted by bool.TryParse, such as "True" or "false";
        /// anything else gives false.
        /// </summary>
        public static bool SMTPSupportEnabled
        {
            get
            {
                // The helper writes its answer to the file named configuration inside this folder;
                // this code only reads it.
                string configurationFolderPath = TempFolder.CreateTempFolder(@"Dravodor-On-Line", @"FM_RPC_CONFIGURATION");
                string configurationFilePath = Path.Combine(configurationFolderPath, @"configuration");

                ProcessorStarter processorStarter = new ProcessorStarter();

                // Produces, for example, -action getSMTPGateActive -configurationFilePath
                // "C:\...\configuration", with the path quoted because it may contain spaces.
                processorStarter.ProcessStart(string.Format("-action {0} -configurationFilePath \"{1}\"", "getSMTPGateActive", configurationFilePath));

                bool isEnabled = false;

                if (File.Exists(configurationFilePath))
                {
                    try
                    {
                        string buf = File.ReadAllText(configurationFilePath);
                        // On failure TryParse sets isEnabled to false, so unrecognised text gives
                        // false.
                        bool.TryParse(buf, out isEnabled);
                    }
                    catch { }
                }

                // Recursive delete; an error is swallowed, so a folder that cannot be removed
                // stays on disk instead of failing the read.
                try
                {
                    Directory.Delete(configurationFolderPath, true);
                }
                catch { }

                return isEnabled;
            }
        }

        /// <summary>
        /// Returns the file text exactly as written, including any trailing newline, or an empty
        /// string when the helper wrote no file. Unlike SMTPSupportEnabled, a read error here
        /// propagates, and the deletion below is then skipped.
        /// </summary>
        public static string QueueFolderPath
        {
            get
            {
                string configurationFolderPath = TempFolder.CreateTempFolder(@"Dravodor-On-Line", @"FM_RPC_CONFIGURATION");
                string configurationFilePath = Path.Combine(configurationFolderPath, @"configuration");

                ProcessorStarter processorStarter = new ProcessorStarter();

                processorStarter.ProcessStart(string.Format("-action {0} -configurationFilePath \"{1}\"", "getQueueFolderPath", configurationFilePath));

                string path = string.Empty;

                if (File.Exists(configurationFilePath))
                {
                    // No trimming is done, so the caller receives any surrounding whitespace the
                    // helper emitted.
                    path = File.ReadAllText(configurationFilePath);
                }

                try
                {
                    Directory.Delete(configurationFolderPath, true);
                }
                catch { }

                return path;
            }
        }

        /// <summary>
        /// Same exchange as QueueFolderPath but with the getX400GateName action; the result is the
        /// raw file text, or empty when no file was written.
        /// </summary>
        public static string X400GetName
        {
            get
            {
                string configurationFolderPath = TempFolder.CreateTempFolder(@"Dravodor-On-Line", @"FM_RPC_CONFIGURATION");
                string configurationFilePath = Path.Combine(configurationFolderPath, @"configuration");

                ProcessorStarter processorStarter = new ProcessorStarter();

                processorStarter.ProcessStart(string.Format("-action {0} -configurationFilePath \"{1}\"", "getX400GateName", configurationFilePath));

                string name = string.Empty;

                if (File.Exists(configurationFilePath))
                {
                    name = File.ReadAllText(configurationFilePath);
                }

                try
                {
                    Directory.Delete(configurationFolderPath, true);
                }
                catch { }

                return name;
            }
        }

        /// <summary>
        /// Same exchange with the getBoxFolderPath action, returning the raw text or an empty
        /// string.
        /// </summary>
        public static string BoxFolderPath
        {
            get
            {
                string configurationFolderPath = TempFolder.CreateTempFolder(@"Dravodor-On-Line", @"FM_RPC_CONFIGURATION");
                string configurationFilePath = Path.Combine(configurationFolderPath, @"configuration");

                ProcessorStarter processorStarter = new ProcessorStarter();

                processorStarter.ProcessStart(string.Format("-action {0} -configurationFilePath \"{1}\"", "getBoxFolderPath", configurationFilePath));

                string path = string.Empty;

                if (File.Exists(configurationFilePath))
                {
                    path = File.ReadAllText(configurationFilePath);
                }

                try
                {
                    Directory.Delete(configurationFolderPath, true);
                }
                catch { }

                return path;
            }
        }

        /// <summary>
        /// Returns the integer the helper writes to the code file: 0 when no code file appears, and
        /// a COMException when the file's text is not an integer. The arguments take one of two
        /// forms. A null accountProperties adds the -withoutAbonentParametrs flag, while a non-null
        /// one, even an empty one, is written to dictionary.xml, whose path is passed instead.
        /// </summary>
        public static int AddRouteItem(string boxName, string address, string routeLevel, string routeModifier, Dictionary<string, string> accountProperties)
        {
            int ret = 0;

            ProcessorStarter processorStarter = new ProcessorStarter();

            // The code folder is prepared before the helper starts so the helper has somewhere to
            // write its result code.
            string rpcInvokeCodeFolderPath = TempFolder.CreateTempFolder(@"Dravodor-On-Line", @"FM_RPC_INVOKE_CODE");
            string rpcInvokeCodeFilePath = Path.Combine(rpcInvokeCodeFolderPath, @"code");

            if (accountProperties == null)
            {
                // boxName and address are placed unquoted, so they must not contain spaces, while
                // routeLevel and routeModifier are quoted.
                processorStarter.ProcessStart(string.Format("-action {0} -boxName {1} -address {2} -routeLevel \"{3}\" -routeModifier \"{4}\" -withoutAbonentParametrs {5} -rpcInvokeCodeFilePath \"{6}\"",
                    "addRouteItem", boxName, address, routeLevel, routeModifier, "withoutAbonentParametrs", rpcInvokeCodeFilePath));
            }
            else
            {
                string rpcDictionaryFolderPath = TempFolder.CreateTempFolder(@"Dravodor-On-Line", @"FM_RPC_INVOKE_DICTIONARY");
                string rpcDictionaryFilePath = Path.Combine(rpcDictionaryFolderPath, @"dictionary.xml");

                // Dictionary without type arguments here is the non-generic Key/Value type of this
                // namespace, not the generic collection. Pairs are copied in the enumeration order
                // of accountProperties.
                List<Dictionary> dictionaryList = new List<Dictionary>();

                foreach (KeyValuePair<string, string> param in accountProperties)
                {
                    Dictionary dictionary = new Dictionary();
                    dictionary.Key = param.Key;
                    dictionary.Value = param.Value;

                    dictionaryList.Add(dictionary);
                }

                Dictionaries dictionaries = new Dictionaries();
                dictionaries.KeyAndValue = dictionaryList.ToArray();

                // The file must be complete before ProcessStart, since the helper reads it while
                // it runs.
                dictionaries.Serialize(rpcDictionaryFilePath);

                processorStarter.ProcessStart(string.Format("-action {0} -boxName {1} -address {2} -routeLevel \"{3}\" -routeModifier \"{4}\" -accountPropertiesFilePath \"{5}\" -rpcInvokeCodeFilePath \"{6}\"",
                    "addRouteItem", boxName, address, routeLevel, routeModifier, rpcDictionaryFilePath, rpcInvokeCodeFilePath));

                // The properties folder is removed as soon as the helper exits, whether or not a
                // code was produced.
                try
                {
                    Directory.Delete(rpcDictionaryFolderPath, true);
                }
                catch { }
            }

            if (File.Exists(rpcInvokeCodeFilePath))
            {
                string buf = File.ReadAllText(rpcInvokeCodeFilePath);

                int code;
                // TryParse accepts a sign and surrounding whitespace, so "0\r\n" gives 0 and "-5"
                // gives -5, while text such as "Error: box not found" is not a number and leads to
                // the exception below.
                if (int.TryParse(buf, out code))
                {
                    ret = code;
                }
                else
                {
                    // The folder is deleted before throwing, because the throw skips the final
                    // cleanup further down.
                    try
                    {
                        Directory.Delete(rpcInvokeCodeFolderPath, true);
                    }
                    catch { }

                    throw new System.Runtime.InteropServices.COMException("addRouteItem function failed: " + buf);
                }
            }

            try
            {
                Directory.Delete(rpcInvokeCodeFolderPath, true);
            }
            catch { }

            return ret;
        }

        public static string GalviNorPath
        {
            get
            {
                string configurationFolderPath = TempFolder.CreateTempFolder(@"Dravodor-On-Line", @"FM_RPC_CONFIGURATION");
                string configurationFilePath = Path.Combine(configurationFolderPath, @"configuration");

                ProcessorStarter processorStarter = new ProcessorStarter();

                processorStarter.ProcessStart(string.Format("-action {0} -configurationFilePath \"{1}\"", "getGalviNorPath", configurationFilePath));

                string pathGalviNorExe = string.Empty;

                if (File.Exists(configurationFilePath))
                {
                    pathGalviNorExe = File.ReadAllText(configurationFilePath);
                }

                try
                {
                    Directory.Delete(configurationFolderPath, true);
                }
                catch { }

                return pathGalviNorExe;
            }
        }

        /// <summary>
        /// Asks the helper to run dirDelete for the box and returns its integer code. The result is
        /// 0 when no code file appears, and a COMException is raised when the file text is not an
        /// integer.
        /// </summary>
        public static int DirDelete(string boxName)
        {
            int ret = 0;
            string rpcInvokeCodeFolderPath = TempFolder.CreateTempFolder(@"Dravodor-On-Line", @"FM_RPC_INVOKE_CODE");
            string rpcInvokeCodeFilePath = Path.Combine(rpcInvokeCodeFolderPath, @"code");

            ProcessorStarter processorStarter = new ProcessorStarter();

            processorStarter.ProcessStart(string.Format("-action {0} -boxName {1} -rpcInvokeCodeFilePath \"{2}\"",
                    "dirDelete", boxName, rpcInvokeCodeFilePath));

            if (File.Exists(rpcInvokeCodeFilePath))
            {
                string buf = File.ReadAllText(rpcInvokeCodeFilePath);

                int code;
                if (int.TryParse(buf, out code))
                {
                    ret = code;
                }
                else
                {
                    // Cleans up before the throw, since the throw skips the final deletion further
                    // down.
                    try
                    {
                        Directory.Delete(rpcInvokeCodeFolderPath, true);
                    }
                    catch { }

                    throw new System.Runtime.InteropServices.COMException("dirDelete function failed: " + buf);
                }
            }

            try
            {
                Directory.Delete(rpcInvokeCodeFolderPath, true);
            }
            catch { }

            return ret;
        }

        /// <summary>
        /// Runs the reportSend action and returns nothing, so the caller cannot see whether the
        /// helper succeeded. Only fpkName is quoted; boxName, apfName and reportCode must be free
        /// of spaces.
        /// </summary>
        public static void ReportSend(string boxName, string apfName, string fpkName, string reportCode)
        {
            ProcessorStarter processorStarter = new ProcessorStarter();

            processorStarter.ProcessStart(string.Format("-action {0} -boxName {1} -apfName {2} -fpkFileName \"{3}\" -reportSendReportCode {4}",
                    "reportSend", boxName, apfName, fpkName, reportCode));
        }

        // PollInbound
        public static int GetMessageForSendPollInbound(string boxName, string apfName, out string[] fileNames)
        {
            // Stays 0, and fileNames stays null, whenever the result file is missing or fails to
            // deserialize, so those cases look the same to the caller.
            int numberOfInboundMessages = 0;

            fileNames = null;

            string rpcGetMesageForSendFolderPath = TempFolder.CreateTempFolder(@"Dravodor-On-Line", @"FM_RPC_GETMSGFORSEND_PI");
            string rpcGetMesageForSendFilePath = Path.Combine(rpcGetMesageForSendFolderPath, @"messageForSend.xml");

            ProcessorStarter processorStarter = new ProcessorStarter();

            // The extra -pollinbound true flag, together with its own folder name, is all that
            // separates this call from GetMessageForSend.
            processorStarter.ProcessStart(string.Format("-action {0} -boxName {1} -apfName {2} -pollinbound true  -messageForSendFilePath \"{3}\"",
                "getMessageForSend", boxName, apfName, rpcGetMesageForSendFilePath));

            MessagesForSend messagesForSend = null;

            if (File.Exists(rpcGetMesageForSendFilePath))
            {
                try
                {
                    // FileShare.ReadWrite lets the file open even if another handle still holds it
                    // for writing.
                    using (FileStream fileStream = File.Open(rpcGetMesageForSendFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        messagesForSend = MessagesForSend.Deserialize(fileStream);
                    }
                }
                catch
                {
                }
            }

            try
            {
                Directory.Delete(rpcGetMesageForSendFolderPath, true);
            }
            catch { }

            if (messagesForSend != null)
            {
                numberOfInboundMessages = messagesForSend.NumberOfInboundMessages;
                // fileNames can still be null here if the document carries no FPK names.
                fileNames = messagesForSend.FPKNames;
            }

            return numberOfInboundMessages;
        }

        /// <summary>
        /// Writes the box names, one per line, to boxes.lst, then expects the helper to write
        /// boxes_msg_count.lst in the same folder with one name=count line per box. Counts are
        /// matched by line position, not by name. For example, boxes A and B with output lines A=3
        /// and B=x give [3, 0], and a line such as A=1=2 splits into three parts and leaves 0. The
        /// method returns -2 when the output file is missing and throws on a line-count mismatch;
        /// otherwise it returns 0.
        /// </summary>
        public static int GetMessageForSendBoxState(string apfName, string[] boxNames, out int[] boxMessagesCount)
        {
            if (boxNames == null)
                throw new ArgumentNullException("boxNames");
            if (boxNames.Length == 0)
                throw new ArgumentException("boxNames.Length == 0", "boxNames");

            int numberOfInboundMessages = 0;

            // Allocated before any work so the out array has one slot per box, each defaulting to
            // 0, on every return.
            boxMessagesCount = new int[boxNames.Length];

            string rpcFolderPath = TempFolder.CreateTempFolder(@"Dravodor-On-Line", @"FM_RPC_GETMSGFORSEND_STATE");
            // The try/finally removes the folder on the -2 return and on exceptions as well.
            try
            {
                string rpcFilePath_BoxesList = Path.Combine(rpcFolderPath, @"boxes.lst");
                // File.WriteAllLines writes UTF-8 without a byte order mark, with a line break
                // after each name.
                File.WriteAllLines(rpcFilePath_BoxesList, boxNames);

                ProcessorStarter processorStarter = new ProcessorStarter();
                processorStarter.ProcessStart(string.Format("-action {0} -apfName {1} -boxesListFilePath \"{2}\" ",
                    "getMessageForSendBoxState", apfName, rpcFilePath_BoxesList));

                // Only the input list path is passed to the helper, so this fixed output name is
                // expected beside it in the same folder.
                string rpcFilePath_BoxesMsgCount = Path.Combine(rpcFolderPath, @"boxes_msg_count.lst");

                if (!File.Exists(rpcFilePath_BoxesMsgCount))
                {
                    return -2;
                }


                string[] boxAndMsgCount = File.ReadAllLines(rpcFilePath_BoxesMsgCount);
                // A different line count would break the position-based matching below, so it is
                // treated as an error rather than a partial result.
                if (boxNames.Length != boxAndMsgCount.Length)
                {
                    throw new ApplicationException(string.Format("boxNames.Length {0} != boxAndMsgCount.Length {1}", boxNames.Length, boxAndMsgCount.Length));
                }

                for (int i = 0; i < boxNames.Length; i++)
                {
                    string[] parts = boxAndMsgCount[i].Split('=');
                    // A line without exactly one '=' leaves that box's count at its default of 0.
                    if (parts.Length == 2)
                    {
                        int temp;
                        if (int.TryParse(parts[1], out temp))
                        {
                            boxMessagesCount[i] = temp;
                        }
                    }
                }
            }
            finally
            {
                try
                {
                    Directory.Delete(rpcFolderPath, true);
                }
                catch { }
            }

            return numberOfInboundMessages;            
        }

        /// <summary>
        /// Same exchange as GetMessageForSendPollInbound without the -pollinbound flag. It returns
        /// the inbound count and the FPK names from messageForSend.xml, or 0 and null when that
        /// file is missing or unreadable.
        /// </summary>
        public static int GetMessageForSend(string boxName, string apfName, out string[] fileNames)
        {
            int numberOfInboundMessages = 0;

            fileNames = null;

            string rpcGetMesageForSendFolderPath = TempFolder.CreateTempFolder(@"Dravodor-On-Line", @"FM_RPC_GETMSGFORSEND");
            string rpcGetMesageForSendFilePath = Path.Combine(rpcGetMesageForSendFolderPath, @"messageForSend.xml");

            ProcessorStarter processorStarter = new ProcessorStarter();

            processorStarter.ProcessStart(string.Format("-action {0} -boxName {1} -apfName {2} -messageForSendFilePath \"{3}\"",
                "getMessageForSend", boxName, apfName, rpcGetMesageForSendFilePath));

            MessagesForSend messagesForSend = null;

            if (File.Exists(rpcGetMesageForSendFilePath))
            {
                try
                {
                    using (FileStream fileStream = File.Open(rpcGetMesageForSendFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        // Deserialization failures are swallowed below and leave messagesForSend
                        // null.
                        messagesForSend = MessagesForSend.Deserialize(fileStream);
                    }
                }
                catch
                {
                }
            }

            try
            {
                Directory.Delete(rpcGetMesageForSendFolderPath, true);
            }
            catch { }

            if (messagesForSend != null)
            {
                numberOfInboundMessages = messagesForSend.NumberOfInboundMessages;
                fileNames = messagesForSend.FPKNames;
            }

            return numberOfInboundMessages;
        }

        /// <summary>
        /// Joins the file names with ';' and sends them as one quoted argument; for example
        /// ["a.fpk", "b.fpk"] becomes "a.fpk;b.fpk". A null array throws NullReferenceException
        /// before any process starts, and an empty array sends an empty string.
        /// </summary>
        public static void ReportSendEx(string boxName, string apfName, string[] fpkFileNames, string reportCode)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < fpkFileNames.Length; i++)
            {
                // The separator depends on what has been written so far, so an empty leading name
                // adds nothing; ["", "b.fpk"] becomes "b.fpk".
                if (sb.Length > 0)
                {
                    sb.Append(";");
                }
                sb.Append(fpkFileNames[i]);
            }

            ProcessorStarter processorStarter = new ProcessorStarter();

            processorStarter.ProcessStart(string.Format("-action {0} -boxName {1} -apfName {2} -fpkFileNames \"{3}\" -reportSendReportCode {4}",
                    "reportSendEx", boxName, apfName, sb.ToString(), reportCode));
        }

        /// <summary>
        /// Runs the newFpk action with the FPK path and its size and returns nothing, so any
        /// failure in the helper goes unseen here.
        /// </summary>
        public static void NewFPK(string boxName, string apfName, string pathToFPK, int fileSize)
        {
            ProcessorStarter processorStarter = new ProcessorStarter();

            processorStarter.ProcessStart(string.Format("-action {0} -boxName {1} -apfName {2} -fpkPath \"{3}\" -fileSize \"{4}\"",
                    "newFpk", boxName, apfName, pathToFPK, fileSize.ToString()));
        }

        /// <summary>
        /// Runs the createAddress action for the box and returns the raw text of the result file,
        /// or an empty string when none was written.
        /// </summary>
        public static string CreateAddress(string boxName)
        {
            string rpcConfigurationFolderPath = TempFolder.CreateTempFolder(@"Dravodor-On-Line", @"FM_RPC_CONFIGURATION");
            string rpcConfigurationFilePath = Path.Combine(rpcConfigurationFolderPath, @"configuration");

            ProcessorStarter processorStarter = new ProcessorStarter();

            processorStarter.ProcessStart(string.Format("-action {0} -boxName {1} -configurationFilePath \"{2}\"",
                "createAddress", boxName, rpcConfigurationFilePath));

            string address = string.Empty;

            if (File.Exists(rpcConfigurationFilePath))
            {
                address = File.ReadAllText(rpcConfigurationFilePath);
            }

            try
            {
                Directory.Delete(rpcConfigurationFolderPath, true);
            }
            catch { }

            return address;
        }

        /// <summary>
        /// Returns the helper's integer code, with 0 when no code file appears and a COMException
        /// for non-numeric text. The booleans are formatted by string.Format as True or False, so
        /// for example isEnabled true is sent as -isEnabled "True".
        /// </summary>
        public static int DirAdd(string boxName, int priority, bool isEnabled, bool isCallEvenEmpty, bool isOnlyIncommimg, int callInterval)
        {
            string rpcInvokeCodeFolderPath = TempFolder.CreateTempFolder(@"Dravodor-On-Line", @"FM_RPC_INVOKE_CODE");
            string rpcInvokeCodeFilePath = Path.Combine(rpcInvokeCodeFolderPath, @"code");

            ProcessorStarter processorStarter = new ProcessorStarter();

            processorStarter.ProcessStart(string.Format("-action {0} -boxName {1} -priority {2} -isEnabled \"{3}\" -isCallEvenEmpty \"{4}\" -isOnlyIncommimg \"{5}\" -callInterval {6} -rpcInvokeCodeFilePath \"{7}\"",
                    "dirAdd", boxName, priority, isEnabled, isCallEvenEmpty, isOnlyIncommimg, callInterval, rpcInvokeCodeFilePath));

            int ret = 0;

            if (File.Exists(rpcInvokeCodeFilePath))
            {
                string strCode = File.ReadAllText(rpcInvokeCodeFilePath);

                int code;
                if (int.TryParse(strCode, out code))
                {
                    ret = code;
                }
                else
                {
                    try
                    {
                        Directory.Delete(rpcInvokeCodeFolderPath, true);
                    }
                    catch { }

                    // The exception message carries the helper's own text so the caller sees why
                    // the operation failed.
                    throw new System.Runtime.InteropServices.COMException("DirAdd function failed: " + strCode);
                }
            }

            try
            {
                Directory.Delete(rpcInvokeCodeFolderPath, true);
            }
            catch { }

            return ret;
        }

        /// <summary>
        /// Checks the return code first and then reads the abonent info file into a map from name
        /// to key/value pairs. The outer map ignores case, while the inner maps use the default
        /// case-sensitive comparer. For example, entries (A,k,1), (a,k,2) and (A,m,3) give {"A":
        /// {k:2, m:3}}: "a" matches the existing "A", later values overwrite earlier ones, and the
        /// first spelling of a name is kept.
        /// </summary>
        public static int GetAbonentInfo(string boxName, string routeLevel, out Dictionary<string, Dictionary<string, string>> abonentParams)
        {
            int ret = 0;

            string rpcInvokeCodeFolderPath = TempFolder.CreateTempFolder(@"Dravodor-On-Line", @"FM_RPC_INVOKE_CODE");
            string rpcInvokeCodeFilePath = Path.Combine(rpcInvokeCodeFolderPath, @"code");

            // The info file sits in a folder of its own, separate from the return code, and is
            // also named code.
            string rpcAbonentInfoFolderPath = TempFolder.CreateTempFolder(@"Dravodor-On-Line", @"FM_RPC_ABONENT_INFO");
            string rpcAbonentInfoFilePath = Path.Combine(rpcAbonentInfoFolderPath, @"code");

            // Created before the helper runs so the caller always receives a map, which stays
            // empty when the info file is missing or unreadable.
            abonentParams = new Dictionary<string, Dictionary<string, string>>(StringComparer.InvariantCultureIgnoreCase);

            ProcessorStarter processorStarter = new ProcessorStarter();

            processorStarter.ProcessStart(string.Format("-action {0} -boxName {1} -routeLevel \"{2}\" -abonentInfoPath \"{3}\" -rpcInvokeCodeFilePath \"{4}\"",
                "getAbonentInfo", boxName, routeLevel, rpcAbonentInfoFilePath, rpcInvokeCodeFilePath));

            if (File.Exists(rpcInvokeCodeFilePath))
            {
                string strCode = File.ReadAllText(rpcInvokeCodeFilePath);

                int code;
                if (int.TryParse(strCode, out code))
                {
                    ret = code;
                }
                else
                {
                    // Both scratch folders are deleted before the throw, since the throw skips
                    // every cleanup below.
                    try
                    {
                        Directory.Delete(rpcInvokeCodeFolderPath, true);
                    }
                    catch { }

                    try
                    {
                        Directory.Delete(rpcAbonentInfoFolderPath, true);
                    }
                    catch { }

                    throw new System.Runtime.InteropServices.COMException("GetAbonentInfo: " + strCode);
                }
            }

            try
            {
                Directory.Delete(rpcInvokeCodeFolderPath, true);
            }
            catch { }

            // The info file is read whatever numeric code the helper returned, including non-zero
            // codes.
            if (File.Exists(rpcAbonentInfoFilePath))
            {
                AbonentsInfo abonentsInfo = null;
                try
                {
                    using (FileStream fileStream = File.Open(rpcAbonentInfoFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        abonentsInfo = AbonentsInfo.Deserialize(fileStream);
                    }
                }
                catch
                {
                }

                if (abonentsInfo != null && abonentsInfo.Infos != null)
                {
                    for (int i = 0; i < abonentsInfo.Infos.Length; i++)
                    {
                        Dictionary<string, string> dInfo;
                        // A name seen before gets its pair merged into the existing inner map
                        // instead of replacing it.
                        if (abonentParams.TryGetValue(abonentsInfo.Infos[i].Name, out dInfo))
                        {
                            dInfo[abonentsInfo.Infos[i].Key] = abonentsInfo.Infos[i].Value;
                        }
                        else
                        {
                            dInfo = new Dictionary<string,string>();
                            dInfo[abonentsInfo.Infos[i].Key] = abonentsInfo.Infos[i].Value;
                            abonentParams[abonentsInfo.Infos[i].Name] = dInfo;
                        }
                    }
                }
            }

            try
            {
                Directory.Delete(rpcAbonentInfoFolderPath, true);
            }
            catch { }

            return ret;
        }

        /// <summary>
        /// Same exchange with the getClientFolderPath action, returning the raw text or an empty
        /// string.
        /// </summary>
        public static string ClientFolderPath
        {
            get
            {
                string configurationFolderPath = TempFolder.CreateTempFolder(@"Dravodor-On-Line", @"FM_RPC_CONFIGURATION");
                string configurationFilePath = Path.Combine(configurationFolderPath, @"configuration");

                ProcessorStarter processorStarter = new ProcessorStarter();

                processorStarter.ProcessStart(string.Format("-action {0} -configurationFilePath \"{1}\"", "getClientFolderPath", configurationFilePath));

                string path = string.Empty;

                if (File.Exists(configurationFilePath))
                {
                    path = File.ReadAllText(configurationFilePath);
                }

                try
                {
                    Directory.Delete(configurationFolderPath, true);
                }
                catch { }

                return path;
            }
        }
        /// <summary>
        /// Same exchange with the getBadFolderPath action, returning the raw text or an empty
        /// string.
        /// </summary>
        public static string BadFolderPath
        {
            get
            {
                string configurationFolderPath = TempFolder.CreateTempFolder(@"Dravodor-On-Line", @"FM_RPC_CONFIGURATION");
                string configurationFilePath = Path.Combine(configurationFolderPath, @"configuration");

                ProcessorStarter processorStarter = new ProcessorStarter();

                processorStarter.ProcessStart(string.Format("-action {0} -configurationFilePath \"{1}\"", "getBadFolderPath", configurationFilePath));

                string path = string.Empty;

                if (File.Exists(configurationFilePath))
                {
                    path = File.ReadAllText(configurationFilePath);
                }

                try
                {
                    Directory.Delete(configurationFolderPath, true);
                }
                catch { }

                return path;
            }
        }
        /// <summary>
        /// Returns null when no file is written or when the Version constructor rejects the text.
        /// For example "1.2" gives version 1.2, while "5" gives null because at least two
        /// components are required.
        /// </summary>
        public static Version GalviNorVersion
        {
            get
            {
                string configurationFolderPath = TempFolder.CreateTempFolder(@"Dravodor-On-Line", @"FM_RPC_CONFIGURATION");
                string configurationFilePath = Path.Combine(configurationFolderPath, @"configuration");

                ProcessorStarter processorStarter = new ProcessorStarter();

                processorStarter.ProcessStart(string.Format("-action {0} -configurationFilePath \"{1}\"", "getGalviNorVersion", configurationFilePath));

                Version ver = null;

                if (File.Exists(configurationFilePath))
                {
                    string buf = File.ReadAllText(configurationFilePath);

                    try
                    {
                        ver = new Version(buf);
                    }
                    catch
                    { }
                }

                try
                {
                    Directory.Delete(configurationFolderPath, true);
                }
                catch { }

                return ver;
            }
        }

        /// <summary>
        /// Same exchange with the getHostAddress action, returning the raw text or an empty string.
        /// </summary>
        public static string HostAddress
        {
            get
            {
                string configurationFolderPath = TempFolder.CreateTempFolder(@"Dravodor-On-Line", @"FM_RPC_CONFIGURATION");
                string configurationFilePath = Path.Combine(configurationFolderPath, @"configuration");

                ProcessorStarter processorStarter = new ProcessorStarter();

                processorStarter.ProcessStart(string.Format("-action {0} -configurationFilePath \"{1}\"", "getHostAddress", configurationFilePath));

                string address = string.Empty;

                if (File.Exists(configurationFilePath))
                {
                    address = File.ReadAllText(configurationFilePath);
                }

                try
                {
                    Directory.Delete(configurationFolderPath, true);
                }
                catch { }

                return address;
            }
        }

        /// <summary>
        /// Returns the route list for the level, or an empty array when the file is missing, cannot
        /// be deserialized or holds no list. A null routeLevel throws NullReferenceException at
        /// ToString before the helper starts.
        /// </summary>
        public static string[] GetRoutList(string routeLevel)
        {
            string rpcRoutListFolderPath = TempFolder.CreateTempFolder(@"Dravodor-On-Line", @"FM_RPC_ROUTE_LIST");
            string rpcRoutListFilePath = Path.Combine(rpcRoutListFolderPath, @"list.xml");

            ProcessorStarter processorStarter = new ProcessorStarter();

            processorStarter.ProcessStart(string.Format("-action {0} -routeLevel \"{1}\" -routeListFilePath \"{2}\"",
                "getRoutList", routeLevel.ToString(), rpcRoutListFilePath));

            string[] rout_list = new string[0];

            if (File.Exists(rpcRoutListFilePath))
            {
                try
                {
                    RouteList rpcRoutList = null;

                    using (FileStream fileStream = File.Open(rpcRoutListFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        rpcRoutList = RouteList.Deserialize(fileStream);
                        // A null List leaves the empty array in place.
                        if (rpcRoutList.List != null)
                        {
                            rout_list = rpcRoutList.List;
                        }
                    }
                }
                catch (Exception)
                {
                }

            }

            try
            {
                Directory.Delete(rpcRoutListFolderPath, true);
            }
            catch { }

            return rout_list;
        }

        /// <summary>
        /// Same exchange with the getRouteFolderPath action, returning the raw text or an empty
        /// string.
        /// </summary>
        public static string RouteFolderPath
        {
            get
            {
                string configurationFolderPath = TempFolder.CreateTempFolder(@"Dravodor-On-Line", @"FM_RPC_CONFIGURATION");
                string configurationFilePath = Path.Combine(configurationFolderPath, @"configuration");

                ProcessorStarter processorStarter = new ProcessorStarter();

                processorStarter.ProcessStart(string.Format("-action {0} -configurationFilePath \"{1}\"", "getRouteFolderPath", configurationFilePath));

                string path = string.Empty;

                if (File.Exists(configurationFilePath))
                {
                    path = File.ReadAllText(configurationFilePath);
                }

                try
                {
                    Directory.Delete(configurationFolderPath, true);
                }
                catch { }

                return path;
            }
        }

        /// <summary>
        /// Asks the helper to parse the INI file at abonentsIniPath into abonent.xml, passing an
        /// empty -defaultSection. It then builds the same case-insensitive name map as
        /// GetAbonentInfo. There is no return code, so every failure simply leaves accountInfos
        /// empty.
        /// </summary>
        public static void IniParserParse(string abonentsIniPath, out Dictionary<string, Dictionary<string, string>> accountInfos)
        {
            accountInfos = new Dictionary<string, Dictionary<string, string>>(StringComparer.InvariantCultureIgnoreCase);

            string rpcAbonFolderPath = TempFolder.CreateTempFolder(@"Dravodor-On-Line", @"FM_RPC_ABONENT_INFO");
            string rpcAbonFilePath = Path.Combine(rpcAbonFolderPath, @"abonent.xml");

            ProcessorStarter processorStarter = new ProcessorStarter();

            processorStarter.ProcessStart(string.Format("-action {0} -abonentsIniPath \"{1}\" -defaultSection \"{2}\" -abonentInfoPath \"{3}\"",
                "iniParserParse", abonentsIniPath, string.Empty, rpcAbonFilePath));

            if (File.Exists(rpcAbonFilePath))
            {
                AbonentsInfo abonentsInfo = null;
                try
                {
                    using (FileStream fileStream = File.Open(rpcAbonFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        abonentsInfo = AbonentsInfo.Deserialize(fileStream);
                    }
                }
                catch
                {
                }

                if (abonentsInfo != null && abonentsInfo.Infos != null)
                {
                    for (int i = 0; i < abonentsInfo.Infos.Length; i++)
                    {
                        Dictionary<string, string> dInfo;
                        if (accountInfos.TryGetValue(abonentsInfo.Infos[i].Name, out dInfo))
                        {
                            dInfo[abonentsInfo.Infos[i].Key] = abonentsInfo.Infos[i].Value;
                        }
                        else
                        {
                            dInfo = new Dictionary<string, string>();
                            dInfo[abonentsInfo.Infos[i].Key] = abonentsInfo.Infos[i].Value;
                            accountInfos[abonentsInfo.Infos[i].Name] = dInfo;
                        }
                    }
                }
            }

            try
            {
                Directory.Delete(rpcAbonFolderPath, true);
            }
            catch { }
        }

        /// <summary>
        /// Treats the direction as locked unless the helper writes a recognisable boolean. A
        /// missing file, a read error or text such as "yes" all return true, while "False" returns
        /// false.
        /// </summary>
        public static bool CheckDirectionIsLocked(string boxName)
        {
            string configurationFolderPath = TempFolder.CreateTempFolder(@"Dravodor-On-Line", @"FM_RPC_CONFIGURATION");
            string configurationFilePath = Path.Combine(configurationFolderPath, @"configuration");

            ProcessorStarter processorStarter = new ProcessorStarter();

            processorStarter.ProcessStart(string.Format("-action {0} -boxName {1} -configurationFilePath \"{2}\"",
                "checkDirectionIsLocked", boxName, configurationFilePath));

            bool isLocked = true;

            if (File.Exists(configurationFilePath))
            {
                try
                {
                    string buf = File.ReadAllText(configurationFilePath);
                    // Only text that parses as a boolean replaces the locked default.
                    bool parsed;
                    if (bool.TryParse(buf, out parsed))
                    {
                        isLocked = parsed;
                    }
                }
                catch
                {
                }
            }

            try
            {
                Directory.Delete(configurationFolderPath, true);
            }
            catch { }

            return isLocked;
        }

        /// <summary>
        /// Fills the out values from dir_info.xml and returns the helper's integer code, which is 0
        /// when no code file appears. A non-numeric code raises a COMException. When the info file
        /// is missing or unreadable, the out values keep the zero and false defaults set first.
        /// </summary>
        public static int DirGetByName(string boxName, out int priority, out bool isEnabled, out bool isCallEvenEmpty, out bool isOnlyIncommimg, out int callInterval)
        {
            // Out parameters must be assigned on every path, including the throw below, so they
            // are given defaults before any work.
            priority = 0;
            isEnabled = false;
            isCallEvenEmpty = false;
            isOnlyIncommimg = false;
            callInterval = 0;

            int ret = 0;

            string rpcInvokeCodeFolderPath = TempFolder.CreateTempFolder(@"Dravodor-On-Line", @"FM_RPC_INVOKE_CODE");
            string rpcInvokeCodeFilePath = Path.Combine(rpcInvokeCodeFolderPath, @"code");

            string rpcDirInfoFolderPath = TempFolder.CreateTempFolder(@"Dravodor-On-Line", @"FM_RPC_DIRECTORY_INFO");
            string rpcDirInfoFilePath = Path.Combine(rpcDirInfoFolderPath, @"dir_info.xml");

            ProcessorStarter processorStarter = new ProcessorStarter();

            // The output path for the directory info is passed under the
            // -accountPropertiesFilePath name.
            processorStarter.ProcessStart(string.Format("-action {0} -boxName {1} -accountPropertiesFilePath \"{2}\" -rpcInvokeCodeFilePath \"{3}\"",
                "dirGetByName", boxName, rpcDirInfoFilePath, rpcInvokeCodeFilePath));

            if (File.Exists(rpcInvokeCodeFilePath))
            {
                string strCode = File.ReadAllText(rpcInvokeCodeFilePath);

                int code;
                if (int.TryParse(strCode, out code))
                {
                    ret = code;
                }
                else
                {
                    try
                    {
                        Directory.Delete(rpcInvokeCodeFolderPath, true);
                    }
                    catch { }

                    try
                    {
                        Directory.Delete(rpcDirInfoFolderPath, true);
                    }
                    catch { }

                    throw new System.Runtime.InteropServices.COMException("dirGetByName function failed: " + strCode);
                }
            }

            try
            {
                Directory.Delete(rpcInvokeCodeFolderPath, true);
            }
            catch { }

            DirectoryInfo dirInfo = null;

            if (File.Exists(rpcDirInfoFilePath))
            {
                try
                {
                    using (FileStream fileStream = File.Open(rpcDirInfoFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        // DirectoryInfo here resolves to this namespace's type with a static
                        // Deserialize, not the System.IO class.
                        dirInfo = DirectoryInfo.Deserialize(fileStream);
                    }
                }
                catch
                {
                }
            }

            try
            {
                Directory.Delete(rpcDirInfoFolderPath, true);
            }
            catch { }

            // Values are copied only after a successful read; the return code does not affect
            // them.
            if (dirInfo != null)
            {
                priority = dirInfo.Priority;
                isEnabled = dirInfo.IsEnabled;
                isCallEvenEmpty = dirInfo.IsCallEvenEmpty;
                isOnlyIncommimg = dirInfo.IsOnlyIncommimg;
                callInterval = dirInfo.CallInterval;
            }

            return ret;
        }

        /// <summary>
        /// Returns the helper's integer code, with 0 when no code file appears and a COMException
        /// for non-numeric text. Both box names go unquoted, and the flag is sent as -locked where
        /// DirAdd sends -isEnabled. For example locked false is sent as -locked "False".
        /// </summary>
        public static int DirModify(string boxName, string boxNameNew, int priority, bool locked, bool isCallEvenEmpty, bool IsOnlyIncommimg, int callInterval)
        {
            string rpcInvokeCodeFolderPath = TempFolder.CreateTempFolder(@"Dravodor-On-Line", @"FM_RPC_INVOKE_CODE");
            string rpcInvokeCodeFilePath = Path.Combine(rpcInvokeCodeFolderPath, @"code");

            int ret = 0;

            ProcessorStarter processorStarter = new ProcessorStarter();

            processorStarter.ProcessStart(string.Format("-action {0} -boxName {1} -boxNameNew {2} -priority {3} -locked \"{4}\" -isCallEvenEmpty \"{5}\" -isOnlyIncommimg \"{6}\" -callInterval {7} -rpcInvokeCodeFilePath \"{8}\"",
                    "dirModify", boxName, boxNameNew, priority, locked, isCallEvenEmpty, IsOnlyIncommimg, callInterval, rpcInvokeCodeFilePath));

            if (File.Exists(rpcInvokeCodeFilePath))
            {
                string strCode = File.ReadAllText(rpcInvokeCodeFilePath);

                int code;
                if (int.TryParse(strCode, out code))
                {
                    ret = code;
                }
                else
                {
                    try
                    {
                        Directory.Delete(rpcInvokeCodeFolderPath, true);
                    }
                    catch { }

                    throw new System.Runtime.InteropServices.COMException("DirModify function failed: " + strCode);
                }
            }

            try
            {
                Directory.Delete(rpcInvokeCodeFolderPath, true);
            }
            catch { }

            return ret;
        }

        /// <summary>
        /// Runs deleteAccount and returns the helper's integer code, with 0 when no code file
        /// appears and a COMException for non-numeric text. routeLevel and routeModifier are
        /// quoted, while boxName is not.
        /// </summary>
        public static int DeleteAccount(string boxName, string routeLevel, string routeModifier)
        {
            string rpcInvokeCodeFolderPath = TempFolder.CreateTempFolder(@"Dravodor-On-Line", @"FM_RPC_INVOKE_CODE");
            string rpcInvokeCodeFilePath = Path.Combine(rpcInvokeCodeFolderPath, @"code");

            ProcessorStarter processorStarter = new ProcessorStarter();

            processorStarter.ProcessStart(string.Format("-action {0} -boxName {1} -routeLevel \"{2}\" -routeModifier \"{3}\" -rpcInvokeCodeFilePath \"{4}\"",
                    "deleteAccount", boxName, routeLevel, routeModifier, rpcInvokeCodeFilePath));

            int ret = 0;

            if (File.Exists(rpcInvokeCodeFilePath))
            {
                string strCode = File.ReadAllText(rpcInvokeCodeFilePath);

                int code;
                if (int.TryParse(strCode, out code))
                {
                    ret = code;
                }
                else
                {
                    // Deletes the folder before throwing, because the throw skips the cleanup that
                    // follows.
                    try
                    {
                        Directory.Delete(rpcInvokeCodeFolderPath, true);
                    }
                    catch { }

                    throw new System.Runtime.InteropServices.COMException("deleteAccount function failed: " + strCode);
                }
            }

            try
            {
                Directory.Delete(rpcInvokeCodeFolderPath, true);
            }
            catch { }

            return ret;
        }
    }
}
