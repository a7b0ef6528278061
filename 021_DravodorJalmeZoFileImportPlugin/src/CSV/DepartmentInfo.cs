/*
 * Holds a department's OID, name, full and short path and parent OID; IsRoot is true when the
 * parent OID equals its own.
 */
using DS;

namespace Dravodor.JalmeZo.FileImport.Plugin.CSV
{
public class DepartmentInfo
{
public OID Id { get; set; }
public string Name {get; set;}
public string Path { get; set; }

public OID ParentOID { get; set; }

public bool IsRoot
{
    get
    {
        return Id.IsEquals(ParentOID);
    }
}

public string ShortPath { get; set; }
}
}
