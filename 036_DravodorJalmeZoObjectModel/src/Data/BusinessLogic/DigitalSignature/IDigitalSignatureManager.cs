/*
 * IManager signs a held object with a given signature type, optionally showing UI and skipping the
 * listed IDs; IManager2 adds initialization and a signature-type lookup.
 */
namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DigitalSignature
{
    public interface IManager
    {
        SignResult[] Sign(IObjectHolder objectForSign, DS.OID signatureType, params DS.OID[] skipObjectsIDs);
        SignResult[] Sign(IObjectHolder objectForSign, DS.OID signatureType, bool showUI, params DS.OID[] skipObjectsIDs);
    }

    public interface IManager2 : IManager
    {
        void Initialize(IObjectHolder objectForSign);
        DS.OID GetSignatureTypeForObject(IObjectHolder objectForSign);
    }
}
