/*
 * Reads the department dictionary from the object data manager. It lists the departments under the
 * dictionary folder and fetches three properties for all of them in one batch. Each department
 * becomes a DepartmentInfoInternal keyed by its id. The folder's display name is fetched once, on
 * demand, and kept. The cache calls GetDepartments on each reload and uses the name for its
 * synthetic root node.
 */
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using _DEPARTMENT = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department;
using _DICTIONARY = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DepartmentDictionary;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using DS;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments.Departments
{
    internal class DepartmentLoader : IDepartmentLoader
    {
        /// <summary>
        /// Order matters: GetDepartments reads position 0 as display name, 1 as parent department
        /// and 2 as category in each property row.
        /// </summary>
        static readonly TPropertyTag[] _DEPARTMENT_TAGS = new TPropertyTag[]
            {
                PropertyTags.DisplayName, 
                _DEPARTMENT.Attributes.Department.Tag,
                PropertyTags.ObjectCategoryOID
            };

        /// <summary>
        /// Null until first read; if the data manager returns null, the name is fetched again on
        /// the next read.
        /// </summary>
        string _DepartmentDictionaryName;

        ApplicationServer.ObjectDataManagment.IObjectDataManager _Obj;
        readonly Object _LockRoot = new object();

        public DepartmentLoader(ApplicationServer.ObjectDataManagment.IObjectDataManager obj)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");

            _Obj = obj;
        }

        public string DepartmentDictionaryName
        {
            get
            {
                // Double-checked: the unlocked test skips the lock once the name is set, and the
                // locked test stops two threads from both fetching it.
                if (_DepartmentDictionaryName == null)
                {
                    lock (_LockRoot)
                    {
                        if (_DepartmentDictionaryName == null)
                        {
                            _DepartmentDictionaryName = _Obj.GetObjectDisplayName(_DICTIONARY.Folder.OID);
                        }
                    }
                }
                return _DepartmentDictionaryName;
            }
        }

        public Dictionary<OID, DepartmentInfoInternal> GetDepartments()
        {
            var depIDs = _Obj.GetChildren(_DICTIONARY.Folder.OID, _DICTIONARY.Attributes.AllDepartments.Tag);

            // Keys are compared through the OID equality comparer instead of the default comparer
            // for OID.
            var ret = new Dictionary<OID, DepartmentInfoInternal>((IEqualityComparer<OID>)Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

            if (depIDs == null || depIDs.Length == 0)
            {
                return ret;
            }

            // One batched call; row i belongs to depIDs[i].
            var depProperties = _Obj.GetProperties(depIDs, _DEPARTMENT_TAGS);

            for (int i = 0; i < depIDs.Length; ++i)
            {
                var depId = depIDs[i];

                var depProp = depProperties[i];
                if (depProp != null)
                {
                    var name = depId.ToStringRepresentation();
                    // Without a display name at position 0, the id's string form serves as the
                    // name.
                    if (depProp[0].PropertyTag.IsEquals(PropertyTags.DisplayName))
                    {
                        name = depProp[0].Value.GetstrVal();
                    }

                    // A department whose parent or category tag is not at its expected position is
                    // left out of the result.
                    if (depProp[1].PropertyTag.IsEquals(_DEPARTMENT.Attributes.Department.Tag)
                        && depProp[2].PropertyTag.IsEquals(PropertyTags.ObjectCategoryOID))
                    {
                        var parentDepId = depProp[1].Value.GetoidVal();
                        var catId = depProp[2].Value.GetoidVal();

                        var departmentInfoInternal = new DepartmentInfoInternal(depId, parentDepId, name, catId);

                        // Indexer assignment, so a repeated id keeps its last row instead of
                        // throwing.
                        ret[depId] = departmentInfoInternal;
                    }
                }
            }

            return ret;
        }
    }
}
