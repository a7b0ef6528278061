// Gap: AutodetectSmtpPop3BoxSettingsSupplier is a partial class; both TestSettings overloads call
// _TestSettings (the POP3 check), which stands in no part. Written after its IMAP counterpart
// _TestSettingsIMAP: the POP3 side is read through the module's own Pop3ClientCallback, whose
// MessagesOnServer, MessagesToDownload, ResetState and Retrive event exist for this check.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

using Dravodor.InternetMail;
using Dravodor.InternetMail.Mail;
using Dravodor.InternetMail.POP3;
using Dravodor.InternetMail.POP3.Client;
using Dravodor.InternetMail.Protocols.TCP;
using Dravodor.InternetMail.SMTP.Client;
using Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Logger;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.OutboundMessagesController;
using Dravodor.TemplateLibrary;
using Dravodor.TemplateLibrary.IO;
using MailServerAccountSettings = Dravodor.InternetMail.Settings.ExternalMailServerAccountSettings;

namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.AutodetectSystem
{
    partial class AutodetectSmtpPop3BoxSettingsSupplier
    {
        /// <summary>
        /// Snapshots the UIDs already in the POP3 mailbox, sends a message to the account's own
        /// address over SMTP, then looks up to 5 times, 5 s apart, for a new message whose subject
        /// holds the marker. It throws if none turns up.
        /// </summary>
        private void _TestSettings(MailServerAccountSettings settings, DS.IProgressCallbackEx progressCallBack, DS.OID accountOID)
        {
            bool testCompletedOk = false;

            string messID = Guid.NewGuid().ToString();
            string testMessageSubj = "Test message #" + messID + "#";

            _ValidateParameters(settings);

            var pop3Callback = new Pop3ClientCallback(settings, testMessageSubj);
            TcpConnectionWrapper pop3Wrapper = settings.POP3.ChannelType == ChannelType.Secure ? TcpConnectionWrapper.Ssl : TcpConnectionWrapper.None;

            // The mailbox as it is before the test message is sent.
            _ListPOP3Mailbox(pop3Callback, settings, pop3Wrapper);
            if (!string.IsNullOrEmpty(pop3Callback.LastError))
                throw new Exception(pop3Callback.LastError);
            var startSet = new HashSet<string>((pop3Callback.MessagesOnServer ?? new POP3Message[0]).Select(m => m.MessageID));

            using (MailMessage testMess = new MailMessage(settings.MailAddress, settings.MailAddress, testMessageSubj, "Test message"))
            using (TemporaryStorageService messStream = new TemporaryStorageService())
            {
                testMess.SaveTo(messStream);
                messStream.Seek(0, SeekOrigin.Begin);

                using (SmtpClient smtpClient = new SmtpClient(new SmtpExternalAccountClientCallback(settings.SMTP.Address, settings.MailAddress, new string[] { settings.MailAddress }, messStream, settings)))
                {
                    smtpClient.OpenSession(settings.SMTP.Address, settings.SMTP.Port, settings.SMTP.ChannelType == ChannelType.Secure ? TcpConnectionWrapper.Ssl : TcpConnectionWrapper.None);
                    smtpClient.WaitForSessions();
                }
            }

            for (int i = 0; i != 5 && !testCompletedOk; i++)
            {
                Thread.Sleep(5000);

                _ListPOP3Mailbox(pop3Callback, settings, pop3Wrapper);
                POP3Message[] newMessages = (pop3Callback.MessagesOnServer ?? new POP3Message[0]).Where(m => !startSet.Contains(m.MessageID)).ToArray();

                foreach (POP3Message newMessage in newMessages)
                {
                    using (TemporaryStorageService retrieved = MemoryOrFileTemporaryStorageService.CreateStream())
                    {
                        Pop3ClientCallback.RetriveEventHandler copy = stream =>
                        {
                            retrieved.SetLength(0);
                            stream.Position = 0;
                            StreamCopy.Copy(stream, retrieved);
                        };
                        var retrieveCallback = new Pop3ClientCallback(settings, testMessageSubj) { MessagesToDownload = new[] { newMessage } };
                        retrieveCallback.Retrive += copy;
                        _RunPOP3Session(retrieveCallback, settings, pop3Wrapper);

                        if (retrieved.Length == 0)
                            continue;
                        retrieved.Position = 0;

                        MailMessageStreamLoader messLoader = new MailMessageStreamLoader(retrieved);
                        if ((messLoader.LoadExceptions != null) && (messLoader.LoadExceptions.Any()))
                        {
                            TransportLoggerFactory.Logger.WriteError(null, String.Format("Message not loaded and stored in folder '{0}'. Reason: '{1}'", messLoader.SaveToFile(_ServerSession.PathHelper.BadMessagesPath), messLoader.LoadExceptionsStringRepresentation));
                        }
                        if (messLoader.Message != null)
                        {
                            using (MailMessage xMessage = messLoader.Message)
                            {
                                if ((!String.IsNullOrEmpty(xMessage.Subject)) && (xMessage.Subject.Contains(testMessageSubj)))
                                {
                                    testCompletedOk = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            if (testCompletedOk == false)
                throw new Exception(Resource.AbsentMessageOnServer + messID);
        }

        /// <summary>
        /// One POP3 session that only lists the mailbox (UIDL, then QUIT).
        /// </summary>
        private static void _ListPOP3Mailbox(Pop3ClientCallback callback, MailServerAccountSettings settings, TcpConnectionWrapper wrapper)
        {
            callback.MessagesToDownload = null;
            _RunPOP3Session(callback, settings, wrapper);
        }

        private static void _RunPOP3Session(Pop3ClientCallback callback, MailServerAccountSettings settings, TcpConnectionWrapper wrapper)
        {
            callback.ResetState();
            using (Pop3Client pop3Client = new Pop3Client(callback))
            {
                pop3Client.OpenSession(settings.POP3.Address, settings.POP3.Port, wrapper);
                pop3Client.WaitForSessions();
            }
        }
    }
}
