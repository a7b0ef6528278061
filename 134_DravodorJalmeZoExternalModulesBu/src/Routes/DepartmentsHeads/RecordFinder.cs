/*
 * Looks up the department-head record linked to a department. It filters the Records container of
 * the department heads dictionary with the restriction LinkedDepartment equal to departmentID.
 */
using System;

using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using DS;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.DepartmentsHeads
{
	class RecordFinder : IRecordFinder
	{
		#region Fields

		IObjectDataManager _Obj;

		#endregion

		#region Constructor

		public RecordFinder(IObjectDataManager obj)
		{
			_Obj = obj ?? throw new ArgumentNullException(nameof(obj));
		}

		#endregion

		/// <summary>
		/// The property restriction is wrapped in a property-type table restriction. If the lookup
		/// finds no matching child, OID.Unspecified is returned, and callers test for this with
		/// IsEmptyOrUnspecified. If several records link to the same department, only the first
		/// returned is used.
		/// </summary>
		public OID FindRecord(OID departmentID)
		{
			var propertyRestriction = new PropertyRestrictionHelper(
				DepartmentHead.Attributes.LinkedDepartment.Tag,
				departmentID,
				DS.relopEQ.ConstVal);

			var tableRestriction = new TableRestrictionHelper(
				DS.resProperty.ConstVal,
				new IRestrictionHelper[] { propertyRestriction });

			var children = _Obj.GetChildren(
				new[] { DepartmentHeadsDictionary.DictionaryID },
				new[] { DepartmentHeadsDictionary.Attributes.Records.Tag },
				(TableRestriction)tableRestriction);

			if (null == children || 0 == children.Length)
				return global::Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;

			return children[0];
		}
	}
}
