/*
 * Removes task points from the Documents container of the given parent folders with one
 * RemoveChildren2 call through the admin session. The constructor rejects null or empty inputs, so
 * a constructed instance always has folders and at least one removal set.
 */
using System;
using System.Collections.Generic;

using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Remove
{
	// { Interface

	public interface IRemovePointsFromFolders
	{
		void	RemoveFromTaskFolders();
	}

	// }

	// { Destribution

	class RemovePointsFromFolders : IRemovePointsFromFolders
	{
		private ISession	_AdminSession;
		private OID[] _ParentFoldersIDs;
		private List<OID[]>	_ToRemove;

		public RemovePointsFromFolders(ISession adminSession, OID[] parentFoldersIDs, List<OID[]> toRemove)
		{
			_AdminSession = adminSession ?? throw new ArgumentNullException(nameof(adminSession));
			_ParentFoldersIDs = parentFoldersIDs ?? throw new ArgumentNullException(nameof(parentFoldersIDs));
			_ToRemove = toRemove ?? throw new ArgumentNullException(nameof(toRemove));

			if (0 == parentFoldersIDs.Length)
				throw new ArgumentException("parentFoldersIDs.Length == 0", nameof(parentFoldersIDs));
			if (0 == toRemove.Count)
				throw new ArgumentException("toRemove.Count == 0", nameof(toRemove));
		}

		/// <summary>
		/// The list of OID arrays is converted to an OID[][] and passed with the folder array and
		/// the Documents tag in a single call.
		/// </summary>
		public void RemoveFromTaskFolders()
		{
			_AdminSession.ObjectDataManager.RemoveChildren2(
				_ParentFoldersIDs, 
				Folder.Attributes.Documents.Tag, 
				_ToRemove.ToArray());
		}
	}

	// }
}
