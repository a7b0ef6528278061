/*
 * Finds which document category a folder stores, along with that category's display name. The
 * constructor gets the folder's category, reads the ContainedCategoryOID of that category's
 * PR_CONTAINER_CONTENTS attribute, then fetches the contained category's display name and abstract
 * flag. All lookups run in the constructor, which throws ApplicationException if the attribute is
 * missing or the category is abstract, so a detector that finishes construction holds both values.
 */
using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Utils
{
    public class StoredCategoryDetector
    {
        OID _DocumentCategory;
        OID _Folder;
        string _DocumentCategoryName;

        public StoredCategoryDetector(ISession session, OID folder)
        {
            _Folder = folder;
            _DetectProps(session);
        }

        public string DocumentCategoryName
        {
            get
            {
                return _DocumentCategoryName;
            }
        }

        public OID DocumentCategory
        {
            get
            {
                return _DocumentCategory;
            }
        }

        void _DetectProps(ISession session)
        {
            OID folderCat = session.ObjectDataManager.CategoriesManager.GetObjectCategory(_Folder);

            AttributeDescription[][] contentAttrs = session.ObjectDataManager.CategoriesManager.GetAttributeDescriptionFromPropertyIds(new OID[] { folderCat}, new short[][] { new short[] { MessagesFolder.PR_CONTAINER_CONTENTS.Id } }, AttributeDescription.Fields.ContainedCategoryOID);
            // The query asks for one category and one property id, so the answer must be at
            // contentAttrs[0][0]; a null or empty level at any depth means the attribute wasn't
            // found.
            if (contentAttrs == null || contentAttrs.Length == 0 || contentAttrs[0] == null || contentAttrs[0].Length == 0 || contentAttrs[0][0] == null)
            {
                throw new ApplicationException(String.Format("The 'Documents' attribute not found for folder '{0}'", _Folder.ToStringRepresentation()));
            }

            OID docsID = contentAttrs[0][0].ContainedCategoryOID;

            CategoryDescription[] catDescr = session.ObjectDataManager.CategoriesManager.GetCategoryDescriptions(new OID[] { docsID }, CategoryDescription.Fields.DisplayName | CategoryDescription.Fields.Abstract, AttributeDescription.Fields.None, true);

            // The name is read before the abstract check so the error message can quote it.
            _DocumentCategoryName = catDescr[0].DisplayName;

            if (catDescr[0].Abstract)
            {
                throw new ApplicationException(String.Format("Document type '{0}' is abstract", _DocumentCategoryName));
            }

            // Assigned last, only once the category is known not to be abstract.
            _DocumentCategory = docsID;
        }
    }
}
