/*
 * Sends one message stream to its recipients over SMTP, trying candidate hosts in turn on a
 * thread-pool thread until one opens a session. BeginSend creates one AsyncResult per context and
 * keeps it until EndSend clears it, so a later BeginSend before EndSend reuses the same result.
 * Send runs both steps synchronously. Candidate hosts come from an MX lookup of the target plus
 * the target itself, and if every host fails, each recipient gets a Failed SendResult. After a
 * connection opens, further progress and completion go through the callback objects built from the
 * site.
 */
using Dravodor.InternetMail.ChannelListener;
using Dravodor.InternetMail.Mail;
using Dravodor.InternetMail.Protocols.DNS;
using Dravodor.InternetMail.Settings;
using Dravodor.TemplateLibrary;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;

namespace Dravodor.InternetMail.SMTP.Client
{
    /// <summary>
    /// Представляет методы, которые можно применить для отправки текущего сообщения для одного и более получателей.
    /// </summary>
    public class SMTPSenderContext : ISMTPSenderContext
    {
        /// <summary>
        /// Supplies the per-host SMTP client callbacks and, when it implements ISMTPSenderSite2,
        /// the server FQDN.
        /// </summary>
        private readonly ISMTPSenderSite _SMTPSenderSite;
        /// <summary>
        /// Result of the current operation; created by the first BeginSend, cleared by EndSend, and
        /// guarded by lock(this).
        /// </summary>
        private AsyncResult _Result;
        private SMTPSenderContextCallbackSite _SMTPSenderContextCallbackSite;

        /// <summary>
        /// Инициализация нового экземпляра класса SMTPSenderContext.
        /// </summary>
        public SMTPSenderContext(ISMTPSenderSite smtpSenderSite)
        {
            this._SMTPSenderSite = smtpSenderSite;
        }
        /// <summary>
        /// Отправка почты.
        /// </summary>
        /// <param name="smtpSenderInformation">Информация отправки.</param>
        public SendResult[] Send(ISMTPSenderInformation smtpSenderInformation)
        {
            // Begins with no callback or state, then blocks in EndSend until the result is
            // signalled.
            return this.EndSend(this.BeginSend(smtpSenderInformation, null, null));
        }

        /// <summary>
        /// Асинхронная отправка почты.
        /// </summary>
        /// <param name="smtpSenderInformation">Иноформация отправки.</param>
        /// <param name="callback">Метод обратного вызова.</param>
        /// <param name="state">Состояние.</param>
        /// <returns></returns>
        public IAsyncResult BeginSend(ISMTPSenderInformation smtpSenderInformation, AsyncCallback callback, Object state)
        {
            // Only the first BeginSend after construction or after EndSend creates a result; a
            // later call reuses it, and that call's callback and state are not used.
            lock (this)
                if (this._Result == null)
                {
                    this._Result = new AsyncResult(callback, state);
                    this._SMTPSenderContextCallbackSite = new SMTPSenderContextCallbackSite(this._Result);
                }

            this._Result.AutoResetEvent.WaitOne();
            // The caller's culture is captured and applied to both culture properties of the pool
            // thread, so culture-dependent work there matches the caller.
            CultureInfo currentCulture = Thread.CurrentThread.CurrentCulture;
            ThreadPool.QueueUserWorkItem(a =>
            {
                Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture = currentCulture;

                bool isFaildSend = true;
                String[] destAddresses = smtpSenderInformation.To;
                Exception lastException = null;
                try
                {
                    string host = smtpSenderInformation.Host;
                    // The port falls back to 25 when the sender info leaves it null.
                    int port = smtpSenderInformation.Port ?? 25;

                    string[] hosts;
                    // A test host bypasses DNS: parsing it gives the single host and also
                    // overrides the port and the recipient list.
                    if (TestAddressHelper.IsTestHost(host))
                    {
                        // FOR TEST
                        hosts = new string[] { TestAddressHelper.ParseTestAddress(host, destAddresses, out port, out destAddresses) };
                    }
                    else
                    {
                        hosts = this._ResolveHost(smtpSenderInformation.Host);
                    }
                    
                    // Hosts are tried in turn, and the first one whose session opens ends the
                    // loop; completion is then left to the callback objects. A failing host's
                    // client is disposed and its exception is kept.
                    foreach (string hostname in hosts)
                    {
                        SMTPSenderContextCallback callbackSmtpSender = new SMTPSenderContextCallback(destAddresses, this._SMTPSenderContextCallbackSite, this._SMTPSenderSite.CreateSmtpSenderClientCallback(hostname, smtpSenderInformation.From, destAddresses, smtpSenderInformation.Stream));
                        SmtpClient smtpClient = new SmtpClient(callbackSmtpSender);
                        try
                        {
                            smtpClient.OpenSession(hostname, port, smtpSenderInformation.TcpConnectionWrapper);
                            callbackSmtpSender.SMTPClient = smtpClient;
                            isFaildSend = false;
                            break;
                        }
                        catch (Exception ex)
                        {
                            lastException = ex;
                            smtpClient.Dispose();
                        }
                    }
                }
                catch (Exception ex)
                {
                    isFaildSend = true;
                    lastException = ex;
                }
                // Reached when no host opened a session or resolving threw. Every recipient gets a
                // Failed SendResult carrying the last exception's message, or "Unknown error." if
                // there was none, and the callback runs only if the result is not already
                // complete.
                if (isFaildSend)
                {
                    try
                    {
                        AsyncResult lResult;
                        lock (this)
                            lResult = this._Result;
                        if (lResult != null && !lResult.IsCompleted)
                        {
                            lResult.SendResult = destAddresses.Select(a => new SendResult(a, lastException == null ? "Unknown error." : lastException.Message, StatusEnum.Failed)).ToArray();
                            lResult.CallCallback();
                        }
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(ex);
                    }
                }
            });
            return this._Result;
        }

        /// <summary>
        /// Builds the candidate set: "localhost" when the host equals the site's FQDN
        /// (case-insensitive), the MX hosts when the lookup returns OK with records, and the host
        /// itself, which stays a candidate when no MX record exists. The set drops duplicates, such
        /// as an MX host equal to the host name.
        /// </summary>
        private string[] _ResolveHost(string host)
        {
            HashSet<string> results = new HashSet<string>();
            DNSService dnsService = new DNSService();
            MX[] mxRecords;

            DnsReplyCode dnsReplyCode = dnsService.GetMXRecords(host, out  mxRecords);

            // Если хост совпадает с именем сервера, который начал отправку писем, добавляем localhost, так как сервер не видит данный тестовый домен
            // это делает возможным тестирование в локальной сети
            ISMTPSenderSite2 smtpSenderSite2 = this._SMTPSenderSite as ISMTPSenderSite2;
            if (smtpSenderSite2 != null)
            {
                string fqdn = smtpSenderSite2.FQDN;
                if (!String.IsNullOrEmpty(fqdn))
                {
					if (String.Compare(host, fqdn, true) == 0)
						results.Add("localhost");
                }
            }

            if (dnsReplyCode == DnsReplyCode.OK && mxRecords!=null && mxRecords.Length>0)
            {
                foreach (MX mx in mxRecords)
                    results.Add(mx.Host);
            }

            results.Add(host);
            return results.ToArray();
        }
        
        /// <summary>
        /// Причинение асинхронной отправки текущего сообщения.
        /// </summary>
        /// <param name="asyncResult">Асинхронный резузльтат.</param>
        public SendResult[] EndSend(IAsyncResult asyncResult)
        {
            // Waits for the signal, clears _Result so the next BeginSend creates a fresh result,
            // and reads the results before disposing the AsyncResult.
            AsyncResult aResult = asyncResult as AsyncResult;
            if (aResult == null) throw new ArgumentException("asyncResult");
            aResult.AutoResetEvent.WaitOne();
            lock (this)
                this._Result = null;

            SendResult[] results = aResult.SendResult;
            
            aResult.Dispose();
            return results;
        }
        /// <summary>
        /// Получение результата отправки.
        /// </summary>
        /// <param name="asyncResult">Асинхронный результат.</param>
        public SendResult[] GetSendResult(IAsyncResult asyncResult)
        {
            // Unlike EndSend, it neither waits nor disposes, so it is meant for callers that
            // already know the operation finished, as AutodetectSupplier does.
            AsyncResult aResult = asyncResult as AsyncResult;
            if (aResult == null) throw new ArgumentException("asyncResult");
            return aResult.SendResult;
        }
        /// <summary>
        /// Освобождение ресурсов.
        /// </summary>
        /// <param name="disposing">Явное высвобождение ресурсов.</param>
        protected virtual void Dispose(bool disposing)
        {
        }
        /// <summary>
        /// Освобождение ресурсов.
        /// </summary>
        public void Dispose()
        {
            this.Close();
        }
        /// <summary>
        /// Закрытие.
        /// </summary>
        public virtual void Close()
        {
            // Dispose and Close share this path; derived contexts override Dispose(bool) to free
            // what they own.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
