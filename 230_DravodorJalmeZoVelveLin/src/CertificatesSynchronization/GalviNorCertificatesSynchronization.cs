/*
 * Keeps a mail-account attribute that holds each user's certificate IDs in step with the object
 * store. The Controller reacts to store events and narrows them to the affected users. These are
 * rows added or deleted under a user's certificates or address containers, and changed ID values
 * on certificate objects. It deduplicates those users and passes them to UpdateCertificates.
 * UserInfoHolder reads each user's display name, FMAIL box name and certificate IDs in a few
 * batched queries. UpdateCertificates writes the comma-joined IDs under the "#NBUID" key of each
 * user's box, skipping users that have no box.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DS;
using DS.Events;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;

using Dravodor.GalviNor.Provider;
using Dravodor.JalmeZo.ApplicationServer.Encryption.Schema;
using Dravodor.GalviNor.Provider.FPKProcessor;
using Dravodor.JalmeZo.VelveLin.Extenders;
using Dravodor.TemplateLibrary;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.VelveLin.CertificatesSynchronization
{
    using Address = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Address;

    /// <summary>
    /// Receives the store's row events through the base class overrides and turns them into
    /// certificate updates for users.
    /// </summary>
    sealed class Controller : EventControllerBaseNoSubscribe
    {
        #region ----------- FIELDS ----------

        IAccountManager _AccountManager;

        #endregion

        #region ----------- CONSTRUCTORS ----------

        internal Controller(ISession session)
            : base(session, "CertificatesSynchronization.Controller", TraceSources.Main.Instance)
        {
            this._AccountManager = new AccountManager();
        }

        #endregion

        #region ----------- INTERNAL API ----------

        /// <summary>
        /// Loads every requested user in one batch first, so the per-user GetInfo calls below find
        /// cached entries instead of querying one by one. A user with no FMAIL box name is skipped
        /// without any log line.
        /// </summary>
        internal void UpdateCertificates(OID[] userOIDs)
        {
            TraceSources.Main.Instance.TraceInformation(Resources.StartCertSync);
            UserInfoHolder holder = new UserInfoHolder(_Session);
            holder.Load(userOIDs);

            for (int i = 0; i < userOIDs.Length; ++i)
            {
                UserInfoHolder.InfoHolder user = holder.GetInfo(userOIDs[i]);
                String boxName = user.BoxName;
                // For a user with no readable certificate IDs, this is whatever
                // StringExtenders.Concat returns for an empty list.
                String certs = user.CertificatesString;

                if (string.IsNullOrEmpty(boxName))
                    continue;

                try
                {
                    // A failure for one user is logged and the loop goes on to the rest. The
                    // "updated" line below is written only on success.
                    this._AccountManager.AddAccountInformation(boxName, new string[] { "#NBUID" }, new string[] { certs });
                }
                catch (Exception exception)
                {
                    TraceSources.Main.Instance.TraceError(Resources.UnableToSyncCertificates, user.DisplayName, exception.ToString());
                    continue;
                }
                TraceSources.Main.Instance.TraceInformation(Resources.UpdatedUser, user.DisplayName, certs);
            }
            TraceSources.Main.Instance.TraceInformation(Resources.FinishCertSync);
        }


        /// <summary>
        /// containerTags, parentOIDs and parentCategoryOIDs are parallel arrays, one entry per
        /// changed row. Only rows inside a certificates container or an address hierarchy can
        /// change what is written for a user. The surviving parents are then kept only if their
        /// category is, or inherits from, the user category.
        /// </summary>
        private void _FilterUsersForAddRemove(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags)
        {
            List<OID> possibleUsersOIDs = new List<OID>();
            List<OID> possibleUsersCategoryOIDs = new List<OID>();

            for (int i = 0; i < containerTags.Length; ++i)
            {
                if (!Converters.PropertyTag.Equals(containerTags[i], PropertyTags.CertificatesContainer) &&
                    !Converters.PropertyTag.Equals(containerTags[i], ObjectWithAddresses.AddressHierarchyTag))
                    continue;

                // For example, tags [CertificatesContainer, other, AddressHierarchy] on parents
                // [A, B, A] give candidates [A, A]. If A is a user, the dictionary below reduces
                // them to {A}, and UpdateCertificates([A]) runs once.
                possibleUsersOIDs.Add(parentOIDs[i]);
                possibleUsersCategoryOIDs.Add(parentCategoryOIDs[i]);
            }

            if (possibleUsersOIDs.Count == 0)
                return;

            // Builds a second array of the same length filled with the user category, so each
            // candidate category is checked against it position by position. The result is read
            // with the same indexes as the candidate lists.
            bool[] refinedUsers = this._Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(possibleUsersCategoryOIDs.ToArray(),
                                                                                                      OIDExtensions.CreateArray(Categories.CategoryUserOID, possibleUsersCategoryOIDs.Count));

            // Used as a set, so a user touched by several rows in one event is updated only once.
            var usersResult = new Dictionary<OID, object>(Converters.OID.EqualityComparer.Instance);

            for (int j = 0; j < refinedUsers.Length; ++j)
            {
                if (!refinedUsers[j])
                    continue;

                usersResult[possibleUsersOIDs[j]] = null;
            }

            if (usersResult.Count != 0)
                UpdateCertificates(Sets.GetKeyArray(usersResult));
        }

        #endregion

        #region ----------- EventControllerBaseNoSubscribe ----------

        protected override void _OnRowsAdded(DS.OID[] parentOIDs, DS.OID[] parentCategoryOIDs, DS.TPropertyTag[] containerTags, DS.OID[] newObjectOIDs, DS.OID[] newObjectCategoryOIDs, DS.Events._Event[] events)
        {
            _FilterUsersForAddRemove(parentOIDs, parentCategoryOIDs, containerTags);
        }

        protected override void _OnRowsDeleted(DS.OID[] parentOIDs, DS.OID[] parentCategoryOIDs, DS.TPropertyTag[] containerTags, DS.OID[] objectOIDs, DS.OID[] objectCategoryOIDs, DS.Events._Event[] events)
        {
            _FilterUsersForAddRemove(parentOIDs, parentCategoryOIDs, containerTags);
        }

        /// <summary>
        /// Unlike the add and delete path, this path starts from the certificate objects
        /// themselves. Only objects whose category equals the certificate category exactly, and
        /// whose modified tags include the certificate ID tag, count. A null tag list for a row
        /// means that row is skipped.
        /// </summary>
        protected override void _OnRowsModified(DS.OID[] objectOIDs, DS.OID[] objectCategoryOIDs, DS.TPropertyTag[][] modifiedTags, DS.Events._Event[] events)
        {
            // if the 'IDCertificate' of a certificate changes, we need to update the parents cert info
            List<OID> potentialCertificateUserOIDs = new List<OID>();
            for (int i = 0; i < modifiedTags.Length; ++i)
            {
                if (modifiedTags[i] == null)
                    continue;

                if (!Converters.OID.Equals(objectCategoryOIDs[i], Certificate.Category.OID))
                    continue;

                for (int j = 0; j < modifiedTags[i].Length; ++j)
                {
                    if (!Converters.PropertyTag.Equals(modifiedTags[i][j], Certificate.Attributes.ID.Tag))
                        continue;

                    potentialCertificateUserOIDs.Add(objectOIDs[i]);
                    // Stops after the first matching tag, so each certificate is added at most
                    // once.
                    break;
                }
            }

            if (potentialCertificateUserOIDs.Count == 0)
                return;

            // Walks up the certificates-container relation from the changed certificates to the
            // users that hold them. A null or empty result means no user needs an update.
            OID[] certificateUserOIDs = this._Session.ObjectDataManager.GetParents(potentialCertificateUserOIDs.ToArray(), new[] { PropertyTags.CertificatesContainer }, default(TableRestriction), true, true);
            if (certificateUserOIDs == null || certificateUserOIDs.Length == 0)
                return;

            UpdateCertificates(certificateUserOIDs);
        }

        #endregion
    }

    /// <summary>
    /// Caches per-user data for one synchronization pass, keyed by user OID. Load fills the cache
    /// and GetInfo reads it.
    /// </summary>
    class UserInfoHolder
    {
        #region ----------- FIELDS ----------

        ISession _Session;
        Dictionary<OID, InfoHolder> _UserToInfo = new Dictionary<OID, InfoHolder>(Converters.OID.EqualityComparer.Instance);

        #endregion

        #region ----------- CONSTRUCTORS ----------

        internal UserInfoHolder(ISession session)
        {
            this._Session = session;
        }

        #endregion

        #region ----------- INTERNAL API ----------

        /// <summary>
        /// Works in up to three batched reads. The first reads the users' own properties. The
        /// second reads the address containers they reference, and the third reads their
        /// certificates. Reverse maps from container or certificate to users let each batch result
        /// be routed back to every user that references it.
        /// </summary>
        internal void Load(params OID[] userOIDs)
        {
            ObjectProperty[][] properties = this._Session.ObjectDataManager.GetProperties(userOIDs,
                ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName,
                ObjectWithAddresses.AddressHierarchyTag,
                PropertyTags.CertificatesContainer);

            // address container -> users
            Dictionary<OID, Dictionary<OID, object>> containerToUsers = new Dictionary<OID, Dictionary<OID, object>>(Converters.OID.EqualityComparer.Instance);
            // certificate -> users
            Dictionary<OID, Dictionary<OID, object>> certificateToUsers = new Dictionary<OID, Dictionary<OID, object>>(Converters.OID.EqualityComparer.Instance);

            // Relies on GetProperties returning one row per requested OID in request order, with
            // each row's columns in the order the tags were requested.
            for (int i = 0; i < properties.Length; ++i)
            {
                // Every requested user gets an entry, even when no properties come back. GetInfo
                // therefore finds it, with null BoxName and DisplayName and no certificates.
                InfoHolder info = this._UserToInfo[userOIDs[i]] = new InfoHolder();

                if (properties[i] == null)
                    continue;

                // A value is read only when the returned tag type matches the requested one.
                if (properties[i][0].PropertyTag.Type == ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName.Type)
                    info.DisplayName = properties[i][0].Value.GetstrVal();

                if (properties[i][1].PropertyTag.Type == ObjectWithAddresses.AddressHierarchyTag.Type)
                {
                    OID[] containers = properties[i][1].Value.GetMVoidVal();
                    for (int j = 0; j < containers.Length; ++j)
                        _AppendToDictionary(containerToUsers, containers[j], userOIDs[i]);
                }

                if (properties[i][2].PropertyTag.Type == PropertyTags.CertificatesContainer.Type)
                {
                    OID[] certificates = properties[i][2].Value.GetMVoidVal();
                    for (int j = 0; j < certificates.Length; ++j)
                        _AppendToDictionary(certificateToUsers, certificates[j], userOIDs[i]);
                }
            }

            // containerOIDs is taken once, so it lines up index by index with containerProperties
            // below.
            if (containerToUsers.Count != 0)
            {
                OID[] containerOIDs = Sets.GetKeyArray(containerToUsers);
                ObjectProperty[][] containerProperties = this._Session.ObjectDataManager.GetProperties(containerOIDs,
                    Address.PR_ADDR_TYPE,
                    FMSchema.Address.Attributes.BoxName.Tag);

                for (int i = 0; i < containerProperties.Length; ++i)
                {
                    if (containerProperties[i] == null)
                        continue;

                    if (containerProperties[i][0].PropertyTag.Type != Address.PR_ADDR_TYPE.Type)
                        continue;
                    string addressType = containerProperties[i][0].Value.GetstrVal();
                    // Only containers whose address type is FMAIL, in any letter case, supply a
                    // box name. Other address kinds in the hierarchy are ignored.
                    if (string.Compare(addressType, "FMAIL", true) != 0)
                        continue;

                    if (containerProperties[i][1].PropertyTag.Type != FMSchema.Address.Attributes.BoxName.Tag.Type)
                        continue;
                    string boxName = containerProperties[i][1].Value.GetstrVal();

                    Dictionary<OID, object> users = null;
                    if (!containerToUsers.TryGetValue(containerOIDs[i], out users))
                        continue;

                    // A user with several FMAIL containers keeps the box name of whichever one is
                    // processed last.
                    foreach (KeyValuePair<OID, object> user in users)
                    {
                        InfoHolder info = null;
                        if (this._UserToInfo.TryGetValue(user.Key, out info))
                            info.BoxName = boxName;
                    }
                }
            }

            if (certificateToUsers.Count != 0)
            {
                OID[] certificateOIDs = Sets.GetKeyArray(certificateToUsers);
                // Objects found in a certificates container are checked for the certificate
                // category before their ID is read. Those that fail are dropped from the map.
                bool[] isCertificate = this._Session.ObjectDataManager.CategoriesManager.AreObjectsBelongToCategory(certificateOIDs, Certificate.Category.OID, true);

                for (int i = 0; i < isCertificate.Length; ++i)
                {
                    if (!isCertificate[i])
                        certificateToUsers.Remove(certificateOIDs[i]);
                }

                // The key array is rebuilt after the removals so that its indexes match the rows
                // of the properties request that follows.
                certificateOIDs = Sets.GetKeyArray(certificateToUsers);
                ObjectProperty[][] certificateProperties = this._Session.ObjectDataManager.GetProperties(certificateOIDs,
                    Certificate.Attributes.ID.Tag);

                for (int i = 0; i < certificateProperties.Length; ++i)
                {
                    if (certificateProperties[i] == null)
                        continue;

                    if (certificateProperties[i][0].PropertyTag.Type != Certificate.Attributes.ID.Tag.Type)
                        continue;
                    string certificateID = certificateProperties[i][0].Value.GetstrVal();

                    Dictionary<OID, object> users = null;
                    if (!certificateToUsers.TryGetValue(certificateOIDs[i], out users))
                        continue;

                    // Each user linked to this certificate gets its ID appended. The order in a
                    // user's list follows the order of the certificate keys.
                    foreach (KeyValuePair<OID, object> user in users)
                    {
                        InfoHolder info = null;
                        if (this._UserToInfo.TryGetValue(user.Key, out info))
                            info.Certificates.Add(certificateID);
                    }
                }
            }
        }

        /// <summary>
        /// On a cache miss, this loads that single OID and tries again. It can still return null if
        /// the load adds no entry.
        /// </summary>
        internal InfoHolder GetInfo(OID oid)
        {
            InfoHolder info = null;
            if (!this._UserToInfo.TryGetValue(oid, out info))
            {
                Load(oid);
                this._UserToInfo.TryGetValue(oid, out info);
            }
            return info;
        }

        #endregion

        #region ----------- PRIVATE ----------

        /// <summary>
        /// Treats dict as a multimap whose values are sets. The inner set for a key is created on
        /// first use, and the given OIDs are merged into it.
        /// </summary>
        void _AppendToDictionary(Dictionary<OID, Dictionary<OID, object>> dict, OID key, params OID[] value)
        {
            Dictionary<OID, object> valueDict = null;
            if (!dict.TryGetValue(key, out valueDict))
                dict[key] = valueDict = new Dictionary<OID, object>(Converters.OID.EqualityComparer.Instance);

            Sets.FillDictionary(valueDict, value);
        }

        #endregion

        /// <summary>
        /// Collected data for one user. BoxName and DisplayName stay null when the store does not
        /// provide them.
        /// </summary>
        internal class InfoHolder
        {
            List<string> _Certificates = new List<string>();

            internal string BoxName { get; set; }

            internal string DisplayName { get; set; }

            internal List<string> Certificates
            {
                get { return _Certificates; }
            }

            /// <summary>
            /// Joins the certificate IDs with a comma through StringExtenders.Concat. For example,
            /// ["c1", "c2"] gives "c1,c2".
            /// </summary>
            internal string CertificatesString
            {
                get { return StringExtenders.Concat(Certificates, ","); }
            }
        }
    }
}
