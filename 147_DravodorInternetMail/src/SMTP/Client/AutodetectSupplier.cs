/*
 * Finds working SMTP settings for a mailbox by sending a test message to itself for every
 * combination of three candidate host names and three channel types, running all attempts in
 * parallel. Each attempt has its own sender context and message stream. TryToAutodetect starts the
 * attempts through _TrySubmitMessage and waits for them with a 30-second timeout. It then sorts
 * the finished successes by channel, preferring ImmediateTLS, then StartTLS, then unencrypted.
 * Authentication types and candidate logins reach each attempt through the nested sender site, and
 * every sender context, with its stream, is disposed before a result is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dravodor.InternetMail.Authentication;
using Dravodor.InternetMail.Settings;
using Dravodor.TemplateLibrary;
using Dravodor.InternetMail.Protocols.DNS;
using Dravodor.InternetMail.Mail;
using System.Threading;
using Dravodor.InternetMail.Protocols.TCP;
using System.Diagnostics;
using Dravodor.InternetMail.ChannelListener;
using System.IO;

namespace Dravodor.InternetMail.SMTP.Client
{
    /// <summary>
    /// Представляет реализацию автоопределения, которое основано на попытки соединения с с сервером SMTP для различных типов каналов и различных типов аутентификации, выбирая комбинацию, которая обеспечит успешную отправку сообщения..
    /// </summary>
    public class AutodetectSupplier
    {
        /// <summary>
        /// Explicit login; when it is null or empty, TryToAutodetect offers the local part and the
        /// full address as logins instead.
        /// </summary>
        private string _Login;
        private string _Password;
        private IProgressCallback _ProgressCallback = null;
        private string _EmailAddress;
        private string _EmailAddressBox;
        /// <summary>
        /// Part after the first '@' (up to any further '@'), from which the candidate SMTP host
        /// names are built.
        /// </summary>
        private string _EmailAddressUrl;

        /// <summary>
        /// Конструктор класса
        /// </summary>
        /// <param name="login">login пользователя почты.</param>
        /// <param name="emailAddress">Email address пользователя почты.</param>
        /// <param name="password">Пароль.</param>
        /// <param name="progressCallback">Интерфейс для отображения прогресса.</param>
        public AutodetectSupplier(string login, string emailAddress, string password, IProgressCallback progressCallback)
        {
            this._Login = login;
            this._EmailAddress = emailAddress;
            this._Password = password;

            // With no '@' the whole address becomes the box and the domain stays empty.
            string[] leftRightPartOfEmailAddress = emailAddress.Split(new char[] { '@' });
            if (leftRightPartOfEmailAddress.Length > 0)
                this._EmailAddressBox = leftRightPartOfEmailAddress[0];
            else
                this._EmailAddressBox = string.Empty;

            if (leftRightPartOfEmailAddress.Length > 1)
                this._EmailAddressUrl = leftRightPartOfEmailAddress[1];
            else
                this._EmailAddressUrl = string.Empty;

            this._ProgressCallback = progressCallback;
        }

        /// <summary>
        /// Starts one asynchronous test send for a single host/channel account and returns without
        /// waiting; the sender context, which owns the message stream, stays reachable through the
        /// SubmittingStateObject in AsyncState.
        /// </summary>
        private IAsyncResult _TrySubmitMessage(ExternalMailServerAccountSettings externalAccount, Stream mailMessageStream, string from, string[] recipients, int progressItemValue, AuthenticationType[] authenticationTypes, string[] logins)
        {
            string emailAddress = externalAccount.MailAddress;




            AutodetectSmtpSenderSite smtpSenderSite = new AutodetectSmtpSenderSite(externalAccount, authenticationTypes, logins);
            AutodetectSMTPSenderContext senderContext = new AutodetectSMTPSenderContext(smtpSenderSite, mailMessageStream);

            SmtpSenderInfo smtpSenderInfo = new SmtpSenderInfo()
            {
                From                = from,
                Host                = externalAccount.SMTP.Address,
                Port                = externalAccount.SMTP.Port,
                Stream              = mailMessageStream,
                TcpConnectionWrapper= externalAccount.SMTP.ChannelType == ChannelType.ImmediateTLS ? TcpConnectionWrapper.AuthenticatedTcpSslConnection : TcpConnectionWrapper.AuthenticatedTcpConnection,
                To                  = recipients 
            };

            SubmittingStateObject submittingStateObject = new SubmittingStateObject()
            {
                SenderContext=senderContext,
                ExternalMailServerAccountSettings=externalAccount,
                ProgressItemValue=progressItemValue
            };


            // The completion callback only advances progress; the outcome itself is read later by
            // _GetSubmitResult.
            IAsyncResult iAsyncResult=senderContext.BeginSend(smtpSenderInfo, new AsyncCallback(_OnSubmitMessageByExternalAccountCompleted), submittingStateObject);
            // The site gets the result only after BeginSend returns, and hands it to each SMTP
            // client callback it creates.
            smtpSenderSite.AsyncResult = iAsyncResult as AsyncResult;

            return iAsyncResult;

        }

        /// <summary>
        /// Marks the attempt's progress item complete using the index stored in its state object;
        /// does nothing without a progress callback.
        /// </summary>
        void _OnSubmitMessageByExternalAccountCompleted(IAsyncResult ar)
        {
            if (this._ProgressCallback == null) return;
            SubmittingStateObject emailSubmittingResult = ar.AsyncState as SubmittingStateObject;
            if (emailSubmittingResult == null) return;
            this._ProgressCallback.SetPositionCompleteState(emailSubmittingResult.ProgressItemValue);
        }

        /// <summary>
        /// Success only when the first recipient's SendResult is Completed; a missing state object,
        /// an empty result array or any exception while reading gives Failed. The authentication
        /// type is taken from the state object whatever the outcome.
        /// </summary>
        SubmitResults _GetSubmitResult(IAsyncResult ar, out AuthenticationType authenticationType)
        {
            authenticationType = AuthenticationType.NONE;
            SubmittingStateObject emailSubmittingResult = ar.AsyncState as SubmittingStateObject;
            if (emailSubmittingResult == null) return SubmitResults.Failed;
            
            try
            {
                authenticationType = emailSubmittingResult.AuthenticationType;
                SendResult[] sendResult = emailSubmittingResult.SenderContext.GetSendResult(ar);
                if (sendResult.Length > 0 )
                    if (sendResult[0].StatusCode == StatusEnum.Completed )
                        return SubmitResults.Success;
            }
            catch (Exception)
            {
            }

            return SubmitResults.Failed;
        }


        /// <summary>
        /// Попытки определить параметры SMTP сервера.
        /// </summary>
        /// <param name="detectedLogin">Login</param>
        /// <returns>SMTPSettings - если все успешно, либо null, если определить не удалось.</returns>
        public ServerConnectionSettings TryToAutodetect(out string detectedLogin)
        {
            List<IAsyncResult> submittedResults = new List<IAsyncResult>();
            detectedLogin = string.Empty;

            ExternalMailServerAccountSettings externalAccount = null;
            IAsyncResult iAsyncResult= null;

            // The test message goes from the mailbox to itself, so no other recipient is involved.
            MailMessage testMessage = new MailMessage(this._EmailAddress, this._EmailAddress, "Test message", "Test message");

            // Three host names are returned, so with three channel types nine attempts are
            // started, with progress items 0 to 8.
            string[] dnsMxRecordsForDomain = this._GetDnsRecordsForDomain(this._EmailAddressUrl);

            // The same authentication types and logins are passed to every attempt through the
            // sender site.
            AuthenticationType[] authenticationTypes = new AuthenticationType[] { AuthenticationType.LOGIN, AuthenticationType.PLAIN, AuthenticationType.CRAM_MD5, AuthenticationType.DIGEST_MD5 };
            ChannelType[] channelTypes = new ChannelType[] { ChannelType.ImmediateTLS, ChannelType.StartTLS, ChannelType.NO_ENCRYPTION };

            List<string> logins = new List<string>();
            if (string.IsNullOrEmpty(this._Login))
            {
                logins.Add(this._EmailAddressBox);
                logins.Add(this._EmailAddress);
            }
            else
            {
                logins.Add(this._Login);
            }

            List<string> descriptions = null;
            if (this._ProgressCallback != null)
                descriptions = new List<string>();

            int progressItemValue = 0;
            // Channel is the outer loop, so item index = channel position × 3 + host position;
            // e.g. StartTLS on "smtp.example.com" is item 1 × 3 + 1 = 4.
            foreach (ChannelType type in channelTypes)
            {
                foreach (string url in dnsMxRecordsForDomain)
                {
                    if (descriptions != null) descriptions.Add(url + " " + type);
                    // The body records channel and host, so a delivered test message shows which
                    // combination got through.
                    testMessage.Body = "Channel type: " + type + "\r\n" + "MX Record: " + url + "\r\n";
                    // Each attempt gets its own stream, rewound after saving so sending starts at
                    // the beginning; the attempt's sender context disposes it.
                    TemporaryStorageService streamMessage = TemporaryStorageService.CreateStream();
                    testMessage.SaveTo(streamMessage);
                    streamMessage.Position = 0;
                    
                    // создаем аккаунт
                    externalAccount = _GetSmtpAccountTemplateSimple(url, this._EmailAddress, this._Password, type);

                    iAsyncResult = this._TrySubmitMessage(externalAccount, streamMessage, this._EmailAddress, new string[] { this._EmailAddress }, progressItemValue++, authenticationTypes, logins.ToArray());
                    submittedResults.Add(iAsyncResult);
                }
            }


            //show progress
            if (this._ProgressCallback != null)
            {
                // Descriptions are sent only after all attempts have started, in the same order as
                // the progress item indexes.
                this._ProgressCallback.SetProgressItemsDescription(descriptions.ToArray());
            }
            

            System.Threading.WaitHandle[] waitHandles = submittedResults.Select(a => a.AsyncWaitHandle).ToArray();
            HashSet<int> submittedItems = new HashSet<int>();
            AuthenticationType detectedAuthenticationType;

            int indexWaitHandle;
            // Waits for attempts one at a time. The loop stops after 30 seconds with no new
            // completion, when all attempts have finished, or as soon as an encrypted attempt
            // succeeds. Unencrypted successes do not stop it, so a TLS attempt can still win.
            while (true)
            {
                // Only unfinished handles go to WaitAny, so a handle that stays signalled is not
                // returned again; the returned position is then mapped back to the attempt index.
                int[] pendingIndexes = Enumerable.Range(0, waitHandles.Length).Where(i => !submittedItems.Contains(i)).ToArray();
                indexWaitHandle = System.Threading.WaitHandle.WaitAny(pendingIndexes.Select(i => waitHandles[i]).ToArray(), 30000);
                if (indexWaitHandle == WaitHandle.WaitTimeout)
                {
                    break;
                }
                indexWaitHandle = pendingIndexes[indexWaitHandle];

                submittedItems.Add(indexWaitHandle);
                // When the last attempt finishes, the loop ends before the success check; that
                // attempt is still evaluated below because it is already in submittedItems.
                if (submittedItems.Count == waitHandles.Length)
                {
                    break;
                }
                
                SubmittingStateObject emailSubmittingResult = submittedResults[indexWaitHandle].AsyncState as SubmittingStateObject;
                if (emailSubmittingResult == null ||
                    emailSubmittingResult.ExternalMailServerAccountSettings.SMTP.ChannelType != ChannelType.ImmediateTLS && 
                    emailSubmittingResult.ExternalMailServerAccountSettings.SMTP.ChannelType != ChannelType.StartTLS) continue;

                if (_GetSubmitResult(submittedResults[indexWaitHandle], out detectedAuthenticationType) == SubmitResults.Success)
                    break;
            }

            // Only attempts seen finishing in the wait loop are evaluated; ones still running
            // after a timeout or an early success are ignored.
            Dictionary<ChannelType, List<SubmittingStateObject>> successResults = new Dictionary<ChannelType, List<SubmittingStateObject>>();
            successResults[ChannelType.NO_ENCRYPTION] = new List<SubmittingStateObject>();
            successResults[ChannelType.ImmediateTLS] = new List<SubmittingStateObject>();
            successResults[ChannelType.StartTLS] = new List<SubmittingStateObject>();

            foreach (int item in submittedItems)
            {
                indexWaitHandle = item;
                if (indexWaitHandle> submittedResults.Count)
                {
                    Debug.Assert(false);
                    continue;
                }
                IAsyncResult result = submittedResults[indexWaitHandle];
                SubmittingStateObject emailSubmittingResult = submittedResults[indexWaitHandle].AsyncState as SubmittingStateObject;
                if (emailSubmittingResult == null) continue ;
                if (_GetSubmitResult(result, out detectedAuthenticationType) == SubmitResults.Success)
                {
                    // The detected authentication type is written into the attempt's SMTP
                    // settings, which is the object returned to the caller.
                    emailSubmittingResult.ExternalMailServerAccountSettings.SMTP.AuthenticationType = detectedAuthenticationType;
                    if (emailSubmittingResult.ExternalMailServerAccountSettings.SMTP.ChannelType == ChannelType.NO_ENCRYPTION) successResults[ChannelType.NO_ENCRYPTION].Add(emailSubmittingResult);
                    if (emailSubmittingResult.ExternalMailServerAccountSettings.SMTP.ChannelType == ChannelType.ImmediateTLS) successResults[ChannelType.ImmediateTLS].Add(emailSubmittingResult);
                    if (emailSubmittingResult.ExternalMailServerAccountSettings.SMTP.ChannelType == ChannelType.StartTLS) successResults[ChannelType.StartTLS].Add(emailSubmittingResult);
                }
            }

            // Every context is disposed, including those of unfinished attempts, and this also
            // disposes their message streams.
            foreach (IAsyncResult submitted in submittedResults)
            {
                SubmittingStateObject stateObject = submitted.AsyncState as SubmittingStateObject;
                if (stateObject != null && stateObject.SenderContext != null) stateObject.SenderContext.Dispose();
            }

            // Preference is ImmediateTLS, then StartTLS, then unencrypted; within a channel, the
            // first success added by the loop above is used.
            SubmittingStateObject detectedResult = _GetSubmitObject(successResults[ChannelType.ImmediateTLS]);
            if (detectedResult != null)
            {
                detectedLogin = detectedResult.Login;
                return detectedResult.ExternalMailServerAccountSettings.SMTP;
            }

            detectedResult = _GetSubmitObject(successResults[ChannelType.StartTLS]);
            if (detectedResult != null)
            {
                detectedLogin = detectedResult.Login;
                return detectedResult.ExternalMailServerAccountSettings.SMTP;
            }

            detectedResult = _GetSubmitObject(successResults[ChannelType.NO_ENCRYPTION]);
            if (detectedResult != null)
            {
                detectedLogin = detectedResult.Login;
                return detectedResult.ExternalMailServerAccountSettings.SMTP;
            }
            

            // Reached only when no finished attempt succeeded on any channel.
            return null;
        }

        /// <summary>
        /// Returns the first element of the list, or null when it is empty.
        /// </summary>
        private SubmittingStateObject _GetSubmitObject(List<SubmittingStateObject> list)
        {
            foreach (SubmittingStateObject item in list)
            {
                return item;
            }

            return null;
        }

        /// <summary>
        /// No DNS query happens here; it builds three names, e.g. "example.com", "smtp.example.com"
        /// and "smtp.mail.example.com", and SMTPSenderContext later looks up MX records for each.
        /// </summary>
        private string[] _GetDnsRecordsForDomain(string _EmailAddressUrl)
        {
            return new string[] { _EmailAddressUrl, "smtp." + _EmailAddressUrl, "smtp.mail." + _EmailAddressUrl };
        }

        /// <summary>
        /// Builds settings for one host and channel, with the port implied by the channel: 465 for
        /// ImmediateTLS, 587 for StartTLS and 25 otherwise.
        /// </summary>
        private static ExternalMailServerAccountSettings _GetSmtpAccountTemplateSimple(string url, string emailAddress, string password, ChannelType channelType)
        {
            ExternalMailServerAccountSettings result = new ExternalMailServerAccountSettings() { SMTPPassword = password, MailAddress = emailAddress };
            result.SMTP.Address = url;
            result.SMTP.ChannelType = channelType;
            switch (channelType)
            {
                case ChannelType.ImmediateTLS: result.SMTP.Port = 465; break;
                case ChannelType.StartTLS: result.SMTP.Port = 587; break;
                default: result.SMTP.Port = 25; break;
            }

            return result;
        }

        /// <summary>
        /// Sender site for one attempt that carries its account, the authentication types and the
        /// candidate logins into every SmtpSenderClientCallback it creates.
        /// </summary>
        class AutodetectSmtpSenderSite : ISMTPSenderSite
        {
            AuthenticationType[] _AuthenticationTypes;
            string[] _Logins;
            public AsyncResult AsyncResult { get; set; }

            public AutodetectSmtpSenderSite(ExternalMailServerAccountSettings externalAccount, AuthenticationType[] authenticationTypes, string[] logins)
            {
                this.ExternalMailServerAccountSettings = externalAccount;
                this._AuthenticationTypes = authenticationTypes;
                this._Logins = logins;
            }
            public ExternalMailServerAccountSettings ExternalMailServerAccountSettings { get; set; }


            public ISmtpClientCallback CreateSmtpSenderClientCallback(string hostname, string from, string[] to, Stream stream)
            {
                SmtpSenderClientCallback result = new SmtpSenderClientCallback(hostname, from, to, stream, this.ExternalMailServerAccountSettings,_AuthenticationTypes, _Logins, this.AsyncResult);
                return result;
            }

        }

        /// <summary>
        /// Sender context that owns its attempt's message stream and disposes it with itself; the
        /// field is cleared, so a second Dispose does not touch the stream again.
        /// </summary>
        class AutodetectSMTPSenderContext : SMTPSenderContext
        {
            Stream _MessStream;
            public AutodetectSMTPSenderContext(ISMTPSenderSite smtpSenderSite, Stream messStream) : base(smtpSenderSite)
            {
                this._MessStream = messStream;
            }

            protected override void Dispose(bool disposing)
            {
                if (this._MessStream != null) this._MessStream.Dispose();
                this._MessStream = null;
                base.Dispose(disposing);
            }

        }

        /// <summary>
        /// Перечисленьие результатов отправки сообщений.
        /// </summary>
        public enum SubmitResults
        {
            /// <summary>
            /// Отправка сообщения неудачная.
            /// </summary>
            Failed,

            /// <summary>
            /// Отправка сообщения успешна.
            /// </summary>
            Success,
        }
    }
}
