/*
 * Keeps a local set of favorite object IDs in step with the users and departments manager. The
 * constructor reads whether a favorites container exists and, if one does, loads the current
 * favorites once. AddToFavorites and RemoveFromFavorites call the manager first and then update
 * the set, while Contains answers from the set alone.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2.Favorites
{
using System;
using System.Collections.Generic;

    using DS;

    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments;


    class FavoritesManager
    {
        private IUsersAndDepartmentsManager2 _UsersAndDepartmentsManager2;
        /// <summary>
        /// Used as a set: the values are always null and the keys are compared with the OID
        /// equality comparer.
        /// </summary>
        private Dictionary<OID, object> _Favorites = new Dictionary<OID, object>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

        public FavoritesManager(IUsersAndDepartmentsManager2 usersAndDepartmentsManager2)
        {
            this._UsersAndDepartmentsManager2 = usersAndDepartmentsManager2 ?? throw new ArgumentNullException("usersAndDepartmentsManager2");

            bool tmpHasFavoritesContainer = this._UsersAndDepartmentsManager2.HasFavorites;

            this.HasFavoritesContainer = tmpHasFavoritesContainer;

            if (tmpHasFavoritesContainer)
            {
                /// Хотябы будет контейнер. Нет необходимости извещать о том, что нет контейнера.
                /// Пока что списки фаворитов не будет обновляться во вьюхах автоматом.
                /// Считаем, что пока что ApplicationServer не может внешне изменить структуру фаворитов.

                var tmpGenericObjectArray = this._UsersAndDepartmentsManager2.GetFavorites(Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified);

                // A null list leaves the set empty, just as a missing container does.
                if (tmpGenericObjectArray != null)
                {
                    foreach (var tmpGenericObject in tmpGenericObjectArray)
                    {
                        // Indexer assignment means a duplicate ID in the list simply overwrites
                        // its entry instead of throwing.
                        this._Favorites[tmpGenericObject.ID] = null;
                    }
                }
            }
        }

        public bool HasFavoritesContainer { get; private set; }

        public bool Contains(OID id)
        {
            return this._Favorites.ContainsKey(id);
        }

        public void AddToFavorites(OID objectID)
        {
            // The manager is called first, so if that call throws, the local set stays unchanged.
            this._UsersAndDepartmentsManager2.AddToFavorites(objectID);

            this._Favorites[objectID] = null;
        }
        public void RemoveFromFavorites(OID objectID)
        {
            this._UsersAndDepartmentsManager2.RemoveFromFavorites(objectID);

            // Removing an ID that is not in the set does nothing locally.
            this._Favorites.Remove(objectID);
        }
    }
}
