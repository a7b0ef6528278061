/*
 * Deploys the versioning schema from XML resources embedded in this assembly: Validate first
 * imports the category definitions, localized through a ResourceManager over the schema's resource
 * table, and then imports the object definitions. The order is fixed, so the objects are imported
 * only after the categories have been imported.
 */
using System;
using System.Reflection;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.Resources;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using IDeployer = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.IDeployer;

namespace Dravodor.JalmeZo.ApplicationServer.VersionsManagement.Schema
{
    internal class SchemaValidator
    {
        private IDeployer _DeployerCategories;
        private IXmlObjectDeployer _DeployerObjects;

        public SchemaValidator(IDeployer deployerCategories, IXmlObjectDeployer deployerObjects)
        {
            _DeployerCategories = deployerCategories ?? throw new ArgumentNullException("deployerCategories");
            _DeployerObjects = deployerObjects ?? throw new ArgumentNullException("deployerObjects");
        }

        internal void Validate()
        {
            // The resource manager and the category stream are disposed together once the category
            // import finishes.
            using (ResourceManager resourceManager = new ResourceManager(@"Dravodor.JalmeZo.ApplicationServer.VersionsManagement.Schema.Resource", typeof(SchemaValidator).Assembly))
            using (StreamEx stream = new StreamExWrapper(
                typeof(SchemaValidator).Assembly.GetManifestResourceStream(@"Dravodor.JalmeZo.ApplicationServer.VersionsManagement.Schema." + "SchemaCategories.xml")))
            {
                _DeployerCategories.Import(stream, resourceManager, true, true);                
            }            

            using (StreamEx stream = new StreamExWrapper(
                typeof(SchemaValidator).Assembly.GetManifestResourceStream(@"Dravodor.JalmeZo.ApplicationServer.VersionsManagement.Schema." + "Objects.xml")))
            {
                // The objects import gets null as its second argument and runs after the category
                // resources are disposed.
                _DeployerObjects.LocalizableImport(stream, null);
            }
        }        
    }
}
