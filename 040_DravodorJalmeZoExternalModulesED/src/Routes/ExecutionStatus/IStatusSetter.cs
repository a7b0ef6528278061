using DS;
using DD = DS.OID;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.ExecutionStatus
{
	/// <summary>
	/// Управляет установкой статусов документов.
	/// </summary>
	internal interface IStatusSetter
	{
		/// <summary>
		/// Установить статус документа №<paramref name="documentID"/> с описанием
		/// <paramref name="statusDescription"/> на пользователя № <paramref name="executorUserID"/>.
		/// </summary>
		void SetStatus(OID documentID, string statusDescription, DD executorUserID);

		/// <summary>
		/// Очистить заданный статус.
		/// </summary>
		void ClearStatus(OID documentID, string statusText);
	}
}
