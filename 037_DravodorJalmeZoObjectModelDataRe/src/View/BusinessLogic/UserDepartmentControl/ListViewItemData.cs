/*
 * Carries an object identifier together with its category identifier; both can be changed after
 * construction.
 */
using DS;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl
{
    internal class ListViewItemData
    {
        private OID _OID;
        private OID _CategoryOID;

        /// <summary>
        /// Neither value is checked on construction, so either may be null.
        /// </summary>
        public ListViewItemData(OID oid, OID categoryOID)
        {
            _OID = oid;
            _CategoryOID = categoryOID;
        }

        public OID OID
        {
            get { return _OID; }
            set { _OID = value; }
        }

        public OID CategoryOID
        {
            get { return _CategoryOID; }
            set { _CategoryOID = value; }
        }
    }
}
