/*
 * Imports a mixed set of users, groups and contacts into the contacts collection of the held
 * object. Import classifies every OID with one batched category query, expands groups into their
 * actors, then passes users and contacts to separate virtual handlers, users first. Both handlers
 * go through BulkOperation, which runs the work in chunks of ten, each inside its own transaction
 * scope and with one progress step per chunk.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.TemplateLibrary;
using Object = System.Object;

namespace Dravodor.JalmeZo.ObjectModel.Data.Messaging.ContactsContainer
{
	public class ImportContactsHelper
	{
		protected delegate void Operation(DS.OID[] oids);

		private readonly IObjectHolder _ObjectHolder;

		public ImportContactsHelper(IObjectHolder objectHolder)
		{
			CopyContacts = true;
			this._ObjectHolder = objectHolder;
		}

		public bool CopyContacts { get; set; }

		/// <summary>
		/// This method recives a collection of oids to import in ContactsFolder.
		/// The Object type can be: User or Group or Contact
		/// </summary>
		public void Import(IProgressInfo progressInfo, DS.OID[] oids)
		{
			if(progressInfo != null)
			{
				progressInfo.StatusMessage = Resources.ProgressStringPreparing;
			}

			// Three slots per OID: block [0,n) tests the user category, [n,2n) the group category
			// and [2n,3n) the address category. For OIDs a and b, categoryOids is a,b,a,b,a,b
			// against User,User,Group,Group,Address,Address, so the flag at i, j+i or k+i answers
			// for oids[i].
			var categoryOids = new DS.OID[3 * oids.Length];
			var cats = new DS.OID[3 * oids.Length];
			int oidsLen = oids.Length;

			int j = oidsLen, k = oidsLen * 2;

			for (int i = 0; i < oidsLen; i++)
			{
				categoryOids[i] = oids[i];
				cats[i] = JalmeZo.ApplicationServer.AccessControl.Schema.Categories.CategoryUserOID;

				categoryOids[j + i] = oids[i];
				cats[j + i] = JalmeZo.ApplicationServer.AccessControl.Schema.Categories.CategoryGroupOID;

				categoryOids[k + i] = oids[i];
				cats[k + i] = JalmeZo.ApplicationServer.Messaging.Schema.Address.CategoryOID;
			}
			bool[] categoriesMenbershipFlags = _ObjectHolder.Session.ObjectDataCategoriesManager.AreObjectsBelongToCategories(categoryOids, cats, true);
			// Keyed with the OID comparer so a user given twice collapses to one entry; groups and
			// contacts are plain lists and keep duplicates, and an OID matching several categories
			// is handled once per match.
			var users = new Dictionary<DS.OID, Object>(ApplicationServer.Converters.OID.EqualityComparer.Instance);
			var groupes = new List<DS.OID>();
			var contacts = new List<DS.OID>();
			for (int i = 0; i < oidsLen; i++)
			{
				if (categoriesMenbershipFlags[i])
				{
					users[categoryOids[i]] = null;
				}
				if (categoriesMenbershipFlags[j + i])
				{
					groupes.Add(categoryOids[j + i]);
				}
				if (categoriesMenbershipFlags[k + i])
				{
					contacts.Add(categoryOids[k + i]);
				}
			}

			// Groups are not imported themselves; their actors are merged into the users
			// dictionary, with one progress step appended per group.
			if (groupes.Count > 0)
			{
				if(progressInfo != null)
				{
					progressInfo.AppendSteps(groupes.Count);
				}
				foreach (DS.OID item in groupes)
				{
					var groupUsers = _ObjectHolder.Session.AccessControlManager.GroupManagment.GetActors(item);
					users.FillDictionary(groupUsers);
					if(progressInfo != null)
					{
						progressInfo.DoStep();
					}
				}
			}

			if (users.Count > 0)
			{
				ProcessUsers(users.GetKeyArray(), progressInfo);
			}

			if (contacts.Count > 0)
			{
				ProcessContacts(contacts.ToArray(), progressInfo);
			}
		}

		protected virtual void ProcessContacts(DS.OID[] oids, IProgressInfo progressInfo)
		{
			if(progressInfo != null)
			{
				progressInfo.StatusMessage = Resources.ProgressStringContacts;
			}
			// Copying places new copies under the Contacts attribute of the held object, while
			// AddChildren attaches the given objects themselves there.
			if (CopyContacts)
			{
				BulkOperation(oids, progressInfo, delegate(DS.OID[] bulkOids)
				{
					_ObjectHolder.Session.ObjectDataManager.CopyObjects(bulkOids, _ObjectHolder.Id, ContactsFolder.Attributes.Contacts.Tag, new DS.TPropertyTag[0]);
				});
			}
			else
			{
				BulkOperation(oids, progressInfo, delegate(DS.OID[] bulkOids)
				{
					_ObjectHolder.Session.ObjectDataManager.AddChildren(_ObjectHolder.Id, ContactsFolder.Attributes.Contacts.Tag, bulkOids);
				});
			}
		}

		protected virtual void ProcessUsers(DS.OID[] oids, IProgressInfo progressInfo)
		{
			if(progressInfo != null)
			{
				progressInfo.StatusMessage = Resources.ProgressStringUsers;
			}
			BulkOperation(oids, progressInfo, delegate(DS.OID[] bulkOids)
			{
				new UsersToContactsMapper( _ObjectHolder.Session, bulkOids).Save(_ObjectHolder.Id);
			});
		}

		protected virtual void BulkOperation(DS.OID[] oids, IProgressInfo progressInfo, Operation op)
		{
			// 25 OIDs give 25/10+1 = 3 steps with chunks of 10, 10 and 5, and 30 OIDs give 4 steps
			// with the last chunk empty. Below ten the step count equals the OID count, so 4 OIDs
			// give 4 steps, the first taking all four and the rest empty.
			int stepCount = oids.Length < 10 ? oids.Length : oids.Length / 10 + 1;
			if(progressInfo != null)
			{
				progressInfo.AppendSteps(stepCount);
			}

			for (int i = 0; i < stepCount; i++)
			{
				using (Dravodor.JalmeZo.ApplicationServer.ITransaction ts = _ObjectHolder.Session.TransactionManager.BeginTransactionIfNotExist())
				{
					var chunk = new List<DS.OID>();
					for (int count = 0; count < 10; count++)
					{
						int index = i * 10 + count;
						if (index >= oids.Length) break;
						chunk.Add(oids[index]);
					}

					if (chunk.Count > 0)
					{
						op(chunk.ToArray());
					}

					// Commit happens only when BeginTransactionIfNotExist handed back a
					// transaction; if op throws, the using block disposes it without a commit.
					if (ts != null)
					{
						ts.Commit();
					}
				}
				if(progressInfo != null)
				{
					progressInfo.DoStep();
				}
			}
		}
	}
}
