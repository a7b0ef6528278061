using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.VelveLin.FMSchema
{
    public abstract partial class Address
    {
        public abstract partial class Attributes
        {
            /// <summary>
            /// Flag on a GalviNor address: when true the box neither receives nor delivers mail (the transport
            /// skips it when polling and refuses to send from it). Its callers are 230 (TransportContext,
            /// OutboundMessageProcessor, UserAddresses.AddressesLoader) and 204's address control; no part holds
            /// the category description that defines it, so the tag is given here (a boolean next to BoxName and
            /// DepartmentLocationString).
            /// </summary>
            public static class DoNotReceiveAndDeliverMail
            {
                public static DS.TPropertyTag Tag = PropertyTag.FromString("0x8377000B");
            }
        }
    }
}
