/*
 * Decides whether the current acting user may delete a folder. A folder is deletable when it is
 * neither one of that user's special folders nor of a forbidden category, or when the user belongs
 * to the administrators group. Each acting user's special folder set is built on first use from
 * two sources: the messaging service's special folders and the folder references held in the
 * user's own properties. The set is then cached in a static dictionary shared by all callers.
 */
using System.Collections.Generic;
using DS;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using OID = DS.OID;
using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Folder
{
    public static class CanDeleteFolderHelper
    {
        /// <summary>
        /// Maps acting user OIDs to their special folder sets. Entries are added on first query,
        /// and none of the shown code removes or refreshes them.
        /// </summary>
        private static readonly Dictionary<OID, HashSet<OID>> _UserToSpecialFolders = new Dictionary<OID, HashSet<OID>>(OIDConverter.EqualityComparer.Instance);
        /// <summary>
        /// Folders of the wastebasket folder category cannot be deleted by non-administrators.
        /// </summary>
        private static readonly HashSet<OID> _FirbiddenCategories = new HashSet<OID>() { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.WasteBasketFolder.Category.ID };

        public static bool CanDeleteFolder(IObjectHolder folder)
        {
            HashSet<OID> specialFolders;

            if(!CanDeleteFolderHelper._UserToSpecialFolders.TryGetValue(folder.Session.ActAsUserOID, out specialFolders))
            {
                specialFolders = new HashSet<OID>(OIDConverter.EqualityComparer.Instance);
                // The set is stored before it is filled and is filled in place, so the cached
                // entry ends up holding the full set.
                CanDeleteFolderHelper._UserToSpecialFolders[folder.Session.ActAsUserOID] = specialFolders;
                _FillUserFoldersList(folder.Session.ActAsUserOID, specialFolders, folder.Session.Session);
            }
            // && binds tighter than ||, so this reads as (not special and category allowed) or
            // administrator. The group check runs only when the first part is false, and [0] is
            // the answer for the single group asked about.
            return !specialFolders.Contains(folder.Id) && !CanDeleteFolderHelper._FirbiddenCategories.Contains(folder.CategoryId)
                    || folder.Session.IsUserInGroups(new OID[] { Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID }) [0];
        }

        private static void _FillUserFoldersList(OID userOID, HashSet<OID> folders, ApplicationServer.ISession session)
        {
            OID[] SpecialFolders = session.MessagingManager.GetSpecialMessagingFolders(userOID, new SpecialMessagingFolder[0]);

            foreach(ObjectProperty objectProperty in session.ObjectDataManager.GetProperties(userOID, _UserEDMSFoldersList))
            {
                // Values whose discriminator is 10 are skipped; every other value is read as an
                // OID and added, and the set ignores duplicates.
                if(((PropertyValue)objectProperty.Value).Discriminator != 10)
                    folders.Add(((PropertyValue)objectProperty.Value).GetoidVal());
            }

            foreach(OID specialFolder in SpecialFolders)
                folders.Add(specialFolder);
        }

        private static DS.TPropertyTag WorkTasksFinished = PropertyTag.FromString("0x7ffa0f00");
        private static DS.TPropertyTag WorkTasks = PropertyTag.FromString("0x7ffd0f00");
        private static DS.TPropertyTag TaskInbox = PropertyTag.FromString("0x818f0f00");
        private static DS.TPropertyTag TaskInboxFinished = PropertyTag.FromString("0x81900f00");
        private static DS.TPropertyTag TaskOutBox = PropertyTag.FromString("0x81910f00");
        private static DS.TPropertyTag TaskOutBoxFinished = PropertyTag.FromString("0x81920f00");
        private static DS.TPropertyTag ProjectsSigned = PropertyTag.FromString("0x81940f00");
        private static DS.TPropertyTag Projects = PropertyTag.FromString("0x81930f00");
        private static DS.TPropertyTag RemindersFolder = PropertyTag.FromString("0x849c0f00");

        /// <summary>
        /// User properties read by _FillUserFoldersList; each value found there is taken as a
        /// special folder OID.
        /// </summary>
        private static DS.TPropertyTag[] _UserEDMSFoldersList = new DS.TPropertyTag[]
        {
            WorkTasksFinished,
            WorkTasks,
            TaskInbox,
            TaskInboxFinished,
            TaskOutBox,
            TaskOutBoxFinished,
            ProjectsSigned,
            Projects,
            RemindersFolder,
            Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserPrivateEntryPoint
        };
    }
}
