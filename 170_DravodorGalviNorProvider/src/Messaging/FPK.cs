/*
 * Wraps a message envelope that an external processor reads and writes, exchanging data with it
 * only through command-line arguments and files in temporary folders. The path constructor runs
 * the processor with the parseFPK action, then deserializes the result XML it leaves behind into
 * headers, a body file reference, attachments, recipients, times and report flags, or turns the
 * error XML it leaves into an exception. SaveTo and the two report savers go the other way: they
 * write headers, body, subject, recipients and attachments to fresh temporary files, pass those
 * paths plus escaped text values to the processor, and read back a small file that names the saved
 * result. The temporary folder paths are shared instance state: each save replaces the folders it
 * uses, and Dispose deletes all of them.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Dravodor.TemplateLibrary;
using Dravodor.TemplateLibrary.IO;
using Dravodor.GalviNor.Provider.FPKProcessor;

using System.Collections.Specialized;
using System.Collections.Generic;

namespace Dravodor.GalviNor.Provider.Messaging
{
    /// <summary>
    /// FPK format.
    /// </summary>
    public class FPK : IDisposable
    {
        #region Classes

        /// <summary>
        /// Attachment data
        /// </summary>
        public class FPKAttachmentData
        {
            /// <summary>
            /// Path of the attachment's file; when the loaded data has no FileName, the file-name
            /// part of this path is used instead.
            /// </summary>
            public string FullFileName { get; set; }

            /// <summary>
            /// File name.
            /// </summary>
            public string FileName { get; set; }

            /// <summary>
            /// Content-ID.
            /// </summary>
            public string ContentId { get; set; }

            /// <summary>
            /// Null when the loaded data has no position; otherwise parsed as an integer on load
            /// and written back as its decimal text on save.
            /// </summary>
            public int? RenderingPosition { get; set; }

            /// <summary>
            /// MIME ContentType.
            /// </summary>
            public string MediaType { get; set; }

            /// <summary>
            /// Only written out by _PrepareAttachments; loading never assigns it, so attachments
            /// read from a file start as false.
            /// </summary>
            public bool Hidden { get; set; }
        }
        #endregion //Classes

        #region Constants

        private static class AttachmentFields
        {
            public static string FileName = ".AFN";
            public static string ContentType = ".ACT";
            public static string ContentId = ".ACID";
            public static string RenderingPosition = ".ARPOS";
        }
        #endregion //Constants
        #region Fields

        /// <summary>
        /// Raw object deserialized from the processor's result XML; it stays null for an instance
        /// built with the parameterless constructor and is reset to null at the start of each load.
        /// </summary>
        protected Dravodor.GalviNor.Provider.FPKProcessor.FPK _SerializedFPK = null;
        /// <summary>
        /// Filled by _LoadAttachments and returned as the same list by AttachedFiles, so callers
        /// add or remove attachments by editing it before saving.
        /// </summary>
        private List<FPKAttachmentData> _AttachedFiles = new List<FPKAttachmentData>();
        #endregion //Fields
        #region Constructors
        /// <summary>
        /// Temporary folder paths: each is null until a load or save creates it, is replaced by a
        /// new folder after the old one is deleted, and is removed by Dispose;
        /// CleanupTemporaryFiles ignores null, so folders never created are skipped.
        /// </summary>
        private string _AttachmentDirectoryPath;
        private string _LastNameDirectoryPath;
        private string _RecipientDeclarativeDirectoryPath;
        private string _RecipientDirectoryPath;
        private string _BodyDirectoryPath;
        private string _TemporaryDirectoryPath;
        /// <summary>
        /// Holds a folder created by TempFolder.CreateTempFolder, and the processor's result.xml
        /// goes inside it; _ErrorFilePath follows the same pattern.
        /// </summary>
        private string _ParsedFPKXmlFilePath;
        private string _ErrorFilePath;
        private string _HeaderDirectoryPath;
        private string _SubjectDirectoryPath;
        /// <summary>
        /// DateTime.MinValue means no delivery time was parsed; it stays so when the loaded value
        /// is absent or contains no comma.
        /// </summary>
        private DateTime _DeliveryTime = DateTime.MinValue;
        /// <summary>
        /// Defaults to the current UTC time for a new envelope; loading always overwrites it, since
        /// TryParseTimeString receives it as an out argument.
        /// </summary>
        private DateTime _CreationTime = DateTime.UtcNow;
        private DateTime _OriginalMessageCreationTime = DateTime.MinValue;
        private bool _ReadReportRequested;
        private bool _DeliveredReportRequested;
        /// <summary>
        /// Loading resets this to Message and keeps that value for any unrecognised type string.
        /// </summary>
        private FPKType _FPKType = FPKType.Message;
        private string _ID;
        private FPKPriority _Priority;
        /// <summary>
        /// Body stream owned by this instance: opened lazily from _BodyFilePath by the BodyStream
        /// getter and released when the body is replaced or the instance is disposed.
        /// </summary>
        private Stream _BodyStream;
        /// <summary>
        /// Path of the body file produced by the processor on load; only the Body and BodyStream
        /// getters read from it.
        /// </summary>
        private string _BodyFilePath;
        /// <summary>
        /// Body text set by a caller or read from _BodyFilePath; _PrepareBody checks this field,
        /// not the Body property, so a loaded body that was never read through Body is saved from
        /// BodyStream instead.
        /// </summary>
        private string _Body;
        /// <summary>
        /// Set once the body text is read from file or assigned, so the file is read at most once
        /// and assigned text is not replaced by file content.
        /// </summary>
        private bool _BodyLoaded;
        /// <summary>
        /// Created by _LoadHeaders or lazily by the Headers getter; a key may carry several values.
        /// </summary>
        private NameValueCollection _Headers;
        private RecipientReportInfoCollection _RecipientReportInfos = new RecipientReportInfoCollection();

        /// <summary>
        /// Recipients with an explicit RecipientType; on save they are sorted into the recipient
        /// file and excluded from the declarative one. Loading does not fill this collection.
        /// </summary>
        private Dravodor.InternetMail.Mail.MailAddressCollection _Recipients = new Dravodor.InternetMail.Mail.MailAddressCollection();

        /// <summary>
        /// 'TO' list.
        /// </summary>
        private Dravodor.InternetMail.Mail.MailAddressCollection _To = new Dravodor.InternetMail.Mail.MailAddressCollection();

        /// <summary>
        /// 'Carbon-copy' list.
        /// </summary>
        private Dravodor.InternetMail.Mail.MailAddressCollection _CC = new Dravodor.InternetMail.Mail.MailAddressCollection();

        /// <summary>
        /// 'Blind carbon copy' list.
        /// </summary>
        private Dravodor.InternetMail.Mail.MailAddressCollection _BCC = new Dravodor.InternetMail.Mail.MailAddressCollection();

        /// <summary>
        /// Set from the loaded BodyType string; an unknown string leaves it at its current value,
        /// which is None for a fresh instance.
        /// </summary>
        private BodyTypes _BodyType = BodyTypes.None;
        /// <summary>
        /// Initializes a new instance of the FPK class
        /// </summary>
        public FPK()
        {
        }

        /// <summary>
        /// Initializes a new instance of the FPK class
        /// </summary>
        /// <param name="fileFullPath">Full path to load file</param>
        public FPK(string fileFullPath)
        {
            FileFullPath = fileFullPath;

            // Three fresh temporary folders receive the processor's output: result.xml on success,
            // an error result.xml on failure, and any working files in the temporary directory.
            _ParsedFPKXmlFilePath = TempFolder.CreateTempFolder("Dravodor-On-Line", "FM_PARSED_FPK");
            _ErrorFilePath = TempFolder.CreateTempFolder("Dravodor-On-Line", "FM_ERROR_PARSED_FPK");
            _TemporaryDirectoryPath = TempFolder.CreateTempFolder("Dravodor-On-Line", "FM_FPK");

            string parsedFPKXmlFilePath = Path.Combine(_ParsedFPKXmlFilePath, "result.xml");
            string errorFilePath = Path.Combine(_ErrorFilePath, "result.xml");

            // The processor is only told where to write; this code learns the outcome solely by
            // checking afterwards which of the two result files exists.
            ProcessorStarter processorStarter = new ProcessorStarter();
            processorStarter.ProcessStart(string.Format("-action {0} -fpkPath \"{1}\" -parsedFPKXmlFilePath \"{2}\" -temporaryDirectoryPath \"{3}\" -errorFilePath \"{4}\""
                , "parseFPK"
                , _EscapeArgument(fileFullPath)
                , parsedFPKXmlFilePath
                , _TemporaryDirectoryPath
                , errorFilePath
                ));

            // A result file wins over an error file, so the error file is read only when
            // result.xml is missing; when neither exists the constructor throws.
            if (File.Exists(parsedFPKXmlFilePath))
            {
                _InternalLoadFrom(parsedFPKXmlFilePath);                
            }
            else if (File.Exists(errorFilePath))
            {
                Error processorError = null;
                // The error file is opened with ReadWrite sharing so it can be read while another
                // handle still has it open.
                using (var stream = File.Open(errorFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    processorError = Error.Deserialize(stream);                    
                }

                // If the error XML cannot be deserialized, its raw text becomes the exception
                // message.
                if (processorError == null)
                {
                    throw new ApplicationException(File.ReadAllText(errorFilePath));
                }
                else if (processorError.Code == null)
                {
                    // Without a code, the first non-empty of Message and ExMessage becomes the
                    // message, falling back to the raw file text.
                    if (!string.IsNullOrEmpty(processorError.Message))
                    {
                        throw new ApplicationException(processorError.Message);
                    }
                    else if (!string.IsNullOrEmpty(processorError.ExMessage))
                    {
                        throw new ApplicationException(processorError.ExMessage);
                    }
                    else
                    {
                        throw new ApplicationException(File.ReadAllText(errorFilePath));
                    }
                }
                else
                {
                    // A code that is present but not an integer leaves errorCode at -1 after the
                    // failed TryParse, and the message is then thrown as an ApplicationException.
                    int errorCode = -1;
                    // Int32.TryParse sets errorCode to 0 when the code is not an integer, so such
                    // a code reaches the FPKException branch with code 0; an empty code skips
                    // parsing and keeps -1, and so does a code that parses to -1, both ending in
                    // ApplicationException.
                    if (!string.IsNullOrEmpty(processorError.Code))
                    {
                        Int32.TryParse(processorError.Code, out errorCode);
                    }

                    if (errorCode != -1)
                    {
                        // An integer code other than -1 yields an FPKException carrying that code
                        // and the processor's message.
                        throw new FPKException(processorError.Message, errorCode);
                    }
                    else
                    {
                        // Here the message falls back to the raw file text when the processor gave
                        // none.
                        throw new ApplicationException(string.IsNullOrEmpty(processorError.Message) ? File.ReadAllText(errorFilePath) : processorError.Message);
                    }
                }

            }
            else
            {
                throw new ApplicationException("Result file not exist. Error file not exist!!!");
            }



        }
        /// <summary>
        /// Reads the processor's result XML and copies its values into this instance's fields and
        /// properties, with recipient collection last. The file is opened with write access and no
        /// sharing, so opening fails while another handle holds it. If deserialization yields null,
        /// every field except _SerializedFPK keeps its previous value.
        /// </summary>
        protected void _InternalLoadFrom(string parsedFPKXmlFilePath)
        {
            _SerializedFPK = null;

            using (var stream = File.Open(parsedFPKXmlFilePath, FileMode.Open, FileAccess.ReadWrite))
            {
                _SerializedFPK = Dravodor.GalviNor.Provider.FPKProcessor.FPK.Deserialize(stream);
            }


            if (_SerializedFPK != null)
            {
                // Only the path is kept here; body text and stream are read from it later on
                // demand.
                _BodyFilePath = _SerializedFPK.BodyFilePath;
                if (!string.IsNullOrEmpty(_SerializedFPK.BodyType))
                {
                    // Matched case-sensitively; strings other than these four leave _BodyType
                    // unchanged.
                    switch (_SerializedFPK.BodyType)
                    {
                        case "Win1251":
                            _BodyType = BodyTypes.Win1251;
                            break;
                        case "Rtf":
                            _BodyType = BodyTypes.Rtf;
                            break;
                        case "Html":
                            _BodyType = BodyTypes.Html;
                            break;
                        case "None":
                            _BodyType = BodyTypes.None;
                            break;
                    }
                }


                // Attachments are appended to the existing _AttachedFiles list rather than
                // replacing it.
                this._LoadAttachments(_SerializedFPK);

                this._LoadHeaders(_SerializedFPK);

                _ID = _SerializedFPK.ID;

                {

                    _Priority = Converters.PriorityFromString(_SerializedFPK.Priority);
                }

                this._LoadFPKType(_SerializedFPK);

                this._LoadBodyEncoding(_SerializedFPK);

                _ReadReportRequested = _SerializedFPK.ReadReportRequested;

                _DeliveredReportRequested = _SerializedFPK.DeliveredReportRequested;

                this._LoadRecipientReportInfos(_SerializedFPK);

                // Sender, subject and the representing values are copied as they are, null
                // included.
                this.Sender = _SerializedFPK.Sender;

                this.Subject = _SerializedFPK.Subject;

                this.SenderName = _SerializedFPK.SenderName;

                this.SenderRepresenting = _SerializedFPK.SenderRepresenting;

                this.SenderRepresentingName = _SerializedFPK.SenderRepresentingName;

                // Both time fields are assigned by these calls whatever the parse result, because
                // they are passed as out arguments.
                Converters.TryParseTimeString(_SerializedFPK.CreationTime, DateTimeKind.Local, out _CreationTime);

                Converters.TryParseTimeString(_SerializedFPK.OriginalMessageCreationTime, DateTimeKind.Local, out _OriginalMessageCreationTime);




                // Only the text after the first comma of the stored delivery time is parsed; for a
                // value of the form "p,t" the part t is parsed and, if that succeeds, converted to
                // local time.
                if (_SerializedFPK.DeliveryTime != null)
                {
                    int commaIndex = _SerializedFPK.DeliveryTime.IndexOf(',');

                    if (commaIndex != -1)
                    {
                        string absoluteTime = _SerializedFPK.DeliveryTime.Substring(commaIndex + 1);
                        if (Converters.TryParseTimeString(absoluteTime, DateTimeKind.Local, out _DeliveryTime))
                        {
                            // ToLocalTime leaves a value whose Kind is already Local unchanged and
                            // treats Utc and Unspecified values as UTC.
                            _DeliveryTime = _DeliveryTime.ToLocalTime();
                        }
                    }
                }

                

                // Lookups from the raw recipient string to its display name and to its address
                // type; a repeated address keeps its last entry, and a null address makes the
                // indexer throw ArgumentNullException.
                var addressToDisplayNames = new Dictionary<string, string>();
                var addressToTypes = new Dictionary<string, string>();

                if (_SerializedFPK.AddressToDisplayNames != null)
                {
                    for (int index = 0; index < _SerializedFPK.AddressToDisplayNames.Length; index++)
                    {
                        addressToDisplayNames[_SerializedFPK.AddressToDisplayNames[index].Address] = _SerializedFPK.AddressToDisplayNames[index].Name;

                    }
                }

                if (_SerializedFPK.AddressToTypes != null)
                {
                    for (int index = 0; index < _SerializedFPK.AddressToTypes.Length; index++)
                    {
                        addressToTypes[_SerializedFPK.AddressToTypes[index].Address] = _SerializedFPK.AddressToTypes[index].Type;

                    }
                }

                // Runs last because it needs both lookups; loaded recipients land in To, CC and
                // BCC, never in Recipients.
                this._CollectRecipients(_SerializedFPK, addressToDisplayNames, addressToTypes);


            }

        }
        /// <summary>
        /// Deletes a folder with all its content and ignores every failure, including a missing
        /// folder or files still in use, so callers cannot tell whether the delete happened; a null
        /// or empty path does nothing.
        /// </summary>
        public static void CleanupTemporaryFiles(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return;
            }

            try
            {
                Directory.Delete(path, true);

            }
            catch
            { }
        }

        /// <summary>
        /// Loads attachments from xml.
        /// </summary>
        /// <param name="fpk">Deserialized xml object.</param>
        private void _LoadAttachments(Dravodor.GalviNor.Provider.FPKProcessor.FPK fpk)
        {
            // Encrypted or signed content yields no attachment entries at all.
            if (fpk.IsEncrypted || fpk.IsDigitallySigned)
            {
                return;
            }

            if (fpk.Files == null)
            {
                return;
            }

            // Entries are appended in the order the file lists them.
            for (int index = 0; index < fpk.Files.Length; index++)
            {
                FPKAttachmentData attachment = new FPKAttachmentData();
                attachment.FileName = fpk.Files[index].FileName;
                attachment.MediaType = fpk.Files[index].MediaType;
                attachment.FullFileName = fpk.Files[index].FullFileName;
                if (string.IsNullOrEmpty(attachment.FileName))
                {
                    // Path.GetFileName returns the part after the last directory separator, so a
                    // FullFileName of dir\a.txt gives a.txt, and a null FullFileName gives null.
                    attachment.FileName = Path.GetFileName(attachment.FullFileName);
                }
                attachment.ContentId = fpk.Files[index].ContentId;
                if (!string.IsNullOrEmpty(fpk.Files[index].RenderingPosition))
                {
                    // int.Parse throws FormatException or OverflowException on a non-numeric or
                    // out-of-range value, which ends the load and escapes the constructor.
                    attachment.RenderingPosition = int.Parse(fpk.Files[index].RenderingPosition);
                }

                _AttachedFiles.Add(attachment);

            }
        }

        /// <summary>
        /// Loads headers from xml.
        /// </summary>
        /// <param name="fpk">Deserialized xml object.</param>
        private void _LoadHeaders(Dravodor.GalviNor.Provider.FPKProcessor.FPK fpk)
        {
            // A fresh collection replaces any earlier headers even when the XML holds none.
            _Headers = new NameValueCollection();
            if (fpk.Headers == null)
            {
                return;
            }

            for (int index = 0; index < fpk.Headers.Length; index++)
            {
                // NameValueCollection.Add keeps a repeated key as several values under one key,
                // and _PrepareHeaders later writes one pair per value.
                _Headers.Add(fpk.Headers[index].Key, fpk.Headers[index].Value);
            }

        }

        /// <summary>
        /// Loads FPKType from xml.
        /// </summary>
        /// <param name="fpk">Deserialized xml object.</param>
        private void _LoadFPKType(Dravodor.GalviNor.Provider.FPKProcessor.FPK fpk)
        {
            // The default set before the switch is what remains for a null or unknown type string.
            _FPKType = FPKType.Message; // default
            switch (fpk.Type)
            {
                case "Message":
                    {
                        this._FPKType = FPKType.Message;
                        return;
                    }
                case "ReadReport":
                    {
                        this._FPKType = FPKType.ReadReport;
                        return;
                    }
                case "NonReadReport":
                    {
                        this._FPKType = FPKType.NonReadReport;
                        return;
                    }
                case "DeliveryReport":
                    {
                        this._FPKType = FPKType.DeliveryReport;
                        return;
                    }
                case "NonDeliveryReport":
                    {
                        this._FPKType = FPKType.NonDeliveryReport;
                        return;
                    }

                case "AddressBook":
                    {
                        this._FPKType = FPKType.AddressBook;
                        return;
                    }

            }
        }

        /// <summary>
        /// Loads BodyEncoding from xml.
        /// </summary>
        /// <param name="fpk">Deserialized xml object.</param>
        private void _LoadBodyEncoding(Dravodor.GalviNor.Provider.FPKProcessor.FPK fpk)
        {
            this.BodyEncoding = null;
            // A code page of 0 means no encoding was stored and leaves BodyEncoding null; any
            // other value goes to Encoding.GetEncoding, which throws for a code page the runtime
            // does not support.
            if (fpk.BodyEncoding != 0)
            {
                this.BodyEncoding = Encoding.GetEncoding(fpk.BodyEncoding);
            }
        }

        /// <summary>
        /// Loads _RecipientReportInfos from xml.
        /// </summary>
        /// <param name="fpk">Deserialized xml object.</param>
        private void _LoadRecipientReportInfos(Dravodor.GalviNor.Provider.FPKProcessor.FPK fpk)
        {
            // Report entries are appended to the existing collection; a null array adds nothing.
            if (fpk.RecipientReports == null)
            {
                return;
            }


            for (int index = 0; index < fpk.RecipientReports.Length; index++)
            {
                _RecipientReportInfos.Add(new RecipientReportInfo(fpk.RecipientReports[index]));
            }
        }

        /// <summary>
        /// Collects recipents from all recipent fields in one list 
        /// and sorts them into their typed lists.
        /// </summary>
        /// <param name="fpk">Deserialized xml object.</param>
        /// <param name="addressesToDisplayNames">Recipients x400 address to display name.</param>
        private void _CollectRecipients(Dravodor.GalviNor.Provider.FPKProcessor.FPK fpk, Dictionary<string, string> addressesToDisplayNames, Dictionary<string, string> addressToTypes)
        {
            if (fpk.Recipients == null)
            {
                return;
            }

            for (int index = 0; index < fpk.Recipients.Length; index++)
            {
                // The raw recipient string is parsed once for its address, recipient type and
                // fallback address type.
                var parsedAddress = Converters.LoadExtendedMailAddressFromX400(fpk.Recipients[index]);

                string displayName = null;
                // Both lookups use the raw string as key, so a missing entry leaves displayName or
                // addressType null.
                addressesToDisplayNames.TryGetValue(fpk.Recipients[index], out displayName);

                string addressType = null;
                addressToTypes.TryGetValue(fpk.Recipients[index], out addressType);
                // An explicit type from the lookup takes precedence over the one parsed from the
                // string.
                if (string.IsNullOrEmpty(addressType))
                {
                    addressType = parsedAddress.AddressType;
                }


                // Recipients whose type is not To, CC or Bcc are dropped.
                switch (parsedAddress.RecipientType)
                {
                    case Dravodor.JalmeZo.Messaging.MailMessageAdapting.RecipientType.To:
                        {
                            this._To.Add(new Dravodor.JalmeZo.Messaging.MailMessageAdapting.ExtendedMailAddress(parsedAddress.Address, addressType, displayName));
                            continue;
                        }
                    case Dravodor.JalmeZo.Messaging.MailMessageAdapting.RecipientType.CC:
                        {
                            this._CC.Add(new Dravodor.JalmeZo.Messaging.MailMessageAdapting.ExtendedMailAddress(parsedAddress.Address, addressType, displayName));
                            continue;
                        }
                    case Dravodor.JalmeZo.Messaging.MailMessageAdapting.RecipientType.Bcc:
                        {
                            this._BCC.Add(new Dravodor.JalmeZo.Messaging.MailMessageAdapting.ExtendedMailAddress(parsedAddress.Address, addressType, displayName));
                            continue;
                        }
                }
            }
        }
        #endregion //Constructors

        #region Properties
        /// <summary>
        /// Returns the live list, not a copy.
        /// </summary>
        public System.Collections.Generic.List<FPKAttachmentData> AttachedFiles
        {
            get
            {
                return _AttachedFiles;
            }
        }
        /// <summary>
        /// Gets or sets path to file, defines current loaded message.
        /// </summary>
        public string FileFullPath { get; set; }

        /// <summary>
        /// Gets of sets encryption mark.
        /// </summary>
        public bool IsEncrypted { get; set; }

        /// <summary>
        /// Gets of sets digital signature mark.
        /// </summary>
        public bool IsDigitallySigned { get; set; }

        /// <summary>
        /// Live collection; _PrepareRecipientReport joins its entries on save.
        /// </summary>
        public RecipientReportInfoCollection RecipientReportInfos
        {
            get
            {
                return _RecipientReportInfos;
            }
        }

        /// <summary>
        /// Sent to the processor as its code page number; null sends an empty value.
        /// </summary>
        public Encoding BodyEncoding { get; set; }


        /// <summary>
        /// Loaded from the file and sent back on save as True or False.
        /// </summary>
        public bool ReadReportRequested
        {
            get
            {
                return _ReadReportRequested;
            }
            set
            {
                _ReadReportRequested = value;
            }
        }

        public bool DeliveredReportRequested
        {
            get
            {
                return _DeliveredReportRequested;
            }
            set
            {
                _DeliveredReportRequested = value;
            }
        }


        /// <summary>
        /// Changing the type also changes IsReport and IsAddressBook, which derive from it.
        /// </summary>
        public FPKType Type
        {
            get
            {
                return _FPKType;
            }
            set
            {
                _FPKType = value;
            }
        }

        public DateTime DeliveryTime
        {
            get
            {
                return _DeliveryTime;
            }
            set
            {
                _DeliveryTime = value;
            }
        }

        public DateTime CreationTime
        {
            get
            {
                return _CreationTime;
            }
            set
            {
                _CreationTime = value;
            }
        }

        public DateTime OriginalMessageCreationTime
        {
            get
            {
                return _OriginalMessageCreationTime;
            }
            set
            {
                _OriginalMessageCreationTime = value;
            }
        }

        /// <summary>
        /// Replaced by the ID read back from the processor after a successful SaveTo.
        /// </summary>
        public string ID
        {
            get
            {
                return _ID;
            }
            set
            {
                _ID = value;
            }
        }

        /// <summary>
        /// Sent to the processor by its enum name.
        /// </summary>
        public FPKPriority Priority
        {
            get
            {
                return _Priority;
            }
            set
            {
                _Priority = value;
            }
        }
        #endregion //Properties

        #region Methods

        /// <summary>
        /// Escapes a value placed inside a quoted command line argument.
        /// </summary>
        /// <param name="value">Value to escape</param>
        /// <returns>Escaped value</returns>
        private static string _EscapeArgument(string value)
        {
            // Null and empty both become an empty string, so callers may pass null.
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }

            // Each run of backslashes before a double quote is doubled and the quote gets its own
            // backslash, following the usual Windows rule for quoted arguments: a"b becomes a\"b,
            // and a\"b becomes a\\\"b.
            string escaped = Regex.Replace(value, @"(\\*)""", @"$1$1\""");
            // Trailing backslashes are doubled so they do not escape the closing quote added by
            // the caller's format string: C:\dir\ becomes C:\dir\\.
            return Regex.Replace(escaped, @"(\\+)$", "$1$1");
        }

        /// <summary>
        /// Save this envelope to indicated path.
        /// </summary>
        /// <param name="path">Path to place FPK</param>
        /// <returns>Full path to FPK</returns>
        public string SaveTo(string path)
        {
            // Saves with no flags and no headers file.
            return SaveTo(path, SaveFlags.None, CopyFlags.None);
        }

        /// <summary>
        /// Save this envelope to indicated path.
        /// </summary>
        /// <param name="path">Path to place FPK</param>
        /// <param name="headersFilePath">Path to headers file</param>
        /// <returns>Full path to FPK</returns>
        public string SaveTo(string path, string headersFilePath)
        {
            return SaveTo(path, SaveFlags.None, CopyFlags.None, headersFilePath);
        }

        /// <summary>
        /// Save this envelope to indicated path.
        /// </summary>
        /// <param name="path">Path to place FPK</param>
        /// <param name="flags">Save flags</param>
        /// <param name="copyFlags">Copy flags</param>
        /// <returns>Full path to FPK</returns>
        public string SaveTo(string path, SaveFlags flags, CopyFlags copyFlags)
        {

            // An empty headers path is sent as an empty quoted argument.
            return SaveTo(path, flags, copyFlags, string.Empty);

        }
        /// <summary>
        /// Save this envelope to indicated path.
        /// </summary>
        /// <param name="path">Path to place FPK</param>
        /// <param name="flags">Save flags</param>
        /// <param name="copyFlags">Copy flags</param>
        /// <param name="headersPath">Header file path</param>
        /// <returns>Full path to FPK</returns>
        public string SaveTo(string path, SaveFlags flags, CopyFlags copyFlags, string headersPath)
        {            
            // Holds the name of the last step that finished; every exception from the try block,
            // the processor errors below included, is rethrown as an ApplicationException with
            // this text and the original as inner exception. Each name is set after its step, so a
            // failure inside _PrepareBody reports "_PrepareRecipients".
            string stage = string.Empty;
            try
            {
                if (string.IsNullOrEmpty(path))
                {
                    // Thrown inside the try, so it reaches the caller wrapped, with an empty stage
                    // text.
                    throw new ArgumentNullException("path");
                }
                stage = "Temp folders prepare";

                // Each save deletes the temp folders of an earlier call and creates fresh ones.
                // The temporary directory is kept, since loaded body and attachment files may
                // live there, and Dispose removes it.
                CleanupTemporaryFiles(this._ParsedFPKXmlFilePath);
                this._ParsedFPKXmlFilePath = TempFolder.CreateTempFolder("Dravodor-On-Line", "FM_PARSED_FPK");
                CleanupTemporaryFiles(this._ErrorFilePath);
                this._ErrorFilePath = TempFolder.CreateTempFolder("Dravodor-On-Line", "FM_ERROR_PARSED_FPK");
                if (string.IsNullOrEmpty(this._TemporaryDirectoryPath))
                {
                    this._TemporaryDirectoryPath = TempFolder.CreateTempFolder("Dravodor-On-Line", "FM_FPK");
                }
                // The declarative and plain recipient files live in separate folders, though both
                // are named result.xml.
                CleanupTemporaryFiles(this._RecipientDeclarativeDirectoryPath);
                this._RecipientDeclarativeDirectoryPath = TempFolder.CreateTempFolder("Dravodor-On-Line", "FM_DEC_RECP_FPK");
                CleanupTemporaryFiles(this._RecipientDirectoryPath);
                this._RecipientDirectoryPath = TempFolder.CreateTempFolder("Dravodor-On-Line", "FM_RECP_FPK");
                CleanupTemporaryFiles(this._BodyDirectoryPath);
                this._BodyDirectoryPath = TempFolder.CreateTempFolder("Dravodor-On-Line", "FM_BODY_FPK");
                CleanupTemporaryFiles(this._AttachmentDirectoryPath);
                this._AttachmentDirectoryPath = TempFolder.CreateTempFolder("Dravodor-On-Line", "FM_ATTACHMENTS_FPK");
                CleanupTemporaryFiles(this._LastNameDirectoryPath);
                this._LastNameDirectoryPath = TempFolder.CreateTempFolder("Dravodor-On-Line", "FM_LAST_NAME_FPK");
                CleanupTemporaryFiles(this._SubjectDirectoryPath);
                this._SubjectDirectoryPath = TempFolder.CreateTempFolder("Dravodor-On-Line", "FM_SUBJECT_FPK");

                // Paths handed to the processor; the files inside are written below only when
                // there is content, but every path is passed either way.
                string parsedFPKXmlFilePath = Path.Combine(this._ParsedFPKXmlFilePath, "result.xml");
                string recipientDeclarativeFilePath = Path.Combine(this._RecipientDeclarativeDirectoryPath, "result.xml");
                string recipientFilePath = Path.Combine(this._RecipientDirectoryPath, "result.xml");
                string bodyFilePath = Path.Combine(this._BodyDirectoryPath, "body");
                string attachmentFilesPath = Path.Combine(this._AttachmentDirectoryPath, "result.xml");
                string lastNameFilePath = Path.Combine(this._LastNameDirectoryPath, "file.txt");
                string errorFilePath = Path.Combine(this._ErrorFilePath, "result.xml");
                string subjectFilePath = Path.Combine(this._SubjectDirectoryPath, "subject");

                stage = "File names prepare";

                // Headers go on the command line as key=value pairs joined with semicolons rather
                // than through a file.
                string headers = _PrepareHeaders();
                stage = "_PrepareHeaders";
                string bodyEncoding = string.Empty;
                if (BodyEncoding != null)
                {
                    // BodyEncoding is sent as its code page number, empty when unset.
                    bodyEncoding = BodyEncoding.CodePage.ToString();
                }
                string recipientReport = _PrepareRecipientReport();
                stage = "_PrepareRecipientReport";

                // Recipient, body and attachment data go through files, and each step may leave
                // its file unwritten when it has nothing to write.
                _PrepareRecipients(recipientDeclarativeFilePath, recipientFilePath);
                stage = "_PrepareRecipients";
                _PrepareBody(bodyFilePath);
                stage = "_PrepareBody";
                _PrepareAttachments(attachmentFilesPath);
                stage = "_PrepareAttachments";

                // The subject folder was just created, so AppendAllText produces a file holding
                // only this subject, encoded as UTF-8 without a byte order mark.
                if (!string.IsNullOrEmpty(this.Subject))
                {                    
                    File.AppendAllText(subjectFilePath, this.Subject);    
                }
                stage = "Subject pass";

                // Flags enums become their names, so Repack | FullLoadIfExists is sent as "Repack,
                // FullLoadIfExists"; the two booleans are sent as True or False.
                ProcessorStarter processorStarter = new ProcessorStarter();
                processorStarter.ProcessStart(string.Format("-action {0} -fpkPath \"{1}\" -parsedFPKXmlFilePath \"{2}\" -temporaryDirectoryPath \"{3}\" -errorFilePath \"{4}\" -saveFlags \"{5}\" -copyFlags \"{6}\" -headersPath \"{7}\" -sender \"{8}\" -fpkType \"{9}\" -headers \"{10}\" -senderName \"{11}\" -senderRepresenting \"{12}\" -senderRepresentingName \"{13}\" -priority \"{14}\" -subjectPath \"{15}\" -bodyType \"{16}\" -bodyEncoding \"{17}\" -id \"{18}\" -deliveredReportRequested \"{19}\" -readReportRequested \"{20}\" -recipientReport \"{21}\" -recipientDeclarativeFilePath \"{22}\" -recipientFilePath \"{23}\" -bodyFilePath \"{24}\" -attachmentFilesPath \"{25}\" -lastNameFilePath \"{26}\""
                , "saveTo"
                , _EscapeArgument(path)
                , parsedFPKXmlFilePath
                , this._TemporaryDirectoryPath
                , errorFilePath
                , flags.ToString()
                , copyFlags.ToString()
                , _EscapeArgument(headersPath)
                , _EscapeArgument(Sender == null ? string.Empty : Sender)
                , Type.ToString()
                , _EscapeArgument(headers)
                , _EscapeArgument(SenderName == null ? string.Empty : SenderName)
                , _EscapeArgument(SenderRepresenting == null ? string.Empty : SenderRepresenting)
                , _EscapeArgument(SenderRepresentingName == null ? string.Empty : SenderRepresentingName)
                , Priority.ToString()
                , subjectFilePath
                , BodyType.ToString()
                , bodyEncoding
                , _EscapeArgument(ID == null ? string.Empty : ID)
                , DeliveredReportRequested
                , ReadReportRequested
                , _EscapeArgument(recipientReport)
                , recipientDeclarativeFilePath
                , recipientFilePath
                , bodyFilePath
                , attachmentFilesPath
                , lastNameFilePath));
                stage = "ProcessorStarter pass";
                // A last-name file signals success even if an error file also exists; it names the
                // saved file and carries the ID the processor assigned.
                if (File.Exists(lastNameFilePath))
                {
                    stage = "lastNameFilePath and error pass";

                    NameAndID nameAndID = null;
                    using (var stream = File.Open(lastNameFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        nameAndID = NameAndID.Deserialize(stream);
                    }

                    stage = "NameAndID pass";

                    // The new ID replaces the current one, so a later save passes it back to the
                    // processor.
                    this._ID = nameAndID.ID;
                    // Returns the target folder joined with the processor's chosen name, so path
                    // out and name m1 give out\m1 on Windows.
                    return Path.Combine(path, nameAndID.Name);
                }
                else
                {

                    if (File.Exists(errorFilePath))
                    {
                        Error processorError = null;
                        using (var stream = File.Open(errorFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                        {
                            processorError = Error.Deserialize(stream);
                        }

                        if (processorError == null)
                        {
                            throw new ApplicationException(File.ReadAllText(errorFilePath));
                        }

                        // The processor's message is prefixed with "er=" and its ExMessage kept as
                        // the inner exception's message; the catch below then wraps this once
                        // more.
                        throw new ApplicationException("er=" + processorError.Message, new Exception(processorError.ExMessage));
                    }
                    else
                    {
                        throw new ApplicationException("Last name file not exist. Error file not exist!!!");
                    }


                }
            }
            catch(Exception ex)
            {
                // Every exception, ArgumentNullException included, ends up as an
                // ApplicationException whose message is the stage name.
                throw new ApplicationException(stage, ex);
            }

       }
        /// <summary>
        /// Copies each FPKAttachmentData into the processor's attachment type and serializes the
        /// array to attachmentFilesPath. With no attachments no file is written; a null entry
        /// throws naming its index, and SaveTo wraps it under the previous stage name.
        /// </summary>
        private void _PrepareAttachments(string attachmentFilesPath)
        {

            if ((AttachedFiles != null) && (AttachedFiles.Count > 0))
            {
                List<Dravodor.GalviNor.Provider.FPKProcessor.FPKAttachment> attachmentList = new List<Dravodor.GalviNor.Provider.FPKProcessor.FPKAttachment>();
                for (int index = 0; index < AttachedFiles.Count; index++)
                {
                    FPKAttachmentData attachmentIterator = AttachedFiles[index];

                    if (attachmentIterator == null)
                    {
                        throw new ApplicationException(string.Format("AttachedFiles[{0}] is null", index));

                    }

                    Dravodor.GalviNor.Provider.FPKProcessor.FPKAttachment atch = new Dravodor.GalviNor.Provider.FPKProcessor.FPKAttachment();
                    atch.ContentId = attachmentIterator.ContentId;
                    atch.FileName = attachmentIterator.FileName;
                    atch.FullFileName = attachmentIterator.FullFileName;
                    atch.Hidden = attachmentIterator.Hidden;
                    atch.MediaType = attachmentIterator.MediaType;
                    // RenderingPosition is sent as decimal text and left unset when null.
                    if (attachmentIterator.RenderingPosition != null)
                    {
                        atch.RenderingPosition = attachmentIterator.RenderingPosition.Value.ToString();
                    }

                    attachmentList.Add(atch);
                }

                Dravodor.GalviNor.Provider.FPKProcessor.FPKAttachments atchs = new Dravodor.GalviNor.Provider.FPKProcessor.FPKAttachments();
                atchs.Files = attachmentList.ToArray();
                atchs.Serialize(attachmentFilesPath);
            }
        }

        /// <summary>
        /// Prepares body.
        /// </summary>
        /// <param name="bodyFilePath">Path to write</param>
        private void _PrepareBody(string bodyFilePath)
        {

            // Set when the text gives nothing to write, so the body comes from BodyStream instead.
            bool bSaveFromStream = false;

            // Only the _Body field is checked, so a loaded body that was never read stays in its
            // file and is copied through BodyStream.
            if (!string.IsNullOrEmpty(_Body))
            {

                Dravodor.GalviNor.Provider.PInvoke.BodyFileNames.GetFileName(_BodyType);
                // The text is first encoded as UTF-8 and then converted to code page 1251 below.
                byte[] body = Encoding.UTF8.GetBytes(_Body);

                {

                    // Strips a leading U+FEFF character, which UTF-8 encodes as EF BB BF; a text
                    // that is only that character leaves an empty array and falls back to the
                    // stream.
                    if (body.Length >= 3)
                    {
                        if (((body[0] == 0xef) && (body[1] == 0xbb) && (body[2] == 0xbf)))
                        {


                            int count = body.Length - 3;
                            byte[] arr = new byte[count];

                            if (count > 0)
                            {
                                Array.Copy(body, 3, arr, 0, count);
                            }

                            body = arr;
                        }

                    }



                }

                if ((body == null) || (body.Length == 0))
                {
                    bSaveFromStream = true;
                }
                else
                {

                    // Encoding.Convert decodes the UTF-8 bytes and re-encodes them in code page
                    // 1251; characters that code page cannot hold go through the target encoding's
                    // default fallback.
                    byte[] recodedBody = Encoding.Convert(Encoding.UTF8, Encoding.GetEncoding(1251), body);
                    File.WriteAllBytes(bodyFilePath, recodedBody);
                }

            }
            else
            {
                bSaveFromStream = true;
            }

            // The stream is copied only when the text path wrote nothing; when neither text nor
            // stream exists, no body file is created.
            if ((BodyStream != null) & (bSaveFromStream))
            {

                using (var bodyFileStream = File.Create(bodyFilePath))
                {
                    // Rewinding writes the whole stream even if it was read before, and needs a
                    // seekable stream; a non-seekable one throws NotSupportedException here.
                    BodyStream.Position = 0;
                    StreamCopy.Perform(BodyStream, bodyFileStream, 32768);
                    // Flush(true) also asks the operating system to write the data to disk before
                    // the processor reads it.
                    bodyFileStream.Flush(true);
                }
            }
        }

        /// <summary>
        /// Prepares recipients.
        /// </summary>
        /// <param name="recipientDeclarativeFilePath">Path to write declarative recipients</param>
        /// <param name="recipientFilePath">Path to write recipients</param>
        private void _PrepareRecipients(string recipientDeclarativeFilePath, string recipientFilePath)
        {

            // A Recipients property set to null stops the save with ArgumentNullException.
            if (this.Recipients == null)
            {
                throw new ArgumentNullException("Recipients");
            }

            // Used as a set of typed recipients, with equality following ExtendedMailAddress's own
            // Equals and GetHashCode; entries that are not ExtendedMailAddress are ignored here.
            var allRecipients = new Dictionary<Dravodor.JalmeZo.Messaging.MailMessageAdapting.ExtendedMailAddress, object>();

            for (int recipientIndex = 0; recipientIndex < this.Recipients.Count; recipientIndex++)
            {
                var recipient = this.Recipients[recipientIndex] as Dravodor.JalmeZo.Messaging.MailMessageAdapting.ExtendedMailAddress;
                if (recipient != null)
                {
                    allRecipients[recipient] = null;
                }
            }

            // Declarative list: To, BCC and CC in that order, skipping any typed address already
            // in Recipients; BCC and CC entries get their type appended to the address.
            List<Dravodor.GalviNor.Provider.FPKProcessor.Recipient> allDeclarativeX400Recipients = new List<Dravodor.GalviNor.Provider.FPKProcessor.Recipient>();
            // A freshly loaded envelope has an empty Recipients, so all its To, CC and BCC entries
            // end up in the declarative list.
            _AddStringCollection(this._To, allRecipients, allDeclarativeX400Recipients);
            _AddStringCollection(this._BCC, @"/RT:BCC", allRecipients, allDeclarativeX400Recipients);
            _AddStringCollection(this._CC, @"/RT:CC", allRecipients, allDeclarativeX400Recipients);


            // The declarative file is written only when at least one address remains.
            if (allDeclarativeX400Recipients.Count > 0)
            {
                Dravodor.GalviNor.Provider.FPKProcessor.Recipients declarativeRecipients = new Dravodor.GalviNor.Provider.FPKProcessor.Recipients();
                declarativeRecipients.DeclarativeRecipients = allDeclarativeX400Recipients.ToArray();

                declarativeRecipients.Serialize(recipientDeclarativeFilePath);
            }

            // Second pass: the typed recipients are sorted by RecipientType into the recipient
            // file without exclusions, and entries of any other type are dropped.
            var toCollection = new Dravodor.InternetMail.Mail.MailAddressCollection();
            var ccCollection = new Dravodor.InternetMail.Mail.MailAddressCollection();
            var bccCollection = new Dravodor.InternetMail.Mail.MailAddressCollection();


            for (int recipientIndex = 0; recipientIndex < this.Recipients.Count; recipientIndex++)
            {
                var recipient = this.Recipients[recipientIndex] as Dravodor.JalmeZo.Messaging.MailMessageAdapting.ExtendedMailAddress;
                if (recipient != null)
                {
                    switch (recipient.RecipientType)
                    {
                        case Dravodor.JalmeZo.Messaging.MailMessageAdapting.RecipientType.To:
                            {
                                toCollection.Add(recipient);
                                continue;
                            }
                        case Dravodor.JalmeZo.Messaging.MailMessageAdapting.RecipientType.CC:
                            {
                                ccCollection.Add(recipient);
                                continue;
                            }
                        case Dravodor.JalmeZo.Messaging.MailMessageAdapting.RecipientType.Bcc:
                            {
                                bccCollection.Add(recipient);
                                continue;
                            }
                    }
                }
            }

            List<Dravodor.GalviNor.Provider.FPKProcessor.Recipient> allX400Recipients = new List<Dravodor.GalviNor.Provider.FPKProcessor.Recipient>();

            // Same order and suffixes as the declarative list.
            _AddStringCollection(toCollection, null, allX400Recipients);
            _AddStringCollection(bccCollection, @"/RT:BCC", null, allX400Recipients);
            _AddStringCollection(ccCollection, @"/RT:CC", null, allX400Recipients);

            if (allX400Recipients.Count > 0)
            {
                // Written through the same DeclarativeRecipients property as the first file; only
                // the target path differs.
                Dravodor.GalviNor.Provider.FPKProcessor.Recipients declarativeRecipients = new Dravodor.GalviNor.Provider.FPKProcessor.Recipients();
                declarativeRecipients.DeclarativeRecipients = allX400Recipients.ToArray();

                declarativeRecipients.Serialize(recipientFilePath);
            }
        }

        /// <summary>
        /// Joins the ToString of every non-null report info with semicolons, so two entries a and b
        /// give "a;b" and no entries give an empty string.
        /// </summary>
        private string _PrepareRecipientReport()
        {
            StringBuilder report = new StringBuilder();

            if (this.RecipientReportInfos != null)
            {
                foreach (var reportInfo in this.RecipientReportInfos)
                {
                    if (reportInfo != null)
                    {
                        if (report.Length > 0)
                        {
                            report.Append(";");
                        }

                        report.Append(reportInfo.ToString());
                    }

                }
            }

            return report.ToString();

        }

        /// <summary>
        /// Builds key=value pairs joined with semicolons, one pair per value, so a key k with
        /// values 1 and 2 gives "k=1;k=2"; no headers give an empty string.
        /// </summary>
        private string _PrepareHeaders()
        {
            StringBuilder strBuilder = new StringBuilder();
            if (this._Headers != null)
            {
                foreach (var key in this._Headers.Keys)
                {
                    foreach (var value in this._Headers.GetValues((string)key))
                    {

                        if (strBuilder.Length > 0)
                        {
                            strBuilder.Append(";");
                        }
                        strBuilder.AppendFormat("{0}={1}", key, value);
                    }
                }
            }

            return strBuilder.ToString();
        }

        /// <summary>
        /// Adds Collection of strings to list of strings.
        /// </summary>
        /// <param name="values">List of Strings to add</param>
        /// <param name="excludedAddresses">Addresses to skip</param>
        /// <param name="recipients">List to add to</param>
        private void _AddStringCollection(Dravodor.InternetMail.Mail.MailAddressCollection values, Dictionary<Dravodor.JalmeZo.Messaging.MailMessageAdapting.ExtendedMailAddress, object> excludedAddresses, List<FPKProcessor.Recipient> recipients)
        {
            // Forwards with an empty suffix, as used for the To list.
            _AddStringCollection(values, string.Empty, excludedAddresses, recipients);

        }

        /// <summary>
        /// Adds Collection of strings to list of strings.
        /// </summary>
        /// <param name="values">List of Strings to add</param>
        /// <param name="valuePostfix">Value postfix</param>
        /// <param name="excludedAddresses">Addresses to skip</param>
        /// <param name="recipients">List to add to</param>
        private void _AddStringCollection(Dravodor.InternetMail.Mail.MailAddressCollection values, string valuePostfix, Dictionary<Dravodor.JalmeZo.Messaging.MailMessageAdapting.ExtendedMailAddress, object> excludedAddresses, List<Dravodor.GalviNor.Provider.FPKProcessor.Recipient> recipients)
        {
            // Null lists throw; excludedAddresses may be null, which disables exclusion.
            if (values == null)
            {
                throw new ArgumentNullException("values");
            }

            if (recipients == null)
            {
                throw new ArgumentNullException("recipients");
            }


            // Each entry becomes one Recipient whose Address carries the suffix; display name and
            // address type are packed as "address;value" with the suffixed address, so X in CC
            // with name N gives Address X/RT:CC and DisplayName X/RT:CC;N.
            foreach (var entry in values)
            {
                var entryMailAddress = entry as Dravodor.JalmeZo.Messaging.MailMessageAdapting.ExtendedMailAddress;

                Dravodor.GalviNor.Provider.FPKProcessor.Recipient recipientIterator = new Dravodor.GalviNor.Provider.FPKProcessor.Recipient();
                // Plain mail addresses are always added, since exclusion only applies to
                // ExtendedMailAddress entries.
                if (entryMailAddress == null)
                {
                    string address = entry.Address + valuePostfix;
                    recipientIterator.Address = address;
                    if (!string.IsNullOrEmpty(entry.DisplayName))
                    {
                        recipientIterator.DisplayName = address + ";" + entry.DisplayName;
                        var extendedEntry = entry as Dravodor.JalmeZo.Messaging.MailMessageAdapting.ExtendedMailAddress;
                        if ((extendedEntry != null) && (!string.IsNullOrEmpty(extendedEntry.AddressType)))
                        {
                            recipientIterator.AddressType = address + ";" + extendedEntry.AddressType;;
                        }
                    }
                    recipients.Add(recipientIterator);
                }
                else if ((excludedAddresses == null) || (!excludedAddresses.ContainsKey(entryMailAddress)))
                {
                    var recipientAddress = entryMailAddress.Address + valuePostfix;
                    recipientIterator.Address = recipientAddress;
                    // The address type is recorded only when a display name is present, because
                    // its check sits inside the display-name branch.
                    if (!string.IsNullOrEmpty(entry.DisplayName))
                    {
                        recipientIterator.DisplayName = recipientAddress + ";" + entry.DisplayName;
                        var extendedEntry = entry as Dravodor.JalmeZo.Messaging.MailMessageAdapting.ExtendedMailAddress;
                        if ((extendedEntry != null) && (!string.IsNullOrEmpty(extendedEntry.AddressType)))
                        {
                            recipientIterator.AddressType = recipientAddress + ";" + extendedEntry.AddressType;;
                        }
                    }
                    recipients.Add(recipientIterator);


                }
            }
        }

        /// <summary>
        /// Encrypt the FPK to some user.
        /// </summary>
        /// <param name="fpk">FPK to encryption</param>
        protected virtual void EncryptFPK(int fpk) { }

        /// <returns>Full path of FPK</returns>
        public string SaveReadReportTo(string path, string sender, int reportCode)
        {
            // Asks the processor to build a read report for this envelope; unlike SaveTo it does
            // not wrap exceptions, does not update ID, and sends only headers, Sender and report
            // code. An empty Sender throws InvalidOperationException before any folder is touched.
            if (string.IsNullOrEmpty(this.Sender))
            {
                throw new InvalidOperationException("string.IsNullOrEmpty(Sender)");
            }

            // Only the error, header and last-name folders are replaced here; folders from an
            // earlier save remain until Dispose.
            CleanupTemporaryFiles(_ErrorFilePath);
            _ErrorFilePath = TempFolder.CreateTempFolder("Dravodor-On-Line", "FM_ERROR_PARSED_FPK");
            CleanupTemporaryFiles(_HeaderDirectoryPath);
            _HeaderDirectoryPath = TempFolder.CreateTempFolder("Dravodor-On-Line", "FM_HEADERS_FPK");
            CleanupTemporaryFiles(_LastNameDirectoryPath);
            _LastNameDirectoryPath = TempFolder.CreateTempFolder("Dravodor-On-Line", "FM_LAST_NAME_FPK");
            string headersFilePath = Path.Combine(this._HeaderDirectoryPath, "header");
            string lastNameFilePath = Path.Combine(this._LastNameDirectoryPath, "file.txt");
            string errorFilePath = Path.Combine(this._ErrorFilePath, "result.xml");

            // Removes the .PR header before writing the remaining headers for the report. The
            // Headers property creates _Headers when it is null.
            this.Headers.Remove(".PR");

            // Headers go to a file, one key=value line per value, rather than on the command line;
            // the StreamWriter encodes UTF-8 without a byte order mark.
            StreamWriter headerFile = new StreamWriter(File.Create(headersFilePath));
            try
            {
                // Iterating _Headers directly works because the Headers call above creates it when
                // it was null.
                foreach (var key in this._Headers.Keys)
                {
                    foreach (var value in this._Headers.GetValues((string)key))
                    {
                        headerFile.WriteLine(key + "=" + value);
                    }
                }
                headerFile.Flush();
            }
            finally
            {
                // Disposing the writer also closes the file stream it wraps, so the processor can
                // open the file.
                headerFile.Dispose();
            }

            ProcessorStarter processorStarter = new ProcessorStarter();
            // reportCode is passed unquoted since it is a plain integer.
            processorStarter.ProcessStart(string.Format("-action {0} -fpkPath \"{1}\" -errorFilePath \"{2}\" -headersPath \"{3}\" -reportCode {4} -sender \"{5}\" -lastNameFilePath \"{6}\""
                , "saveReadReportTo"
                , _EscapeArgument(path)
                , errorFilePath
                , headersFilePath
                , reportCode.ToString()
                , _EscapeArgument(this.Sender)
                , lastNameFilePath));

            // The outcome is detected as in SaveTo: a last-name file means success and names the
            // report file under path.
            if (File.Exists(lastNameFilePath))
            {
                NameAndID nameAndID = null;
                using (var stream = File.Open(lastNameFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    nameAndID = NameAndID.Deserialize(stream);
                }
                // No ID is read back here, unlike SaveTo.
                return Path.Combine(path, nameAndID.Name);
            }
            else
            {
                if (File.Exists(errorFilePath))
                {
                    Error processorError = null;
                    using (var stream = File.Open(errorFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        processorError = Error.Deserialize(stream);
                    }
                    if (processorError == null)
                    {
                        throw new ApplicationException(File.ReadAllText(errorFilePath));
                    }
                    // Only the processor's Message is kept; ExMessage is not reported here.
                    throw new ApplicationException(processorError.Message);
                }
                else
                {
                    throw new ApplicationException("Last name file not exist. Error file not exist!!!");
                }
            }
        }

        /// <returns>Full path of FPK</returns>
        public string SaveDeliveryReportTo(string path, string sender, int reportCode, string reportCodeDescription)
        {
            // Works like SaveReadReportTo, with the action saveDeliveryReportTo and an extra
            // escaped description; a null description is sent as an empty string.
            if (string.IsNullOrEmpty(this.Sender))
            {
                throw new InvalidOperationException("string.IsNullOrEmpty(Sender)");
            }

            if (string.IsNullOrEmpty(this.Sender))
            {
                throw new InvalidOperationException("string.IsNullOrEmpty(Sender)");
            }
            CleanupTemporaryFiles(_ErrorFilePath);
            _ErrorFilePath = TempFolder.CreateTempFolder("Dravodor-On-Line", "FM_ERROR_PARSED_FPK");
            CleanupTemporaryFiles(_HeaderDirectoryPath);
            _HeaderDirectoryPath = TempFolder.CreateTempFolder("Dravodor-On-Line", "FM_HEADERS_FPK");
            CleanupTemporaryFiles(_LastNameDirectoryPath);
            _LastNameDirectoryPath = TempFolder.CreateTempFolder("Dravodor-On-Line", "FM_LAST_NAME_FPK");
            string headersFilePath = Path.Combine(this._HeaderDirectoryPath, "header");
            string lastNameFilePath = Path.Combine(this._LastNameDirectoryPath, "file.txt");
            string errorFilePath = Path.Combine(this._ErrorFilePath, "result.xml");

            // Removing .PR changes this instance's own headers, so a later SaveTo no longer sends
            // that header either.
            this.Headers.Remove(".PR");

            StreamWriter headerFile = new StreamWriter(File.Create(headersFilePath));
            try
            {
                foreach (var key in this._Headers.Keys)
                {
                    foreach (var value in this._Headers.GetValues((string)key))
                    {
                        headerFile.WriteLine(key + "=" + value);
                    }
                }
                headerFile.Flush();
            }
            finally
            {
                headerFile.Dispose();
            }

            ProcessorStarter processorStarter = new ProcessorStarter();
            processorStarter.ProcessStart(string.Format("-action {0} -fpkPath \"{1}\" -errorFilePath \"{2}\" -headersPath \"{3}\" -reportCode {4} -sender \"{5}\" -lastNameFilePath \"{6}\" -reportCodeDescription \"{7}\""
                , "saveDeliveryReportTo"
                , _EscapeArgument(path)
                , errorFilePath
                , headersFilePath
                , reportCode.ToString()
                , _EscapeArgument(this.Sender)
                , lastNameFilePath
                , _EscapeArgument(reportCodeDescription)));

            if (File.Exists(lastNameFilePath))
            {
                NameAndID nameAndID = null;
                using (var stream = File.Open(lastNameFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    nameAndID = NameAndID.Deserialize(stream);
                }
                // Returns the target folder joined with the name the processor chose.
                return Path.Combine(path, nameAndID.Name);
            }
            else
            {
                if (File.Exists(errorFilePath))
                {
                    Error processorError = null;
                    using (var stream = File.Open(errorFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        processorError = Error.Deserialize(stream);
                    }

                    if (processorError == null)
                    {
                        throw new ApplicationException(File.ReadAllText(errorFilePath));
                    }
                    throw new ApplicationException(processorError.Message);
                }
                else
                {
                    throw new ApplicationException("Last name file not exist. Error file not exist!!!");
                }
            }

        }
        public Dravodor.InternetMail.Mail.MailAddressCollection Recipients
        {
            get
            {
                return _Recipients;
            }
            // Replaces the whole collection; a null value makes the next SaveTo fail in
            // _PrepareRecipients.
            set
            {
                _Recipients = value;
            }
        }

        /// <summary>
        /// Gets 'TO' List.
        /// </summary>
        public Dravodor.InternetMail.Mail.MailAddressCollection To
        {
            get
            {
                return this._To;
            }
            // Replacing the list drops loaded To entries; a null list makes _AddStringCollection
            // throw during save.
            set
            {
                this._To = value;
            }
        }

        /// <summary>
        /// Gets 'Carbon-copy' List.
        /// </summary>
        public Dravodor.InternetMail.Mail.MailAddressCollection CC
        {
            get
            {
                return this._CC;
            }
            // Replacing the list drops loaded CC entries; a null list makes the next save throw.
            set
            {
                this._CC = value;
            }
        }

        /// <summary>
        /// Gets 'Blind CC' List.
        /// </summary>
        public Dravodor.InternetMail.Mail.MailAddressCollection BCC
        {
            get
            {
                return this._BCC;
            }
            // Replacing the list drops loaded BCC entries; a null list makes the next save throw.
            set
            {
                this._BCC = value;
            }
        }

        public BodyTypes BodyType
        {
            get
            {
                return this._BodyType;
            }
            set
            {
                this._BodyType = value;
            }
        }

        public Stream BodyStream
        {
            get
            {
                // Opens the body file on first access and keeps the stream; later calls return the
                // same stream, positioned wherever the last reader left it.
                if ((_BodyStream == null) && (!string.IsNullOrEmpty(_BodyFilePath)))
                {
                    // Read access with ReadWrite sharing lets the file be opened while other
                    // handles read or write it.
                    this._BodyStream = new FileStream(_BodyFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                }

                return this._BodyStream;
            }
            set
            {
                // Replacing the stream releases the old one and drops any body text, so
                // _PrepareBody writes from the new stream.
                Disposable.TryDisposeAndClear<Stream>(ref this._BodyStream);
                this._Body = null;
                this._BodyStream = value;
            }
        }

        /// <summary>
        /// Gets path to loaded file.
        /// </summary>
        public string BodyFilePath
        {
            get
            {
                return _BodyFilePath;
            }
        }

        /// <summary>
        /// Gets loaded file name.
        /// </summary>
        public string BodyFileName
        {
            get
            {
                // Returns an empty string, not null, when no body file is known.
                if (string.IsNullOrEmpty(this._BodyFilePath))
                {
                    return string.Empty;
                }

                return Path.GetFileName(this._BodyFilePath);
            }
        }

        public string Body
        {
            get
            {
                // The file is read only while no text has been assigned or loaded and a body file
                // path exists.
                if ((!this._BodyLoaded) && (!string.IsNullOrEmpty(this._BodyFilePath)))
                {
                    if ((this._Body == null) || ((int)this.BodyType > (int)this._BodyType))
                    {
                        // The file is decoded as code page 1251, the same encoding _PrepareBody
                        // writes text in.
                        Encoding enc = Encoding.GetEncoding(1251);
                        this._Body = File.ReadAllText(this._BodyFilePath, enc);
                        this._BodyLoaded = true;
                    }
                }

                return this._Body;
            }
            set
            {
                // Setting text releases the current stream and marks the body loaded, so the file
                // is never read over the assigned value; assigning null or empty makes
                // _PrepareBody use BodyStream.
                Disposable.TryDisposeAndClear<Stream>(ref this._BodyStream);
                this._BodyLoaded = true;
                this._Body = value;
            }
        }

        public string SenderRepresenting { get; set; }

        public string SenderRepresentingName { get; set; }

        public string Sender { get; set; }

        public string SenderName { get; set; }

        public string Subject { get; set; }

        public void AddTransit(string nodeName)
        {
            // Adds a node named nodeName, stamped with the current local time.
            AddTransit(new TransitNode(nodeName));
        }
        public void AddTransit(TransitNode transitNode)
        {

            // The counter starts from the first .TC value that parses as an integer; when none
            // parses, int.TryParse leaves it at 0, so the new node is numbered 1.
            int transitCounter = 0;

            string[] vals = this.Headers.GetValues(".TC");
            if (vals != null)
            {
                foreach (var val in vals)
                {
                    if (int.TryParse(val, out transitCounter))
                    {
                        break;
                    }
                }
            }


            transitCounter++;

            StringBuilder transitNodeString = new StringBuilder();
            // The value is the node name, a comma and its local transit time as formatted by
            // Converters.TimeToString.
            transitNodeString.AppendFormat("{0},{1}", transitNode.NodeName, Converters.TimeToString(transitNode.TransitDate.ToLocalTime()));

            // Each node gets its own numbered header: with .TC at 2, the new node is .T3 and .TC
            // becomes 3.
            this.Headers.Add(".T" + transitCounter, transitNodeString.ToString());

            // Remove before Add leaves a single .TC value, since Add alone would append a second
            // one.
            this.Headers.Remove(".TC");
            this.Headers.Add(".TC", transitCounter.ToString());

        }

        public void Dispose()
        {
            // Releases the body stream and deletes every temporary folder; each path is nulled, so
            // a second Dispose does nothing and later saves create new folders.
            Disposable.TryDisposeAndClear<Stream>(ref _BodyStream);
            CleanupTemporaryFiles(this._TemporaryDirectoryPath);
            _TemporaryDirectoryPath = null;
            CleanupTemporaryFiles(this._ParsedFPKXmlFilePath);
            _ParsedFPKXmlFilePath = null;
            CleanupTemporaryFiles(this._ErrorFilePath);
            _ErrorFilePath = null;
            CleanupTemporaryFiles(this._RecipientDeclarativeDirectoryPath);
            _RecipientDeclarativeDirectoryPath = null;
            CleanupTemporaryFiles(this._RecipientDirectoryPath);
            _RecipientDirectoryPath = null;
            CleanupTemporaryFiles(this._BodyDirectoryPath);
            _BodyDirectoryPath = null;
            CleanupTemporaryFiles(this._AttachmentDirectoryPath);
            _AttachmentDirectoryPath = null;
            CleanupTemporaryFiles(this._LastNameDirectoryPath);
            _LastNameDirectoryPath = null;
            CleanupTemporaryFiles(this._HeaderDirectoryPath);
            _HeaderDirectoryPath = null;
            CleanupTemporaryFiles(this._SubjectDirectoryPath);
            _SubjectDirectoryPath = null;
        }

        public NameValueCollection Headers
        {
            get
            {
                // Created on first access, so callers may add headers to a new envelope.
                if (_Headers == null)
                {
                    _Headers = new NameValueCollection();
                }
                return this._Headers;
            }
        }


        public bool IsReport
        {
            get
            {
                // Every type other than Message counts as a report, AddressBook included.
                return (this.Type != FPKType.Message);
            }
        }


        public bool IsAddressBook
        {
            get
            {
                return (this.Type == FPKType.AddressBook);
            }
        }
        #endregion //Methods
        #region Subclasses

        /// <summary>
        /// Transit entry used by AddTransit, which writes only its name and date into headers.
        /// </summary>
        public class TransitNode
        {
            public TransitNode(string transitNode)
            {
                // -1 marks a node without a number; AddTransit numbers nodes from the .TC header,
                // not from this value.
                this.TransitNumber = -1;
                // Local time, so AddTransit's ToLocalTime leaves it unchanged.
                this.TransitDate = DateTime.Now;
                this.NodeName = transitNode;
            }

            internal TransitNode(string transitNode, DateTime transitDate, int transitNumber)
            {
                this.TransitNumber = transitNumber;
                this.TransitDate = transitDate;
                this.NodeName = transitNode;
            }

            public int TransitNumber { get; internal set; }
            public DateTime TransitDate { get; internal set; }
            public string NodeName { get; internal set; }
        }
        /// <summary>
        /// Each flag is its own bit, so values combine with |; SaveTo sends a combination as
        /// comma-separated names.
        /// </summary>
        [Flags]
        public enum CopyFlags
        {
            None = 0x00000000,
            SkipRecipients = 0x00000001,
            RemoveUnusedImages = 0x00000002, // named by 162 (FPKCrypted); the free bit
            SkipBody = 0x00000004,
            SkipAttachments = 0x00000008,
            SkipEmbeddedMessages = 0x00000010,
        }

        /// <summary>
        /// Combinable bit flags, sent to the processor by name in the same way as CopyFlags.
        /// </summary>
        [Flags]
        public enum SaveFlags
        {
            None = 0x00000000,
            SaveToExisting = 0x00000001,
            Repack = 0x00000002,
            FullLoadIfExists = 0x00000004,
        }
        #endregion //Subclasses
    }
}
