/*
 * Rewrites a module object's connection-string property so that everything after the first '?'
 * becomes a single url parameter. It reads and writes the property through the session's object
 * data manager.
 */
using DS;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Schema;

namespace Dravodor.JalmeZo.ApplicationServer.ExternalModules {
    public class LocalModulesURLUpdater : ILocalModulesURLUpdater {
        Dravodor.JalmeZo.ApplicationServer.ISession _Session;

        public LocalModulesURLUpdater(Dravodor.JalmeZo.ApplicationServer.ISession session) {
            _Session = session;
        }

        public void UpdateURL(OID moduleOID, string newURL) {
            var props = _Session.ObjectDataManager.GetProperties(moduleOID, new TPropertyTag[] { PropertyTags.ConnectionString });
            // Leaves the object untouched when the property is missing or a different tag comes
            // back.
            if(props == null || props.Length == 0 || !props[0].PropertyTag.IsEquals(PropertyTags.ConnectionString))
                return;
            var parms = props[0].Value.GetstrVal().Split('?');
            // A string without '?' is not changed.
            if(parms.Length <= 1)
                return;
            // For example, "svc?url=old&x=1" with the new URL "h" becomes "svc?url=h", and any
            // other parameters are dropped.
            var newCS = parms[0] + "?url=" + newURL;
            _Session.ObjectDataManager.SetProperties(
                moduleOID, 
                new ObjectProperty[] { 
                    ObjectPropertyBuilder.Create(newCS, PropertyTags.ConnectionString) 
                });
        }
    }
}
