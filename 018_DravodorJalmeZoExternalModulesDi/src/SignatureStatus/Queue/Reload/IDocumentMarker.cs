using System.Collections.Generic;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature.SignatureStatus.Queue.Reload
{
	/// <summary>
	/// Описывает методы маркировки, что документ поставлен в очередь заново.
	/// </summary>
	internal interface IDocumentMarker
	{
		/// <summary>
		/// Осуществяет маркировку, что <paramref name="documentID"/> поставлен в очередь заново.
		/// </summary>
		/// <param name="documentID"></param>
		void MarkAsAddedToQueue(DS.OID documentID);
	}
}
