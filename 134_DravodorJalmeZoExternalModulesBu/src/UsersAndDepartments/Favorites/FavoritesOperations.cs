/*
 * Adds an object to a user's favourites, or removes it, by adding or removing it as a child of the
 * user under Consts.FAVORITES_CONTAINER_TAG.
 */
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using System;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments.Favorites
{
	internal class FavoritesOperations : IFavoritesOperations
	{
		private IObjectDataManager _Obj;

		public FavoritesOperations(IObjectDataManager obj)
		{
			_Obj = obj ?? throw new ArgumentNullException("obj");
		}

		public void AddToFavorites(DS.OID userID, DS.OID objectID)
		{
			_Obj.AddChild(userID, Consts.FAVORITES_CONTAINER_TAG, objectID);
		}

		public void RemoveFromFavorites(DS.OID userID, DS.OID objectID)
		{
			_Obj.RemoveChild(userID, Consts.FAVORITES_CONTAINER_TAG, objectID);
		}
	}
}
