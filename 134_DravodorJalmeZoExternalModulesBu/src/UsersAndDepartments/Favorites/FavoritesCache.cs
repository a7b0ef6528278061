/*
 * Caches each user's favourites. They are loaded through IFavoritesLoader the first time a user is
 * asked for, and the stored array is served afterwards until ClearCache removes that user's entry.
 * A ReaderWriterLockSlim lets lookups of cached users run in parallel, while a load or removal
 * runs alone.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments.Cache;
using System;
using System.Collections.Generic;
using System.Threading;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments.Favorites
{
	internal class FavoritesCache : IFavoritesCache
	{
		private IFavoritesLoader _FavoritesLoader;

		private ReaderWriterLockSlim _Lock = new ReaderWriterLockSlim();

		private Dictionary<DS.OID, GenericObject[]> _UserToFavorites = new Dictionary<DS.OID, GenericObject[]>((IEqualityComparer<DS.OID>)Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

		public FavoritesCache(IFavoritesLoader favoritesLoader)
		{
			_FavoritesLoader = favoritesLoader ?? throw new ArgumentNullException("favoritesLoader");
		}

		public GenericObject[] GetFavorites(DS.OID userID, DS.OID restrictUserGroup)
		{
			// Fast path: a cached entry is returned under the read lock only.
			_Lock.EnterReadLock();
			try
			{
				GenericObject[] value;
				if (_UserToFavorites.TryGetValue(userID, out value))
				{
					return value;
				}
			}
			finally
			{
				_Lock.ExitReadLock();
			}
			// The read lock is released before the write lock is taken, so the entry is checked
			// again in case another thread loaded it meanwhile.
			_Lock.EnterWriteLock();
			try
			{
				if (_UserToFavorites.TryGetValue(userID, out var value2))
				{
					return value2;
				}
				// The load runs under the write lock, so other callers wait until it ends; an
				// exception from it stores no entry.
				GenericObject[] userFavorites = _FavoritesLoader.GetUserFavorites(userID);
				_UserToFavorites[userID] = userFavorites;
				return userFavorites;
			}
			finally
			{
				_Lock.ExitWriteLock();
			}
		}

		/// <summary>
		/// Removing a user who is not cached does nothing.
		/// </summary>
		public void ClearCache(DS.OID userID)
		{
			_Lock.EnterWriteLock();
			try
			{
				_UserToFavorites.Remove(userID);
			}
			finally
			{
				_Lock.ExitWriteLock();
			}
		}
	}
}
