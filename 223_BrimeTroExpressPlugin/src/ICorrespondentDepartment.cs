/*
 * Looks up a correspondent department by organization and department IDs.
 */
namespace BrimeTro.Express.Plugin
  {
  interface ICorrespondentDepartment
    {
    string GetCorrespondentDepartmentByID(string orgID, string orgDepartmentID);
    }
  }
