/*
 * Makes sure the asynchronous-trigger schema exists in the object data store. Validate first
 * imports the category definitions from the embedded SchemaCategories.xml resource, using strings
 * from the embedded Resource table. It then configures the validator for exact category matching
 * and for always checking properties. Finally it registers one expected object, the triggers
 * dictionary under the system dictionaries with its display name, and runs validation. Both
 * collaborators must be supplied, or the constructor throws ArgumentNullException.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using PT = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using DD = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DataValidation;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Conv = Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Resources;
using Dravodor.JalmeZo.ApplicationServer.IO;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using IDeployer = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.IDeployer;

namespace Dravodor.JalmeZo.ApplicationServer.AsyncTrigger.Schema
{
    internal class SchemaValidator
    {
        private IDeployer _DeployerCategories;
        private DD.IValidator _Validator;

        public SchemaValidator( IDeployer deployerCategories, DD.IValidator validator )
        {
            _DeployerCategories = deployerCategories ?? 
                throw new ArgumentNullException( "deployerCategories" );
            _Validator = validator ?? 
                throw new ArgumentNullException( "validator" );
        }

        internal void Validate()
        {
            using ( ResourceManager resources = 
                new ResourceManager( "Dravodor.JalmeZo.ApplicationServer.AsyncTrigger.Schema.Resource", typeof( SchemaValidator ).Assembly ) )
            {
                using (StreamEx dictionaryStream =
                    new StreamExWrapper(typeof(SchemaValidator).Assembly.GetManifestResourceStream("Dravodor.JalmeZo.ApplicationServer.AsyncTrigger.Schema.SchemaCategories.xml")))
                {
                    _DeployerCategories.Import(dictionaryStream, resources, true, true);
                }
            }
           
            // These modes are set on the validator passed in, and they stay in effect for later
            // use of that same validator.
            _Validator.CategoryValidationMode = DD.CategoryValidationMode.Equality;
            _Validator.PropertiesValidationMode = DD.PropertiesValidationMode.Always;

			DS.OID parentOID = TriggersDictionary.Dictionary.OID ;
			DS.OID categoryOID = TriggersDictionary.Category.OID ;

            // The one expected object has the triggers dictionary OID and category OID, sits in
            // the object hierarchy under Objects.SystemDictionariesOID, and has a single
            // display-name property.
            _Validator.AddValidatableObjects( new DD.ObjectData[]{            
				new DD.ObjectData(
					Objects.SystemDictionariesOID, 
                    PT.ObjectHierarchy, 
					parentOID, 
					categoryOID, 
					new DS.ObjectProperty[]{ Converters.Properties.ObjectPropertyBuilder.Create( AsyncTrigger.Resource.DictionaryDisplayName, PT.DisplayName ) } 
				) 
			});

            _Validator.Validate();
        }
    }
}
