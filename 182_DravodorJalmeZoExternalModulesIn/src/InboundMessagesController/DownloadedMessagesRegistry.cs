/*
 * Keeps, for each account, the set of message identifiers that have already been downloaded, so
 * that callers can tell which server messages are new. The set is loaded from a binary property of
 * the account object the first time it is needed, then kept in an in-memory dictionary guarded by
 * a lock. Each update adds the new identifiers to the cached set and writes the whole set back to
 * the same property, as UTF-8 text with one identifier per newline.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.TemplateLibrary;
using String = System.String;
using StreamCopy = Dravodor.TemplateLibrary.StreamCopy;

namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.InboundMessagesController
{
	using FD = Dravodor.JalmeZo.ApplicationServer;

	class DownloadedMessagesRegistry
	{
		readonly FD.ISession _Session;

		/// <summary>
		/// Once an account has an entry, it is never reloaded from storage for the life of this
		/// instance. The comparer makes keys compare through OID.EqualityComparer rather than by
		/// reference.
		/// </summary>
		readonly Dictionary<DS.OID, HashSet<string>> _DownloadedMessages = new Dictionary<DS.OID, HashSet<string>>(OID.EqualityComparer.Instance);

		public DownloadedMessagesRegistry(FD.ISession session)
		{
			_Session = session;
		}

		public FD.ISession Session
		{
			get
			{
				return _Session;
			}
		}

		public bool[] IsMessagesDonwloaded(DS.OID accountOID, IEnumerable<string> messageIDs)
		{
			HashSet<string> downloadedIDs = _GetDownloadedMessageIDs(accountOID);
			
			// The result runs parallel to messageIDs. For example, ids ["a","b"] against the
			// stored set {"b"} give [false, true].
			return messageIDs.Select(downloadedIDs.Contains).ToArray();
		}

		private HashSet<string> _GetDownloadedMessageIDs(DS.OID accountOID)
		{
			HashSet<string> downloadedIDs;

			// Holding the lock across both the lookup and the load means an account is loaded and
			// inserted only once, even when threads race.
			lock (_DownloadedMessages)
			{
				if (!_DownloadedMessages.TryGetValue(accountOID, out downloadedIDs))
				{
					downloadedIDs = _LoadAccountMessageIDs(accountOID);

					_DownloadedMessages[accountOID] = downloadedIDs;
				}
			}

			return downloadedIDs;
		}

		private HashSet<string> _LoadAccountMessageIDs(DS.OID accountOID)
		{
			// Only one property is requested, so properties[0] carries either its value or an
			// error for it.
			var properties = _Session.ObjectDataManager.GetProperties(accountOID, 
				new DS.TPropertyTag[] { FD.Messaging.Schema.Message.PR_CONVERSATION_INDEX }
			);

			byte[] bytes = null;

			// When the value came back inline, the bytes are taken directly. When it reports that
			// one specific error code instead, the same property is read in full through a
			// read-only binary stream.
			if (DS.TPropertyTagExtensions.IsEquals(properties[0].PropertyTag, FD.Messaging.Schema.Message.PR_CONVERSATION_INDEX))
				bytes = properties[0].Value.GetbinVal();
			else if (properties[0].Value.Discriminator == 10 &&
					 properties[0].Value.GetlErr() == -2147220731)
			{
				using (FD.IO.StreamEx stream = new FD.IO.StreamExWrapper(_Session.ObjectDataManager.UpdateBinaryStream(accountOID, FD.Messaging.Schema.Message.PR_CONVERSATION_INDEX, FD.ObjectDataManagment.BinaryStreamAccessMode.Read)))
				{
					bytes = new byte[stream.Length];

					stream.Read(bytes, 0, bytes.Length);
				}
			}

			// Any other outcome, such as a different error, is treated as an account with no
			// downloaded messages.
			if (bytes == null)
            {
				return new HashSet<string>();
            }

            HashSet<string> downloaded = new HashSet<string>();

			// The split must match the newline join used when saving. Stored text that is empty
			// yields a single empty-string entry.
			foreach (string item in Encoding.UTF8.GetString(bytes).Split('\n'))
			{
				downloaded.Add(item);
			}

			return downloaded;
		}

		public void UpdateDonwloadedMessageIDs(DS.OID accountOID, string[] messageIDs)
		{
			// Null or empty input returns before anything is loaded or written.
			if (messageIDs == null || messageIDs.Length == 0)
                return;

            HashSet<string> downloadedIDs = _GetDownloadedMessageIDs(accountOID);

			foreach (string messageID in messageIDs)
			{
				// This adds to the cached set itself, so later IsMessagesDonwloaded calls see the
				// new ids even before they are persisted.
				downloadedIDs.Add(messageID);
			}

			// The full set is written, not only the new ids.
			_UpdateAccountMessageIDs(accountOID, downloadedIDs);
		}

		private void _UpdateAccountMessageIDs(DS.OID accountOID, IEnumerable<string> downloadedIDs)
		{
			if (downloadedIDs == null)
				return;

			using (FD.IO.StreamEx stream = _Session.ObjectDataManager.UpdateBinaryStream(accountOID, FD.Messaging.Schema.Message.PR_CONVERSATION_INDEX, FD.ObjectDataManagment.BinaryStreamAccessMode.CreateAndReadWrite))
			{
				// Writing starts at the beginning of the stream, overwriting the previous
				// contents.
				stream.Position = 0;

				using (MemoryStream tempMemoryStream = new MemoryStream(Encoding.UTF8.GetBytes(String.Join("\n", downloadedIDs.ToArray()))))
					StreamCopy.Copy(tempMemoryStream, stream);
			}
		}
	}
}
