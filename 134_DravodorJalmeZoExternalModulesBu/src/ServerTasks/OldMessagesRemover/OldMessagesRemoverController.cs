/*
 * Deletes messages older than a given number of days from every user's Inbox. Execute collects all
 * users, gets their Inbox folders, builds one delivery-time restriction, asks each folder for
 * matching documents and passes them to _RemovingOldMessages, which removes them in batches. Any
 * exception is logged rather than rethrown, and it ends the run, so folders after the failing one
 * are left untouched.
 */
namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.ServerTasks.OldMessagesRemover
{
	using System;
	using System.Collections.Generic;

	using Dravodor.JalmeZo.ApplicationServer;
	using Dravodor.JalmeZo.ApplicationServer.Converters;
	using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
	using Dravodor.JalmeZo.ApplicationServer.Messaging;
	using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
	using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
	using OID = DS.OID;
	using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

	public class OldMessagesRemoverController
	{
		/// <summary>
		/// Stored negated so AddDays moves back in time; for example 30 is kept as -30.
		/// </summary>
		double _Days;
		ISession _Session;

		public OldMessagesRemoverController(ISession session, int days)
		{
			// Zero or negative day counts are rejected, so the cutoff always lies before today.
			if (days <= 0)
				throw new ArgumentOutOfRangeException(Resource.WrongDay, Resource.WrongDayCountSet);
			
			_Days = days * -1;

			_Session = session;
		}

		internal void Execute()
		{
			try
			{
                OID[] _usersOIDs = _Session.AccessControlManager.UserManagment.Users;

				OID[][] specialMessagingFolders =
                        _Session.MessagingManager.GetSpecialMessagingFolders(_usersOIDs, SpecialMessagingFolder.Inbox);

				List<OID> mailFolders = new List<OID>();

				// Each user may have several Inbox folders; all are flattened into one list.
				for (int i = 0; i < specialMessagingFolders.Length; i++)
					mailFolders.AddRange(specialMessagingFolders[i]);

				// Cutoff is local midnight today minus the days, inclusive (LE): with 30 days,
				// messages delivered at or before midnight 30 days ago match, whatever time of day
				// the task runs.
				var restriction = new TableRestrictionHelper(DS.resProperty.ConstVal,
					new PropertyRestrictionHelper(InboundMessage.PR_MESSAGE_DELIVERY_TIME, DateTime.Today.AddDays(_Days), DS.relopLE.ConstVal)).GetTableRestriction();


				foreach (var folder in mailFolders)
				{
					int timeBegin = Environment.TickCount;

					TraceSources.Main.Instance.TraceInformation("Started getting and removing old messages for folder {0}", OIDConverter.ToString(folder));

					OID[] oldMessages = _Session.ObjectDataManager.GetChildren(new OID[] { folder },
						new DS.TPropertyTag[] { Schema.Folder.Attributes.Documents.Tag },
						restriction
						);

					// Folders without old messages are only logged, and no timing line is written
					// for them.
					if ((oldMessages == null) || (oldMessages.Length == 0))
					{
						TraceSources.Main.Instance.TraceInformation("Messages not found in folder {0}", OIDConverter.ToString(folder));
						continue;
					}

					_RemovingOldMessages(folder, oldMessages);

					int timeEnd = Environment.TickCount - timeBegin;

					TraceSources.Main.Instance.TraceInformation("Ended getting and removing old messages. Total time: {0}. Folder OID: {1}", timeEnd, OIDConverter.ToString(folder));
				}
			}
			catch (Exception ex)
			{
				TraceSources.Main.Instance.TraceError("OldMessagesRemoverController Exception: {0}", ex.ToString());
			}
		}

		void _RemovingOldMessages(OID folderOID, OID[] messagesOIDs)
		{
			List<OID> oidsForRemove = new List<OID>();
			for (int i = 0; i < messagesOIDs.Length; i++)
			{
				oidsForRemove.Add(messagesOIDs[i]);

				// A batch is sent once it holds 101 OIDs, so 250 messages go out as 101, 101 and
				// the remaining 48 after the loop.
				if (oidsForRemove.Count > 100)
				{
					_Session.ObjectDataManager.RemoveChildren2(new OID[] { folderOID }, Schema.Folder.Attributes.Documents.Tag,
						new OID[][] { oidsForRemove.ToArray() });
					oidsForRemove.Clear();
				}
			}

			if (oidsForRemove.Count > 0)
			{
				_Session.ObjectDataManager.RemoveChildren2(new OID[] { folderOID }, Schema.Folder.Attributes.Documents.Tag,
						new OID[][] { oidsForRemove.ToArray() });
			}
		}
	}
}
