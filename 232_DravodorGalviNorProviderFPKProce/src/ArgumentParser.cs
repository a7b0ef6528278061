/*
 * Turns a command-line string array into typed properties for one run of the processor. The
 * constructor walks the array once, and for each recognised key it calls _GetArgumentValue. That
 * helper gathers every following token up to the next known key, joins them with spaces and moves
 * the shared loop index past them. The gathered text is then converted per key: action and enum
 * names are matched against fixed strings, booleans and integers are parsed with TryParse, some
 * paths are kept only when the file exists, and recipient lists are deserialized from XML files.
 * Unknown tokens are skipped, and a repeated key is processed again, so a later valid value
 * replaces an earlier one.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using static Dravodor.GalviNor.RPCInvoke.Router;
using static Dravodor.GalviNor.RPCInvoke.QueueManager;

namespace Dravodor.GalviNor.Provider.FPKProcessor
{
    /// <summary>
    /// Аргументы командной строки
    /// </summary>
    internal class ArgumentParser
    {
        /// <summary>
        /// Аргумент action
        /// </summary>
        public Actions Action { get; private set; }
        /// <summary>
        /// Аргумент fpkPath
        /// </summary>
        public string FPKPath { get; private set; }
        /// <summary>
        /// Аргумент parsedFPKXmlFilePath
        /// </summary>
        public string ParsedFPKXmlFilePath { get; private set; }
        /// <summary>
        /// Аргумент saveFlags
        /// </summary>
        public string SaveFlags { get; private set; }
        /// <summary>
        /// Аргумент copyFlags
        /// </summary>
        public string CopyFlags { get; private set; }
        
        /// <summary>
        /// Аргумент headersPath
        /// </summary>
        public string HeadersPath { get; private set; }
        /// <summary>
        /// Аргумент sender
        /// </summary>
        public string Sender { get; private set; }
        /// <summary>
        /// Аргумент fpkType
        /// </summary>
        public string FPKType { get; private set; }
        /// <summary>
        /// Аргумент headers
        /// </summary>
        public NameValueCollection Headers { get; private set; }
        /// <summary>
        /// Аргумент senderName
        /// </summary>
        public string SenderName { get; private set; }
        /// <summary>
        /// Аргумент senderRepresenting
        /// </summary>
        public string SenderRepresenting { get; private set; }
        /// <summary>
        /// Аргумент senderRepresentingName
        /// </summary>
        public string SenderRepresentingName { get; private set; }
        /// <summary>
        /// Аргумент recipientDeclarativeFilePath
        /// </summary>
        public Recipient[] DeclarativeRecipients { get; private set; }
        /// <summary>
        /// Аргумент recipientFilePath
        /// </summary>
        public Recipient[] Recipients { get; private set; }
        /// <summary>
        /// Аргумент priority
        /// </summary>
        public string Priority { get; private set; }
        /// <summary>
        /// Аргумент subjectPath
        /// </summary>
        public string Subject { get; private set; }
        /// <summary>
        /// Аргумент bodyFilePath
        /// </summary>
        public string BodyFilePath { get; private set; }
        /// <summary>
        /// Аргумент bodyType
        /// </summary>
        public string BodyType { get; private set; }
        /// <summary>
        /// Аргумент bodyEncoding
        /// </summary>
        public string BodyEncoding { get; private set; }
        /// <summary>
        /// Аргумент id
        /// </summary>
        public string ID { get; private set; }
        /// <summary>
        /// Аргумент attachmentFilesPath
        /// </summary>
        public string AttachmentFilesPath { get; private set; }
        /// <summary>
        /// Аргумент deliveredReportRequested
        /// </summary>
        public bool DeliveredReportRequested { get; private set; }
        /// <summary>
        /// Аргумент readReportRequested
        /// </summary>
        public bool ReadReportRequested { get; private set; }
        /// <summary>
        /// Аргумент recipientReport
        /// </summary>
        public string[] RecipientsReport { get; private set; }
        /// <summary>
        /// Аргумент errorFilePath
        /// </summary>
        public string ErrorFilePath { get; private set; }
        /// <summary>
        /// Аргумент temporaryDirectoryPath
        /// </summary>
        public string TemporaryDirectoryPath { get; private set; }
        /// <summary>
        /// Аргумент lastNameFilePath
        /// </summary>
        public string LastNameFilePath { get; private set; }
        /// <summary>
        /// Аргумент reportCode
        /// </summary>
        public string ReportCode { get; private set; }
        /// <summary>
        /// Аргумент reportCodeDescription
        /// </summary>
        public string ReportCodeDescription { get; private set; }

        /// <summary>
        /// Аргумент pollinbound
        /// </summary>
        public bool PollInbound { get; private set; }

        /// <summary>
        /// Аргумент boxName
        /// </summary>
        public string BoxName { get; set; }
        /// <summary>
        /// Аргумент isEnabled
        /// </summary>
        public bool IsEnabled { get; set; }
        /// <summary>
        /// Аргумент isCallEvenEmpty
        /// </summary>
        public bool IsCallEvenEmpty { get; set; }
        /// <summary>
        /// Аргумент isOnlyIncommimg
        /// </summary>
        public bool IsOnlyIncommimg { get; set; }
        /// <summary>
        /// Аргумент callInterval
        /// </summary>
        public string CallInterval { get; set; }
        /// <summary>
        /// Аргумент rpcInvokeCodeFilePath
        /// </summary>
        public string RPCInvokeCodeFilePath { get; set; }
        /// <summary>
        /// Аргумент address
        /// </summary>
        public string Address { get; set; }
        /// <summary>
        /// Аргумент accountPropertiesFilePath
        /// </summary>
        public string AccountPropertiesFilePath { get; set; }
        /// <summary>
        /// Аргумент routeLevel
        /// </summary>
        public RouteLevel RouteLevel { get; set; }
        /// <summary>
        /// Аргумент routeModifier
        /// </summary>
        public RouteModifier RouteModifier { get; set; }
        /// <summary>
        /// Аргумент abonentInfoPath
        /// </summary>
        public string AbonentInfoPath { get; set; }
        /// <summary>
        /// Аргумент boxesListFilePath
        /// </summary>
        public string BoxesListFilePath { get; set; }
        /// <summary>
        /// Аргумент configurationFilePath
        /// </summary>
        public string ConfigurationFilePath { get; set; }
        /// <summary>
        /// Аргумент fpkFileName
        /// </summary>
        public string FPKFileName { get; set; }
        /// <summary>
        /// Аргумент withoutAbonentParametrs
        /// </summary>
        public string WithoutAbonentParametrs { get; set; }
        /// <summary>
        /// Аргумент routeListFilePath
        /// </summary>
        public string RouteListFilePath { get; set; }

        /// <summary>
        /// Аргумент directoryInfoFilePath
        /// </summary>
        public string DirectoryInfoFilePath { get; set; }
        /// <summary>
        /// Аргумент boxNameNew
        /// </summary>
        public string BoxNameNew { get; set; }
        /// <summary>
        /// Аргумент locked
        /// </summary>
        public bool Locked { get; set; }
        /// <summary>
        /// Аргумент apfName
        /// </summary>
        public string ApfName { get; set; }
        /// <summary>
        /// Аргумент messageForSendFilePath
        /// </summary>
        public string MessageForSendFilePath { get; set; }
        /// <summary>
        /// Аргумент reportSendReportCode
        /// </summary>
        public ReportSendReportCode ReportSendReportCodeArg { get; set; }
        /// <summary>
        /// Аргумент fpkFileNames
        /// </summary>
        public string[] FpkFileNames { get; set; }
        /// <summary>
        /// Аргумент fileSize
        /// </summary>
        public int FileSize { get; set; }
        /// <summary>
        /// Аргумент inDir
        /// </summary>
        public string InDir { get; set; }
        /// <summary>
        /// Аргумент outDir
        /// </summary>
        public string OutDir { get; set; }
        /// <summary>
        /// Аргумент fpkCrypted
        /// </summary>
        public bool FPKCrypted { get; set; }
        /// <summary>
        /// Аргумент isUseLongFileNames
        /// </summary>
        public int IsUseLongFileNames { get; set; }
        /// <summary>
        /// Аргумент isAnalyzePlugin
        /// </summary>
        public int IsAnalyzePlugin { get; set; }
        /// <summary>
        /// Аргумент ifPlgNotFoundSkipPluginsSupport
        /// </summary>
        public int IfPlgNotFoundSkipPluginsSupport { get; set; }
        /// <summary>
        /// Аргумент closeFPK
        /// </summary>
        public int CloseFPK { get; set; }
        /// <summary>
        /// Аргумент canShowDlg
        /// </summary>
        public int CanShowDlg { get; set; }
        /// <summary>
        /// Аргумент profileName
        /// </summary>
        public string ProfileName { get; set; }
        /// <summary>
        /// Аргумент hWnd
        /// </summary>
        public uint HWnd { get; set; }
        /// <summary>
        /// Аргумент defaultSection
        /// </summary>
        public string DefaultSection { get; set; }
        /// <summary>
        /// Аргумент abonentsIniPath
        /// </summary>
        public string AbonentsIniPath { get; set; }
        /// <summary>
        /// Each key listed here ends the value of the key before it, compared without regard to
        /// case by _GetArgumentValue, so a value token equal to one of these strings cannot be
        /// passed. A key handled in the constructor but missing here would be swallowed as part of
        /// the preceding key's value, so a new case needs its key added to this list as well.
        /// </summary>
        private static string[] ArgsKeys = new string[]
        {
            "-action",                        
            "-fpkPath",
            "-parsedFPKXmlFilePath",
            "-saveFlags",
            "-copyFlags",
            "-headersPath",
            "-sender",
            "-fpkType",
            "-headers",
            "-senderName",
            "-senderRepresenting",
            "-senderRepresentingName",
            "-recipientDeclarativeFilePath",
            "-recipientFilePath",
            "-priority",
            "-subjectPath",
            "-bodyFilePath",
            "-bodyType",
            "-bodyEncoding",
            "-id",
            "-attachmentFilesPath",
            "-deliveredReportRequested",
            "-readReportRequested",
            "-recipientReport",
            "-errorFilePath",
            "-temporaryDirectoryPath",
            "-lastNameFilePath",
            "-reportCode",
            "-reportCodeDescription",
            "-boxName",
            "-isEnabled",
            "-isCallEvenEmpty",
            "-isOnlyIncommimg",
            "-callInterval",
            "-rpcInvokeCodeFilePath",
            "-address",
            "-accountPropertiesFilePath",
            "-routeLevel",
            "-routeModifier",
            "-abonentInfoPath",
            "-configurationFilePath",
            "-fpkFileName",
            "-withoutAbonentParametrs",
            "-routeListFilePath",
            "-directoryInfoFilePath",
            "-boxNameNew",
            "-locked",
            "-apfName",
            "-messageForSendFilePath",
            "-reportSendReportCode",
            "-fpkFileNames",
            "-fileSize",
            "-inDir",
            "-outDir",
            "-fpkCrypted",
            "-isUseLongFileNames",
            "-isAnalyzePlugin",
            "-ifPlgNotFoundSkipPluginsSupport",
            "-closeFPK",
            "-canShowDlg",
            "-profileName",
            "-hWnd",
            "-defaultSection",
            "-abonentsIniPath",
            "-pollinbound",
            "-boxesListFilePath"
        };
        /// <summary>
        /// Получить аргумент
        /// </summary>
        /// <param name="args">Аргументы командной строки</param>
        /// <param name="index">Индекс текущего аргумента</param>
        private string _GetArgumentValue(string[] args, ref int index)
        {
            // Index points at the key itself, so a key that is the last element has no value and
            // makes the whole constructor throw; for example, arguments {"-id"} with index 0 fail
            // here because 0 >= 1 - 1.
            if (index >= args.Length - 1)
            {
                throw new ApplicationException(string.Format("No parameters", args[index]));
            }
            string result = string.Empty;
            // A fresh case-insensitive lookup of all keys is built on every call; only membership
            // is tested, which is why every value is left null.
            Dictionary<string, object> dictionary = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i < ArgsKeys.Length; i++)
            {
                dictionary[ArgsKeys[i]] = null;                             
            }
            // Consumes tokens one at a time. For example, {"-sender","a","b","-id","7"} with index
            // 0 returns "a b" and leaves index at 2, so the caller's loop increment lands on
            // "-id".
            do
            {
                // Stops at the end of the array, so the value of the final key runs to the last
                // token.
                if (args.Length <= index + 1)
                {
                    return result;
                }
                // The next token is a known key in any letter case, so gathering stops without
                // consuming it. If this happens on the first pass the value is the empty string;
                // for example, {"-sender","-id","7"} gives Sender = "" without throwing.
                if (dictionary.ContainsKey(args[index + 1]))
                {
                    return result;
                }
                else
                {
                    index++;
                    // Tokens are joined with single spaces, so a value the shell split apart, such
                    // as an unquoted path containing spaces, is rebuilt, but the original runs of
                    // whitespace between tokens are not restored.
                    if (!string.IsNullOrEmpty(result))
                    {
                        result += " ";
                    }
                    result += args[index];
                }
            }
            while (index < args.Length);
            return result;
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="arguments">Arguments</param>
        public ArgumentParser(string[] arguments)
        {
            #region Arguments parsing
            // The loop index is shared with _GetArgumentValue through ref. After a value is read,
            // i sits on the value's last token, and the for increment moves to the token after it.
            for (int i = 0; i < arguments.Length; i++)
            {
                string nextArgument = arguments[i];
                // Key matching here is exact and case-sensitive, unlike the case-insensitive stop
                // check in _GetArgumentValue. A differently cased key such as "-ID" still ends the
                // previous value, but it falls to default; its value token is then examined on the
                // next pass as a possible key and is ignored as well.
                switch (nextArgument)
                {
                    ///////////managment action
                    case "-action":
                        // An empty action value, as when -action is directly followed by another
                        // key, leaves Action at its previous value, which is the enum default when
                        // no action was set.
                        string actionStr = _GetArgumentValue(arguments, ref i);
                        if (string.IsNullOrEmpty(actionStr))
                        {
                            break;
                        }
                        // Action names are matched exactly and case-sensitively, and each
                        // recognised text selects the Actions member of the same name. For
                        // example, "saveTo" selects Actions.saveTo, while "SaveTo" or a
                        // multi-token value such as "saveTo x" matches nothing.
                        switch (actionStr)
                        {
                            case "parseFPK":
                                Action = Actions.parseFPK;
                                break;
                            case "saveTo":
                                Action = Actions.saveTo;
                                break;
                            case "saveReadReportTo":
                                Action = Actions.saveReadReportTo;
                                break;
                            case "saveDeliveryReportTo":
                                Action = Actions.saveDeliveryReportTo;
                                break;
                            case "dirAdd":
                                Action = Actions.dirAdd;
                                break;
                            case "dirDelete":
                                Action = Actions.dirDelete;
                                break;
                            case "addRouteItem":
                                Action = Actions.addRouteItem;
                                break;
                            case "getAbonentInfo":
                                Action = Actions.getAbonentInfo;
                                break;
                            case "getSMTPGateActive":
                                Action = Actions.getSMTPGateActive;
                                break;
                            case "createAddress":
                                Action = Actions.createAddress;
                                break;
                            case "getQueueFolderPath":
                                Action = Actions.getQueueFolderPath;
                                break;
                            case "getClientFolderPath":
                                Action = Actions.getClientFolderPath;
                                break;
                            case "getX400GateName":
                                Action = Actions.getX400GateName;
                                break;
                            case "getBoxFolderPath":
                                Action = Actions.getBoxFolderPath;
                                break;
                            case "getBadFolderPath":
                                Action = Actions.getBadFolderPath;
                                break;
                            case "getGalviNorVersion":
                                Action = Actions.getGalviNorVersion;
                                break;
                            case "getHostAddress":
                                Action = Actions.getHostAddress;
                                break;
                            case "getGalviNorPath":
                                Action = Actions.getGalviNorPath;
                                break;
                            case "getRouteFolderPath":
                                Action = Actions.getRouteFolderPath;
                                break;
                            case "constructFpkPath":
                                Action = Actions.constructFpkPath;
                                break;
                            case "getRoutList":
                                Action = Actions.getRoutList;
                                break;
                            case "deleteAccount":
                                Action = Actions.deleteAccount;
                                break;
                            case "checkDirectionIsLocked":
                                Action = Actions.checkDirectionIsLocked;
                                break;
                            case "dirGetByName":
                                Action = Actions.dirGetByName;
                                break; 
                            case "dirModify":
                                Action = Actions.dirModify;
                                break; 
                            case "getMessageForSend":
                                Action = Actions.getMessageForSend;
                                break; 
                            case "getMessageForSendBoxState":
                                Action = Actions.getMessageForSendBoxState;
                                break; 
                            case "reportSend":
                                Action = Actions.reportSend;
                                break; 
                            case "reportSendEx":
                                Action = Actions.reportSendEx;
                                break; 
                            case "newFpk":
                                Action = Actions.newFpk;
                                break;
                            case "unPack":
                                Action = Actions.unPack;
                                break;
                            case "fpkDestroyPlugins":
                                Action = Actions.fpkDestroyPlugins;
                                break;
                            case "iniParserParse":
                                Action = Actions.iniParserParse;
                                break;
                            // An unrecognised action name is ignored without an error, so Action
                            // keeps whatever it held before.
                            default:
                                break;
                        }
                        break;
                    case "-fpkPath":
                        // The value is stored as given; unlike -headersPath or -bodyFilePath, this
                        // path is not checked for existence.
                        FPKPath = _GetArgumentValue(arguments, ref i);
                        break;
                    case "-parsedFPKXmlFilePath":
                        ParsedFPKXmlFilePath = _GetArgumentValue(arguments, ref i);
                        break;
                    case "-boxesListFilePath":
                        // Like the other plain string keys, this stores the joined text, which is
                        // an empty string when the next token is itself a key.
                        BoxesListFilePath = _GetArgumentValue(arguments, ref i);
                        break;
                    case "-saveFlags":
                        SaveFlags = _GetArgumentValue(arguments, ref i);
                        break;
                    case "-copyFlags":
                        CopyFlags = _GetArgumentValue(arguments, ref i);
                        break;
                    case "-headersPath":
                        string headersPath = _GetArgumentValue(arguments, ref i);
                        // The path is kept only when File.Exists confirms an existing file, which
                        // rules out directories. An empty or missing path leaves HeadersPath
                        // unchanged, and it stays null if it was never set.
                        if (!string.IsNullOrEmpty(headersPath))
                        {
                            if ((File.Exists(headersPath)))
                            {
                                HeadersPath = headersPath;
                            }
                        }
                        break;
                    case "-sender":
                        Sender = _GetArgumentValue(arguments, ref i);
                        break;
                    case "-fpkType":
                        FPKType = _GetArgumentValue(arguments, ref i);
                        break;
                    case "-headers":
                        // The value is expected as name=value pairs separated by semicolons, for
                        // example "To=x;Cc=y".
                        string headersStr = _GetArgumentValue(arguments, ref i);
                        if (string.IsNullOrEmpty(headersStr))
                        {
                            break;
                        }
                        // The collection is created before any pair is checked, so a value such as
                        // ";;" yields an empty, non-null Headers, while an empty value leaves
                        // Headers null.
                        Headers = new NameValueCollection();
                        string[] headersArray = headersStr.Split(new char[] { ';' });
                        if (headersArray == null || headersArray.Length == 0)
                        {
                            break;
                        }
                        for (int i1 = 0; i1 < headersArray.Length; ++i1)
                        {
                            string headerStr = headersArray[i1];
                            // Empty segments, from doubled or trailing semicolons, are skipped.
                            if (string.IsNullOrEmpty(headerStr))
                            {
                                continue;
                            }
                            // Each segment must split into exactly two parts at '='. "a=1" adds
                            // the name a with the value 1, while "a" or "a=1=2" is dropped, so a
                            // header value cannot itself contain '='.
                            string[] headerArr = headerStr.Split(new char[] { '=' });
                            if (headerArr == null || headerArr.Length != 2)
                            {
                                continue;
                            }
                            // NameValueCollection.Add keeps duplicates, so "a=1;a=2" stores both
                            // values and Headers["a"] returns "1,2". Names and values are not
                            // trimmed, so "a=1; b=2" adds the name " b".
                            Headers.Add(headerArr[0], headerArr[1]);
                        }
                        break;
                    case "-senderName":
                        SenderName = _GetArgumentValue(arguments, ref i);
                        break;
                    case "-senderRepresenting":
                        SenderRepresenting = _GetArgumentValue(arguments, ref i);
                        break;
                    case "-senderRepresentingName":
                        SenderRepresentingName = _GetArgumentValue(arguments, ref i);
                        break;
                    case "-recipientDeclarativeFilePath":
                        // The value must name an existing XML file of recipients; an empty or
                        // missing path leaves DeclarativeRecipients unset, with no error.
                        string recipientStr = _GetArgumentValue(arguments, ref i);
                        if (string.IsNullOrEmpty(recipientStr))
                        {
                            break;
                        }
                        if ((!File.Exists(recipientStr)))
                        {
                            break;
                        }
                        Recipients declReceps = null;
                        try
                        {
                            // The file is opened with read and write access, so a file that can
                            // only be read makes Open throw. That exception, and any error from
                            // deserialization, is caught and discarded below, which leaves the
                            // property unset.
                            using (FileStream fileStream = File.Open(recipientStr, FileMode.Open, FileAccess.ReadWrite))
                            {
                                // The full namespace is spelled out because, inside this class,
                                // the simple name Recipients binds to the Recipients property
                                // rather than to the type.
                                declReceps = Dravodor.GalviNor.Provider.FPKProcessor.Recipients.Deserialize(fileStream);
                            }
                        }
                        catch
                        {
                        }
                        // Only a loaded object with a non-null DeclarativeRecipients array
                        // replaces the property; in any other case the previous value stays.
                        if (declReceps == null || declReceps.DeclarativeRecipients == null)
                        {
                            break;
                        }
                        DeclarativeRecipients = declReceps.DeclarativeRecipients;
                        break;
                    case "-recipientFilePath":
                        // This key follows the same rules as -recipientDeclarativeFilePath: empty
                        // or missing paths, open failures and deserialization failures are all
                        // ignored without error.
                        string recipientFilePath = _GetArgumentValue(arguments, ref i);
                        if (string.IsNullOrEmpty(recipientFilePath))
                        {
                            break;
                        }
                        if ((!File.Exists(recipientFilePath)))
                        {
                            break;
                        }
                        Recipients recepients = null;
                        try
                        {
                            using (FileStream fileStream = File.Open(recipientFilePath, FileMode.Open, FileAccess.ReadWrite))
                            {
                                recepients = Dravodor.GalviNor.Provider.FPKProcessor.Recipients.Deserialize(fileStream);
                            }
                        }
                        catch
                        {
                        }
                        // This case also reads the loaded object's DeclarativeRecipients member,
                        // the same member the declarative case uses, and stores that array in
                        // Recipients.
                        if (recepients == null || recepients.DeclarativeRecipients == null)
                        {
                            break;
                        }
                        Recipients = recepients.DeclarativeRecipients;
                        break;
                    case "-priority":
                        Priority = _GetArgumentValue(arguments, ref i);
                        break;
                    case "-subjectPath":
                        // Subject is cleared first, so an empty or missing subject file leaves an
                        // empty string rather than null, and it replaces any subject from an
                        // earlier -subjectPath.
                        Subject = string.Empty;
                        string subjectStr = _GetArgumentValue(arguments, ref i);
                        if (string.IsNullOrEmpty(subjectStr))
                        {
                            break;
                        }
                        if (!File.Exists(subjectStr))
                        {
                            break;
                        }
                        // Subject holds the file's whole text, not its path. ReadAllText honours a
                        // byte order mark and otherwise reads the file as UTF-8.
                        Subject = File.ReadAllText(subjectStr);
                        break;
                    case "-bodyFilePath":
                        string bodyFilePath = _GetArgumentValue(arguments, ref i);
                        if (string.IsNullOrEmpty(bodyFilePath))
                        {
                            break;
                        }
                        // BodyFilePath stores the path, not the file contents, and only when the
                        // file exists; otherwise it keeps its previous value.
                        if (!File.Exists(bodyFilePath))
                        {
                            break;
                        }
                        this.BodyFilePath = bodyFilePath;
                        break;
                    case "-bodyType":
                        BodyType = _GetArgumentValue(arguments, ref i);
                        break;
                    case "-bodyEncoding":
                        BodyEncoding = _GetArgumentValue(arguments, ref i);
                        break;
                    case "-id":
                        // The identifier is stored as joined text, with no format check.
                        ID = _GetArgumentValue(arguments, ref i);
                        break;
                    case "-attachmentFilesPath":
                        string attachmentFilesPath = _GetArgumentValue(arguments, ref i);
                        if (string.IsNullOrEmpty(attachmentFilesPath))
                        {
                            break;
                        }
                        // The same existence rule applies here: AttachmentFilesPath is set only
                        // for an existing file and otherwise keeps its previous value.
                        if (!File.Exists(attachmentFilesPath))
                        {
                            break;
                        }
                        AttachmentFilesPath = attachmentFilesPath;
                        break;
                    case "-deliveredReportRequested":
                        string deliveredReportRequestedStr = _GetArgumentValue(arguments, ref i);
                        if (string.IsNullOrEmpty(deliveredReportRequestedStr))
                        {
                            break;
                        }
                        bool deliveredReportRequested = false;
                        // bool.TryParse accepts only "True" or "False" in any letter case, with
                        // surrounding whitespace allowed. Values such as "1" or "yes" fail and
                        // leave the property as it was, false by default.
                        if (!bool.TryParse(deliveredReportRequestedStr, out deliveredReportRequested))
                        {
                            break;
                        }
                        this.DeliveredReportRequested = deliveredReportRequested;
                        break;
                    case "-readReportRequested":
                        string readReportRequestedStr = _GetArgumentValue(arguments, ref i);
                        if (string.IsNullOrEmpty(readReportRequestedStr))
                        {
                            break;
                        }
                        bool readReportRequested = false;
                        if (!bool.TryParse(readReportRequestedStr, out readReportRequested))
                        {
                            break;
                        }
                        this.ReadReportRequested = readReportRequested;
                        break;
                    case "-pollinbound":
                        string pollInbound = _GetArgumentValue(arguments, ref i);
                        // PollInbound follows the same parse rule; an empty or invalid value keeps
                        // the previous setting.
                        if (!String.IsNullOrEmpty(pollInbound))
                        {
                            bool pi;
                            if(bool.TryParse(pollInbound, out pi))
                            {
                                this.PollInbound = pi;
                            }
                        }
                        break;
                    case "-recipientReport":
                        string recipientReportStr = _GetArgumentValue(arguments, ref i);
                        if (string.IsNullOrEmpty(recipientReportStr))
                        {
                            break;
                        }
                        // Splitting on ';' keeps empty entries, so "a;;b" gives three items with
                        // an empty middle one, and spaces left from joined tokens stay inside the
                        // items.
                        string[] recipientsReport = recipientReportStr.Split(new char[] { ';' });
                        this.RecipientsReport = recipientsReport;
                        break;
                    case "-errorFilePath":
                        // The plain string keys from here on store the joined value as is, with no
                        // existence or format check on the paths.
                        ErrorFilePath = _GetArgumentValue(arguments, ref i);
                        break;
                    case "-temporaryDirectoryPath":
                        TemporaryDirectoryPath = _GetArgumentValue(arguments, ref i);
                        break;
                    case "-lastNameFilePath":
                        LastNameFilePath = _GetArgumentValue(arguments, ref i);
                        break;
                    case "-reportCode":
                        ReportCode = _GetArgumentValue(arguments, ref i);
                        break;
                    case "-reportCodeDescription":
                        ReportCodeDescription = _GetArgumentValue(arguments, ref i);
                        break;
                    case "-boxName":
                        // BoxName has a public setter, so code holding the parser can still
                        // replace what was parsed here.
                        BoxName = _GetArgumentValue(arguments, ref i);
                        break;
                    case "-isEnabled":
                        bool isEnabled = false;
                        // No empty check is needed, because bool.TryParse fails on an empty value,
                        // so IsEnabled keeps its previous value.
                        if (!bool.TryParse(_GetArgumentValue(arguments, ref i), out isEnabled))
                        {
                            break;
                        }
                        this.IsEnabled = isEnabled;
                        break;
                    case "-isCallEvenEmpty":
                        bool isCallEvenEmpty = false;
                        if (!bool.TryParse(_GetArgumentValue(arguments, ref i), out isCallEvenEmpty))
                        {
                            break;
                        }
                        this.IsCallEvenEmpty = isCallEvenEmpty;
                        break;
                    case "-isOnlyIncommimg":
                        bool isOnlyIncommimg = false;
                        if (!bool.TryParse(_GetArgumentValue(arguments, ref i), out isOnlyIncommimg))
                        {
                            break;
                        }
                        this.IsOnlyIncommimg = isOnlyIncommimg;
                        break;
                    case "-callInterval":
                       // CallInterval stays as text; no numeric parse is made here.
                       CallInterval = _GetArgumentValue(arguments, ref i);
                        break; 
                    case "-rpcInvokeCodeFilePath":
                        this.RPCInvokeCodeFilePath = _GetArgumentValue(arguments, ref i);
                        break;
                    case "-address":
                        this.Address = _GetArgumentValue(arguments, ref i);
                        break;
                    case "-accountPropertiesFilePath":
                        this.AccountPropertiesFilePath = _GetArgumentValue(arguments, ref i);
                        break;
                    case "-routeLevel":
                        string routeLevel = _GetArgumentValue(arguments, ref i);
                        // RouteLevel.C is the fallback. An empty or unrecognised value, or one in
                        // a different letter case such as "adMd", sets C and so overwrites any
                        // earlier -routeLevel.
                        RouteLevel routeLevelArg = RouteLevel.C;
                        if (!string.IsNullOrEmpty(routeLevel))
                        {
                            // Each level accepts its name or a numeric string alias, compared with
                            // culture-sensitive, case-sensitive CompareTo. The tests are
                            // independent ifs, but all the strings differ, so at most one matches;
                            // for example, "3" and "ORG" both select RouteLevel.ORG.
                            if (routeLevel.CompareTo("C") == 0 || routeLevel.CompareTo("0") == 0)
                            {
                                routeLevelArg = RouteLevel.C;
                            }
                            if (routeLevel.CompareTo("ADMD") == 0 || routeLevel.CompareTo("1") == 0)
                            {
                                routeLevelArg = RouteLevel.ADMD;
                            }
                            if (routeLevel.CompareTo("PRMD") == 0 || routeLevel.CompareTo("2") == 0)
                            {
                                routeLevelArg = RouteLevel.PRMD;
                            }
                            if (routeLevel.CompareTo("ORG") == 0 || routeLevel.CompareTo("3") == 0)
                            {
                                routeLevelArg = RouteLevel.ORG;
                            }
                            if (routeLevel.CompareTo("OU") == 0 || routeLevel.CompareTo("4") == 0)
                            {
                                routeLevelArg = RouteLevel.OU;
                            }
                            if (routeLevel.CompareTo("PN") == 0 || routeLevel.CompareTo("5") == 0)
                            {
                                routeLevelArg = RouteLevel.PN;
                            }
                            // The aliases after "5" are "111", "112", "113" and "115", so "114" or
                            // "6" matches nothing and falls back to C.
                            if (routeLevel.CompareTo("GetAbonentsSection") == 0 || routeLevel.CompareTo("111") == 0)
                            {
                                routeLevelArg = RouteLevel.GetAbonentsSection;
                            }
                            if (routeLevel.CompareTo("GetAllRouterList") == 0 || routeLevel.CompareTo("112") == 0)
                            {
                                routeLevelArg = RouteLevel.GetAllRouterList;
                            }
                            if (routeLevel.CompareTo("GetDirection") == 0 || routeLevel.CompareTo("113") == 0)
                            {
                                routeLevelArg = RouteLevel.GetDirection;
                            }
                            if (routeLevel.CompareTo("GetAbonentFields") == 0 || routeLevel.CompareTo("115") == 0)
                            {
                                routeLevelArg = RouteLevel.GetAbonentFields;
                            }
                        }
                        // Assignment is unconditional, unlike the TryParse cases, so every
                        // -routeLevel occurrence replaces the property.
                        RouteLevel = routeLevelArg;
                        break;
                    case "-routeModifier":
                        string routeModifier = _GetArgumentValue(arguments, ref i);
                        // Abonent is the fallback. Empty or unrecognised text sets Abonent and
                        // replaces any earlier -routeModifier value; for example, "2" or
                        // "Redirection" selects Redirection, and "0" selects Direction.
                        RouteModifier routeModifierArg = RouteModifier.Abonent;
                        if (!string.IsNullOrEmpty(routeModifier))
                        {
                            if (routeModifier.CompareTo("Direction") == 0 || routeModifier.CompareTo("0") == 0)
                            {
                                routeModifierArg = RouteModifier.Direction;
                            }
                            if (routeModifier.CompareTo("Abonent") == 0 || routeModifier.CompareTo("1") == 0)
                            {
                                routeModifierArg = RouteModifier.Abonent;
                            }
                            if (routeModifier.CompareTo("Redirection") == 0 || routeModifier.CompareTo("2") == 0)
                            {
                                routeModifierArg = RouteModifier.Redirection;
                            }
                        }
                        RouteModifier = routeModifierArg;
                        break;
                    case "-abonentInfoPath":
                        this.AbonentInfoPath = _GetArgumentValue(arguments, ref i);
                        break;
                    case "-configurationFilePath":
                        this.ConfigurationFilePath = _GetArgumentValue(arguments, ref i);
                        break;
                    case "-fpkFileName":
                        this.FPKFileName = _GetArgumentValue(arguments, ref i);
                        break;
                    case "-withoutAbonentParametrs":
                        this.WithoutAbonentParametrs = _GetArgumentValue(arguments, ref i);
                        break;
                    case "-routeListFilePath":
                        this.RouteListFilePath = _GetArgumentValue(arguments, ref i);
                        break;
                    case "-directoryInfoFilePath":
                        this.DirectoryInfoFilePath = _GetArgumentValue(arguments, ref i);
                        break;
                    case "-boxNameNew":
                        this.BoxNameNew = _GetArgumentValue(arguments, ref i);
                        break;
                    case "-locked":
                        bool lked = false;
                        // Locked follows the -isEnabled rule: an unparsable or empty value keeps
                        // the previous setting.
                        if (!bool.TryParse(_GetArgumentValue(arguments, ref i), out lked))
                        {
                            break;
                        }
                        this.Locked = lked;
                        break;
                    case "-apfName":
                        this.ApfName = _GetArgumentValue(arguments, ref i);
                        break;
                    case "-messageForSendFilePath":
                        this.MessageForSendFilePath = _GetArgumentValue(arguments, ref i);
                        break;
                    case "-reportSendReportCode":
                        string reportSendReportCodeStr = _GetArgumentValue(arguments, ref i);
                        // An empty value leaves ReportSendReportCodeArg unchanged, because this
                        // case has no fallback member as the route cases do.
                        if (string.IsNullOrEmpty(reportSendReportCodeStr))
                        {
                            break;
                        }
                        // Each code accepts its name or a numeric string alias, including "100"
                        // and the negative aliases "-1" to "-3"; unmatched text also leaves the
                        // property unchanged. Tokens such as "-1" are not in ArgsKeys, so
                        // _GetArgumentValue takes them as values; for example, "7" selects
                        // TCPAPF_ERRCRC.
                        if (reportSendReportCodeStr.CompareTo("TCPAPF_OK") == 0 || reportSendReportCodeStr.CompareTo("0") == 0)
                        {
                            this.ReportSendReportCodeArg = ReportSendReportCode.TCPAPF_OK;
                        }
                        if (reportSendReportCodeStr.CompareTo("TCPAPF_ERROPEN") == 0 || reportSendReportCodeStr.CompareTo("1") == 0)
                        {
                            this.ReportSendReportCodeArg = ReportSendReportCode.TCPAPF_ERROPEN;
                        }
                        if (reportSendReportCodeStr.CompareTo("TCPAPF_ERRREAD") == 0 || reportSendReportCodeStr.CompareTo("2") == 0)
                        {
                            this.ReportSendReportCodeArg = ReportSendReportCode.TCPAPF_ERRREAD;
                        }
                        if (reportSendReportCodeStr.CompareTo("TCPAPF_ERRWROPEN") == 0 || reportSendReportCodeStr.CompareTo("3") == 0)
                        {
                            this.ReportSendReportCodeArg = ReportSendReportCode.TCPAPF_ERRWROPEN;
                        }
                        if (reportSendReportCodeStr.CompareTo("TCPAPF_ERRWRWRITE") == 0 || reportSendReportCodeStr.CompareTo("4") == 0)
                        {
                            this.ReportSendReportCodeArg = ReportSendReportCode.TCPAPF_ERRWRWRITE;
                        }
                        if (reportSendReportCodeStr.CompareTo("TCPAPF_ERRWRRENAME") == 0 || reportSendReportCodeStr.CompareTo("5") == 0)
                        {
                            this.ReportSendReportCodeArg = ReportSendReportCode.TCPAPF_ERRWRRENAME;
                        }
                        if (reportSendReportCodeStr.CompareTo("TCPAPF_ERRBREAK") == 0 || reportSendReportCodeStr.CompareTo("6") == 0)
                        {
                            this.ReportSendReportCodeArg = ReportSendReportCode.TCPAPF_ERRBREAK;
                        }
                        if (reportSendReportCodeStr.CompareTo("TCPAPF_ERRCRC") == 0 || reportSendReportCodeStr.CompareTo("7") == 0)
                        {
                            this.ReportSendReportCodeArg = ReportSendReportCode.TCPAPF_ERRCRC;
                        }
                        if (reportSendReportCodeStr.CompareTo("TCPAPF_ERRWRREAD") == 0 || reportSendReportCodeStr.CompareTo("8") == 0)
                        {
                            this.ReportSendReportCodeArg = ReportSendReportCode.TCPAPF_ERRWRREAD;
                        }
                        if (reportSendReportCodeStr.CompareTo("TCPAPF_ERRPRI") == 0 || reportSendReportCodeStr.CompareTo("9") == 0)
                        {
                            this.ReportSendReportCodeArg = ReportSendReportCode.TCPAPF_ERRPRI;
                        }
                        if (reportSendReportCodeStr.CompareTo("TCPAPF_ERRDUBL") == 0 || reportSendReportCodeStr.CompareTo("10") == 0)
                        {
                            this.ReportSendReportCodeArg = ReportSendReportCode.TCPAPF_ERRDUBL;
                        }
                        if (reportSendReportCodeStr.CompareTo("TCPAPF_ERRNODUBL") == 0 || reportSendReportCodeStr.CompareTo("11") == 0)
                        {
                            this.ReportSendReportCodeArg = ReportSendReportCode.TCPAPF_ERRNODUBL;
                        }
                        if (reportSendReportCodeStr.CompareTo("TCPAPF_DISCON") == 0 || reportSendReportCodeStr.CompareTo("100") == 0)
                        {
                            this.ReportSendReportCodeArg = ReportSendReportCode.TCPAPF_DISCON;
                        }
                        if (reportSendReportCodeStr.CompareTo("TCPAPF_LASYTOWORK") == 0 || reportSendReportCodeStr.CompareTo("-1") == 0)
                        {
                            this.ReportSendReportCodeArg = ReportSendReportCode.TCPAPF_LASYTOWORK;
                        }
                        if (reportSendReportCodeStr.CompareTo("TCPAPF_FILENOTFOUND") == 0 || reportSendReportCodeStr.CompareTo("-2") == 0)
                        {
                            this.ReportSendReportCodeArg = ReportSendReportCode.TCPAPF_FILENOTFOUND;
                        }
                        if (reportSendReportCodeStr.CompareTo("TCPAPF_INITIALFIXQUEUE") == 0 || reportSendReportCodeStr.CompareTo("-3") == 0)
                        {
                            this.ReportSendReportCodeArg = ReportSendReportCode.TCPAPF_INITIALFIXQUEUE;
                        }
                        break;
                    case "-fpkFileNames":
                        string fpkFileNamesStr = _GetArgumentValue(arguments, ref i);
                        if (string.IsNullOrEmpty(fpkFileNamesStr))
                        {
                            break;
                        }
                        // Names are separated by semicolons. Empty entries are kept, and spaces
                        // from shell-split tokens stay inside the names, so "a.fpk; b.fpk" gives "
                        // b.fpk".
                        this.FpkFileNames = fpkFileNamesStr.Split(new char[] { ';' });                        
                        break;
                    case "-fileSize":
                        string fileSizeStr = _GetArgumentValue(arguments, ref i);
                        // FileSize is reset to 0 before parsing, so an empty, non-numeric or
                        // out-of-range value beyond int ends as 0, even if an earlier -fileSize
                        // had set it.
                        this.FileSize = 0;
                        int fileSize = 0;
                        if (string.IsNullOrEmpty(fileSizeStr))
                        {
                            break;
                        }
                        if (!int.TryParse(fileSizeStr, out fileSize))
                        {
                            break;
                        }
                        this.FileSize = fileSize;
                        break;
                    case "-inDir":
                        this.InDir = _GetArgumentValue(arguments, ref i);
                        break;                    
                    case "-outDir":
                        this.OutDir = _GetArgumentValue(arguments, ref i);
                        break;
                    case "-fpkCrypted":
                        // FPKCrypted is reset to false first, so an invalid value clears it,
                        // unlike -isEnabled, which keeps the earlier value.
                        this.FPKCrypted = false;
                        bool cr = false;
                        if (!bool.TryParse(_GetArgumentValue(arguments, ref i), out cr))
                        {
                            break;
                        }
                        this.FPKCrypted = cr;
                        break;
                    case "-isUseLongFileNames":
                        // The integer flags from here on share this pattern: reset to 0, then set
                        // only when int.TryParse succeeds. For example, "1" gives 1, while "yes"
                        // or an empty value gives 0.
                        this.IsUseLongFileNames = 0;
                        int isUseLongFileNames = 0;
                        if (!int.TryParse(_GetArgumentValue(arguments, ref i), out isUseLongFileNames))
                        {
                            break;
                        }
                        this.IsUseLongFileNames = isUseLongFileNames;
                        break;
                    case "-isAnalyzePlugin":
                        this.IsAnalyzePlugin = 0;
                        int isAnalyzePlugin = 0;
                        if (!int.TryParse(_GetArgumentValue(arguments, ref i), out isAnalyzePlugin))
                        {
                            break;
                        }
                        this.IsAnalyzePlugin = isAnalyzePlugin;
                        break;
                    case "-ifPlgNotFoundSkipPluginsSupport":
                        this.IfPlgNotFoundSkipPluginsSupport = 0;
                        int ifPlgNotFoundSkipPluginsSupport = 0;
                        if (!int.TryParse(_GetArgumentValue(arguments, ref i), out ifPlgNotFoundSkipPluginsSupport))
                        {
                            break;
                        }
                        this.IfPlgNotFoundSkipPluginsSupport = ifPlgNotFoundSkipPluginsSupport;
                        break;
                    case "-closeFPK":
                        this.CloseFPK = 0;
                        int closeFPK = 0;
                        if (!int.TryParse(_GetArgumentValue(arguments, ref i), out closeFPK))
                        {
                            break;
                        }
                        this.CloseFPK = closeFPK;
                        break;
                    case "-canShowDlg":
                        this.CanShowDlg = 0;
                        int canShowDlg = 0;
                        if (!int.TryParse(_GetArgumentValue(arguments, ref i), out canShowDlg))
                        {
                            break;
                        }
                        this.CanShowDlg = canShowDlg;
                        break;
                    case "-profileName":
                        this.ProfileName = _GetArgumentValue(arguments, ref i);
                        break;
                    case "-hWnd":
                        // HWnd is reset to 0 first. uint.TryParse with default styles rejects
                        // negative and hexadecimal text, so "-5" or "0x1A" leave HWnd at 0.
                        this.HWnd = 0;
                        uint hWnd = 0;
                        if (!uint.TryParse(_GetArgumentValue(arguments, ref i), out hWnd))
                        {
                            break;
                        }
                        this.HWnd = hWnd;
                        break;
                    case "-defaultSection":
                        this.DefaultSection = _GetArgumentValue(arguments, ref i);
                        break;
                    case "-abonentsIniPath":
                        // AbonentsIniPath, like DefaultSection, is stored as text without a file
                        // check.
                        this.AbonentsIniPath = _GetArgumentValue(arguments, ref i);
                        break;
                    // Unknown tokens, including stray value tokens after a differently cased key,
                    // are skipped one at a time without an error.
                    default:
                        break;
                }
            }
            #endregion
        }
    }

}
