/*
 * Wraps a category script as an export feed with no children that depends only on the Category
 * that created it. It is exported by ExportMethod.Object with the ParentObjects flag and a
 * MaxDeepLevel of 2.
 */
using System;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentsLibrary.ImportExport
{
    class DocTypeScript : BaseDependenceFeed
    {
        /// <summary>
        /// Set by the constructor; Category._GetChildObjects passes itself here.
        /// </summary>
        Category _ParentDocumentType;

        public DocTypeScript(DS.OID scriptID, ISession session, IExportHost host,
                       Category parentDocumentType) :
            base(scriptID, session, host)
        {
            _ParentDocumentType = parentDocumentType;
        }

        /// <summary>
        /// Left empty, so a script contributes no child objects to the export.
        /// </summary>
        protected override void _GetChildObjects()
        {

        }

        protected override void _GetDependsOn()
        { //script depends only from DocumentType
            // Keyed by the parent's ID and pointing to the same Category instance, not a new one.
            DependsOn[_ParentDocumentType.ID] = _ParentDocumentType;
        }

        /// <summary>
        /// Scripts supply no category/attribute name pairs.
        /// </summary>
        public override Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.CategoryNameAndAttributeNames[] CategoryAndAttributeName
        {
            get { return null; }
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
