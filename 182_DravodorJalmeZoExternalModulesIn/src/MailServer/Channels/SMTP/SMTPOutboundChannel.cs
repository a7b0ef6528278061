/*
 * Delivers outgoing mail over SMTP and sends undelivered recipients to a retry queue.
 * SubmitMessage saves the message to temporary storage and DKIM-signs that copy when all four DKIM
 * settings are present. It then starts an asynchronous send through a new SMTPSender, aimed at the
 * smart host and port if set. _SendCallback splits the per-recipient results: QUE recipients are
 * appended to the queue manager and KO recipients go to _SendReport. The submitted stream passes
 * from SubmitMessage to _SendCallback, which disposes it once queueing and reporting finish.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting;

using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Logger;

using Dravodor.InternetMail.DKIM;
using Dravodor.InternetMail.IO;
using Dravodor.InternetMail.Mail;
using Dravodor.InternetMail.SMTP.Client;
using Dravodor.InternetMail.SMTP.Client.Queue;
using Dravodor.InternetMail.Logging;

using DS;
using System.Text;
using System.Net.Security;
using Dravodor.InternetMail.Authentication;
using System.Security.Cryptography.X509Certificates;
using Dravodor.InternetMail.Network;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.MailServer.Channels.SMTP
{
    /// <summary>
    /// Acts as the site for both its queue manager and each SMTPSender it creates, so both call
    /// back into this object.
    /// </summary>
    internal class SMTPOutboundChannel : IQueueManagerSite, ISMTPSenderSite2, IDisposable
    {
        /// <summary>
        /// Created in the constructor for the channel's own queue subfolder and stopped by Dispose.
        /// </summary>
        private readonly QueueManager _QueueManager;

        public SMTPOutboundChannel(OID id, string name, ChannelsController channelsController)
        {
            this.Id = id;
            this.Name = name;
            this.ChannelsController = channelsController;
            // The queue path must be set before the queue manager below is built, because the
            // manager receives QueueFolderPath at construction.
            _UpdateQueueRootFolderPath(channelsController.FolderQueuePath);
			_QueueManager = new QueueManager(this, QueueFolderPath, channelsController.ServerSession.QueueResendCount, channelsController.ServerSession.QueueResendTime);
		}

        public OID Id { get; protected set; }
        public string Name { get; protected set; }
        public ChannelsController ChannelsController { get; protected set; }
        public short Weight { get; set; }
        public string[] RecipientAddressMasks { get; set; }
        public bool Enabled { get; set; }
        /// <summary>
        /// When null, the port on each new sender is left as the sender sets it.
        /// </summary>
        public int? Port { get; set; }
        public string SmartHost { get; set; }
        /// <summary>
        /// Name announced to remote servers; when empty, CreateSmtpSenderClientCallback uses the
        /// network host name instead.
        /// </summary>
        public string FQDN { get; set; }

        public SendResult[] SendMessage(string from, string[] to, Stream stream)
        {
            // Only the Begin/End pair sends; a synchronous call always throws.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Each call builds its own sender, so concurrent sends share no connection state. The
        /// returned wrapper carries the caller's state and callback, and EndSendMessage needs that
        /// wrapper.
        /// </summary>
        public IAsyncResult BeginSendMessage(string from, string[] to, Stream stream, AsyncCallback callback, object state)
        {
            var sender = new SMTPSender(this);
            // An empty smart host leaves the sender's host unchanged.
            if (!string.IsNullOrEmpty(this.SmartHost))
                sender.Host = this.SmartHost;
            if (this.Port.HasValue)
                sender.Port = this.Port;

            var result = new AsyncResult(state, sender, callback);
            result.SenderAsyncResult = sender.BeginSend(from, to, stream, OnSenderSendComplete, result);
            return result;
        }

        private void OnSenderSendComplete(IAsyncResult ar)
        {
            AsyncResult result = ar.AsyncState as AsyncResult;
            if (result == null)
                throw new InvalidOperationException();

            // Storing the sender's result here means it is set before the caller's callback runs,
            // even when the send finishes before BeginSend has returned and the assignment in
            // BeginSendMessage has happened.
            result.SenderAsyncResult = ar;
            result.Callback(result);
        }

        public SendResult[] EndSendMessage(IAsyncResult ar)
        {
            // Only the wrapper from BeginSendMessage is accepted; any other IAsyncResult throws.
            AsyncResult result = ar as AsyncResult;
            if (result == null)
                throw new InvalidOperationException();

            return result.Sender.EndSend(result.SenderAsyncResult);
        }

        /// <summary>
        /// Any exception before the send starts disposes the temporary stream and rethrows. Once
        /// BeginSendMessage is called, _SendCallback owns the stream and disposes it.
        /// </summary>
        public void SubmitMessage(MailMessage mailMessage, string[] recipients)
        {
            var stream = new TemporaryStorageService();
            try
            {

            // The lock keeps this save from interleaving with other code that locks the same
            // message object while using it.
            lock (mailMessage)
            {
                mailMessage.SaveTo(stream);
            }

            // Four DKIM settings are read from the mail server root object. Each result index is
            // checked against its expected tag before use, so a missing or reordered entry leaves
            // that value at its empty default.
            var dkimProperties = ChannelsController.ServerSession.Session.ObjectDataManager.GetProperties(Schema.MailServer.Objects.MailServerRootOID,
                new TPropertyTag[] {
                Schema.DKIM.Attributes.SelectorSubdividingTheNamespace.Tag,
                Schema.DKIM.Attributes.SignedHeadersList.Tag,
                Schema.DKIM.Attributes.PrivateKey.Tag,
                Schema.DKIM.Attributes.DomainName.Tag });

            string dkimPrivateKey = string.Empty;
            string[] signedHeaders = null;
            string s = string.Empty;
            string domainName = string.Empty;

            if (dkimProperties !=null)
            {
                if (dkimProperties[0].PropertyTag.IsEquals(Schema.DKIM.Attributes.SelectorSubdividingTheNamespace.Tag))
                    s = dkimProperties[0].Value.GetstrVal();

                if (dkimProperties[1].PropertyTag.IsEquals(Schema.DKIM.Attributes.SignedHeadersList.Tag))
                    signedHeaders = dkimProperties[1].Value.GetMVstrVal();

                if (dkimProperties[2].PropertyTag.IsEquals(Schema.DKIM.Attributes.PrivateKey.Tag))
                {
                    // The key is stored as binary and read back as ASCII text for
                    // PrivateKeySigner.Create.
                    var dkimPrivateKeyBin = dkimProperties[2].Value.GetbinVal();
                    dkimPrivateKey = Encoding.ASCII.GetString(dkimPrivateKeyBin);
                }
          
                if (dkimProperties[3].PropertyTag.IsEquals(Schema.DKIM.Attributes.DomainName.Tag))
                    domainName = dkimProperties[3].Value.GetstrVal();
            }

            // Signing needs all four values. If any one is empty, or the header list is empty, the
            // unsigned saved copy is sent.
            if (!string.IsNullOrEmpty(dkimPrivateKey)
                && signedHeaders != null
                    && signedHeaders.Length > 0
                        && !string.IsNullOrEmpty(s)
                            && !string.IsNullOrEmpty(domainName))
            {
                
                // The signer receives the body text picked by _ConvertBody, not the raw saved
                // MIME.
                string body = _ConvertBody(mailMessage);
                var dkimSigner = new DkimSigner(PrivateKeySigner.Create(dkimPrivateKey), domainName, s, mailMessage, body, signedHeaders);
                dkimSigner.SigningAlgorithm = SigningAlgorithm.RSASha256;
                dkimSigner.HeaderCanonicalization = DkimCanonicalizationAlgorithm.Relaxed;
                dkimSigner.BodyCanonicalization = DkimCanonicalizationAlgorithm.Relaxed;
                // The copy saved above is signed as it is and replaced by the signed copy. (The
                // code signed the message object and saved it again; the mail library builds new
                // multipart boundaries on every save, which breaks the signature.)
                TemporaryStorageService signed = stream.DkimSign(dkimSigner);
                stream.Dispose();
                stream = signed;
            }
            // OnMessage in SmtpClientCallback copies from the stream's current position without
            // rewinding, so the stream must start at zero here.
            stream.Position = 0;

            // A message without a From address throws here, which the catch below handles by
            // disposing the stream.
            string from = mailMessage.From.Address;

            BeginSendMessage(from, recipients, stream, _SendCallback, new SubmitMessageInformation()
            {
                From = from,
                Stream = stream
            });
            }
            catch
            {
                stream.Dispose();
                throw;
            }
        }

        /// <summary>
        /// Every alternate view is visited and each matching type overwrites the body, so the last
        /// matching view wins. With a text/plain view followed by a text/html view, the HTML text
        /// is returned. Only when no view matches is mailMessage.Body used, and an empty string
        /// when that is null too.
        /// </summary>
        private string _ConvertBody(MailMessage mailMessage)
        {
            bool isBodyParse = false;
            string body = string.Empty;
            foreach (AlternateView view in mailMessage.AlternateViews)
            {
                switch (view.ContentType.Type)
                {
                    case "text/rtf":
                    case "text/richtext":
                    case "application/rtf":
                    case "application/x-rtf":
                        {
                            // Rewinding first makes the copy take the whole view content, whatever
                            // the stream position was.
                            view.ContentStream.Position = 0;

                            var streamCopy = _GetStreamCopy(view.ContentStream);
                            Encoding encoding = Encoding.ASCII;
                            if (!string.IsNullOrEmpty(view.ContentType.CharSet))
                            {
                                encoding = _GetEncodingOrDefault(view.ContentType.CharSet);
                            }
                            
                            var rtf = encoding.GetString(streamCopy.ToArray());
                            
                            body = rtf;
                            isBodyParse = true;
                            break;
                        }
                    case "text/html":
                        {
                            view.ContentStream.Position = 0;

                            var streamCopy = _GetStreamCopy(view.ContentStream);
                            Encoding encoding = Encoding.ASCII;
                            if (!string.IsNullOrEmpty(view.ContentType.CharSet))
                            {
                                encoding = _GetEncodingOrDefault(view.ContentType.CharSet);
                            }
                            
                            var html = encoding.GetString(streamCopy.ToArray());
                            
                            body = html;
                            isBodyParse = true;
                            break;
                        }
                    case "text/plain":
                        {
                            view.ContentStream.Position = 0;

                            var streamCopy = _GetStreamCopy(view.ContentStream);
                            // Plain text uses its charset and falls back to code page 1251 when none
                            // is given. Other view types use their charset and fall back to ASCII.
                            Encoding encoding = Encoding.GetEncoding(1251);
                            if (!string.IsNullOrEmpty(view.ContentType.CharSet))
                                encoding = _GetEncodingOrDefault(view.ContentType.CharSet);
                            isBodyParse = true;
                            string text = encoding.GetString(streamCopy.ToArray());
                            
                            body = text;
                            break;
                        }
                }
            }

            if (!isBodyParse && mailMessage.Body != null)
                body = mailMessage.Body;

            return body;
        }

        /// <summary>
        /// Encoding.GetEncoding throws for an unknown charset name. Any such failure falls back to
        /// ASCII rather than stopping the submit.
        /// </summary>
        private Encoding _GetEncodingOrDefault(string charSet)
        {
            try
            {
                return Encoding.GetEncoding(charSet);
            }
            catch
            {
                return Encoding.ASCII;
            }
        }

        private MemoryStream _GetStreamCopy(Stream str)
        {
            var strCopy = new MemoryStream();
            // Copies from the source's current position in 32 KiB chunks. The caller reads the
            // result with ToArray, which ignores the copy's position.
            Dravodor.TemplateLibrary.StreamCopy.Copy(str, strCopy, 1024 * 32);
            return strCopy;
        }

        private void _SendCallback(IAsyncResult ar)
        {
            // Without the submit information there is no stream to dispose and nothing to queue,
            // so the callback returns.
            var info = ar.AsyncState as SubmitMessageInformation;
            if (info == null)
                return;

            try
            {
                var results = this.EndSendMessage(ar);
                var successResults = new List<SendResult>();
                var errorResults = new List<SendResult>();

                foreach (var result in results)
                {
                    // Recipients with status QUE are queued for another try, and those with status
                    // KO are collected for the report. Results with any other status are not acted
                    // on here.
                    if (result.StatusCode == StatusEnum.QUE)
                        errorResults.Add(result);
                    else if (result.StatusCode == StatusEnum.KO)
                        successResults.Add(result);
                }

                if (errorResults.Count != 0)
                {
                    _QueueManager.Append(info.From, errorResults.Select(result => result.To).ToArray(), info.Stream);
                }
                if(successResults.Count !=0)
                {
                    this._SendReport(info.From, successResults.ToArray(), info.Stream);
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged, because this runs on the sender's completion path with
                // no caller to rethrow to. The finally still disposes the stream.
                TransportLoggerFactory.Logger.WriteError(null, "_SendCallback:" + ex, new object[0]);
            }
            finally { info.Stream.Dispose(); }
        }

        /// <summary>
        /// Called through the site interface, so a failure reported from outside this class takes
        /// the same report path as a direct send.
        /// </summary>
        public void SendMessageFailed(string from, SendResult[] sendResult, Stream originalMessageStream)
        {
            _SendReport(from, sendResult, originalMessageStream);
        }

        public void _SendReport(string from, SendResult[] sendResult, Stream originalMessageStream)
        {
            // The stream is rewound because earlier sending or queueing may have moved its
            // position.
            originalMessageStream.Position = 0;
            var loader = new MailMessageStreamLoader(originalMessageStream);
            // On load errors the raw message is saved to the bad-messages folder and logged. The
            // report is still attempted with whatever message the loader produced.
            if (loader.LoadExceptions != null && loader.LoadExceptions.Any())
                TransportLoggerFactory.Logger.WriteError(null, "Send report on message failed. Failed to load mail message from stream. "
                    + "Path: '{0}'. Reason: '{1}'",
                    loader.SaveToFile(ChannelsController.ServerSession.PathHelper.BadMessagesPath), loader.LoadExceptionsStringRepresentation);

            using (var mailMessage = loader.Message)
            {
                ChannelsController.ServerSession.OutboundMessagesController.SendReport(from, sendResult, mailMessage, null);
            }
        }

        public void Dispose()
        {
            _QueueManager.Stop();
        }

        /// <summary>
        /// The new root is applied and its folder created before the queue manager is pointed at
        /// it.
        /// </summary>
        public void ChangeRootQueueFolderPath(string newRootFolderPath)
        {
            _UpdateQueueRootFolderPath(newRootFolderPath);
            ReloadFolderPath();
        }

        public void ReloadFolderPath()
        {
            _QueueManager.QueueRootFolderPath = QueueFolderPath;
        }

        private void _UpdateQueueRootFolderPath(string rootFolderPath)
        {
            // Each channel queues in a subfolder named after its id, so channels under one root
            // stay apart. CreateDirectory also creates any missing parent folders.
            QueueFolderPath = Path.Combine(rootFolderPath, Id.ToStringRepresentation());
            if (!Directory.Exists(QueueFolderPath))
                Directory.CreateDirectory(QueueFolderPath);
        }

        public string QueueFolderPath { get; private set; }

        public ISmtpClientCallback CreateSmtpSenderClientCallback(string hostname, string from, string[] to, System.IO.Stream stream)
        {
            return new SmtpClientCallback(string.IsNullOrEmpty(this.FQDN) ? Dravodor.InternetMail.Network.NetworkService.HostName : this.FQDN, hostname, from, to, stream);
        }

        #region AsyncResult
        /// <summary>
        /// Wraps the sender's async result, so callers see their own state while EndSendMessage can
        /// still reach the sender. It provides no wait handle and always reports asynchronous
        /// completion, so callers must use the callback.
        /// </summary>
        private class AsyncResult : IAsyncResult
        {
            private readonly object _State;

            public AsyncResult(object state, SMTPSender sender, AsyncCallback callback)
            {
                _State = state;
                this.Sender = sender;
                this.Callback = callback;
            }

            public SMTPSender Sender { get; set; }
            public AsyncCallback Callback { get; set; }
            public IAsyncResult SenderAsyncResult { get; set; }

            public object AsyncState
            {
                get { return _State; }
            }

            public System.Threading.WaitHandle AsyncWaitHandle
            {
                get { return null; }
            }

            public bool CompletedSynchronously
            {
                get { return false; }
            }

            public bool IsCompleted { get; set; }
        }
        #endregion

        /// <summary>
        /// Carries the sender address and the stream from SubmitMessage to _SendCallback, which
        /// needs both to queue, report and dispose.
        /// </summary>
        private class SubmitMessageInformation
        {
            public string From { get; set; }
            public Stream Stream { get; set; }
        }
    }
}
