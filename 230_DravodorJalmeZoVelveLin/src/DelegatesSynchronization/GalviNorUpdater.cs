/*
 * Writes each user's delegate addresses into that user's FMAIL abonent route entry under the
 * "#DADRS" key. It reads the users' acting actors (their delegates). It then resolves the address
 * containers of the users and of all delegates, and keeps only complete FMAIL containers. For each
 * user it joins the delegates' FMAIL addresses with commas. It merges this list with the abonent's
 * current fields from GetAbonentInfo and writes the result back with AddRouteItem. After Dispose
 * clears the session, UpdateUsers only logs an error.
 */
using System;
using static Dravodor.GalviNor.Provider.Router;
using System.Collections.Generic;
using System.Text;

using DS;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Roles.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.GalviNor.Provider;
using Dravodor.GalviNor.Provider.FPKProcessor;
using Dravodor.TemplateLibrary;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.VelveLin.DelegatesSynchronization
{
    using Address = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Address;

    class GalviNorUpdater : IDisposable
    {
        /// <summary>
        /// Route-field key that carries the delegate address list. Existing fields whose
        /// upper-cased key contains it are not copied over, so the freshly built list is kept.
        /// </summary>
        const string FMAILKey = "#DADRS";

        ISession _Session;

        internal GalviNorUpdater(ISession session)
        {
            this._Session = session;
        }

        #region ----------- Internal API -----------

        /// <summary>
        /// Load delegates for userOIDs and modify them in FMailServer
        /// </summary>
        /// <param name="userOIDs"></param>
        internal void UpdateUsers(OID[] userOIDs)
        {
            if (this._Session == null)
            {
                TraceSources.Main.Instance.TraceError("GalviNorUpdater _Session == null");
                return;
            }

            ObjectProperty[][] properties = this._Session.ObjectDataManager.GetProperties(userOIDs,
                ObjectWithAddresses.AddressHierarchyTag,
                PropertyTags.ActingActors);

            // loading delegates of objects
            Dictionary<OID, Dictionary<OID, object>> dictUserToDelegates = new Dictionary<OID, Dictionary<OID, object>>(Converters.OID.EqualityComparer.Instance);
            // convert delegate to address containers (#dym)
            Dictionary<OID, Dictionary<OID, object>> dictDelegatesToContainer = new Dictionary<OID, Dictionary<OID, object>>(Converters.OID.EqualityComparer.Instance);
            // users and their delegates whose address containers are loaded
            Dictionary<OID, object> dictDelegates = new Dictionary<OID, object>(Converters.OID.EqualityComparer.Instance);
            // temporary variable for load user box adressess
            Dictionary<OID, object> dictContainers = new Dictionary<OID, object>(Converters.OID.EqualityComparer.Instance);

            // The users themselves are seeded into the set of owners whose containers get loaded.
            // That is how each user's own FMAIL box becomes known and can be used as the target
            // below.
            Sets.FillDictionary(dictDelegates, userOIDs);

            for (int i = 0; i < properties.Length; ++i)
            {
                if (properties[i] == null)
                    continue;

                if (properties[i][0].PropertyTag.Type == ObjectWithAddresses.AddressHierarchyTag.Type)
                {
                    OID[] tValue = properties[i][0].Value.GetMVoidVal();
                }

                Dictionary<OID, object> delegateDict = null;
                // Every user with a properties row gets an entry, even one without acting actors.
                // Such a user goes through the loop below and has "#DADRS" written with an empty
                // value.
                if (!dictUserToDelegates.TryGetValue(userOIDs[i], out delegateDict))
                    dictUserToDelegates[userOIDs[i]] = delegateDict = new Dictionary<OID, object>(Converters.OID.EqualityComparer.Instance);

                if (properties[i][1].PropertyTag.Type == PropertyTags.ActingActors.Type)
                {
                    OID[] tAdrs = properties[i][1].Value.GetMVoidVal();
                    Sets.FillDictionary(dictDelegates, tAdrs);
                    Sets.FillDictionary(delegateDict, tAdrs);
                }
            }

            if (dictDelegates.Count > 0)
            {
                // tAddressOIDs is taken once so that its indexes match the properties rows
                // returned for it.
                OID[] tAddressOIDs = Sets.GetKeyArray(dictDelegates);

                properties = _Session.ObjectDataManager.GetProperties(tAddressOIDs,
                                                                       ObjectWithAddresses.AddressHierarchyTag);

                for (int i = 0; i < properties.Length; ++i)
                {
                    if (properties[i] == null)
                        continue;

                    if (properties[i][0].PropertyTag.Type == ObjectWithAddresses.AddressHierarchyTag.Type)
                    {
                        OID[] tContainer = properties[i][0].Value.GetMVoidVal();
                        Sets.FillDictionary(dictContainers, tContainer);

                        Dictionary<OID, object> delegateTargetDict = null;
                        if (!dictDelegatesToContainer.TryGetValue(tAddressOIDs[i], out delegateTargetDict))
                            dictDelegatesToContainer[tAddressOIDs[i]] = delegateTargetDict = new Dictionary<OID, object>(Converters.OID.EqualityComparer.Instance);

                        Sets.FillDictionary(delegateTargetDict, tContainer);
                    }
                }
            }

            // Holds the containers of all users and delegates together. The FMAIL filter below is
            // applied to all of them in one batch.
            OID[] containerOIDs = Sets.GetKeyArray(dictContainers);
            properties = _Session.ObjectDataManager.GetProperties(containerOIDs,
                                                                  Address.PR_EMAIL_ADDRESS,
                                                                  Address.PR_ADDR_TYPE,
                                                                  FMSchema.Address.Attributes.BoxName.Tag);

            // containers can be both file and email type, so we should filter them before searchin
            Dictionary<OID, FMAILAddressDescription> dictContainerToDescription = new Dictionary<OID, FMAILAddressDescription>(Converters.OID.EqualityComparer.Instance);
            for (int i = 0; i < properties.Length; ++i)
            {
                if (properties[i] == null)
                    continue;

                if (properties[i][0].PropertyTag.Type != Address.PR_EMAIL_ADDRESS.Type)
                    continue;
                String PR_EMAIL_ADDRESS = properties[i][0].Value.GetstrVal();

                if (properties[i][1].PropertyTag.Type != Address.PR_ADDR_TYPE.Type)
                    continue;
                String PR_ADDR_TYPE = properties[i][1].Value.GetstrVal();

                if (properties[i][2].PropertyTag.Type != FMSchema.Address.Attributes.BoxName.Tag.Type)
                    continue;
                String BoxName = properties[i][2].Value.GetstrVal();

                // A container is kept only when its email address, address type and box name are
                // all present and its type is FMAIL, in any letter case.
                if (string.IsNullOrEmpty(PR_EMAIL_ADDRESS) || string.IsNullOrEmpty(PR_ADDR_TYPE) || string.IsNullOrEmpty(BoxName))
                    continue;
                if (string.Compare(PR_ADDR_TYPE, "FMAIL", true) != 0)
                    continue;

                FMAILAddressDescription dscr = new FMAILAddressDescription(PR_EMAIL_ADDRESS, PR_ADDR_TYPE);
                dscr.BoxName = BoxName;
                dictContainerToDescription[containerOIDs[i]] = dscr;
            }
            // These two dictionaries are reused across users and cleared at the top of each
            // iteration. Fields gathered for one user therefore never reach another user's
            // AddRouteItem call.
            Dictionary<string, Dictionary<string, string>> abonentInfo = new Dictionary<string, Dictionary<string, string>>();
            Dictionary<string, string> targetBoxProperties = new Dictionary<string, string>();

            // iterating all users which was updated and when update abonent box with it's delegate addresses
            foreach (KeyValuePair<OID, Dictionary<OID, object>> userOIDDelegateOIDsPair in dictUserToDelegates)
            {
                targetBoxProperties.Clear();
                abonentInfo.Clear();
                Dictionary<OID, object> oidContainer = null;
                if (!dictDelegatesToContainer.TryGetValue(userOIDDelegateOIDsPair.Key, out oidContainer))
                    continue;

                FMAILAddressDescription target = null;
                // The user's target box is the first of its containers, in dictionary enumeration
                // order, that has an FMAIL description. TryGetValue resets target to null on each
                // miss, so if no container matches, target is null after the loop.
                foreach (KeyValuePair<OID, object> Container in oidContainer)
                {
                    if (dictContainerToDescription.TryGetValue(Container.Key, out target))
                        break;
                }

                if (target == null)
                    continue;

                StringBuilder listForSync = new StringBuilder(1024);

                // For example, delegate D1 with FMAIL address a and delegate D2 with addresses b
                // and c give "a,b,c" once the trailing comma is removed below. A delegate with no
                // FMAIL container adds nothing. An address shared by two delegates appears twice.
                foreach (KeyValuePair<OID, object> pair in userOIDDelegateOIDsPair.Value)
                {
                    Dictionary<OID, object> containerOIDs_2 = null;
                    if (!dictDelegatesToContainer.TryGetValue(pair.Key, out containerOIDs_2))
                        continue;

                    foreach (KeyValuePair<OID, object> pair2 in containerOIDs_2)
                    {
                        FMAILAddressDescription descr = null;
                        if (!dictContainerToDescription.TryGetValue(pair2.Key, out descr))
                            continue;

                        listForSync.Append(String.Concat(descr.Address, ","));
                    }
                }

                if (listForSync.Length != 0)
                    listForSync.Remove(listForSync.Length - 1, 1);

                var resultString = targetBoxProperties[FMAILKey] = listForSync.ToString();


                TraceSources.Main.Instance.TraceInformation(Resources.SyncronizingDelegates, target.BoxName, resultString);

                // A nonzero return is a failure. It is logged with the box name and user OID, and
                // the route entry for that user is not written.
                int retValue = ProcessorStarter.GetAbonentInfo(
                    target.BoxName,
                    Router.RouteLevel.GetAbonentFields.ToString(),
                    out abonentInfo
                );

                if (retValue != 0)
                {
                    TraceSources.Main.Instance.TraceError(string.Format(Resources.GetAbonentInfoFailed, target.BoxName, Converters.OID.ToString(userOIDDelegateOIDsPair.Key)));
                }
                else
                {
                    // Existing fields are merged only when exactly one address-type entry comes
                    // back. Otherwise only the "#DADRS" value is sent.
                    if (abonentInfo.Count == 1) // FMAIL_User route.
                    {
                        foreach (KeyValuePair<string, Dictionary<string, string>> pairAddressType in abonentInfo)
                        {
                            if (pairAddressType.Value == null)
                                continue;
                            foreach (KeyValuePair<string, string> pairPrefixToValue in pairAddressType.Value)
                            {
                                if (pairPrefixToValue.Key.ToUpper().Contains(FMAILKey))
                                    continue;

                                targetBoxProperties[pairPrefixToValue.Key] = pairPrefixToValue.Value;
                            }
                        }
                    }

                    // Written under the abonent modifier at the PN route level, using the target
                    // box's name and Address.
                    ProcessorStarter.AddRouteItem(
                        target.BoxName,
                        target.Address,
                        Router.RouteLevel.PN.ToString(),
                        RouteModifier.Abonent.ToString(),
                        targetBoxProperties);
                }
            }
        }

        #endregion

        #region IDisposable

        /// <summary>
        /// Only clears the session reference. Any later UpdateUsers call logs an error and returns
        /// without doing anything.
        /// </summary>
        public void Dispose()
        {
            _Session = null;
        }

        #endregion


    }
}
