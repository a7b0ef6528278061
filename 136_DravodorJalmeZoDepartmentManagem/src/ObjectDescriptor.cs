/*
 * Pairs an OID with a display name in a read-only holder; ToString returns the name instead of the
 * type name.
 */
using DS;

namespace Dravodor.JalmeZo.DepartmentManagement.Plugin
{
    public class ObjectDescriptor
    {
        #region Fields

        private OID _OID;

        /// <summary>
        /// The constructor overwrites this default, so a null name passed in makes DisplayName and
        /// ToString return null.
        /// </summary>
        private string _DisplayName = string.Empty;

        #endregion

        #region Constructor

        public ObjectDescriptor(OID oid, string displayName)
        {
            _OID = oid;
            _DisplayName = displayName;
        }
        #endregion

        #region Properties
        public OID OID
        {
            get { return _OID; }
        }

        public string DisplayName
        {
            get { return _DisplayName; }
        }

        public override string ToString()
        {
            return DisplayName;
        }
        #endregion

    }
}
