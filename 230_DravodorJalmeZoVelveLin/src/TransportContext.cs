/*
 * Moves mail between the server's messaging site and the FMAIL boxes that ProcessorStarter serves.
 * The constructor reads the FMAIL addresses of the site's act-as identity once and adds each
 * address's box name and receive flag. Every polling and reception pass walks that array through
 * _VisitEachFMAILBox. PollInbound asks each box whether mail waits. StartInboundMessageReception
 * downloads a limited batch of FPK files per box, turns each into an inbound message and reports a
 * result code back for every listed file. SubmitMessage hands outbound messages to
 * OutboundMessageProcessor, and status bits on the site mark inbound and outbound work while it
 * runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Transport;
using Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting;
using Dravodor.JalmeZo.Messaging.MailMessageAdapting;
using Dravodor.JalmeZo.ApplicationServer.Implementation;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.GalviNor.Provider.Messaging;
using Dravodor.InternetMail.Mail;
using static Dravodor.GalviNor.Provider.QueueManager;
using Dravodor.JalmeZo.VelveLin.BoxesStatus;
using Dravodor.JalmeZo.VelveLin.GalviNorConfiguration;

namespace Dravodor.JalmeZo.VelveLin
{
    /// <summary>
    /// TransportProvider.Logon creates one instance per logon. The batch size, recipient limit and
    /// box status snapshot it passes in stay fixed for the life of this context.
    /// </summary>
    internal class TransportContext : XInterface, IContext
    {
        private readonly ISite _Site;
        private readonly IProvider _Provider;

        /// <summary>
        /// Maximum number of FPK files downloaded from one box in one reception pass; the
        /// constructor turns zero or less into 5.
        /// </summary>
        private int _MessageCountToLoadAtOnce;
        /// <summary>
        /// Passed unchanged to every InboundMessageProcessor this context creates.
        /// </summary>
        private int _LimitRecipientsCountForInboundMessage;

        /// <summary>
        /// Snapshot of the boxes that had waiting messages, built by
        /// TransportProvider.PrepareInboundReception; when it is null, PollInbound queries every
        /// enabled box.
        /// </summary>
        private BoxesMessageStatus _BoxesMessageStatus;
        private IFMConfiguration _FMConfiguration;
        /// <summary>
        /// Sized to the number of FMAIL addresses of the act-as identity and filled in the
        /// constructor; an empty array when there are none, so both visitors then do nothing.
        /// </summary>
        private FMAILAddressDescription[] _FMAILAddresses;
        private AddressDescription[] _ActingFMAILAddresses;

        /// <summary>
        /// Process-wide cache shared by all contexts; the flag below tells "not read yet" apart
        /// from "read and found null".
        /// </summary>
        private static string _X400GateAddressPrefix;
        private static bool _X400GateAddressPrefixDetermined;

        /// <summary>
        /// Only fmConfiguration is checked for null; site and provider are stored as given.
        /// </summary>
        internal TransportContext(ISite site, IProvider provider, IFMConfiguration fmConfiguration, BoxesMessageStatus boxesMessageStatus, int messageCountToLoadAtOnce, int limitRecipientsCountForInboundMessage)
        {
            _Site = site;
            _Provider = provider;
            _FMConfiguration = fmConfiguration ?? throw new ArgumentNullException("fmConfiguration");

            _BoxesMessageStatus = boxesMessageStatus;
            _MessageCountToLoadAtOnce = messageCountToLoadAtOnce;
            // Example: a configured value of 0 or -3 becomes 5, while 10 stays 10.
            if (_MessageCountToLoadAtOnce <= 0)
                _MessageCountToLoadAtOnce = 5;

            _LimitRecipientsCountForInboundMessage = limitRecipientsCountForInboundMessage;

            AddressDescription[] fmailAddresses = _Site.ActAsUserIdentity.GetAddressDescriptions("FMAIL");
            if (fmailAddresses == null || fmailAddresses.Length == 0)
            {
                _FMAILAddresses = new FMAILAddressDescription[0];
            }
            else
            {
                // Array.Copy casts each element to AddressDescription2, which exposes ObjectOID,
                // and throws InvalidCastException if an element is of another type.
                AddressDescription2[] ads = new AddressDescription2[fmailAddresses.Length];
                Array.Copy(fmailAddresses, ads, fmailAddresses.Length);
                _FMAILAddresses = new FMAILAddressDescription[ads.Length];

                // Null entries are skipped so that only real objects go into the single batched
                // GetProperties call below.
                List<DS.OID> listOfAddressesOid = new List<DS.OID>();
                foreach (AddressDescription2 ad in ads)
                {
                    if (ad != null)
                        listOfAddressesOid.Add(ad.ObjectOID);
                }

                if (listOfAddressesOid.Count != 0)
                {
                    DS.OID[] addressesOid = listOfAddressesOid.ToArray();
                    // One batched read: result row i holds the properties for address i, in the
                    // order of the tag array, BoxName first and DoNotReceiveAndDeliverMail second.
                    DS.ObjectProperty[][] addressObjectProperties = _Site.Session.ObjectDataManager.GetProperties(addressesOid,
                        new DS.TPropertyTag[] {
                        FMSchema.Address.Attributes.BoxName.Tag,
                        FMSchema.Address.Attributes.DoNotReceiveAndDeliverMail.Tag
                        });

                    for (int i = 0; i < addressesOid.Length; i++)
                    {
                        FMAILAddressDescription addressDescription = _FMAILAddresses[i] = new FMAILAddressDescription(ads[i].Address, ads[i].Type, ads[i].Name, ads[i].ObjectOID);

                        // A box name is taken only when the first returned property has BoxName's
                        // type; otherwise the box name stays unset and
                        // _GetBoxNameForAddressDescription falls back to the address Name.
                        if (addressObjectProperties != null && addressObjectProperties.Length != 0 && addressObjectProperties[i] != null && addressObjectProperties[i].Length != 0
                            && addressObjectProperties[i][0].PropertyTag.Type == FMSchema.Address.Attributes.BoxName.Tag.Type)
                        {
                            addressDescription.BoxName = addressObjectProperties[i][0].Value.GetstrVal();

                            // The receive flag is read only when the second property carries
                            // exactly the DoNotReceiveAndDeliverMail tag, so an error or missing
                            // value leaves the flag as the constructor set it.
                            if (addressObjectProperties[i][1].PropertyTag.IsEquals(FMSchema.Address.Attributes.DoNotReceiveAndDeliverMail.Tag))
                            {
                                addressDescription.DoNotReceiveAndDeliverMail = addressObjectProperties[i][1].Value.GetbVal();
                            }
                        }
                    }
                }
            }

            // The transport is marked available only after the address table is built.
            _Site.AddTransportStatusBits(Status.Available);
        }

        /// <summary>
        /// Reads the acting identity's FMAIL addresses on first use and caches them under a lock on
        /// this instance; a null result is fetched again on the next read.
        /// </summary>
        private AddressDescription[] ActingFMAILAddresses
        {
            get
            {
                lock (this)
                {
                    if (_ActingFMAILAddresses == null)
                        _ActingFMAILAddresses = _Site.ActingUserIdentity.GetAddressDescriptions("FMAIL");
                    return _ActingFMAILAddresses;
                }
            }
        }

        /// <summary>
        /// Example: BoxName "B1" gives "B1", and a null or empty BoxName with Name "N1" gives "N1".
        /// </summary>
        private string _GetBoxNameForAddressDescription(FMAILAddressDescription addressDescription)
        {
            return string.IsNullOrEmpty(addressDescription.BoxName)
                ? addressDescription.Name
                : addressDescription.BoxName;
        }

        /// <summary>
        /// Calls the predicate on each address in array order and returns false at the first false
        /// result, skipping the rest; returns true when every call returned true or the array is
        /// empty.
        /// </summary>
        private bool _VisitEachFMAILBox(Predicate<FMAILAddressDescription> action)
        {
            foreach (FMAILAddressDescription addr in _FMAILAddresses)
            {
                if (!action(addr))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// For example, box "B1" on machine "SRV" gives "APF_JALMEZO_SRV_B1".
        /// </summary>
        private string GetAPFName(string boxName)
        {
            return "APF_JALMEZO_" + Environment.MachineName + "_" + boxName;
        }

        /// <summary>
        /// Synchronized getter that reads ProcessorStarter.X400GetName once per process and appends
        /// "/DDA:" when the name is not null; a null name stays null and is not read again.
        /// </summary>
        private static string X400GateAddressPrefix
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get
            {
                if (!_X400GateAddressPrefixDetermined)
                {
                    _X400GateAddressPrefix = Dravodor.GalviNor.Provider.FPKProcessor.ProcessorStarter.X400GetName;
                    if (_X400GateAddressPrefix != null)
                        _X400GateAddressPrefix += "/DDA:";

                    _X400GateAddressPrefixDetermined = true;
                }

                return _X400GateAddressPrefix;
            }
        }

        #region IContext Members

        /// <summary>
        /// Because the visitor stops at the first false and the result is negated, this returns
        /// true as soon as one box's poll call returns nonzero. Boxes with the receive flag set, or
        /// that the snapshot lists as empty, are skipped without a call. Example: box A returns 0
        /// and box B returns 3, which gives true.
        /// </summary>
        public bool PollInbound()
        {
            return !_VisitEachFMAILBox(delegate(FMAILAddressDescription addressDescription)
            {
                if (addressDescription.DoNotReceiveAndDeliverMail)
                    return true;

                string boxName = _GetBoxNameForAddressDescription(addressDescription);
                // When there is no snapshot, every enabled box is polled through ProcessorStarter.
                if (_BoxesMessageStatus != null)
                {
                    if (!_BoxesMessageStatus.BoxHasMessages(boxName))
                    {
                        return true;
                    }
                }

                string apfName = GetAPFName(boxName);

                int rc = 0;
                string[] res = null;
                int tickCount = Environment.TickCount;
                rc = Dravodor.GalviNor.Provider.FPKProcessor.ProcessorStarter.GetMessageForSendPollInbound(boxName, apfName, out res);
                tickCount = Environment.TickCount - tickCount;
                int cnt = res != null ? res.Length : 0;

                return rc == 0;
            });
        }

        /// <summary>
        /// This and TransportNotify pass straight through to the site's default implementations.
        /// </summary>
        public void FlushQueues(QueueFlushOptions options)
        {
            _Site.DefaultFlushQueuesImplementation(options);
        }

        public void TransportNotify(TransportNotificationFlags flags)
        {
            _Site.DefaultTransportNotifyImplementation(flags);
        }

        public void SubmitMessage(DS.OID messageId, SubmitOptions options)
        {
            using (new ExecutionTimeTrace("VelveLin.SubmitMessage"))
            {
                // The OutboundActive bit marks a submission in progress and is removed in the
                // finally block whatever happens.
                _Site.EnsureNotSetAndAddTransportStatusBits(Status.OutboundActive);
                try
                {
                    IOutboundSite outboundSite = _Site as IOutboundSite;
                    if (outboundSite == null)
                        throw new NotSupportedException("Server does not support IOutboundSite!");

                    bool internalContextUsed = false;
                    // A remoting transparent proxy is wrapped in LocalOutboundSite for this
                    // message. The recipient list is then written back to the real site after
                    // sending.
                    if (System.Runtime.Remoting.RemotingServices.IsTransparentProxy(outboundSite))
                    {
                        outboundSite = new LocalOutboundSite(outboundSite, messageId);
                        internalContextUsed = true;
                    }

                    // A message with no recipients returns early; the finally block still clears
                    // OutboundActive.
                    if (outboundSite.MailMessage.Recipients.Length == 0)
                        return;

                    OutboundMessageProcessor processor = new OutboundMessageProcessor(outboundSite, _Provider, _FMConfiguration);
                    processor.SendFPK(messageId, outboundSite.MailMessage.Recipients);

                    // Only the wrapped site needs its recipient list pushed back explicitly
                    // through UpdateMessageRecipients.
                    if (internalContextUsed)
                        outboundSite.UpdateMessageRecipients(outboundSite.MailMessage.Recipients);
                }
                finally
                {
                    _Site.RemoveTransportStatusBits(Status.OutboundActive);
                }
            }
        }

        /// <summary>
        /// Outbound work finishes inside SubmitMessage, so ending a message reports Done at once.
        /// </summary>
        public EndMessageResult EndOutboundMessage(DS.OID messageId)
        {
            return EndMessageResult.Done;
        }

        /// <summary>
        /// Opens one FPK file and builds an inbound message object from it through
        /// InboundMessageProcessor, tagged with the account it arrived through. The object goes to
        /// the spooler and is then destroyed. Exceptions from parsing, processing or spooling reach
        /// StartInboundMessageReception, which turns them into report codes.
        /// </summary>
        private void _ReceiveMessage(string fpkFilePath, DS.OID troughtAccountOID)
        {
            string fpkFileSize = string.Empty;
            // The size is used only in the trace line, so any failure reading it leaves the size
            // empty and does not stop the receive.
            try
            {
                FileInfo fileInfo = new FileInfo(fpkFilePath);
                fpkFileSize = Dravodor.JalmeZo.ApplicationServer.Formatters.InformationSizeFormatter.ToString(fileInfo.Length);
            }
            catch (Exception)
            {
            }

            TraceSources.Main.Instance.TraceVerbose(Resource.ReceivingFPK, fpkFilePath, fpkFileSize);

            string fpkType = string.Empty;
            string fpkSubject = string.Empty;
            string fpkSenderAddress = string.Empty;
            string messageIdString = string.Empty;
            using (FPK fpk = new FPK(fpkFilePath))
            {
                fpkType = fpk.Type.ToString();
                if (!string.IsNullOrEmpty(fpk.Subject))
                    fpkSubject = fpk.Subject;
                // The sender display name is preferred; the raw sender address is used only when
                // the name is empty.
                if (string.IsNullOrEmpty(fpk.SenderName))
                {
                    if (!string.IsNullOrEmpty(fpk.Sender))
                        fpkSenderAddress = fpk.Sender;
                }
                else
                    fpkSenderAddress = fpk.SenderName;

                InboundMessageProcessor processor = new InboundMessageProcessor(_Site, _LimitRecipientsCountForInboundMessage);
                DS.IObject messageObject = processor.CreateInboundMessageObject(fpk, troughtAccountOID);
                messageIdString = messageObject.Id.ToStringRepresentation();

                // Destroy runs even when the spooler call throws, so the local object is released
                // before the exception reaches the caller.
                try
                {
                    _Site.SpoolerNotifyInboundMessageReceived(messageObject);
                }
                finally
                {
                    messageObject.Destroy();
                }
            }

            TraceSources.Main.Instance.TraceVerbose(
                Resource.FPKReceived,
                fpkFilePath,
                fpkType,
                fpkSenderAddress,
                fpkSubject, 
                messageIdString);
        }

        /// <summary>
        /// For each enabled box, asks ProcessorStarter for the waiting FPK file names and receives
        /// at most _MessageCountToLoadAtOnce of them. It reports a code for every listed file, then
        /// a closing report with an empty name for the box. A QuotaLimitExceededException is
        /// rethrown and ends the whole pass after its file is reported; InboundFlush is then left
        /// set, while InboundActive is still cleared.
        /// </summary>
        public void StartInboundMessageReception()
        {
            _Site.EnsureNotSetAndAddTransportStatusBits(Status.InboundActive);
            try
            {
                TraceSources.Main.Instance.TraceInformation("StartInboundMessageReception started");
                _VisitEachFMAILBox(delegate(FMAILAddressDescription addressDescription)
                {
                    if (addressDescription.DoNotReceiveAndDeliverMail)
                        return true;

                    string boxName = _GetBoxNameForAddressDescription(addressDescription);
                    string apfName = GetAPFName(boxName);

                    string[] resultFPKs = null;
                    int rc = 0;
                    rc = Dravodor.GalviNor.Provider.FPKProcessor.ProcessorStarter.GetMessageForSend(boxName, apfName, out resultFPKs);
                    // A negative return is traced as an account not found on the node; zero, a
                    // negative return or a null list skips the box.
                    if (rc < 0)
                        TraceSources.Main.Instance.TraceError("Обліковий запис GalviNor \"{0}\" не знайдено на вузлі", boxName);


                    if (rc <= 0 || resultFPKs == null)
                    {
                        return true;
                    }

                    // Example: 12 waiting files and a batch size of 5 receive files 0 to 4; the
                    // remaining 7 are reported with code -1 further down.
                    int fileCount = Math.Min(resultFPKs.Length, _MessageCountToLoadAtOnce);

                    TraceSources.Main.Instance.TraceInformation("Скринька {0} листів fpk {1}, завантажувати максимум {2} - завантаження {3} листів ",
                        boxName,
                        resultFPKs.Length,
                        _MessageCountToLoadAtOnce,
                        fileCount);

                    Stopwatch receiveWatch = Stopwatch.StartNew();

                    for (int i = 0; i < fileCount; i++)
                    {
                        string loadedFpkFileName = resultFPKs[i];
                        // Stays 0 when the receive succeeds; each catch block below replaces it.
                        ReportSendReportCode sendReportCode = 0;
                        string fpkBoxFolderPath = Dravodor.GalviNor.Provider.FPKProcessor.ProcessorStarter.BoxFolderPath;
                        // Files are read from BoxFolderPath, then the box name, then the file
                        // name.
                        string loadedFpkFilePath = Path.Combine(Path.Combine(fpkBoxFolderPath, boxName), loadedFpkFileName);
                        try
                        {
                            try
                            {
                                _ReceiveMessage(loadedFpkFilePath, addressDescription.ObjectOID);
                            }
                            catch (Dravodor.GalviNor.Provider.Messaging.FPKException fpkEx)
                            {
                                bool moveFpkToBad = false;
                                // Only these FPKException error codes lead to a move attempt to
                                // the bad folder; any other FPKException reports -1 and leaves the
                                // file where it is.
                                if (fpkEx.ErrorCode == -1
                                    || fpkEx.ErrorCode == -2
                                    || fpkEx.ErrorCode == 5
                                    || fpkEx.ErrorCode == 13
                                    || fpkEx.ErrorCode == 100
                                    )
                                {
                                    moveFpkToBad = true;
                                }
                                sendReportCode = (ReportSendReportCode)(-1);
                                if (moveFpkToBad)
                                    sendReportCode = _MoveFpkToBadFolder(loadedFpkFilePath, loadedFpkFileName);
                            }
                            catch (Dravodor.JalmeZo.ApplicationServer.Messaging.QuotaLimitExceededException)
                            {
                                // The file is reported with -1 in the finally block before the
                                // quota exception stops the pass.
                                sendReportCode = (ReportSendReportCode)(-1);
                                throw;
                            }
                            catch (System.IO.IOException ioex)
                            {
                                // An IOException reports -2 and leaves the file in place; the code
                                // tries to notify the user and only traces a failure of that
                                // notice.
                                sendReportCode = (ReportSendReportCode)(-2);
                                TraceSources.Main.Instance.TraceError(String.Format(Resource.MessageReceivingError,
                                    loadedFpkFileName, ioex.ToString()));
                                try
                                {
                                    _SendNotificationToUser(loadedFpkFilePath, ioex);
                                }
                                catch (Exception ex2)
                                {
                                    TraceSources.Main.Instance.TraceError(String.Format(Resource.ErrorSendingReportForFPK,
                                        loadedFpkFileName, ex2.ToString()));
                                }
                            }
                            catch (Exception ex)
                            {
                                // Any other failure is traced and reported to the user, and the
                                // file is then handed to _MoveFpkToBadFolder, whose return value
                                // becomes the report code.
                                TraceSources.Main.Instance.TraceError(String.Format(Resource.MessageReceivingError,
                                    loadedFpkFileName, ex.ToString()));
                                try
                                {
                                    _SendNotificationToUser(loadedFpkFilePath, ex);
                                }
                                catch (Exception ex2)
                                {
                                    TraceSources.Main.Instance.TraceError(String.Format(Resource.ErrorSendingReportForFPK,
                                        loadedFpkFileName, ex2.ToString()));
                                }
                                sendReportCode = _MoveFpkToBadFolder(loadedFpkFilePath, loadedFpkFileName);
                            }
                        }
                        finally
                        {
                            // Runs for every attempted file, success or failure, and sends the
                            // final code in its ToString form.
                            Dravodor.GalviNor.Provider.FPKProcessor.ProcessorStarter.ReportSend(boxName, apfName, loadedFpkFileName, sendReportCode.ToString());

                            TraceSources.Main.Instance.TraceVerbose(Resource.InboundFPKCommitted, loadedFpkFileName, sendReportCode.ToString());
                        }
                    }

                    long receiveWatchMs = receiveWatch.ElapsedMilliseconds;
                    TraceSources.Main.Instance.TraceInformation("Скринька {0} сеанс завантаження завершено за {1} мс", boxName, receiveWatchMs);

                    // Files beyond the batch are reported with -1 without being opened.
                    for (int i = fileCount; i < resultFPKs.Length; i++)
                    {
                        string unloadedFpkFileName = resultFPKs[i];
                        Dravodor.GalviNor.Provider.FPKProcessor.ProcessorStarter.ReportSend(boxName, apfName, unloadedFpkFileName, ((ReportSendReportCode)(-1)).ToString());
                    }

                    // An empty file name with code 0 follows the per-file reports of each box that
                    // returned files.
                    Dravodor.GalviNor.Provider.FPKProcessor.ProcessorStarter.ReportSend(boxName, apfName, string.Empty, ((ReportSendReportCode)0).ToString());


                    return true;
                });

                // Reached only when every box finished without an exception escaping the visitor.
                _Site.RemoveTransportStatusBits(Status.InboundFlush);
            }
            finally
            {
                _Site.RemoveTransportStatusBits(Status.InboundActive);
                TraceSources.Main.Instance.TraceInformation("StartInboundMessageReception finished");
            }
        }

        /// <summary>
        /// A file that FPKCreationTime.FPKIsOld does not accept stays in place and gets -1. An
        /// accepted file is moved into BadFolderPath under the same name and gets 0, even when the
        /// move throws; that failure is only traced.
        /// </summary>
        private ReportSendReportCode _MoveFpkToBadFolder(string fpkFilePath, string fpkFileName)
        {
            if (!FPKCreationTime.FPKIsOld(fpkFilePath))
            {
                TraceSources.Main.Instance.TraceVerbose(Resource.PossibleBadFpkDelayLoad, fpkFilePath);
                return (ReportSendReportCode)(-1);
            }

            TraceSources.Main.Instance.TraceVerbose(Resource.MovingFpkToBad, fpkFilePath);

            string badPath = Dravodor.GalviNor.Provider.FPKProcessor.ProcessorStarter.BadFolderPath;
            try
            {
                File.Move(fpkFilePath, Path.Combine(badPath, fpkFileName));
            }
            catch (Exception ex)
            {
                TraceSources.Main.Instance.TraceError(Resource.MoveFpkToBadFailed, fpkFilePath, ex.ToString());
            }
            return 0;
        }

        /// <summary>
        /// Only files that FPKIsOld accepts get a notice. The notice comes from Administrator, with
        /// the file path in the body and the exception text as a .txt attachment. Submit and
        /// delivery times are stamped with one UTC instant before the spooler gets the message, and
        /// the object is destroyed whatever happens.
        /// </summary>
        private void _SendNotificationToUser(string fpkFilePath, Exception exception)
        {
            if (!FPKCreationTime.FPKIsOld(fpkFilePath))
                return;

            DS.IObject messageObject = _Site.CreateInboundMessageObject();
            try
            {
                DateTime time;
                using (Dravodor.InternetMail.Mail.MailMessage mailMessage = new Dravodor.InternetMail.Mail.MailMessage())
                {
                    mailMessage.Subject = Resource.MailMessageReceptionFailed;
                    mailMessage.From = new ExtendedMailAddress("Administrator", "JALMEZO");
                    mailMessage.Body = string.Format(Resource.MessageReceptionCriticalError, fpkFilePath);
                    mailMessage.Attachments.Add(Dravodor.InternetMail.Mail.Attachment.CreateAttachmentFromString(exception.ToString(), Resource.ExceptionDump + ".txt"));
                    // The MailMessage is disposed once its content has been saved into the message
                    // object.
                    MailMessageAdapter.SaveMailMessageToObject(mailMessage, messageObject, _Site.Session.MessagingManager, _Site.Session);
                }

                time = DateTime.UtcNow;
                InboundMessageProcessor.TryWriteTime(time, messageObject, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message.PR_CLIENT_SUBMIT_TIME);
                InboundMessageProcessor.TryWriteTime(time, messageObject, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.InboundMessage.PR_MESSAGE_DELIVERY_TIME);

                _Site.SpoolerNotifyInboundMessageReceived(messageObject);
            }
            finally
            {
                messageObject.Destroy();
            }
        }

        public void CancelOutboundMessage(DS.OID messageId)
        {
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
    }
}
