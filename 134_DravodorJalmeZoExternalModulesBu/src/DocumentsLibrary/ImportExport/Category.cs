/*
 * Describes a category as a node in an export dependency graph built on BaseDependenceFeed.
 * _GetChildObjects turns the category's script and template references into DocTypeScript and
 * DocTypeTemplate feeds that point back to this instance. _GetDependsOn gathers what the category
 * requires: its parent categories plus the categories and dictionaries named by its attribute
 * containers. FolderType and SearchPriority share one lazy read in _GetProps, so the first access
 * to either fetches both and later accesses reuse the cached fields.
 */
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ApplicationServer;

using SCO = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentsLibrary.ImportExport
{
    class Category : BaseDependenceFeed, IDocumentType
    {
        /// <summary>
        /// Set only after _GetProps finishes, so if the property read throws, the next FolderType
        /// or SearchPriority access tries again.
        /// </summary>
        private bool _GetPropsDone = false;
        /// <summary>
        /// Stays Unspecified when the FolderType slot comes back under a different tag.
        /// </summary>
        private DS.OID _FolderType = Converters.OID.Unspecified;
        /// <summary>
        /// Stays 0 under the same condition as _FolderType.
        /// </summary>
        private int _SearchPriority;

        public Category(DS.OID objectOID, ISession session, IExportHost host) :
            base(objectOID, session, host)
        {

        }
        protected override void _GetChildObjects()
        {
            // Both tags are requested in one call and the result is read by position: index 0
            // holds scripts and index 1 holds templates.
            DS.ObjectProperty[] props = _Session.ObjectDataManager.GetProperties(ID,
                                new DS.TPropertyTag[] { 
                                    SCO.PropertyTags.Scripts.Tag,
                                    DocumentType.Attributes.Templates.Tag
                                });
            // A null result is reported as ObjectNotExist.
            if (props == null)
                throw new DS.ObjectNotExist();
            // Each list is used only if the returned tag matches the requested one, so a slot
            // returned under another tag adds no children.
            if (Converters.PropertyTag.Equals(props[0].PropertyTag, SCO.PropertyTags.Scripts.Tag))
                foreach (DS.OID objID in props[0].Value.GetMVoidVal())
                {
                    // The script receives this category as its parent, and that parent is the
                    // script's only dependency.
                    DocTypeScript docTypeScript = new DocTypeScript(objID, _Session, _Host, this);
                    ChildObjects[objID] = docTypeScript;
                }
            if (DS.TPropertyTagExtensions.IsEquals(props[1].PropertyTag, DocumentType.Attributes.Templates.Tag))
                foreach (DS.OID objID in props[1].Value.GetMVoidVal())
                {
                    DocTypeTemplate docTypeTemplate = new DocTypeTemplate(objID, _Session, _Host, this);
                    ChildObjects[objID] = docTypeTemplate;
                }
        }

        protected override void _GetDependsOn()
        {
            // Checked first so that an OID which is not a category fails early, with a message
            // built from the object's display name.
            if (_Session.ObjectDataManager.CategoriesManager.IsCategory(_ID) == ObjectCorrespondence.NotExist)
                throw new ApplicationException(string.Format(Resources.NotCategoryText, _Session.ObjectDataManager.GetObjectDisplayName(_ID)));
            // Each parent category becomes its own Category feed, so the dependency graph walks up
            // the category hierarchy.
            DS.OID[] parentIDs = _Session.ObjectDataManager.CategoriesManager.GetParentCategories(_ID, false);
            if (parentIDs != null && parentIDs.Length > 0)
                for (int i = 0; i < parentIDs.Length; i++)
                {
                    DS.OID parentID = parentIDs[i];
                    Category parentCategories = new Category(parentID, _Session, _Host);
                    DependsOn[parentID] = parentCategories;
                }
            // Attribute containers are the category's children under the AttributesContainer tag.
            // The dictionaries and categories they reference are read in one batch call.
            DS.OID[] attributeContainers = _Session.ObjectDataManager.GetChildren(_ID,
                SCO.PropertyTags.AttributesContainer);
            if (attributeContainers != null && attributeContainers.Length > 0)
            {
                DS.ObjectProperty[][] properties = _Session.ObjectDataManager.GetProperties(attributeContainers,
                    new DS.TPropertyTag[] { 
                        SCO.PropertyTags.Dictionary,
                        SCO.PropertyTags.ContainedCategory,
                        SCO.PropertyTags.ViewCategory}
                    );
                // Both maps serve as sets using the OID value comparer, so a target referenced by
                // several containers is added once. For example, two containers naming the same
                // dictionary yield one Dictionary dependency, and a category that one container
                // holds and another uses as its view category is listed once.
                Dictionary<DS.OID, object> categoryIDs = new Dictionary<DS.OID, object>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
                Dictionary<DS.OID, object> dictionaryIDs = new Dictionary<DS.OID, object>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
                for (int index = 0; index < attributeContainers.Length; index++)
                {
                    // A container whose property row is null is skipped. Within a row, indices 0,
                    // 1 and 2 follow the requested tag order: Dictionary, ContainedCategory,
                    // ViewCategory.
                    if (properties[index] != null)
                    {
                        if (DS.TPropertyTagExtensions.IsEquals(properties[index][0].PropertyTag, SCO.PropertyTags.Dictionary))
                        {
                            DS.OID dictionaryID = properties[index][0].Value.GetoidVal();
                            dictionaryIDs[dictionaryID] = null;
                        }
                        if (DS.TPropertyTagExtensions.IsEquals(properties[index][1].PropertyTag, SCO.PropertyTags.ContainedCategory))
                        {
                            DS.OID attachedCategoryID = properties[index][1].Value.GetoidVal();
                            categoryIDs[attachedCategoryID] = null;
                        }
                        if (DS.TPropertyTagExtensions.IsEquals(properties[index][2].PropertyTag, SCO.PropertyTags.ViewCategory))
                        {
                            DS.OID viewCategoryID = properties[index][2].Value.GetoidVal();
                            categoryIDs[viewCategoryID] = null;
                        }
                    }
                }
                // ContainedCategory and ViewCategory targets share categoryIDs, so both kinds
                // become Category dependencies.
                DS.OID[] attachedCategoryIDs = Dravodor.TemplateLibrary.Sets.GetKeyArray(categoryIDs);
                if (attachedCategoryIDs != null && attachedCategoryIDs.Length > 0)
                {
                    foreach (DS.OID attachedCategoryID in attachedCategoryIDs)
                    {
                        Category attachedCategory = new Category(attachedCategoryID, _Session, _Host);
                        DependsOn[attachedCategoryID] = attachedCategory;
                    }
                }
                DS.OID[] dictionaryIDs2 = Dravodor.TemplateLibrary.Sets.GetKeyArray(dictionaryIDs);
                if (dictionaryIDs2 != null && dictionaryIDs2.Length > 0)
                {
                    foreach (DS.OID dictionaryID in dictionaryIDs2)
                    {
                        // Dictionary here is the sibling export feed type, not the generic
                        // collection.
                        Dictionary dictionary = new Dictionary(dictionaryID, _Session, _Host);
                        DependsOn[dictionaryID] = dictionary;
                    }
                }
            }
        }

        /// <summary>
        /// Category feeds supply no category/attribute name pairs.
        /// </summary>
        public override Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.CategoryNameAndAttributeNames[] CategoryAndAttributeName
        {
            get { return null; }
        }

        public override ExportMethod ExportMethod
        {
            get { return ExportMethod.Category; }
        }

        public override Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.XmlObjectDeployerFlags Flags
        {
            get { return (XmlObjectDeployerFlags.ParentObjects); }
        }

        /// <summary>
        /// Reads FolderType and SearchPriority together once and caches them in the fields.
        /// </summary>
        private void _GetProps()
        {
            if (_GetPropsDone)
                return;
            DS.ObjectProperty[] props = _Session.ObjectDataManager.GetProperties(ID,
                new DS.TPropertyTag[] { DocumentType.Attributes.FolderType.Tag,
                    DocumentType.Attributes.SearchPriority.Tag});
            if (props == null)
                throw new DS.ObjectNotExist();
            if (DS.TPropertyTagExtensions.IsEquals(props[0].PropertyTag, DocumentType.Attributes.FolderType.Tag))
                _FolderType = props[0].Value.GetoidVal();
            if (DS.TPropertyTagExtensions.IsEquals(props[1].PropertyTag, DocumentType.Attributes.SearchPriority.Tag))
                _SearchPriority = props[1].Value.GetlVal();
            _GetPropsDone = true;
        }

        public DS.OID FolderType
        {
            get
            {
                _GetProps();
                return _FolderType;
            }
        }

        public int SearchPriority
        {
            get
            {
                _GetProps();
                return _SearchPriority;
            }
        }
    }
}
