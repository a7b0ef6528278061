/*
 * Name and identifiers of an organization and one of its departments.
 */
namespace BrimeTro.Express.Plugin
  {
  interface IOrganization
    {
    string Name { get; }
    string OrganizationID { get; }
    string DepartmentID { get; }
    }
  }
