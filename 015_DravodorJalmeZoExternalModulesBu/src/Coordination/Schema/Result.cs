/*
 * Fixed object identifiers for three coordination results, plus the name and identifier of their
 * category, each parsed once from hex text by OID.FromString.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;


namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Coordination.Schema
{
    public static class Result
    {
        public static readonly DS.OID AgreeOID = OID.FromString("000000007A286D00BD9347E998A988BA9FA6C30C");

        public static readonly DS.OID NotAgreeOID = OID.FromString("00000000AE3DA5EC2D9C4107AD20708EFBA4A00D");

        public static readonly DS.OID TakenOffFromConcordanceOID = OID.FromString("00000000CEC59C0B49464D72991E1D1F857A9701");

        public static class Category
        {
            public const string Name = "JalmeZo.Business logic.Coordination.Result";
            /// <summary>
            /// Written with the full converter namespace because inside Category the simple name
            /// OID would bind to this field.
            /// </summary>
            public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("00000004AB9C0299FF214A1AB102EA6D0D9BD11C");
        }
    }
}
