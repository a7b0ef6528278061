/*
 * Holds the flag value and property tag that mark a route point as waiting to be linked into a
 * document's execution field.
 */
namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks.DeliveryQueue
{
	using DS;
	using JalmeZoApplicationServerConverters = ApplicationServer.Converters;

	class Consts
	{
		public const short DELIVER_FLAG_DOCUMENT_EXECUTION = 13;

		public static readonly TPropertyTag TAG_ADD_TO_DOCUMENT_EXECUTION
			= JalmeZoApplicationServerConverters.PropertyTag.FromUInt32(1744633858u);
	}
}
