/*
 * Exposes property tags for a department's name, child departments and inherited folders, plus a
 * category id.
 */
using DS;

namespace Dravodor.JalmeZo.SB.Shared.Interfaces
{
	public interface IDepartmentPropertiesInfo
	{
		TPropertyTag DepartmentName { get; }
		TPropertyTag ChildDepartments { get; }
		OID CategoryOID { get; }
		TPropertyTag InheritFolders { get; }
	}
}
