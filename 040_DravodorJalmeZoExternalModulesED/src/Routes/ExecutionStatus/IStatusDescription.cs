using DD = DS.OID;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.ExecutionStatus
{
	/// <summary>
	/// Вычисляет описание текста статуса.
	/// </summary>
	internal interface IStatusDescription
	{
		/// <summary>
		/// The text depends on both the point category and the user.
		/// </summary>
		string GetDescription(DD pointCategoryID, DD userID);
	}
}
