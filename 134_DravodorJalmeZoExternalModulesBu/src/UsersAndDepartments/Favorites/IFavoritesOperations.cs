/*
 * Adds an object to a user's favorites and removes an object from them.
 */
using DS;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments.Favorites
{
    internal interface IFavoritesOperations
    {
        void AddToFavorites(OID userID, OID objectID);
        void RemoveFromFavorites(OID userID, OID objectID);
    }
}
