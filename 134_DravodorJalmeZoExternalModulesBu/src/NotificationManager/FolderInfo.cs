/*
 * Holds one found folder's display name, unique name and object ID, as collected by
 * FoldersCollector and later written into per-user settings lines.
 */
namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.NotificationManager
{
    using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
    using Utilities = Dravodor.JalmeZo.ApplicationServer.Utilities;
    using ObjectDataManagment = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

    using Foundation = Dravodor.JalmeZo.ExternalModules.BusinessLogic;
    using Tl = Dravodor.TemplateLibrary;
    internal class FolderInfo 
    {
        public FolderInfo(string name, string uniqName, DS.OID id)
        {
            Name = name;
            UniqName = uniqName;
            ID = id;
        }
        public string Name { get; private set; }
        public string UniqName { get; private set; }
        public DS.OID ID { get; private set; }
        /// <returns>A System.String that represents the current object.</returns>
        public override string ToString()
        {
            // String conversion yields the display name rather than the type name.
            return Name;
        }
    }
}
