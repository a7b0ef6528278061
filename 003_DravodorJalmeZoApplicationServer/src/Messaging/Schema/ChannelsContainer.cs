/*
 * Holds the fixed identifier of the channels container, parsed once on first use.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Schema
{
    public static class ChannelsContainer
    {
        public static readonly DS.OID ObjectID = Converters.OID.FromString("000000002D143757578841D7A2FF890C0D3122D5");     
    }
}
