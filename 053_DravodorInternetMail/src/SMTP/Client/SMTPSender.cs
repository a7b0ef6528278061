/*
 * Sends one message to a list of recipients asynchronously by starting one SMTPSenderContext per
 * destination and merging their outcomes into a shared AsyncResult. When Host is set, all
 * recipients go to that single host with the configured Port and TcpConnectionWrapper. Otherwise
 * recipients are grouped by domain: test-prefixed domains are rewritten to an explicit host and
 * port, and other domains are resolved through DNS into a list of host/port/wrapper attempts. Each
 * context reports through _SMTPSenderContextCallback, which stores results, marks that
 * destination's attempts Completed and, once every entry in SMTPSenderContexts is complete,
 * signals the wait handle and invokes the caller's callback once. EndSend waits on that handle and
 * returns one result per original recipient.
 */
using Dravodor.TemplateLibrary;
using Dravodor.TemplateLibrary.IO;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace Dravodor.InternetMail.SMTP.Client
{
    /// <summary>
    /// The site passed in is handed to every SMTPSenderContext this class creates and to the DNS
    /// resolver.
    /// </summary>
    public class SMTPSender : ISMTPSender
    {
        public SMTPSender(ISMTPSenderSite site)
        {
            this._Site = site;
        }

        /// <summary>
        /// Used only on the fixed-Host path; a null value is passed through, and
        /// SMTPSenderContextCallback._BeginSend then falls back to port 25.
        /// </summary>
        public int? Port { get; set; }
        /// <summary>
        /// When non-empty, domain splitting and DNS resolution are skipped and every recipient is
        /// sent to this one host.
        /// </summary>
        public string Host { get; set; }

        /// <summary>
        /// Connection wrapper for the fixed-Host path only; resolved domains always get their own
        /// per-port wrappers.
        /// </summary>
        public Protocols.TCP.TcpConnectionWrapper TcpConnectionWrapper { get; set; }

        /// <summary>
        /// Throws ArgumentNullException for a blank sender, a null or empty recipient list, or a
        /// null stream, before any work is queued. The returned AsyncResult is completed later on a
        /// worker thread, never synchronously.
        /// </summary>
        public virtual IAsyncResult BeginSend( string from, string[] to, Stream stream, AsyncCallback callback, object state )
        {
            #region Проверка корректности входных параметров
            if (string.IsNullOrWhiteSpace(from))
            {
                throw new ArgumentNullException("from");
            }
            if (to == null || to.Length == 0)
            {
                throw new ArgumentNullException("to");
            }
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }
            #endregion

            // To keeps the caller's original, unrewritten addresses, so Results later lists
            // outcomes in the caller's order.
            AsyncResult smtpAsyncResult = new AsyncResult() {
                Callback = callback,
                To = to,
                AsyncState = state
            };

            // Fixed-host path: a single context with a single attempt and every recipient.
            if (!string.IsNullOrEmpty(Host))
            {
                SMTPSenderContextInformation smtpSenderHostInformation = new SMTPSenderContextInformation() {
                    Host = this.Host,
                    Port = this.Port,
                    TcpConnectionWrapper = this.TcpConnectionWrapper
                };
                Dictionary<string, SMTPSenderContextInformation[]> smtpSenderInformation = smtpAsyncResult.SMTPSenderContexts;
                lock (smtpSenderInformation)
                {
                    // The key must equal senderAsyncState.Host, because the callback looks up this
                    // same entry to mark it Completed; it is stored before the context starts, so
                    // it is already present when the callback runs.
                    smtpAsyncResult.SMTPSenderContexts[Host] = new SMTPSenderContextInformation[] { smtpSenderHostInformation };
                }

                // Stream is left null here, so the callback's dispose step does nothing on this
                // path.
                SenderAsyncContext senderAsyncState = new SenderAsyncContext() {
                    Sender = new SMTPSenderContext(_Site),
                    AsyncResult = smtpAsyncResult,
                    Host = Host,
                    To = to
                };
                // Each context receives a Clone() of the wrapper rather than the caller's stream;
                // the wrapper itself is disposed when this block exits.
                using (var cloneableStream = new CloneableStream(stream))
                {
                    #region Инициализация отправки почтового сообщения
                    senderAsyncState.Sender.BeginSend(to, from, cloneableStream.Clone(),
                        new SMTPSenderContextInformation[] { smtpSenderHostInformation },
                        new AsyncCallback(_SMTPSenderContextCallback), senderAsyncState); 
                    #endregion
                }
                return smtpAsyncResult;
            }

            #region Разделение адресов по серверам получателей
            // Keys are recipient domains; each inner dictionary's keys are the addresses for that
            // domain, read below with GetKeyArray.
            Dictionary<string, Dictionary<string, object>> recipientsByHost = MailAddressSplitter.PreparationAddressesToSent(to);
            #endregion

            // The callbacks wait on this lock until every host is listed, so none ends the send early.
            using (var cloneableStream = new CloneableStream(stream))
            lock (smtpAsyncResult.SMTPSenderContexts)
            {

                // One context per domain, each with its own stream clone and its own attempt list.
                foreach (KeyValuePair<string, Dictionary<string, object>> hostAddresses in recipientsByHost)
                {
                    // Разрешаем хост
                    SMTPSenderContextInformation[] senderHostInformations = null;
                    string host = hostAddresses.Key;
                    SenderAsyncContext senderAsyncState = new SenderAsyncContext() {
                        Sender = new SMTPSenderContext(_Site),
                        AsyncResult = smtpAsyncResult,
                        Host = hostAddresses.Key,
                        Stream = cloneableStream.Clone()
                    };

                    // Если стреляют через тест-хост, то берем хост и порт из информации для сервера
                    string[] toAddresses = hostAddresses.Value.GetKeyArray();
                    if (TestAddressHelper.IsTestHost(hostAddresses.Key))
                    {
                        // The wrapper for a test host is taken from state only when the caller
                        // passed an SMTPSender as state; otherwise TcpConnectionWrapper.None is
                        // used.
                        SMTPSender sender = state as SMTPSender;
                        Protocols.TCP.TcpConnectionWrapper tcpConnectionWrapper = sender == null ? Protocols.TCP.TcpConnectionWrapper.None
                            : sender.TcpConnectionWrapper;
                        // Port 25 here is always overwritten by the parsed port below, because the
                        // check only skips the assignment when the values are equal; an unparsable
                        // port makes TryParse yield 0.
                        SMTPSenderContextInformation senderInformation = new SMTPSenderContextInformation() {
                            Host = host,
                            Port = 25,
                            TcpConnectionWrapper = tcpConnectionWrapper
                        };

                        int port;
                        string fixedHost = TestAddressHelper.ParseTestAddress(host, toAddresses, out port, out toAddresses);
                        if (string.Compare(fixedHost, senderInformation.Host) != 0)
                        {
                            senderInformation.Host = fixedHost;
                        }
                        if (senderInformation.Port != port)
                        {
                            senderInformation.Port = port;
                        }
                        // The rewritten host becomes both the dictionary key and the state's Host,
                        // so the callback finds the entry under the same name.
                        host = senderAsyncState.Host = senderInformation.Host;
                        senderHostInformations = new SMTPSenderContextInformation[] { senderInformation };
                    }
                    else
                    {
                        // Every resolved host is expanded into three attempts, which the context
                        // tries in order until one succeeds.
                        string[] resolvedHosts = _ResolveHost(hostAddresses.Key);
                        #region Подготавливаем варианты отправляющих хостов
                        senderHostInformations = _GetSMTPSenderContextInformations(resolvedHosts);
                        #endregion
                    }
                    // The callback uses To to record an error for every address when the context's
                    // EndSend throws.
                    senderAsyncState.To = toAddresses;

                    Dictionary<string, SMTPSenderContextInformation[]> senderInformation1 = smtpAsyncResult.SMTPSenderContexts;
                    lock (senderInformation1)
                    {
                        // This runs while the outer lock on the same dictionary is already held;
                        // Monitor locks are re-entrant, so this does not block.
                        smtpAsyncResult.SMTPSenderContexts[host] = senderHostInformations;
                    }
                    #region Инициализация отправки почтового сообщения
                    // The context may complete on another thread at once, but its callback blocks
                    // on the outer lock until every domain has been added.
                    senderAsyncState.Sender.BeginSend(toAddresses, from,
                        senderAsyncState.Stream, senderHostInformations,
                        new AsyncCallback(_SMTPSenderContextCallback), senderAsyncState); 
                    #endregion
                }
            }

            return smtpAsyncResult;
        }

        /// <summary>
        /// Builds three attempts per host, in the order port 25 with no wrapper, 465 with SSL and
        /// 587 with STARTTLS. For example, hosts [h1, h2] give [h1:25, h1:465, h1:587, h2:25,
        /// h2:465, h2:587]. An empty input gives an empty array.
        /// </summary>
        private SMTPSenderContextInformation[] _GetSMTPSenderContextInformations( string[] resolvedHosts )
        {
            List<SMTPSenderContextInformation> senderHostInformations = new List<SMTPSenderContextInformation>();
            for (int index = 0; index < resolvedHosts.Length; index++)
            {
                senderHostInformations.Add(new SMTPSenderContextInformation() {
                    Host = resolvedHosts[index],
                    Port = 25,
                    TcpConnectionWrapper = Protocols.TCP.TcpConnectionWrapper.None,
                });
                senderHostInformations.Add(new SMTPSenderContextInformation() {
                    Host = resolvedHosts[index],
                    Port = 465,
                    TcpConnectionWrapper = Protocols.TCP.TcpConnectionWrapper.SSL,
                });
                senderHostInformations.Add(new SMTPSenderContextInformation() {
                    Host = resolvedHosts[index],
                    Port = 587,
                    TcpConnectionWrapper = Protocols.TCP.TcpConnectionWrapper.STARTTLS,
                });
            }

            return senderHostInformations.ToArray();
        }

        /// <summary>
        /// Virtual, so DNS resolution can be replaced in a subclass; the site is passed to the
        /// resolver.
        /// </summary>
        protected virtual string[] _ResolveHost(string host)
        {
            return Protocols.DNS.DNSHostResolver.ResolveHost(host, _Site);
        }

        #region private
        /// <summary>
        /// Per-context state passed as AsyncState, which lets the shared callback find the parent
        /// AsyncResult, the key in SMTPSenderContexts, and the recipients to blame on failure.
        /// </summary>
        private class SenderAsyncContext
        {
            public ISMTPSenderContext Sender { get; set; }
            public AsyncResult AsyncResult { get; set; }
            public string Host { get; set; }
            public string[] To { get; set; }
            public Stream Stream { get; set; }
        }

        /// <summary>
        /// One delivery attempt; Completed is set by the callback for every attempt of a
        /// destination once that destination's context has reported.
        /// </summary>
        private class SMTPSenderContextInformation : ISMTPTrySendToHost
        {
            public string Host { get; set; }
            public int? Port { get; set; }
            public InternetMail.Protocols.TCP.TcpConnectionWrapper TcpConnectionWrapper { get; set; }

            public bool Completed { get; set; }
        }

        /// <summary>
        /// Aggregate result for the whole send; outcomes are collected in _Resluts and exposed in
        /// the original recipient order through Results.
        /// </summary>
        private class AsyncResult : IAsyncResult, IDisposable
        {
            public object AsyncState { get; set; }

            public ManualResetEvent AsyncWait
            {
                get { return this._AsyncWait; }
            }

            public WaitHandle AsyncWaitHandle
            {
                get { return this._AsyncWait; }
            }

            public bool CompletedSynchronously
            {
                get { return false; }
            }

            /// <summary>
            /// Коллбэк для индикации завершения выполнения асинхронной операции
            /// </summary>
            public AsyncCallback Callback { get; set; }

            /// <summary>
            /// Set only inside the lock on SMTPSenderContexts, so the completion block runs for
            /// only one callback.
            /// </summary>
            public bool IsCompleted { get; set; }

            /// <summary>
            /// Именование отправляющих хостов должно иметь формат для конечных 
            /// серверов, для которых необходима отправка сообщения
            /// </summary>
            public Dictionary<string, SMTPSenderContextInformation[]> SMTPSenderContexts
            {
                get
                {
                    // The dictionary is case-insensitive and also serves as the lock object for
                    // every read and write of destinations and Completed flags.
                    return this._SMTPSenderContexts;
                }
            }

            public string[] To { get; set; }

            internal void AddResults( params SendResult[] result )
            {
                #region Проверка корректности входных параметров
                if (result == null)
                {
                    return;
                } 
                #endregion

                foreach (SendResult sr in result)
                {
                    var addr = TestAddressHelper.FixTestAddress(sr.To);
                    _Resluts[addr] = sr;
                }
            }

            /// <summary>
            /// Records the same message and code for every address in to, which is used when a
            /// context fails as a whole.
            /// </summary>
            internal void AddErrorResults( string[] to, string message, int code )
            {
                #region Проверка корректности входных параметров
                if (to == null)
                {
                    return;
                } 
                #endregion

                foreach (string address in to)
                {
                    var addr = TestAddressHelper.FixTestAddress(address);
                    _Resluts[addr] = new SendResult(addr, message, code, null);
                }
            }

            /// <summary>
            /// Returns one entry per address in To, in that order, with null where no result was
            /// recorded; lookups are case-sensitive, unlike the per-context results.
            /// </summary>
            public SendResult[] Results
            {
                get
                {
                    List<SendResult> results = new List<SendResult>();

                    foreach (string address in this.To)
                    {
                        var addr = TestAddressHelper.FixTestAddress(address);
                        SendResult findedSendResult;
                        _Resluts.TryGetValue(addr, out findedSendResult);
                        results.Add(findedSendResult);
                    }

                    return results.ToArray();
                }
            }

            public void Dispose()
            {
                this._AsyncWait.Dispose();
            }

            /// <summary>
            /// Signalled once by the completing callback, and waited on by EndSend through
            /// AsyncWaitHandle.
            /// </summary>
            private ManualResetEvent _AsyncWait = new ManualResetEvent(false);
            private Dictionary<string, SMTPSenderContextInformation[]> _SMTPSenderContexts = new Dictionary<string, SMTPSenderContextInformation[]>(StringComparer.InvariantCultureIgnoreCase);
            private readonly Dictionary<string, SendResult> _Resluts = new Dictionary<string, SendResult>();
        }
        #region Field
        private readonly ISMTPSenderSite _Site;
        #endregion

        /// <summary>
        /// Runs once per context. It finds that context's attempts, disposes its stream clone,
        /// collects results from the context's EndSend, marks the attempts complete, and finishes
        /// the aggregate result when no destination is still pending.
        /// </summary>
        private void _SMTPSenderContextCallback( IAsyncResult asyncResult )
        {
            SenderAsyncContext senderAsyncState = asyncResult.AsyncState as SenderAsyncContext;
            if (senderAsyncState == null)
            {
                return;
            }
            AsyncResult result = senderAsyncState.AsyncResult;
            if (result == null)
            {
                return;
            }

            #region Validate SMTPSender information
            SMTPSenderContextInformation[] smtpSenderInformations;
            lock (result.SMTPSenderContexts)
            {
                // Reading under the lock also waits for BeginSend to finish adding every
                // destination.
                smtpSenderInformations = senderAsyncState.AsyncResult.SMTPSenderContexts[senderAsyncState.Host];
            }
            if (smtpSenderInformations == null || smtpSenderInformations.Length == 0)
            {
                return;
            }
            try
            {
                // Disposal failures are swallowed, so a bad stream cannot stop results from being
                // recorded.
                if (senderAsyncState.Stream != null)
                {
                    senderAsyncState.Stream.Dispose();
                }
            }
            catch
            {

            }
            #endregion
            try
            {
                // Завершаем пересылку. Если удачно, то заполняем стату отправки
                SendResult[] sendResults = senderAsyncState.Sender.EndSend(asyncResult);
                // If the context's EndSend throws, the catch records the exception message with
                // code 101 for every address this context handled.
                result.AddResults(sendResults);
            }
            catch (Exception ex)
            {
                result.AddErrorResults(senderAsyncState.To, ex.Message, 101);
            }
            finally
            {
                // The per-host flags are updated and scanned in one locked block, so two callbacks
                // cannot both see the other as pending.
                bool isCompletedAsync = true;
                lock (result.SMTPSenderContexts)
                {
                    // This host counts as done only once its results are in.
                    foreach (var item in smtpSenderInformations)
                    {
                        item.Completed = true;
                    }
                    // Any incomplete attempt under any destination keeps the whole send open.
                    foreach (KeyValuePair<string, SMTPSenderContextInformation[]> item in senderAsyncState.AsyncResult.SMTPSenderContexts)
                    {
                        foreach (SMTPSenderContextInformation itemInner in item.Value)
                        {
                            if (!itemInner.Completed)
                            {
                                isCompletedAsync = false;
                                break;
                            }
                        }
                    }
                    // Only the first callback that finds every host done completes the send.
                    isCompletedAsync &= !result.IsCompleted;
                    result.IsCompleted |= isCompletedAsync;
                }
                if (isCompletedAsync)
                {
                    try
                    {
                        // The handle is set before the caller's callback runs, so an EndSend
                        // inside that callback returns without waiting.
                        result.AsyncWait.Set();
                        if (result.Callback != null)
                        {
                            result.Callback.Invoke(result);
                        }

                        System.Threading.Thread.Sleep(0);

                        result.Dispose();
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Throws ArgumentException for a foreign IAsyncResult. It waits at most 120 000 ms (two
        /// minutes), then returns Results whether or not the send finished, so a slow destination
        /// shows up as null entries.
        /// </summary>
        public SendResult[] EndSend( IAsyncResult asyncResult )
        {
            AsyncResult result = asyncResult as AsyncResult;
            if (!(asyncResult is AsyncResult))
            {
                throw new ArgumentException("asyncResult");
            }
            result.AsyncWaitHandle.WaitOne(1000 * 120);
            return result.Results;
        }
        #endregion
    }
}
