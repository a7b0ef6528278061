/*
 * Identifiers of one digital signature provider: the OID and full name of its category and the OID
 * of its provider object, each OID parsed from a fixed hex string.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;


namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.Providers.Microsoft
{
	public static class Categories
	{
		public static readonly DS.OID OID				=	Converters.OID.FromString("00000004137EEDF147D545D48B26C2898EA9FA49");
		public static readonly string	Name		=	"JalmeZo.System.Data.DigitalSignature.Microsoft digital signature provider";
	}
	
	public static class Objects
	{
		public static readonly DS.OID Provider = OID.FromString("000000008FB99DB3C0A24331B5895A697CAC28D1");
	}
}
