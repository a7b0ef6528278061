/*
 * Keeps a first-in, first-out queue of stored inbound messages per mailbox, keyed by mailbox name
 * without regard to case. On construction it rebuilds the queues from the message files in each
 * server address's inbound queue folder and records only their paths. A message is parsed from its
 * file the first time a consumer dequeues it through GetMessage. All access to the dictionary and
 * its queues is serialized by locking the dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Dravodor.InternetMail.Logging;
using Dravodor.InternetMail.SMTP.Client;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.FileSystem;
using Dravodor.InternetMail.Mail;
using Dravodor.InternetMail.Protocols;
using Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.InboundMessagesController
{
    internal class InboundMessagesController : IDisposable
    {
        #region class QueuedMessage

        private class QueuedMessage
        {
            /// <summary>
            /// Passing null for mailMessage, as restoring does, defers loading until MailMessage is
            /// first read.
            /// </summary>
            public QueuedMessage(MailMessage mailMessage, string storedFilePath, ServerSession serverSession)
            {
                MailMessage = mailMessage;
                StoredFilePath = storedFilePath;
                _ServerSession = serverSession;
            }

            public string StoredFilePath { get; private set; }

            public MailMessage MailMessage
            {
                get
                {
                    // Once loaded, the parsed message is cached, so a successfully loaded file is
                    // read only once.
                    if (_MailMessage != null) return _MailMessage;
                    using (var messageStream = File.OpenRead(StoredFilePath))
                    {
                        var loader = new MailMessageStreamLoader(messageStream);
                        // Parse problems do not stop loading. A copy is saved into the bad
                        // messages folder and its path is logged with the reasons, and whatever
                        // message the loader produced is still cached and returned.
                        if (loader.LoadExceptions != null && loader.LoadExceptions.Any())
                        {
                            Logger.TransportLoggerFactory.Logger.WriteError(null,
                                String.Format("Failed to load message. Path: '{0}'. Reason: '{1}'",
                                loader.SaveToFile(_ServerSession.PathHelper.BadMessagesPath), loader.LoadExceptionsStringRepresentation));
                        }
                        _MailMessage = loader.Message;
                        return _MailMessage;
                    }
                }
                private set
                {
                    _MailMessage = value;
                }
            }

            private MailMessage _MailMessage;
            private ServerSession _ServerSession;
        }

        #endregion

        #region class BoxNotExistException

        public class BoxNotExistException : Exception
        {
            public BoxNotExistException()
                : base()
            { }
        }

        #endregion

        #region Fields
		
		private readonly Dictionary<string, Queue<QueuedMessage>> _BoxMessagesQueue = new Dictionary<string, Queue<QueuedMessage>>(StringComparer.OrdinalIgnoreCase);
		private ServerSession _ServerSession;
			
		#endregion

        public void Dispose()
        {
            _ServerSession = null;
        }

		#region c-tors

		public InboundMessagesController(ServerSession serverSession)
		{
			_ServerSession = serverSession;
			_RestoreQueues();
		}

		#endregion

		#region Public methods

        public void OnMessageReceived(string[] mailboxes)
        {
            foreach (var mbox in mailboxes)
            {
                // Addresses that resolve to no internal user are skipped. For a known user, the
                // messaging manager is asked to flush that user's inbound queues.
                var user = _ServerSession.UsersAddresses.GetInternalUserAddressesByAddress(mbox);
                if (user != null)
                {
                    _ServerSession.Session.MessagingManager.FlushInboundQueues(new[] { user.UserOID });
                }
            }
        }

		public void ReceiveMessage(MailMessage message)
		{
		}
		
		#endregion

		#region Private methods

		private void _AddIntoQueue(MailMessage message, string boxToName, string messageFilePath)
		{
			lock (_BoxMessagesQueue)
			{
			    // The indexer needs the box queue to exist already, as created by
			    // _InitQueueForBox.
			    _BoxMessagesQueue[boxToName].Enqueue(new QueuedMessage(
                        message,
						messageFilePath,
						_ServerSession));
            }
		}

		private void _RestoreQueues()
		{
            foreach (var userAddressInfo in _ServerSession.UsersAddresses.ServerAddresses)
            {
                // Box names are the string form of each server address's object OID, the same key
                // that GetMessage and MessagesInQueue expect.
                _InitQueueForBox(userAddressInfo.ObjectOID.ToStringRepresentation());
            }
		}

        private void _InitQueueForBox(string boxToName)
        {
            lock (_BoxMessagesQueue)
            {
                if (!_BoxMessagesQueue.ContainsKey(boxToName))
                {
                    _BoxMessagesQueue.Add(boxToName, new Queue<QueuedMessage>());
                }
            }

			foreach (string fileToProcess in System.IO.Directory.GetFiles(AppSettings.InboundBoxQueuePath(boxToName)))
			{
				try
				{
                    // Opening and at once closing the file only checks that it can be read. An
                    // unreadable file is moved to the bad files folder, and the log points to it
                    // there, or to its original location if the move also failed.
                    using (File.OpenRead(fileToProcess))
                    {
                        _AddIntoQueue(null, boxToName, fileToProcess);
                    }
				}
                catch (Exception ex)
                {
                    var destinationFilePath = Path.Combine(AppSettings.BadFilesPath, Path.GetFileName(fileToProcess));
                    try
                    {
                        File.Move(fileToProcess, destinationFilePath);
                    }
                    catch (Exception)
                    {
                        // The file could not be moved, so it is still in its original location.
                        destinationFilePath = fileToProcess;
                    }
                    Logger.TransportLoggerFactory.Logger.WriteError(null,
							"Can not restore message! Description: {0}. \r\nLook for {1}",
                            ex.Message, destinationFilePath);
                }
			}
        }

		#endregion

		#region Accessors to queued messages

		internal MailMessage GetMessage(string boxName, ref string storedFilePath)
		{
			lock (_BoxMessagesQueue)
			{
				try
				{
					// An unknown box name makes the indexer throw, and the outer catch turns that
					// into null, the same result as an empty queue.
					var boxQueue = _BoxMessagesQueue[boxName];
					if (boxQueue == null || boxQueue.Count == 0) return null;
					
					var queueItem = boxQueue.Dequeue();
					if (queueItem == null) return null;

					MailMessage message;
					try
					{
						// Reading MailMessage may load the file here. If that throws, the item
						// goes back to the tail of the queue and null is returned, so one failing
						// file does not block the messages behind it.
						message = queueItem.MailMessage;
					}
					catch
					{
						boxQueue.Enqueue(queueItem);
						return null;
					}

					// The file path is written to the ref argument only when a message is
					// returned; otherwise the caller's value is left as it was.
					storedFilePath = queueItem.StoredFilePath;
					return message;
				}
				catch { return null; }
			}
		}
		
		
		private Queue<QueuedMessage> _GetBoxQueue(string boxName)
		{
			lock (_BoxMessagesQueue)
			{
				Queue<QueuedMessage> result;
				if (!_BoxMessagesQueue.TryGetValue(boxName, out result)) return null;
				return result;
			}
		}

		internal int MessagesInQueue(string boxName)
		{
			// Nested locking through _GetBoxQueue works because Monitor locks are reentrant on the
			// same thread. An unknown box counts as zero.
			lock (_BoxMessagesQueue)
			{
				try
				{
					var boxQueue = _GetBoxQueue(boxName);
					if (boxQueue == null) return 0;
					return boxQueue.Count;
				}
				catch { return 0; }
			}
		}

		#endregion
        
    }
}
