using Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.Interfaces;

namespace Dravodor.JalmeZo.ActiveDirectory.Plugin
{
    /// <summary>
    /// Wraps a domain with the login prefix for users imported from it. Prefix stays null until
    /// assigned.
    /// </summary>
    public class DomainDescriptorEx
    {
        public DomainDescriptorEx(DomainDescriptor domian)
        {
            Domian = domian;
        }

        /// <summary>
        /// Информация о домене. 
        /// </summary>
        public DomainDescriptor Domian { get; set; }

        /// <summary>
        /// Префикс пользователей заводимых из этого домена
        /// </summary>
        public string Prefix { get; set; }

        /// <summary>
        /// Отдает имя домена
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Throws NullReferenceException if Domian is null.
            return Domian.ToString();
        }
    }
}
