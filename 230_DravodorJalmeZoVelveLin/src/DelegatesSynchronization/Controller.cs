/*
 * Keeps the delegate data in the abonents.ini file current by passing user OIDs to a
 * GalviNorUpdater that is created with the session. Row-added and row-deleted events both go
 * through the same detection step. That step keeps only rows whose container is the acting-actors
 * or address-hierarchy attribute and whose parent's category is, or inherits from, the user
 * category. The surviving OIDs are then handed to the updater under a lock on the controller.
 * Dispose takes the same lock, so an update that arrives after disposal finds no updater and does
 * nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DS;
using OID = DS.OID;
using DS.Events;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Roles.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.VelveLin.DelegatesSynchronization
{
    internal class Controller : EventControllerBaseNoSubscribe
    {
        /// <summary>
        /// Set to null by Dispose; a null value is what turns later update requests into no-ops.
        /// </summary>
        private GalviNorUpdater _GalviNorUpdater;

        internal Controller(ISession session)
            : base(session, "DelegatesSynchronization.Controller", TraceSources.Main.Instance)
        {
            _GalviNorUpdater = new GalviNorUpdater(session);
        }

        protected override void Dispose(bool disposing)
        {
            // The base is disposed first, then the updater and the session reference are cleared
            // under the same lock that the update path uses.
            base.Dispose(disposing);
            if (disposing)
            {
                lock (this)
                {
                    Disposable.TryDisposeAndClear(ref _GalviNorUpdater);
                    _Session = null;
                }
            }
        }

        /// <summary>
        /// Direct entry point: the OIDs skip the container-tag and category filtering and go
        /// straight to the updater.
        /// </summary>
        internal void UpdateDelegates(OID[] usersToUpdateDelegatesOIDs)
        {
            _UpdateGalviNorAbonentsIni(usersToUpdateDelegatesOIDs);
        }

        /// <summary>
        /// Вычисляет объекты с адресами FM, активных актёров, которых были изменены.<para/>
        /// Производит обновление файла <i>abonents.ini</i> с учётом этих изменений.
        /// </summary>
        /// <param name="containerTags">Теги атрибутов, которые являются контейнерами для добавляемых объектов.</param>
        /// <param name="parentOIDs">OIDы родительских объектов для изменённых контейнеров</param>
        /// <param name="parentCategoryOIDs">OIDы категорий для родительских объектов</param>
        private void _DetectUsersToUpdateDelegates(OID[] parentOIDs,
                                                   OID[] parentCategoryOIDs,
                                                   TPropertyTag[] containerTags)
        {
            // Each guard returns quietly, so events that arrive after disposal, or before the
            // managers exist, are ignored.
            if (_Session == null)
            {
                return;
            }
            if (_Session.ObjectDataManager == null)
            {
                return;
            }
            if (_Session.ObjectDataManager.CategoriesManager == null)
            {
                return;
            }

            List<OID> usersToUpdateDelegatesOIDs = new List<OID>();
            List<OID> usersToUpdateDelegatesCategoryOIDs = new List<OID>();

            // containerTags, parentOIDs and parentCategoryOIDs are parallel arrays indexed by row.
            // A parent whose containers changed in two matching rows is added twice, and both
            // copies are passed on.
            for (int i = 0; i < containerTags.Length; i++)
            {
                if (!PropertyTag.Equals(containerTags[i], PropertyTags.ActingActors)
                    && !PropertyTag.Equals(containerTags[i], ObjectWithAddresses.AddressHierarchyTag))
                {
                    continue;
                }

                usersToUpdateDelegatesOIDs.Add(parentOIDs[i]);
                usersToUpdateDelegatesCategoryOIDs.Add(parentCategoryOIDs[i]);
            }

            if (usersToUpdateDelegatesOIDs.Count == 0)
                return;

            OID userCategoryOID = ApplicationServer.AccessControl.Schema.Categories.CategoryUserOID;
            // Repeats the user category once per candidate, so IsOrInheritedFrom compares each
            // candidate's category with the user category pairwise.
            OID[] expectedCategoryOIDs = OIDExtensions.CreateArray(userCategoryOID, usersToUpdateDelegatesCategoryOIDs.Count);

            bool[] isExpectedCategory = _Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(usersToUpdateDelegatesCategoryOIDs.ToArray(), expectedCategoryOIDs);
            List<OID> usersToUpdateDelegatesOIDsFiltered = new List<OID>();
            // The result is indexed like the candidate lists. Example: tags [ActingActors, other,
            // AddressHierarchy] give candidates from rows 0 and 2; if row 2's category does not
            // inherit from the user category, only parentOIDs[0] reaches the updater.
            for (int i = 0; i < isExpectedCategory.Length; i++)
            {
                if (!isExpectedCategory[i])
                {
                    continue;
                }

                usersToUpdateDelegatesOIDsFiltered.Add(usersToUpdateDelegatesOIDs[i]);
            }
            if (usersToUpdateDelegatesOIDsFiltered.Count != 0)
                _UpdateGalviNorAbonentsIni(usersToUpdateDelegatesOIDsFiltered.ToArray());
        }

        protected override void _OnRowsAdded(OID[] parentOIDs,
                                             OID[] parentCategoryOIDs,
                                             TPropertyTag[] containerTags,
                                             OID[] newObjectOIDs,
                                             OID[] newObjectCategoryOIDs,
                                             _Event[] events)
        {
            _DetectUsersToUpdateDelegates(parentOIDs, parentCategoryOIDs, containerTags);
        }

        protected override void _OnRowsDeleted(OID[] parentOIDs,
                                               OID[] parentCategoryOIDs,
                                               TPropertyTag[] containerTags,
                                               OID[] objectOIDs,
                                               OID[] objectCategoryOIDs,
                                               _Event[] events)
        {
            _DetectUsersToUpdateDelegates(parentOIDs, parentCategoryOIDs, containerTags);
        }

        /// <summary>
        /// Производит обновление файла <i>abonents.ini</i>.
        /// </summary>
        /// <param name="usersToUpdateDelegatesOIDs">Список OID для пользователей, для которых нужно проверять актёров</param>
        private void _UpdateGalviNorAbonentsIni(OID[] usersToUpdateDelegatesOIDs)
        {
            // The lock serialises updates with each other and with Dispose.
            lock (this)
            {
                if (_GalviNorUpdater == null)
                    return;
                _GalviNorUpdater.UpdateUsers(usersToUpdateDelegatesOIDs);
            }
        }
    }
}
