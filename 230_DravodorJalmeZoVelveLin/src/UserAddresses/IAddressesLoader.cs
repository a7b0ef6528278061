/*
 * Contract for loading FMAIL address descriptions for a given set of user OIDs.
 */
using Dravodor.GalviNor.Provider;

namespace Dravodor.JalmeZo.VelveLin.UserAddresses
{
    interface IAddressesLoader
    {
        FMAILAddressDescription[] Load(DS.OID[] userIDs);
    }
}
