/*
 * Builds FMAIL address descriptions for a set of users in two batched reads. The first read takes
 * each user's address hierarchy and resolves it through the messaging manager, keeping the first
 * address whose type is FMAIL. The second read fetches the box name and the
 * do-not-receive-and-deliver flag of those address objects and copies them onto the descriptions.
 * The result is null when no user has an FMAIL address.
 */
using System.Collections.Generic;
using System.Linq;
using DS;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using static Dravodor.JalmeZo.VelveLin.FMSchema.Address;
using OID = DS.OID;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.JalmeZo.VelveLin.UserAddresses
{
    internal class AddressesLoader
    {
        private const string _FMAIL_TYPE = "FMAIL";
        private ISession _Session;

        public AddressesLoader(ISession session)
        {
            _Session = session;
        }

        public FMAILAddressDescription[] Load(OID[] userIDs)
        {
            IObjectDataManager odm = _Session.ObjectDataManager;
            IManager msgMgr = _Session.MessagingManager;

            // getting AddressHierarchy

            ObjectProperty[][] propsSet = odm.GetProperties(userIDs,
                                                            new[] { ObjectWithAddresses.AddressHierarchyTag }
                                                           );
            // Keyed by the address object's OID with the OID equality comparer, so an address
            // object shared by several users yields a single description.
            Dictionary<OID, FMAILAddressDescription> addrFMsByAddrsObjOIDs = new Dictionary<OID, FMAILAddressDescription>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
            for (int i = 0; i < userIDs.Length; i++)
            {
                // propsSet is parallel to userIDs; a null entry means the user's properties could
                // not be read, and that user is skipped.
                ObjectProperty[] props = propsSet[i];
                if (props == null)
                    continue;

                if (props[0].PropertyTag.IsEquals(ObjectWithAddresses.AddressHierarchyTag))
                {
                    OID[] addrHierarchy = props[0].Value.GetMVoidVal();
                    AddressDescription[] addrDescs = msgMgr.GetAddressDescriptions(addrHierarchy);
                    if (addrDescs != null)
                    {
                        // addrDescs is indexed in parallel with addrHierarchy. The break keeps
                        // only the first FMAIL entry in hierarchy order.
                        for (int j = 0; j < addrHierarchy.Length; j++)
                        {
                            AddressDescription addrDesc = addrDescs[j];
                            if (addrDesc.Type == _FMAIL_TYPE)
                            {
                                FMAILAddressDescription addrFM = new FMAILAddressDescription(addrDesc.Address, addrDesc.Type, addrDesc.Name, addrHierarchy[j]);
                                addrFMsByAddrsObjOIDs[addrHierarchy[j]] = addrFM;
                                break;
                            }
                        }
                    }
                }
            }
            if (addrFMsByAddrsObjOIDs.Count == 0)
                return null;

            // Each description's ObjectOID is used to look it back up in the dictionary after the
            // second read.
            OID[] addrFMsOIDs = addrFMsByAddrsObjOIDs.Select(addr => addr.Value.ObjectOID).ToArray();
            propsSet = odm.GetProperties(addrFMsOIDs,
                                         new[]
                                         {
                                             Attributes.BoxName.Tag,
                                             Attributes.DoNotReceiveAndDeliverMail.Tag
                                         });

            // propsSet is now parallel to addrFMsOIDs; index 0 is the box name and index 1 is the
            // flag, each applied only when its tag matches. Otherwise the value set by the
            // constructor stays.
            for (int i = 0; i < addrFMsOIDs.Length; i++)
            {
                ObjectProperty[] props = propsSet[i];
                if (props == null)
                    continue;

                FMAILAddressDescription addrFM = addrFMsByAddrsObjOIDs[addrFMsOIDs[i]];
                if (props[0].PropertyTag.IsEquals(Attributes.BoxName.Tag))
                {
                    addrFM.BoxName = props[0].Value.GetstrVal();
                }
                if (props[1].PropertyTag.IsEquals(Attributes.DoNotReceiveAndDeliverMail.Tag))
                {
                    addrFM.DoNotReceiveAndDeliverMail = props[1].Value.GetbVal();
                }
            }

            return addrFMsByAddrsObjOIDs.Select(addr => addr.Value).ToArray();
        }
    }
}
