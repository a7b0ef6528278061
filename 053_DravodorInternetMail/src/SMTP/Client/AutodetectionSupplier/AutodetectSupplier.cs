/*
 * Detects working SMTP settings for a mailbox by trying to submit a test message from the address
 * to itself. TryToAutodetect serializes the message. _TrySubmitMessage derives candidate hosts
 * from the address's domain, pairs each host with three port and security variants, and starts one
 * asynchronous send over the whole list through an AutodetectSMTPSenderContext. A
 * SubmittingStateObject travels as the async state, and the per-connection callbacks record on it
 * the login and authentication type that got through. After waiting up to a minute,
 * TryToAutodetect copies the successful host, port, channel type and authentication type into the
 * settings it returns.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using Dravodor.TemplateLibrary;
using Dravodor.InternetMail.Authentication;
using Dravodor.InternetMail.Mail;
using Dravodor.InternetMail.Network;
using Dravodor.InternetMail.Protocols.DNS;
using Dravodor.InternetMail.Settings;

using Dravodor.InternetMail.Protocols.TCP;
using System.Net.Security;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Net.Sockets;
using System.Linq;
using Dravodor.InternetMail.Protocols.TCP.Node;

using System.IO;

namespace Dravodor.InternetMail.SMTP.Client.AutodetectionSupplier
{
    public class AutodetectSupplier
    {
        /// <summary>
        /// Изначальный login предоставляемый клиентом.
        /// Это либо Email адрес, либо имя ящика, либо пустая строка.
        /// </summary>
        private string _Login;
        private string _Password;
        private string _EmailAddress;
        private string _EmailAddressBox;
        private string _EmailAddressUrl;
        private IProgressCallback _ProgressCallback;

        public AutodetectSupplier(string login, string emailAddress, string password, IProgressCallback progressCallback)
        {
            _Login = login;
            _EmailAddress = emailAddress;
            _Password = password;

            var addressParts = emailAddress.Split(new[] { '@' });
            if (addressParts.Length != 0)
            {
                _EmailAddressBox = addressParts[0];
            }
            else
            {
                _EmailAddressBox = string.Empty;
            }
            if (addressParts.Length > 1)
            {
                _EmailAddressUrl = addressParts[1];
            }
            else
            {
                _EmailAddressUrl = string.Empty;
            }

            _ProgressCallback = progressCallback;
        }

        /// <summary>
        /// Builds the settings template, the candidate host list and the connection attempts, then
        /// starts the send and returns its async result. When a progress callback is set,
        /// progressItems receives one label per attempt, in the same host-by-host SSL, TLS, None
        /// order as the attempt list.
        /// </summary>
        private IAsyncResult _TrySubmitMessage(
            Stream mailMessageStream, string from, string[] recipients, int progressItemValue,
            AuthenticationType[] authenticationTypes, string[] logins, List<string> progressItems)
        {
            // (1) Cоздание SMTPSenderContext
            var emailSmtpSettings = _GetSmtpAccountTemplateSimple(
                _EmailAddressUrl ?? string.Empty, _EmailAddress, _Password);

            // не всегда hostname совпадает со строковым значением SMTP.Address
            var hosts = _GetDnsRecordsForDomain(emailSmtpSettings.SMTP.Address);

            // The site and every callback it creates share emailSmtpSettings, so the password
            // stored there is the one offered during authentication.
            var smtpSenderSite = new AutodetectSmtpSenderSite(emailSmtpSettings, authenticationTypes, logins);
            var senderContext = new AutodetectSMTPSenderContext(smtpSenderSite, mailMessageStream);

            // (2) Подготовка массива SmtpSenderInfo
            var smtpSenderInfoList = _GetSMTPSenderContextInformations(hosts, from, mailMessageStream, recipients);

            // Отправка сообщения
            var submittingStateObject = new SubmittingStateObject()
            {
                SenderContext = senderContext,
                ExternalMailServerAccountSettings = emailSmtpSettings,
                ProgressItemValue = progressItemValue,
                Stream = mailMessageStream,
            };

            if (_ProgressCallback != null)
            {
                foreach (var item in hosts)
                {
                    progressItems.Add(item+" SSL");
                    progressItems.Add(item + " TLS");
                    progressItems.Add(item + " None");
                }
            }

            // Completion goes to _OnSubmitMessageByExternalAccountCompleted with the state object
            // as AsyncState. This is how TryToAutodetect and the callbacks reach the same
            // SubmittingStateObject.
            var result =
                senderContext.BeginSend(recipients, from, mailMessageStream, smtpSenderInfoList,
                    new AsyncCallback(_OnSubmitMessageByExternalAccountCompleted), submittingStateObject);

            // Assigned only after BeginSend returns. If the result is not an AsyncResult, the site
            // holds null, and callbacks created from it then skip recording the login and
            // authentication type.
            smtpSenderSite.AsyncResult = result as AsyncResult;
            return result;
        }

        /// <summary>
        /// Collects candidate SMTP host names in a dictionary used as a set, so duplicates
        /// collapse. For "example.com" the fixed guesses are "smtp.example.com", "example.com",
        /// "smtp.mail.example.com" and "smtp-mail.example.com", plus whatever
        /// DNSHostResolver.ResolveHost returns for the domain.
        /// </summary>
        private string[] _GetDnsRecordsForDomain(string emailAddressUrl)
        {
            var group = new Dictionary<string, object>();
            group["smtp." + emailAddressUrl] = null;
            group[emailAddressUrl] = null;
            group["smtp.mail." + emailAddressUrl] = null;
            group["smtp-mail."+emailAddressUrl] = null;


            var hosts = DNSHostResolver.ResolveHost(emailAddressUrl, false);
            foreach (var host in hosts)
            {
                group[host] = null;
            }
            return Sets.GetKeyArray(group);
        }

        /// <summary>
        /// Expands each host into three attempts: port 465 with an immediate TLS wrapper, port 587
        /// with STARTTLS, and port 25 unsecured. Two hosts therefore give six entries.
        /// </summary>
        private SmtpSenderInfo[] _GetSMTPSenderContextInformations(string[] resolvedHosts, string from, Stream stream, string[] to)
        {
            var result = new List<SmtpSenderInfo>();

            for (int i = 0; i < resolvedHosts.Length; i++)
            {
                // SSL
                result.Add(new SmtpSenderInfo()
                {
                    Host = resolvedHosts[i],
                    Port = 465,
                    TcpConnectionWrapper = TcpConnectionWrapper.SslTls
                });

                // TLS
                result.Add(new SmtpSenderInfo()
                {
                    Host = resolvedHosts[i],
                    Port = 587,
                    TcpConnectionWrapper = TcpConnectionWrapper.StartTls
                });

                // None
                result.Add(new SmtpSenderInfo()
                {
                    Host = resolvedHosts[i],
                    Port = 25,
                    TcpConnectionWrapper = TcpConnectionWrapper.None
                });
            }
            return result.ToArray();
        }

        /// <summary>
        /// Returns at once when no progress callback is set. Otherwise it marks the attempt's
        /// progress item complete and disposes the message stream.
        /// </summary>
        private void _OnSubmitMessageByExternalAccountCompleted(IAsyncResult ar)
        {
            if (_ProgressCallback == null)
            {
                return;
            }

            var state = ar.AsyncState as SubmittingStateObject;
            if (state == null)
            {
                return;
            }
            _ProgressCallback.SetPositionCompleteState(state.ProgressItemValue);

            if (state.Stream != null)
            {
                state.Stream.Dispose();
            }
        }

        public enum SubmitResults
        {
            Failed,
            Success,
        }

        /// <summary>
        /// Reports Success only when the first result carries StatusEnum.Success. The out value is
        /// the authentication type the callback recorded on the state object, and it is set even
        /// when the result is Failed. A null results array throws inside the try; the exception is
        /// swallowed and the result is Failed.
        /// </summary>
        private SubmitResults _GetSubmitResult(IAsyncResult ar, SendResult[] results,
                        out AuthenticationType authenticationType)
        {
            authenticationType = AuthenticationType.None;
            var submittingStateObject = ar.AsyncState as SubmittingStateObject;
            if (submittingStateObject == null)
            {
                return SubmitResults.Failed;
            }

            try
            {
                authenticationType = submittingStateObject.AuthenticationType;

                if (results.Length != 0 && results[0].StatusCode == StatusEnum.Success)
                {
                    return SubmitResults.Success;
                }
            }
            catch (Exception)
            {
            }
            return SubmitResults.Failed;
        }

        /// <summary>
        /// Returns null when the wait times out, when the state object is missing, or when the
        /// sender does not report exactly one result whose successful attempt has a port. In those
        /// cases detectedLogin stays empty; otherwise it takes the login the callback recorded.
        /// </summary>
        public ServerConnectionSettings TryToAutodetect(out string detectedLogin)
        {
            detectedLogin = string.Empty;
            IAsyncResult ar = null;

            var mailMessage = new MailMessage(_EmailAddress, _EmailAddress, "Test message", "Test message");

            // Tried in this order for each login. The callback moves to the next type on each
            // authentication-related error, and to the next login after the last type.
            var authenticationTypes = new[]
            {
                AuthenticationType.Login, 
                AuthenticationType.PlainText, 
                AuthenticationType.CRAM_MD5,
                AuthenticationType.AuthenticatedSmtp
            };
            var logins = new List<string>();


            if (string.IsNullOrEmpty(_Login))
            {
                logins.Add(_EmailAddressBox);
                logins.Add(_EmailAddress);
            }
            else
            {
                logins.Add(_Login);
            }

            int progressItemValue = 0;
            mailMessage.Body = "Connection test.";

            // The serialized message is rewound so the sender reads it from the start.
            var mailMessageStream = TemporaryStorageService.CreateStream();
            mailMessage.SaveTo(mailMessageStream);
            mailMessageStream.Position = 0;
            var progressItems = new List<string>();

            // Only one submission is started, and it covers every host, port and login
            // combination, so its progress item value is 0.
            ar = this._TrySubmitMessage(mailMessageStream, _EmailAddress, new[] { _EmailAddress }, progressItemValue++,
                        authenticationTypes, logins.ToArray(), progressItems);

            if (progressItems.Count != 0 && _ProgressCallback != null)
            {
                _ProgressCallback.SetProgressItemsDescription(progressItems.ToArray());
            }

            // Waits at most 60 000 ms. WaitAny returns 0 when the send finishes and
            // WaitHandle.WaitTimeout otherwise; on timeout EndSend is not called.
            int resultItem = WaitHandle.WaitAny(new[] { ar.AsyncWaitHandle }, 60000);

            if (resultItem < 0 || resultItem == (int)WaitHandle.WaitTimeout)
            {
                return null;
            }

            var submittingStateObject = ar.AsyncState as SubmittingStateObject;
            if (submittingStateObject == null)
            {
                return null;
            }

            var senderResults = submittingStateObject.SenderContext.EndSend(ar);

            // The test message has a single recipient, and exactly one result with a successful
            // attempt carrying a port is required.
            if (senderResults == null || 
                    senderResults.Length != 1 || senderResults[0].SuccessSenderInformation == null 
                    || !senderResults[0].SuccessSenderInformation.Port.HasValue)
            {
                return null;
            }

            submittingStateObject.ExternalMailServerAccountSettings.SMTP.Port =
                senderResults[0].SuccessSenderInformation.Port.Value;

            submittingStateObject.ExternalMailServerAccountSettings.SMTP.Address =
                senderResults[0].SuccessSenderInformation.Host;

            detectedLogin = submittingStateObject.Login;

            // Maps the winning attempt back to a channel type: a 465 attempt gives Secured, a 587
            // attempt gives SecuredStartTls, and a 25 attempt gives Unsecured.
            switch (senderResults[0].SuccessSenderInformation.TcpConnectionWrapper)
            {
                case TcpConnectionWrapper.None:
                    submittingStateObject.ExternalMailServerAccountSettings.SMTP.ChannelType = ChannelType.Unsecured;
                    break;
                case TcpConnectionWrapper.SslTls:
                    submittingStateObject.ExternalMailServerAccountSettings.SMTP.ChannelType = ChannelType.Secured;
                    break;
                case TcpConnectionWrapper.StartTls:
                    submittingStateObject.ExternalMailServerAccountSettings.SMTP.ChannelType = ChannelType.SecuredStartTls;
                    break;
            }

            AuthenticationType authenticationType;
            // The authentication type is stored only when the first result is a success; otherwise
            // the settings keep whatever value they already had.
            if (this._GetSubmitResult(ar, senderResults, out authenticationType) == SubmitResults.Success)
            {
                submittingStateObject.ExternalMailServerAccountSettings.SMTP.AuthenticationType = authenticationType;
            }

            return submittingStateObject.ExternalMailServerAccountSettings.SMTP;
        }

        /// <summary>
        /// Returns the first element of the list, or null when the list is empty.
        /// </summary>
        private SubmittingStateObject _GetSubmitObject(List<SubmittingStateObject> list)
        {
            foreach (var item in list)
            {
                return item;
            }
            return null;
        }

        /// <summary>
        /// Creates account settings holding the password and address, with the SMTP address set to
        /// the bare domain. TryToAutodetect later replaces it with the detected host.
        /// </summary>
        private static ExternalMailServerAccountSettings _GetSmtpAccountTemplateSimple(
                                string url, string emailAddress, string password)
        {
            var result = new ExternalMailServerAccountSettings();
            result.SMTPPassword = password;
            result.MailAddress = emailAddress;
            result.SMTP.Address = url;
            
            return result;
        }

    }

    /// <summary>
    /// Shared by TryToAutodetect, the completion handler and the per-connection callbacks. The
    /// callback writes Login and AuthenticationType when a mail request goes through.
    /// TryToAutodetect fills in and returns the SMTP part of ExternalMailServerAccountSettings.
    /// </summary>
    internal class SubmittingStateObject
    {
        public SMTPSenderContext SenderContext;
        public ExternalMailServerAccountSettings ExternalMailServerAccountSettings;
        public int ProgressItemValue;

        public string Login;
        public AuthenticationType AuthenticationType;
        public Stream Stream;
    }
}
