/*
 * Replaces a route point's executor, when it is a department head record, with the actual head
 * user of the linked department. The lookup goes from the head record to its department and then
 * to the department's head, and the point is renamed after that head.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using DS;
using TOID = DS.OID;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes
{
	class RoutePointExecutorReplacerDepartmentHead : IRoutePointExecutorReplacer
	{
		/// <summary>
		/// Point name made of the category name, a dot, then the head's display name.
		/// </summary>
		public const string POINT_NAME_PATTERN = "{0}. {1}";

		/// <summary>
		/// Returns false with null propertiesToApply when the point has no executor or the executor
		/// is not in the department head category. Otherwise it returns true with the new executor
		/// and display name. A missing record or link throws.
		/// </summary>
		public bool ReplaceExecutor(IObjectDataManager obj, IPointsInformation pointsInformation, IRouteContext context, RoutePoint point, out DS.ObjectProperty[] propertiesToApply)
		{
			propertiesToApply = null;
			if (point.ExecutorOID.IsEmptyOrUnspecified()) return false;
			if (!pointsInformation.GetExecutorCategory(point.ExecutorOID).IsEquals(DepartmentHead.Category.ID)) return false;

			DS.ObjectProperty[] departmentHeadProps = obj.GetProperties(point.ExecutorOID, new TPropertyTag[] { DepartmentHead.Attributes.LinkedDepartment.Tag });
			if (departmentHeadProps == null) throw new ObjectNotExists("point.ExecutorOID: " + point.ExecutorOID.ToStringRepresentation());
			if (!DepartmentHead.Attributes.LinkedDepartment.Tag.IsEquals(departmentHeadProps[0].PropertyTag)) throw new RouteException(string.Format(Resources.LinkToDepartmentNotFoundInDepartmentHeadRecord, point.ExecutorOID.ToStringRepresentation()));
			TOID departmentOID = departmentHeadProps[0].Value.GetoidVal();

			DS.ObjectProperty[] props = obj.GetProperties(departmentOID, new TPropertyTag[] { ObjectWithDepartmentHead.Attributes.DepartmentHead.Tag });
			if (props == null) throw new ObjectNotExists("departmentID: " + departmentOID.ToStringRepresentation());
			if (!ObjectWithDepartmentHead.Attributes.DepartmentHead.Tag.IsEquals(props[0].PropertyTag))
			{
				string departmentName = obj.GetObjectDisplayName(departmentOID);
				throw new RouteException(string.Format(Resources.DepartmentHasNoHeadUser, departmentName, departmentOID.ToStringRepresentation()));
			}

			TOID departmentHead = props[0].Value.GetoidVal();
			string departmentHeadName = obj.GetObjectDisplayName(departmentHead);
			string pointCategoryName = pointsInformation.GetCategoryName(point.CategoryOID);

			// Example: category "Review" and head "Sales head" give "Review. Sales head".
			string pointName = string.Format(POINT_NAME_PATTERN, pointCategoryName, departmentHeadName);
			propertiesToApply = new ObjectProperty[]
			{
				ObjectPropertyBuilder.Create(departmentHead, Schema.RoutePoint.Attributes.Executor.Tag),
				ObjectPropertyBuilder.Create(pointName, PropertyTags.DisplayName),
			};
			return true;
		}
	}
}
