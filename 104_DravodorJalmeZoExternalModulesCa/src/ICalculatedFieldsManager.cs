/*
 * Declares a disposable contract for computing an attribute's ObjectProperty from dependency
 * properties and names, and for testing a formula against a document type.
 */
using System;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.CalculatedFields
{
    public interface ICalculatedFieldsManager : IDisposable
    {
         ObjectProperty GetCalculatedValueForField(
            OID parentCategoryOID, 
            OID attributeOID, 
            TPropertyTag attributeTag,
            ObjectProperty[] dependencies, 
            string[] nameDependencies);

         OID[] TestFormulaForCalculatedField(OID documentTypeOID, TPropertyTag currentAttributeTag, string formula);
    }
}
