/*
 * Export feed for a document type's template object. It names its parent document type as its only
 * dependency and has no child objects. It is exported as a single object with
 * XmlObjectDeployerFlags.AllWithoutScheme and reports no category and attribute names. It allows a
 * dependency depth of 2 instead of the base value of 1.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Schema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentsLibrary.ImportExport
{
    #region Категория - документ
    internal class DocTypeTemplate
        : BaseDependenceFeed
    {
        /// <summary>
        /// Parent document type passed in by the creator. It must be non-null, because
        /// _GetDependsOn reads its ID.
        /// </summary>
        private Category _ParentDocumentType;

        public DocTypeTemplate(DS.OID templateID, ApplicationServer.ISession session, IExportHost host, Category parentDocumentType)
            : base(templateID,session, host)
        {
            _ParentDocumentType = parentDocumentType;
        }

        protected override void  _GetChildObjects()
        {
            //нет детей
        }

        protected override void _GetDependsOn()
        {
            // Runs from the DependsOn getter after the dictionary is created, so using DependsOn
            // here does not recurse. Keying by ID means a repeated call replaces the entry.
            DependsOn[_ParentDocumentType.ID] = _ParentDocumentType;
        }

        public override CategoryNameAndAttributeNames[] CategoryAndAttributeName
        {
            // Returns null where the base class throws NotSupportedException.
            get { return null;}
        }

        public override ExportMethod ExportMethod
        {
            get { return ExportMethod.Object; }
        }

        public override XmlObjectDeployerFlags Flags
        {
            get { return XmlObjectDeployerFlags.AllWithoutScheme; }
        }

        public override int MaxDeepLevel
        {
            get { return 2; }
        }
    }
    #endregion // Категория - документ
}
