/*
 * Keeps a department-head record's display name equal to its department's name. It writes the new
 * name only when the stored name differs.
 */
using System;

using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.DepartmentsHeads
{
	class RecordUpdater : IRecordUpdater
	{
		#region Fields

		IObjectDataManager _Obj;

		#endregion

		#region Constructor

		public RecordUpdater(IObjectDataManager obj)
		{
			_Obj = obj ?? throw new ArgumentNullException(nameof(obj));
		}

		#endregion

		/// <summary>
		/// The names are compared with the string != operator, which is ordinal and case-sensitive.
		/// For example, "Sales" against "sales" triggers a write.
		/// </summary>
		public void UpdateRecord(string departmentName, OID recordID)
		{
			string officerName = _Obj.GetObjectDisplayName(recordID);

			if (officerName != departmentName)
			{
				var displayNameProp = ObjectPropertyBuilder.Create(departmentName, PropertyTags.DisplayName);

				_Obj.SetProperties(recordID, new[] { displayNameProp });
			}
		}
	}
}
