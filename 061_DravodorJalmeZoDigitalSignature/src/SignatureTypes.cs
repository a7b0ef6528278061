
/*
 * Fixed signature type ids, each parsed from its text form by the OID converter once, when the
 * static fields are initialized.
 */
using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

namespace Dravodor.JalmeZo.DigitalSignature
{
	public static class SignatureTypes
	{
		public static DS.OID TaskExecution = OIDConverter.FromString("00000000CA1918BBF64749748E55871135A7A928");
		public static DS.OID ApprovalReport = OIDConverter.FromString("00000004FD3D2C406A8A42A2BF7DCB24788CA1B5");
		public static DS.OID ExecutorReport = OIDConverter.FromString("00000000CA1918BBF64749748E55871135A7A917");
		public static DS.OID TaskApproval = OIDConverter.FromString("0000000416D8ACFBE2834FA388DDB7A16FA71CFC");
	}
}
