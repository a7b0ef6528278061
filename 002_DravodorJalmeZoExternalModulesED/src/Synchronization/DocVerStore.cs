/*
 * Reads and writes a department's last document version, kept as the LastDocVer property on the
 * department object through the object data manager. TryGetVersion requests only that property and
 * reports success when the first property returned carries the LastDocVer tag. SetVersion writes
 * the value back as a single property.
 */
using System;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.EDI.Schema;

using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Synchronization
{
    internal class DocVerStore : IDocVerStore
    {
        private IObjectDataManager _Obj;

        public DocVerStore(IObjectDataManager obj)
        {
            _Obj = obj ?? throw new ArgumentNullException(nameof(obj));
        }
        
        public bool TryGetVersion(OID departmentID, out long version)
        {
            version = 0;

            var props = _Obj.GetProperties(
                departmentID,
                Settings.LastDocVer.Tag);

            if (props == null)
            {
                throw new ObjectNotExists("departmentID: " + departmentID.ToStringRepresentation());
            }

            // Success needs the returned tag to match; otherwise the method returns false and
            // version stays 0.
            if (props[0].PropertyTag.IsEquals(Settings.LastDocVer.Tag))
            {
                version = props[0].Value.GetliVal();
                return true;
            }

            return false;
        }

        public void SetVersion(OID departmentID, long version)
        {
            var p0 = ObjectPropertyBuilder.Create(version, Settings.LastDocVer.Tag);
            
            _Obj.SetProperties(
                departmentID,
                new[] { p0 });
        }
    }
}
