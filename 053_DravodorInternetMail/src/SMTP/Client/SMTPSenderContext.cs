/*
 * Runs one SMTPSenderContextCallback on a worker thread from MonitoredThreadPoolLocalized and
 * exposes it as a Begin/End pair plus a blocking Send. BeginSend captures the caller's culture and
 * queues work that builds the callback with the given attempt list and starts it. The AsyncResult
 * receives its results through SMTPSenderContextCallbackSite, or receives the exception thrown
 * during setup. EndSend waits for that result, disposes it, and rethrows any stored exception.
 */
using Dravodor.JalmeZo.ThreadManagement;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;

namespace Dravodor.InternetMail.SMTP.Client
{
    public class SMTPSenderContext : ISMTPSenderContext, IDisposable
    {
        public SMTPSenderContext(ISMTPSenderSite smtpSenderSite)
        {
            this._SMTPSenderSite = smtpSenderSite;
        }

        /// <summary>
        /// Single-attempt overload; it wraps the attempt in a one-element array.
        /// </summary>
        public SendResult[] Send( string[] to, string from, Stream stream, ISMTPTrySendToHost smtpSenderInformation )
        {
            return this.Send(to, from, stream, new ISMTPTrySendToHost[] { smtpSenderInformation });
        }

        /// <summary>
        /// Blocking form: starts with no callback or state, then waits in EndSend on the calling
        /// thread.
        /// </summary>
        public SendResult[] Send( string[] to, string from, Stream stream, ISMTPTrySendToHost[] smtpSenderInformations )
        {
            IAsyncResult asyncResult = this.BeginSend(to, from, stream, smtpSenderInformations, null, null);
            return this.EndSend(asyncResult);
        }

        public IAsyncResult BeginSend( string[] to, string from, Stream stream, ISMTPTrySendToHost[] smtpTrySendToHost,
            AsyncCallback callback, object state )
        {
            AsyncResult result = new AsyncResult(callback, state);
            SMTPSenderContextCallbackSite senderContextCallbackSite = new SMTPSenderContextCallbackSite(result);

            // The culture is read on the calling thread and applied to both CurrentCulture and
            // CurrentUICulture on the worker, so messages formatted there follow the caller's
            // culture.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            MonitoredThreadPoolLocalized.QueueUserWorkItem(new WaitCallback(delegate (object a) {
                Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture = culture;
                try {
                    List<ISMTPTrySendToHost> testHosts = new List<ISMTPTrySendToHost>();
                    this._CreateSMTPSenderContextCallback(to, from, stream, (testHosts == null || testHosts.Count == 0) ? smtpTrySendToHost : testHosts.ToArray(),
                        senderContextCallbackSite).BeginSend();
                }
                catch (Exception ex) {
                    // Exceptions raised while building or starting the callback, such as the
                    // constructor's ArgumentNullException, are stored and the result is completed,
                    // so EndSend rethrows them instead of waiting forever.
                    result.Exception = ex;
                    result.CallCallback();
                }
            }), "InternetMail -> SMTP sending" );
            return result;
        }

        #region private
        private ISMTPSenderContextCallback _CreateSMTPSenderContextCallback( string[] to, string from, Stream stream,
            ISMTPTrySendToHost[] smtpInformations, SMTPSenderContextCallbackSite senderSite )
        {
            return new SMTPSenderContextCallback(to, from, stream, smtpInformations, senderSite, this._SMTPSenderSite);
        }
        #endregion

        /// <summary>
        /// Waits with no timeout. The results are read before the result is disposed, and the
        /// finally block disposes it whether or not the stored exception is rethrown.
        /// </summary>
        public SendResult[] EndSend( IAsyncResult asyncResult )
        {
            AsyncResult result = asyncResult as AsyncResult;
            if (result == null)
            {
                throw new ArgumentException("asyncResult");
            }
            result.ManualResetEvent.WaitOne();
            SendResult[] retVal = result.SendResult;
            try
            {
                if (result.Exception != null)
                {
                    throw result.Exception;
                }
            }
            finally
            {
                result.Dispose();
            }
            return retVal;
        }

        #region internal
        private class SMTPSenderInformationTest : ISMTPTrySendToHost
        {
            public string Host { get; set; }
            public int? Port { get; set; }
            public InternetMail.Protocols.TCP.TcpConnectionWrapper TcpConnectionWrapper { get; set; }
        }
        #endregion
        #region Field
        private readonly ISMTPSenderSite _SMTPSenderSite;
        #endregion
        #region IDisposable
        /// <summary>
        /// Holds no resources; Dispose and Close both end up here through Close, which also
        /// suppresses finalization.
        /// </summary>
        protected virtual void Dispose( bool disposing )
        {
            
        }

        public void Dispose()
        {
            this.Close();
        }

        public virtual void Close()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
