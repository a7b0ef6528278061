/*
 * Decides whether a user object carries a favorites container. It asks the category manager for
 * that user's category description, with only attribute tags filled in, and looks for the
 * favorites container tag among its attributes.
 */
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments.Favorites
{
    internal class FavoritesAvailability : IFavoritesAvailability
    {
        ApplicationServer.ObjectDataManagment.Categories.IManager _CatMngr;

        public FavoritesAvailability(ApplicationServer.ObjectDataManagment.Categories.IManager catMngr)
        {
            if (catMngr == null)
                throw new ArgumentNullException("catMngr");

            _CatMngr = catMngr;
        }

        public bool HasFavorites(OID userID)
        {
            var cats = _CatMngr.GetObjectsCategoryDescription(
                new[] { userID },
                CategoryDescription.Fields.None,
                AttributeDescription.Fields.Tag,
                true);

            // A missing description for the user is an error, not a plain false.
            if (cats == null || cats.Length == 0 || cats[0] == null)
            {
                throw new KeyNotFoundException("GetObjectsCategoryDescription for userID: " + userID.ToStringRepresentation());
            }

            var atts = cats[0].Attributes;
            // A description without attributes yields false.
            if (atts != null)
            {
                foreach (var att in atts)
                {
                    if (att.Tag.IsEquals(Consts.FAVORITES_CONTAINER_TAG))
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
