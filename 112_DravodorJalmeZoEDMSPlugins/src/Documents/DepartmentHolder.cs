
/*
 * Pairs an identifier with a display name, and ToString returns the name, so anything that formats
 * the object as text shows the name.
 */
namespace Dravodor.JalmeZo.EDMS.Plugins.Documents
{
    internal class DepartmentHolder
    {
        public DepartmentHolder(DS.OID id, string name)
        {
            ID = id;
            Name = name;
        }

        public DS.OID ID { get; private set; }

        public string Name { get; private set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
