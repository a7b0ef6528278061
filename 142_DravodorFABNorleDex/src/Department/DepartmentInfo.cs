/*
 * Holds one resolved department folder, its full path and its parent link.
 */
namespace Dravodor.FAB.NorleDex.Department
{
  class DepartmentInfo
  {
    public string Name { get; set; }
    public string LocationString { get; set; }
    public DS.OID DepartmentOID { get; set; }

    public DepartmentInfo Parent { get; set; }
  }
}
