/*
 * Answers whether the given user has any favorites.
 */
namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments.Favorites
{
    internal interface IFavoritesAvailability
    {
        bool HasFavorites(DS.OID userID);
    }
}
