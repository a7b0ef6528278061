/*
 * Represents a dictionary folder as an export dependency feed. Its children are the sub-folders
 * under the Folders tag whose access-control parent is this dictionary, each wrapped as another
 * Dictionary feed, so nested dictionaries are walked recursively. It depends on its own category
 * and on its access-control parent object. It reports two category/attribute pairs: its category's
 * Access attribute and the Dictionary attribute of the document type field category.
 */
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ApplicationServer;

using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentsLibrary.ImportExport
{
    class Dictionary : BaseDependenceFeed
    {
        public Dictionary(DS.OID dictionaryOID, ISession session, IExportHost host) :
            base(dictionaryOID, session, host)
        {

        }
        protected override void _GetChildObjects()
        {
            DS.OID[] subFolderIDs = _Session.ObjectDataManager.GetChildren(ID,
                Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Folders.Tag);
            if (subFolderIDs != null)
            {
                // GetParents takes the whole array and its result is read by the same index, so
                // parentIDs[index] belongs to subFolderIDs[index].
                DS.OID[] parentIDs = _Session.ObjectDataManager.AccessControlManager.GetParents(subFolderIDs);
                for (int index = 0; index < subFolderIDs.Length; index++)
                {
                    // A sub-folder listed under Folders whose access-control parent is another
                    // object is left out.
                    if (DS.OIDExtensions.IsEquals(parentIDs[index], ID))
                    {
                        DS.OID subFolderID = subFolderIDs[index];
                        Dictionary subDictinary = new Dictionary(subFolderID, _Session, _Host);
                        ChildObjects[subFolderID] = subDictinary;
                    }
                }
            }
        }

        protected override void _GetDependsOn()
        {
            // CategoryID comes from the base feed. Wrapping it as a Category feed lets that
            // category's own dependencies follow.
            Category category = new Category(CategoryID, _Session, _Host);
            DependsOn[CategoryID] = category;
            DS.OID parentOID = _Session.ObjectDataManager.AccessControlManager.GetParent(ID);
            // Object is the export feed type used for the parent, not System.Object.
            Object parent = new Object(parentOID, _Session, _Host);
            DependsOn[parentOID] = parent;
        }

        public override Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.CategoryNameAndAttributeNames[] CategoryAndAttributeName
        {
            get
            {
                CategoryNameAndAttributeNames dictionaryCategoryName = new CategoryNameAndAttributeNames
                {
                    CategoryName = this.CategoryName,
                    AttributeNames = new string[] { "Access" }
                };
                CategoryNameAndAttributeNames categoryFieldConsortsCategoryName = new CategoryNameAndAttributeNames
                { 
                    CategoryName = "JalmeZo.Business logic.Document type field",
                    AttributeNames = new string[] { "Dictionary" }
                };
                return new CategoryNameAndAttributeNames[] { dictionaryCategoryName, categoryFieldConsortsCategoryName };
            }
        }

        public override ExportMethod ExportMethod
        {
            get { return ExportMethod.Object; }
        }

        public override Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.XmlObjectDeployerFlags Flags
        {
            get { return (XmlObjectDeployerFlags.ParentObjects); }
        }

        public override int MaxDeepLevel
        {
            get
            {
                return 2;
            }
        }
    }
}
