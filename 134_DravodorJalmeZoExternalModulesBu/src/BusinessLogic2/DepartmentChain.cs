/*
 * Builds the chain of departments from the top-most one down to a given department, either as OIDs
 * or as one string of display names. GetDepartmentsChain collects the start object and its parents
 * through the recursive _GetDepartmensChainToRoot and then reverses that list.
 * GetDepartmentsChainString fetches the names of the whole chain in one call and joins them with
 * "//".
 */
using System.Collections.Generic;
using DS;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.BusinessLogic2
{
	internal class DepartmentChain
	{
		public const string DEPARTMENT_LICENSE_DELIMETER = "//";

		private ApplicationServer.ISession _Session;

		public DepartmentChain(ApplicationServer.ISession session)
		{
			this._Session = session;			
		}

		/// <summary>
		/// Example: department C inside B inside A, where A's parent is not a department, gives the
		/// chain [A, B, C] and the string "A//B//C"; an empty chain gives an empty string.
		/// </summary>
		public string GetDepartmentsChainString(OID startDepartment)
		{
			string retVal = string.Empty;			

			OID[] chain = this.GetDepartmentsChain(startDepartment);

			if (chain != null && chain.Length > 0)
			{
				string[] names = this._Session.ObjectDataManager.GetObjectDisplayNames(chain);
				for (int i = 0; i < chain.Length; ++i)
				{
					if (!string.IsNullOrEmpty(retVal))
					{
						retVal += DepartmentChain.DEPARTMENT_LICENSE_DELIMETER;
					}
					retVal += names[i];
				}
			}

			return retVal;
		}

		public OID[] GetDepartmentsChain(OID startDepartment)
		{
			List<OID> resultChain = new List<OID>();
			this._GetDepartmensChainToRoot(startDepartment, resultChain);
			resultChain.Reverse();
			return resultChain.ToArray();
		}

		/// <summary>
		/// The walk stops at the first object whose category can't be read, is unspecified, or is
		/// not the department category or derived from it. That object is not added, so the list
		/// ends at the outermost department.
		/// </summary>
		void _GetDepartmensChainToRoot(OID startDepartment, List<OID> resultChain)
		{
			//get object category
			ObjectProperty[] props = this._Session.ObjectDataManager.GetProperties(startDepartment, new TPropertyTag[] { ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID });

			if (props == null || props.Length == 0)
				return;

			OID _department_category = ApplicationServer.Converters.OID.Unspecified;
			if (props[0].PropertyTag.IsEquals(ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID))
				_department_category = props[0].Value.GetoidVal();

			if (_department_category.IsEmptyOrUnspecified())
				return;

			if (!this._Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(_department_category, Schema.Department.Category.OID))
				return;
			
			resultChain.Add(startDepartment);

			//получем родительское подразделение
			OID parentOID = this._Session.ObjectDataManager.AccessControlManager.GetParent(startDepartment);
			_GetDepartmensChainToRoot(parentOID, resultChain);
		}
	}
	
}
