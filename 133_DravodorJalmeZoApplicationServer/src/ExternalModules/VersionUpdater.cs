/*
 * Version-upgrade callback that takes the external modules dictionary object to version 1. The
 * version framework calls Update with a context, and only at version 0 does it run _FirstUpdate.
 * _FirstUpdate deletes one fixed property tag from every module object and renames modules through
 * the supplied map from old names to new names. It also sets startup type 1 on renamed modules and
 * on modules without a display name. Every array it builds is indexed in step with the module OID
 * array passed to the constructor.
 */
using System.Collections.Generic;

using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using SCH = Dravodor.JalmeZo.ApplicationServer.ExternalModules.Schema;
using VerCont = Dravodor.JalmeZo.ApplicationServer.VersionControl;

namespace Dravodor.JalmeZo.ApplicationServer.ExternalModules {
    internal class VersionUpdater : VerCont.IVersionUpdaterCallback {
        /// <summary>
        /// Update changes nothing unless CurrentVersion is 0.
        /// </summary>
        private const int _FinalVersion = 1;

        DS.OID[] _ExternalModuleOIDs;
        /// <summary>
        /// Lookups use the dictionary's own comparer, which is ordinal and case-sensitive unless
        /// the caller supplied another.
        /// </summary>
        Dictionary<string, string> _OldExternalModuleNameToNewOnes;

        public VersionUpdater(DS.OID[] externalModuleOIDs, System.Collections.Generic.Dictionary<string, string> oldExternalModuleNameToNewOnes) {
            _ExternalModuleOIDs = externalModuleOIDs;
            _OldExternalModuleNameToNewOnes = oldExternalModuleNameToNewOnes;
        }

        #region IVersionUpdaterCallback Members

        public void Update(VerCont.IVersionUpdaterContext versionUpdater) {
            if(versionUpdater.CurrentVersion == 0)
                _FirstUpdate(versionUpdater);
        }

        public OID ObjectOIDWithVersion { get { return SCH.Objects.ExternalModulesDictionary; } }
        public int FinalVersion { get { return _FinalVersion; } }
        public TPropertyTag VersionTag { get { return VerCont.Schema.PropertyTags.Version; } }
        public TPropertyTag VersionOldTag { get { return Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.Empty; } }

        #endregion

        private void _FirstUpdate(VerCont.IVersionUpdaterContext versionUpdater) {
            var omngr = versionUpdater.Session.ObjectDataManager;

            //чистка кэша
            var propertyCacheTask = new TPropertyTag(11, 0x50AA);
            // Builds one single-tag array per module, at the same index as its OID, so that a
            // single batched DeleteProperties call covers all modules.
            var propertyTagsToDelete = new TPropertyTag[_ExternalModuleOIDs.Length][];
            for(int i = 0; i < propertyTagsToDelete.Length; i++)
                propertyTagsToDelete[i] = new TPropertyTag[] { propertyCacheTask };
            omngr.DeleteProperties(_ExternalModuleOIDs, propertyTagsToDelete);

            // A single property object is shared by every entry that needs it.
            var autoStartProp = ObjectPropertyBuilder.Create(1, SCH.PropertyTags.StartupType);
            var propertiesToSet = new ObjectProperty[_ExternalModuleOIDs.Length][];
            // The loop relies on display names coming back in the same order as the OIDs.
            var unps = omngr.GetObjectDisplayNames(_ExternalModuleOIDs);
            for(int i = 0; i < unps.Length; i++) {
                // A module whose name is not in the map keeps this empty array, so nothing is set
                // on it, not even the startup type.
                propertiesToSet[i] = new ObjectProperty[] { };
                if(string.IsNullOrEmpty(unps[i])) {
                    // A module with no display name gets only the startup type, because a rename
                    // lookup needs a name.
                    propertiesToSet[i] = new ObjectProperty[] { autoStartProp };
                    continue;
                }
                string newUNP;
                // For example, a module named "Old" mapped to "New" gets UniqueName "New" and
                // startup type 1.
                if(_OldExternalModuleNameToNewOnes.TryGetValue(unps[i], out newUNP)) {
                    unps[i] = newUNP;
                    propertiesToSet[i] = new ObjectProperty[] { 
                        ObjectPropertyBuilder.Create(unps[i], PropertyTags.UniqueName), 
                        autoStartProp 
                    };
                }
            }
            // Writes every module's properties in one batched call, aligned by index with the
            // OIDs.
            omngr.SetProperties(_ExternalModuleOIDs, propertiesToSet);
        }
    }
}
