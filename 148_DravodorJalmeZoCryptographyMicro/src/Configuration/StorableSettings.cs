/*
 * Single shared settings entry that loads and saves Settings to a fixed file name in the user's
 * isolated storage.
 */
using Dravodor.JalmeZo.Cryptography.Storage;
using System.Xml.Serialization;

namespace Dravodor.JalmeZo.Cryptography.Microsoft.Configuration
{
    class StorableSettings : StorableEntry<Settings>
    {
        public static StorableSettings Instance = new StorableSettings();

        private StorableSettings() : base("Dravodor.JalmeZo.Cryptography.Microsoft.Configuration.xml")
        {
        }
    }
}
