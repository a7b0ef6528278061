/*
 * Adds Cert, Key and Password auto-properties, null by default, to the shared base.
 */
namespace Dravodor.JalmeZo.ExternalModules.EDI.Core.Rcv
{
    class InputParamsBaseCertKeyPass: InputParamsBase
    {
        public string Cert { get; set; }

        public string Key { get; set; }

        public string Password { get; set; }
    }
}
