/*
 * Resolves a route point to the document it links to and returns that document's registration by
 * delegating to DocumentRegistrationSupply with the same data manager and force-date flag.
 */
using System;

using DS;

using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;


namespace Dravodor.JalmeZo.QRCodes.Plugin.Data.PDFCreator
{
	public class DocumentRegistrationSupplyForRoutePoint : IDocumentRegistrationSupply
	{
		#region ** ctor



		public DocumentRegistrationSupplyForRoutePoint( IObjectDataManager obj )
		{
			_Obj = obj ?? throw new ArgumentNullException( nameof( obj ) );
		}

		public bool ForceDateTimeNowAsRegistrationDate { get; set; }
		#endregion


		#region ** IDocumentRegistrationSupply **



		public DocumentRegistration LoadFromDocument( OID routePointID )
		{
			var props = _Obj.GetProperties( routePointID, RoutePoint.Attributes.LinkedDocument.Tag );
			if ( props == null ) throw new ObjectNotExists( "routePointID: " + routePointID.ToStringRepresentation() );

			// The single requested tag is expected at index 0; any other tag there is reported as
			// a missing linked document.
			if ( !props[ 0 ].PropertyTag.IsEquals( RoutePoint.Attributes.LinkedDocument.Tag ) )
			{
				throw new ObjectNotExists( "LinkedDocument not found for routePointID: " + routePointID.ToStringRepresentation() );

			}

			var docID = props[ 0 ].Value.GetoidVal();

			// A new supplier is built on every call, so it receives the flag value current at that
			// moment.
			return new DocumentRegistrationSupply(_Obj) { ForceDateTimeNowAsRegistrationDate = ForceDateTimeNowAsRegistrationDate } .LoadFromDocument( docID );

		}
		#endregion



		#region ** private **

		private IObjectDataManager _Obj;

		#endregion
	}
}
