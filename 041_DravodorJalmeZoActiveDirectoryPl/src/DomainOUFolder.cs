/*
 * Holds an organizational unit's name, AD path and owning domain, and shows the name as its text.
 */
namespace Dravodor.JalmeZo.ActiveDirectory.Plugin
{
    internal class DomainOUFolder
    {
        public DomainOUFolder(string ou, string adspath, DomainDescriptorEx domain)
        {
            Name = ou;
            Path = adspath;
            Domain = domain;
        }

        /// <summary> Имя OU </summary>
        public string Name { get; protected set; }
        /// <summary> Путь в AD </summary>
        public string Path { get; protected set; }

        /// <summary>
        /// Домен 
        /// </summary>
        public DomainDescriptorEx Domain { get; protected set; }

        public override string ToString()
        {
            // Blank or whitespace names fall back to the type name from object.ToString.
            if (!string.IsNullOrWhiteSpace(Name))
                return Name;

            return base.ToString();
        }
    }
}
