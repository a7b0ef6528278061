/*
 * Checks the department tree under the department dictionary folder against that folder's flat
 * AllDepartments list. Validate walks depth-first from each top-level department, which acts as
 * the organization for everything beneath it, and records an error when a department is missing
 * from the flat list or its Organization or parent Department link disagrees with its place in the
 * tree, plus a warning for listed departments the walk never reaches. Repair repeats the same walk
 * with writes enabled and then clears the errors. Validate must run first, since it stores the
 * session that Repair uses.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.FUIS.Wizard;

namespace Dravodor.JalmeZo.DatabaseValidator.Plugin.Validators.DepartmentsValidator
{
	class DepartmentsValidator : IValidator
	{
		public string Name
		{
			get { return Resources.CheckIntegrityDepartments; }
		}

		public string Description
		{
			get { return Resources.ChecksDepartmentsForErrors; }
		}

		public Image Icon
		{
			get { return Resources.CheckDepartmentsIcon; }
		}

		public Page SettingsPage
		{
			get { return null; }
		}

		public Page ResultPage
		{
			get { return null; }
		}

		/// <summary>
		/// Both lists are created by Validate; the properties return null, not an empty array, when
		/// a list is absent or empty.
		/// </summary>
		List<string> _Warnings;
		public string[] Warnings
		{
			get
			{
				if (_Warnings != null && _Warnings.Count > 0)
					return _Warnings.ToArray();
				return null;
			}
		}

		List<string> _Errors;
		public string[] Errors
		{
			get
			{
				if (_Errors != null && _Errors.Count > 0)
					return _Errors.ToArray();
				return null;
			}
		}

		bool _Result;
		public bool Result
		{
			get { return _Result; }
		}

		/// <summary>
		/// True only while errors are recorded; warnings alone do not make the validator
		/// repairable.
		/// </summary>
		public bool CanRepair
		{
			get { return _Errors != null && _Errors.Count != 0; }
		}

		/// <summary>
		/// Stored by Validate and reused by the recursive walk and by Repair; it is null until
		/// Validate has run.
		/// </summary>
		IJalmeZoSession _JalmeZoSession;
		public void Validate(IJalmeZoSession session)
		{
			// Each run starts passing with fresh lists, so results of an earlier run do not carry
			// over.
			_Result = true;
			_Errors = new List<string>();
			_Warnings = new List<string>();
			_JalmeZoSession = session;

			var departments = session.ObjectDataManager.GetChildren(DepartmentDictionary.Folder.OID, Department.Attributes.Departments.Tag);
			// With no top-level departments the result stays true and the unreached-department
			// check below is skipped, even if the flat list has entries.
			if (departments == null || departments.Length == 0)
				return;

			// The flat list is loaded into a dictionary used as a set for fast membership tests;
			// the walk fills a second set with every department it visits.
			var departmentsInAllDepartmentsArray = session.ObjectDataManager.GetChildren(new[] {DepartmentDictionary.Folder.OID}, new[] {DepartmentDictionary.Attributes.AllDepartments.Tag}, new DS.TableRestriction());
			var allDepartmentsDict = new Dictionary<DS.OID, object>();
			for (int i = 0; i < departmentsInAllDepartmentsArray.Length; i++)
				allDepartmentsDict[departmentsInAllDepartmentsArray[i]] = null;

			var allDepartmentsInTreeDict = new Dictionary<DS.OID, object>();
			for (int i = 0; i < departments.Length; i++)
				_ProcessDepartments(departments[i], departments[i], departments[i], false, allDepartmentsDict, allDepartmentsInTreeDict);

			// Departments listed but unreached only produce warnings and leave Result unchanged;
			// for example, flat list {A, B, C} with tree A→B gives one warning, for C.
			foreach (var department in allDepartmentsDict)
				if (!allDepartmentsInTreeDict.ContainsKey(department.Key))
				{
					string departmentName = _JalmeZoSession.ObjectDataManager.GetObjectDisplayName(department.Key);
					_Warnings.Add(string.Format(Resources.DepartmentNotPartDepartmentStructureWarningText, departmentName));
				}
		}

		/// <summary>
		/// organizationOID is the top-level department the walk began from, parentDepartmentOID is
		/// the department one level up (the department itself at the top), and fixNow chooses
		/// between only reporting and also writing corrections.
		/// </summary>
		void _ProcessDepartments(DS.OID organizationOID, DS.OID parentDepartmentOID, DS.OID departmentOID, bool fixNow, Dictionary<DS.OID, object> allDepartmentsDict, Dictionary<DS.OID, object> allDepartmentsInTreeDict)
		{
			string departmentName = _JalmeZoSession.ObjectDataManager.GetObjectDisplayName(departmentOID);

			// Marked visited first so Validate can tell reached departments from unreached ones;
			// the set is not consulted to stop the walk, so a department reached twice is
			// processed again.
			allDepartmentsInTreeDict[departmentOID] = null;

			// Organization is requested first and Department second; the results are read by
			// position and each slot's tag is compared to decide whether that link came back.
			var props = _JalmeZoSession.ObjectDataManager.GetProperties(departmentOID, new[] { Department.Attributes.Organization.Tag, Department.Attributes.Department.Tag });

			if (!allDepartmentsDict.ContainsKey(departmentOID))
			{
				_Result = false;
				_Errors.Add(string.Format(Resources.AllDepartmentsNotContainLinkToDepartmentErrorText, departmentName));
				_AddLinkToAllDepartments(departmentOID, fixNow);
			}

			if (props != null)
			{
				// A matching tag means the organization link exists and must equal the walk's
				// organization. Under top-level O, a department pointing to O passes; one pointing
				// elsewhere is reported and, when fixing, overwritten with O.
				if (PropertyTag.Equals(props[0].PropertyTag, Department.Attributes.Organization.Tag))
				{
					var orgOID = props[0].Value.GetoidVal();
					if (!OID.Equals(organizationOID, orgOID))
					{
						_Result = false;
						_Errors.Add(string.Format(Resources.NotSpecifiedCorrectlyLinkToOrganizationErrorText, departmentName));
						_FixOrganization(departmentOID, organizationOID, fixNow);
					}
				}
				else
				{
					_Result = false;
					_Errors.Add(string.Format(Resources.AbsentsLinkToOrganizationErrorText, departmentName));
					_FixOrganization(departmentOID, organizationOID, fixNow);
				}

				// The parent rule works the same way: a department directly under O must point to
				// O, one under D must point to D, and a top-level department must point to itself.
				if (PropertyTag.Equals(props[1].PropertyTag, Department.Attributes.Department.Tag))
				{
					var parentOID = props[1].Value.GetoidVal();
					if (!OID.Equals(parentDepartmentOID, parentOID))
					{
						_Result = false;
						_Errors.Add(string.Format(Resources.NotSpecifiedCorrectlyLinkToDepartmentErrorText, departmentName));
						_FixParentDepartment(departmentOID, parentDepartmentOID, fixNow);
					}
				}
				else
				{
					_Result = false;
					_Errors.Add(string.Format(Resources.AbsentsLinkToDepartmentErrorText, departmentName));
					_FixParentDepartment(departmentOID, parentDepartmentOID, fixNow);
				}
			}
			else
			{
				// With no properties returned, both links are reported missing and both are
				// written when fixing.
				_Result = false;
				_Errors.Add(string.Format(Resources.AbsentsLinkToOrganizationErrorText, departmentName));
				_FixOrganization(departmentOID, organizationOID, fixNow);

				_Errors.Add(string.Format(Resources.AbsentsLinkToDepartmentErrorText, departmentName));
				_FixParentDepartment(departmentOID, parentDepartmentOID, fixNow);
			}

			// Children come from the same Departments attribute used for the top level under the
			// dictionary folder; each child is walked with this department as parent and the
			// organization passed down unchanged.
			var departments = _JalmeZoSession.ObjectDataManager.GetChildren(departmentOID, Department.Attributes.Departments.Tag);
			if (departments == null || departments.Length == 0)
				return;

			for (int i = 0; i < departments.Length; i++)
				_ProcessDepartments(organizationOID, departmentOID, departments[i], fixNow, allDepartmentsDict, allDepartmentsInTreeDict);
		}

		/// <summary>
		/// Each fix helper writes only when fixNow is true, which is how Validate reports without
		/// changing data.
		/// </summary>
		void _AddLinkToAllDepartments(DS.OID departmentOID, bool fixNow)
		{
			if (fixNow)
				_JalmeZoSession.ObjectDataManager.AddChild(DepartmentDictionary.Folder.OID, DepartmentDictionary.Attributes.AllDepartments.Tag, departmentOID);
		}

		void _FixOrganization(DS.OID departmentOID, DS.OID organizationOID, bool fixNow)
		{
			if (fixNow)
				_JalmeZoSession.ObjectDataManager.SetProperties(departmentOID,
					new[] { ObjectPropertyBuilder.Create(organizationOID, Department.Attributes.Organization.Tag) });
		}

		void _FixParentDepartment(DS.OID departmentOID, DS.OID parentDepartmentOID, bool fixNow)
		{
			if (fixNow)
				_JalmeZoSession.ObjectDataManager.SetProperties(departmentOID,
					new[] { ObjectPropertyBuilder.Create(parentDepartmentOID, Department.Attributes.Department.Tag) });
		}

		public void Repair()
		{
			// Rebuilds the flat-list set and walks the tree afresh with fixNow true, so
			// corrections follow the data as it stands now rather than the errors Validate
			// recorded.
			var departments = _JalmeZoSession.ObjectDataManager.GetChildren(DepartmentDictionary.Folder.OID, Department.Attributes.Departments.Tag);
			if (departments == null || departments.Length == 0)
				return;

			var departmentsInAllDepartmentsArray = _JalmeZoSession.ObjectDataManager.GetChildren(new[] { DepartmentDictionary.Folder.OID }, new[] { DepartmentDictionary.Attributes.AllDepartments.Tag }, new DS.TableRestriction());
			var allDepartmentsDict = new Dictionary<DS.OID, object>();
			for (int i = 0; i < departmentsInAllDepartmentsArray.Length; i++)
				allDepartmentsDict[departmentsInAllDepartmentsArray[i]] = null;

			var allDepartmentsInTreeDict = new Dictionary<DS.OID, object>();
			for (int i = 0; i < departments.Length; i++)
				_ProcessDepartments(departments[i], departments[i], departments[i], true, allDepartmentsDict, allDepartmentsInTreeDict);

			// Errors gathered during the repair walk are discarded; the validator then reports
			// passing and CanRepair turns false, while the warnings list stays as Validate left
			// it.
			_Result = true;
			_Errors = new List<string>();
		}
	}
}
