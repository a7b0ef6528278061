/*
 * Pairs a correspondent identifier with an integer order value.
 */
namespace Dravodor.JalmeZo.ExternalModules.EDI.Document.Multiside
{
    class MultisideRecord
    {
        public DS.OID Correspondent { get; set; }
        public int Order { get; set; }
    }
}
