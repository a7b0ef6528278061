/*
 * Loads the records of one generic dictionary: the documents under the dictionary id, each with
 * its display name and category. The properties are fetched in one batch and turned into
 * GenericObject values. As an IGenericLoader, it can feed GenericDictionaryCache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using _DOCUMENTS = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments.GenericDictionary
{
    internal class GenericLoader : IGenericLoader
    {
        /// <summary>
        /// Each property row is read by position: 0 as display name and 1 as category.
        /// </summary>
        static readonly TPropertyTag[] _TAGS = new TPropertyTag[] { PropertyTags.DisplayName, PropertyTags.ObjectCategoryOID };

        OID _DictionaryID;
        ApplicationServer.ObjectDataManagment.IObjectDataManager _Obj;

        public GenericLoader(ApplicationServer.ObjectDataManagment.IObjectDataManager obj, OID dictionaryID)
        {
            // An empty or unspecified dictionary id is rejected, and this is checked before the
            // null check on obj.
            if (dictionaryID.IsEmptyOrUnspecified())
            {
                throw new ArgumentException("dictionaryID", "dictionaryID");
            }
            
            if (obj == null)
                throw new ArgumentNullException("obj");

            _Obj = obj;
            _DictionaryID = dictionaryID;
        }

        public GenericObject[] GetRecords()
        {
            var genericIDs = _Obj.GetChildren(_DictionaryID, _DOCUMENTS.Tag);
            // No children gives an empty array, never null.
            if (genericIDs == null || genericIDs.Length == 0)
            {
                return new GenericObject[0];
            }

            var genericProperties = _Obj.GetProperties(genericIDs, _TAGS);

            var ret = new List<GenericObject>(genericIDs.Length);

            for (int i = 0; i < genericIDs.Length; ++i)
            {
                var genericProperty = genericProperties[i];
                if (genericProperty != null)
                {
                    // A missing display name leaves an empty name rather than the id string that
                    // DepartmentLoader uses.
                    string name = string.Empty;
                    if (genericProperty[0].PropertyTag.IsEquals(PropertyTags.DisplayName))
                    {
                        name = genericProperty[0].Value.GetstrVal();
                    }

                    // Rows without the category tag at position 1 are skipped, so the result can
                    // be shorter than genericIDs.
                    if (genericProperty[1].PropertyTag.IsEquals(PropertyTags.ObjectCategoryOID))
                    {
                        OID categoryID = genericProperty[1].Value.GetoidVal();
                        var genericObject = new GenericObject(genericIDs[i], categoryID, name);
                        ret.Add(genericObject);
                    }
                }
            }

            return ret.ToArray();
        }
    }
}
