/*
 * For each user in the home folder sample, finds folders by unique name under that user's home
 * folder. It then either removes them or moves them into a destination folder, which is also found
 * by unique name. Process drives the loop and calls _GetEffectiveDestFolder, _DoMove and
 * _RemoveDubleFolders. Emptiness checks read the content reference properties through the shared
 * object data manager. Cancellation is polled before each user and each folder name, and each
 * removal or move is written to the trace.
 */
using System;
using System.Linq;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ServerManagement.Plugin.Folders.UsersHome;
using Dravodor.TemplateLibrary.Queue;

namespace Dravodor.JalmeZo.ServerManagement.Plugin.Folders.Move
{
	/// <summary>
	/// Перемещает указанные папки в папки домашнего каталога пользователей в папку назначения.
	/// </summary>
	internal class MoveFoldersProcessor
	{
		private IObjectDataManager _Obj;
		private IUserManagment _UserManagment;

		public MoveFoldersProcessor(IObjectDataManager obj, IUserManagment userManagment)
		{
			_Obj = obj ?? throw new ArgumentNullException(nameof(obj));
			_UserManagment = userManagment ?? throw new ArgumentNullException(nameof(userManagment));
		}

		/// <summary>
		/// Users without a home folder are logged and skipped but still counted. A null or empty
		/// entry in FoldersUniqueNames is skipped. On cancellation the method returns at once, so
		/// the final user count is not logged.
		/// </summary>
		public void Process(
			MoveSettings settings,
			ICancelProcessing cancelProcessing,
			ITrace log)
		{
			var sampleLoader = new UsersHomeFolders(_Obj, _UserManagment);
			var sample = sampleLoader.GetUsersHomeFolders();

			var findFolderByUniqName = new FindFolderByUniqName(_Obj);

			int processedUsers = 0;

			foreach (var usrHome in sample)
			{
				if (cancelProcessing.CancellationRequested)
				{
					//ничего больше не делаем
					return;
				}

				processedUsers++;

				if (usrHome.HomeFolderID.IsEmptyOrUnspecified())
				{
					log.Verbose(Resources.UserNoHomeFolder, usrHome.Name);
					continue;
				}

				// settings.FoldersUniqueNames must not be null, because its Length is read for
				// every user with a home folder.
				for (int stepFolders = 0; stepFolders < settings.FoldersUniqueNames.Length; stepFolders++)
				{
					if (cancelProcessing.CancellationRequested)
					{
						//ничего больше не делаем
						return;
					}

					string folderUniqName = settings.FoldersUniqueNames[stepFolders];

					if (string.IsNullOrEmpty(folderUniqName))
					{
						continue;
					}

					FindFolderResult[] findFolderResults;
					if (!findFolderByUniqName.FindFolder(usrHome.HomeFolderID, folderUniqName, out findFolderResults))
					{
						//папка ни где не найдена, или не доступна
						continue;
					}

					if (settings.RemoveFolders)
					{
						for (int stepFolderInfo = 0; stepFolderInfo < findFolderResults.Length; stepFolderInfo++)
						{
							var folderInfo = findFolderResults[stepFolderInfo];
							// The display name is read before the folder is unlinked, so the log
							// line can still name it.
							string folderDisplayName = _Obj.GetObjectDisplayName(folderInfo.FolderID);

							// With RemoveOnlyEmpty set, a folder holding documents or subfolders
							// is left in place. A folder whose properties cannot be read also
							// counts as not empty.
							if (settings.RemoveOnlyEmpty && !_FolderIsEmpty(folderInfo.FolderID))
							{
								continue;
							}

							_Obj.RemoveChild(folderInfo.FolderParentID, MessagesFolder.PR_FOLDER_CONTENTS, folderInfo.FolderID);
							log.Verbose(Resources.FolderRemoved, usrHome.Name, folderDisplayName, folderUniqName);
						}//for (int stepFolderInfo = 0; stepFolderInfo < findFolderResults.Length; stepFolderInfo ++)
					}//if (settings.RemoveFolders)
					else
					{
						//значит переносим

						OID effectiveDestFolderID = _GetEffectiveDestFolder(settings.DestFolderUniqueName, findFolderByUniqName, usrHome, log);
						// The destination is resolved again for each folder name of each user.
						// When it cannot be found, this name is skipped for the user, and the miss
						// was already logged inside _GetEffectiveDestFolder.
						if (effectiveDestFolderID.IsEmptyOrUnspecified())
						{
							// не удалось получить папку назначения
							continue;
						}

						// Every match is moved first. Then folders with the same unique name left
						// in the destination are pruned by the call after the loop.
						for (int stepFolderInfo = 0; stepFolderInfo < findFolderResults.Length; stepFolderInfo++)
						{
							var folderInfo = findFolderResults[stepFolderInfo];

							_DoMove(folderUniqName, folderInfo, usrHome, effectiveDestFolderID, log);
						}

						//удаляем дубли этой папки в папке назначения
						_RemoveDubleFolders(effectiveDestFolderID, folderUniqName);
					}//else if (settings.RemoveFolders)
				}//for (int stepFolders = 0; stepFolders < FoldersUniqueNames.Length; stepFolders++)

			}//foreach (var usrHome in sample)


			log.Verbose(Resources.ProcessedUsersCount, processedUsers);
		}

		/// <summary>
		/// Among children of destFolderID with this unique name, empty ones are removed while a
		/// non-empty one exists, and if all are empty exactly one is kept. Example: A has content
		/// while B and C are empty, so B and C are removed; with only B and C, one of them stays.
		/// Non-empty folders, and those whose properties could not be read, are never removed.
		/// </summary>
		private void _RemoveDubleFolders(OID destFolderID, string folderUniqueName)
		{
			OID[] resFolderIDs;
			string[] resFolderNames;
			bool[] resFolderEmpty;

			_FindByUniqNameSimple(
				destFolderID, 
				folderUniqueName,
				out resFolderIDs,
				out resFolderNames,
				out resFolderEmpty);

			if (resFolderIDs == null || resFolderIDs.Length <= 1)
			{
				return;
			}

			var uniqFolderIDs = new System.Collections.Generic.Dictionary<OID, object>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

			bool containsNotEmpty = false;
			//выбираем пустые. среди них будем искать оригинал
			for (int step = 0; step < resFolderIDs.Length; step++)
			{
				if (!resFolderEmpty[step])
				{
					containsNotEmpty = true;
					continue;
				}

				uniqFolderIDs[resFolderIDs[step]] = null;
			}

			if (uniqFolderIDs.Count <= 0)
			{
				return;
			}

			if (!containsNotEmpty)
			{
				//если непустой папки не найдено, то оригинал берем рандомом из найденных
				OID originalFolderID;

				// The kept folder is whichever one the dictionary enumerates first.
				var kvFirst = uniqFolderIDs.FirstOrDefault();
				originalFolderID = kvFirst.Key;

				uniqFolderIDs.Remove(originalFolderID);
			}


			foreach (var kv in uniqFolderIDs)
			{
				_Obj.RemoveChild(destFolderID, MessagesFolder.PR_FOLDER_CONTENTS, kv.Key);
			}
		}

		/// <summary>
		/// An empty destination name means the user's home folder itself. Otherwise the first match
		/// under the home folder is used. Unspecified is returned when there is no match, and
		/// Process treats that as a skip.
		/// </summary>
		private OID _GetEffectiveDestFolder(string destFolderUniqueName, FindFolderByUniqName findFolderByUniqName, Plugin.Folders.UsersHome.UserHome usrHome, ITrace log)
		{
			if (string.IsNullOrEmpty(destFolderUniqueName))
			{
				// работаем в стартовом каталоге пользователя
				return usrHome.HomeFolderID;
			}

			FindFolderResult[] findFolderResults;
			if (!findFolderByUniqName.FindFolder(usrHome.HomeFolderID, destFolderUniqueName, out findFolderResults))
			{
				log.Verbose(Resources.FolderDestNotFound, usrHome.Name, destFolderUniqueName);
				return Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
			}

			return findFolderResults[0].FolderID;
		}

		private void _DoMove(string folderUniqName, FindFolderResult folderInfo, Plugin.Folders.UsersHome.UserHome usrHome, OID effectiveDestFolderID, ITrace log)
		{
			OID folderID = folderInfo.FolderID;
			OID folderParentID = folderInfo.FolderParentID;
			bool parentFolderIsACLParent = folderInfo.ParentFolderIsACLParent;
			// A folder already directly in the destination is left untouched and not logged.
			if (effectiveDestFolderID.IsEquals(folderParentID))
			{
				// folderInfo ужже находитс вt dest папке
				return;
			}
			// перемещаем из папки источника в папку назначения
			if(parentFolderIsACLParent)
			{
				// When the parent is flagged as the ACL parent, a single MoveChild call is used.
				// Otherwise the link is added under the destination first and only then removed
				// from the old parent, so the folder always has at least one parent link between
				// the two calls.
				_Obj.MoveChild(
					folderParentID, MessagesFolder.PR_FOLDER_CONTENTS, 
					effectiveDestFolderID, MessagesFolder.PR_FOLDER_CONTENTS, 
					folderID);
			}
			else
			{
				_Obj.AddChild(effectiveDestFolderID, MessagesFolder.PR_FOLDER_CONTENTS, folderID);
				_Obj.RemoveChild(folderParentID, MessagesFolder.PR_FOLDER_CONTENTS, folderID);
			}

			string folderDisplayName = _Obj.GetObjectDisplayName(folderID);
			log.Verbose(Resources.FolderMoved, usrHome.Name, folderDisplayName, folderUniqName);
		}


		/// <summary>
		/// Returns false when the properties cannot be read, so unreadable folders count as not
		/// empty. A property counts as present when its returned tag equals the requested one. The
		/// folder is empty only if neither document nor folder references come back.
		/// </summary>
		private bool _FolderIsEmpty(OID folderID)
		{
			var folderProperties = _Obj.GetProperties(folderID, new TPropertyTag[] { MessagesFolder.PR_CONTAINER_CONTENTS, MessagesFolder.PR_FOLDER_CONTENTS });
			if (folderProperties == null)
			{
				return false;
			}

			//если ни где не содержится ссылок, то папка пустая
			return
				!(folderProperties[0].PropertyTag.IsEquals(MessagesFolder.PR_CONTAINER_CONTENTS) || //ссылки на документы
				folderProperties[1].PropertyTag.IsEquals(MessagesFolder.PR_FOLDER_CONTENTS)); //ссылки на папки
		}


		/// <summary>
		/// Ищет все папки в указанной папке
		/// </summary>
		private void _FindByUniqNameSimple(OID parentFolderID, string searchFolderUniqName,
			// OID[] - уникальные идентификаторы найденных папок
			out OID[] foundFolderIDs,
			// string[] - отображаемые имена найденных папок
			out string[] foundFolderNames,
			// bool[] - признак того что в папке есть документы или подпапки
			out bool[] foundFolderEmpty)
		{
			// Matches children whose UniqueName equals the search name, wrapped in an AND
			// restriction with that single condition. The search runs over the parent's
			// PR_FOLDER_CONTENTS.
			var resrUniqNameFolder = new PropertyRestrictionHelper(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName, searchFolderUniqName, DS.relopEQ.ConstVal);

			var resrAll = new TableRestrictionHelper(DS.resAND.ConstVal, new IRestrictionHelper[] { resrUniqNameFolder });

			foundFolderEmpty = null;
			foundFolderNames = null;

			foundFolderIDs = _Obj.GetChildren(
				new OID[] { parentFolderID },
				new TPropertyTag[] { MessagesFolder.PR_FOLDER_CONTENTS },
				resrAll);
			// When nothing matches, the name and emptiness arrays stay null.
			if (foundFolderIDs == null || foundFolderIDs.Length == 0)
			{
				return;
			}

			foundFolderEmpty = new bool[foundFolderIDs.Length];
			foundFolderNames = new string[foundFolderIDs.Length];

			var foundFoldersDets = _Obj.GetProperties(
				foundFolderIDs,
				new TPropertyTag[] { MessagesFolder.PR_CONTAINER_CONTENTS, MessagesFolder.PR_FOLDER_CONTENTS, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName });

			for (int step = 0; step < foundFolderIDs.Length; step++)
			{
				var foundFolderDets = foundFoldersDets[step];
				// Unreadable details leave that entry's emptiness false and its name null.
				if (foundFolderDets == null)
				{
					continue;
				}

				bool folderContainsLinks = 
					foundFolderDets[0].PropertyTag.IsEquals(MessagesFolder.PR_CONTAINER_CONTENTS) || // в папке есть ссылки на документы
					foundFolderDets[1].PropertyTag.IsEquals(MessagesFolder.PR_FOLDER_CONTENTS); // в папке есть ссылки на папки

				foundFolderEmpty[step] = !folderContainsLinks;

				string folderDisplayName = string.Empty;
				if(foundFolderDets[2].PropertyTag.IsEquals(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName))
				{
					folderDisplayName = foundFolderDets[2].Value.GetstrVal();
				}
				foundFolderNames[step] = folderDisplayName;
			}//for (int step = 0; step < foundFolderIDs.Length; step++)
		}

	}
}
