/*
 * Creates a department-head record for a department as a new child in the Records container of the
 * department heads dictionary. The record gets the DepartmentHead category, a copy of the
 * department's current display name, and a link to the department. The OID of the new object is
 * returned.
 */
using System;

using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.DepartmentsHeads
{
	class RecordCreator : IRecordCreator
	{
		#region Fields

		IObjectDataManager _Obj;

		#endregion

		#region Constructor

		public RecordCreator(IObjectDataManager obj)
		{
			_Obj = obj ?? throw new ArgumentNullException(nameof(obj));
		}

		#endregion

		public OID CreateRecord(OID departmentID)
		{
			// The name is copied only at creation time. Later renames reach the record through
			// RecordUpdater.
			string displayName = _Obj.GetObjectDisplayName(departmentID);
			var props = new ObjectProperty[]
				{
				ObjectPropertyBuilder.Create(DepartmentHead.Category.ID, PropertyTags.ObjectCategoryOID),
				ObjectPropertyBuilder.Create(displayName, PropertyTags.DisplayName),
				ObjectPropertyBuilder.Create(departmentID, DepartmentHead.Attributes.LinkedDepartment.Tag)
				};

			return _Obj.CreateObject(DepartmentHeadsDictionary.DictionaryID, DepartmentHeadsDictionary.Attributes.Records.Tag, props);

		}
	}
}
