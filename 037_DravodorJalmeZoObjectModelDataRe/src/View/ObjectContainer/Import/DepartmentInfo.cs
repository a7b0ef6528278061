
/*
 * DepartmentInfo holds one department's id, name, full and short path, and parent OID as plain
 * settable properties.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.Import
{
    public class DepartmentInfo
    {
        private DS.OID _Id;
        private string _Name;
        private string _Path;
        private DS.OID _ParentOID;
        private string _ShortPath;

        public DepartmentInfo()
        {
        }

        public DS.OID Id
        {
            get { return _Id; }
            set { _Id = value; }
        }
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        public string Path
        {
            get { return _Path; }
            set { _Path = value; }
        }
        public DS.OID ParentOID
        {
            get { return _ParentOID; }
            set { _ParentOID = value; }
        }
        /// <summary>
        /// A department counts as root when its parent OID equals its own id, meaning a root
        /// department names itself as its parent.
        /// </summary>
        public bool IsRoot
        {
            get { return DS.OIDExtensions.IsEquals(Id, ParentOID); }
        }

        public string ShortPath
        {
            get { return _ShortPath; }
            set { _ShortPath = value; }
        }
  }
}
