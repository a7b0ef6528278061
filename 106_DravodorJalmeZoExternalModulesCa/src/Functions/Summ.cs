/*
 * Implements the "summ" parser function, which reads a quoted reference of the form
 * Container\Field and returns the sum of Field over the children held in the Container attribute.
 * Evaluate first checks the quotes and splits the inner text on a backslash into exactly two
 * names. In test mode it only checks both names against the schema of the category given at
 * construction and returns a placeholder; otherwise it passes the names and the document OID to
 * Calculator.GetChildrenValues, which does the summing.
 */
#region Using directives

using System;
using Dravodor.MathParser;
using FDSERVER = Dravodor.JalmeZo.ApplicationServer;
using FDCAT = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;

#endregion

namespace Dravodor.JalmeZo.ExternalModules.CalculatedFields.Functions
{
    /// <summary>
    /// Summ function
    /// </summary>
    public class Summ : IFunction
    {
        private FDSERVER.ISession _Session;
        private DS.OID _DocumentTypeOID;
        private DS.OID _DocumentOID;
        /// <summary>
        /// Chooses between the schema-only check against _DocumentTypeOID and the real sum over the
        /// children of _DocumentOID.
        /// </summary>
        private bool _TestFunction;
        private DS.TPropertyTag _CurrentAttributeTag;

        /// <summary>
        /// Creates an instance of Summ Function
        /// </summary>
        /// <param name="session">Session</param>
        /// <param name="documentTypeOID">Category OID</param>
        /// <param name="documentOID">Document OID</param>
        /// <param name="currentAttributeTag">Current Field Name</param>
        /// <param name="testFunction">Shows whether this function is used for test purposes</param>
        public Summ(FDSERVER.ISession session, DS.OID documentTypeOID, DS.OID documentOID, DS.TPropertyTag currentAttributeTag, bool testFunction)
        {
            _Session = session;
            _DocumentTypeOID = documentTypeOID;
            _DocumentOID = documentOID;
            _TestFunction = testFunction;
            _CurrentAttributeTag = currentAttributeTag;
        }

        #region IFunction Members

        /// <summary>
        /// Gets Function Name
        /// </summary>
        public string Name
        {
            // The function is identified by this fixed lowercase name.
            get { return "summ"; }
        }

        /// <summary>
        /// Gets or Sets the Parser
        /// </summary>
        public IFunction Parser { get; set; }

        /// <summary>
        /// Return Variable value
        /// </summary>
        /// <param name="functionText">Function text</param>
        /// <returns></returns>
        public Variable Evaluate(string functionText)
        {
            // The text must start with a double quote; a first quote anywhere else, or no quote at
            // all, makes IndexOf differ from 0 and the text is rejected.
            int firstPosition = functionText.IndexOf('\"');
            if (firstPosition != 0)
            {
                throw new ApplicationException(String.Format(Resource.UnableToParse, functionText));
            }

            // The last quote must be the final character; for the 13-character text "Items\Price"
            // including its quotes, the quotes sit at 0 and 12, and Substring(1, 11) below yields
            // Items\Price.
            int secondPosition = functionText.LastIndexOf('\"');            
            if (secondPosition != functionText.Length - 1)
            {
                throw new ApplicationException(String.Format(Resource.UnableToParse, functionText));
            }

            // Because firstPosition is always 0 here, secondPosition - 1 is exactly the length
            // between the quotes; splitting on backslash must give exactly two names, so
            // Items\Price gives Items and Price, while Items alone or A\B\C is rejected.
            string[] values = functionText.Substring(firstPosition + 1, secondPosition - 1).Split(new char[]{'\\'});
            if (values == null || values.Length != 2)
            {
                throw new ApplicationException(String.Format(Resource.UnableToParse, functionText)); 
            }

            //Evaluate function called by test button
            if (_TestFunction)
            {
                // Test mode resolves the names against the category passed to the constructor, so
                // no document or children are read.
                FDCAT.CategoryDescription[] cateirs = _Session.ObjectDataManager.CategoriesManager.GetCategoryDescriptions(new DS.OID[] { _DocumentTypeOID }, FDCAT.CategoryDescription.Fields.All, FDCAT.AttributeDescription.Fields.All, true);
                if (cateirs == null || cateirs.Length == 0 || cateirs[0].Attributes == null || cateirs[0].Attributes.Length == 0)
                {
                    throw new ApplicationException(String.Format(Resource.UnableToParse, functionText));
                }

                FDCAT.AttributeDescription foundAttribute = null;
                for (int k = 0; k < cateirs[0].Attributes.Length; k++)
                {
                    if (cateirs[0].Attributes[k].DisplayName.ToLower().CompareTo(values[0].ToLower()) == 0)
                    {
                        foundAttribute = cateirs[0].Attributes[k];
                        break;
                    }
                }

                if (foundAttribute == null)
                {
                    throw new ApplicationException(String.Format(Resource.UnableToParse, functionText));
                }

                // Unlike the other failed lookups in test mode, a matched attribute with no
                // contained category returns null instead of throwing.
                DS.OID containedCategory = foundAttribute.ContainedCategoryOID;
                if (DS.OIDExtensions.IsEmptyOrUnspecified(containedCategory))
                {
                    return null;
                }

                FDCAT.CategoryDescription[] newCateirs = _Session.ObjectDataManager.CategoriesManager.GetCategoryDescriptions(new DS.OID[] { containedCategory }, FDCAT.CategoryDescription.Fields.All, FDCAT.AttributeDescription.Fields.All, true);
                if (newCateirs == null || newCateirs.Length == 0 || newCateirs[0].Attributes==null || newCateirs[0].Attributes.Length==0)
                {
                    throw new ApplicationException(String.Format(Resource.UnableToParse, functionText));
                }

                FDCAT.AttributeDescription foundContainedAttribute = null;
                for (int k = 0; k < newCateirs[0].Attributes.Length; k++)
                {
                    if (newCateirs[0].Attributes[k].DisplayName.ToLower().CompareTo(values[1].ToLower()) == 0)
                    {
                        foundContainedAttribute = newCateirs[0].Attributes[k];
                        break;
                    }
                }

                if (foundContainedAttribute == null)
                {
                    throw new ApplicationException(String.Format(Resource.UnableToParse, functionText));
                }

                Variable v = new Variable();
                v.Name = functionText;
            
                // The placeholder depends on the attribute's format: Double, Currency and Int32
                // give a Float of 1.0, and any other format returns the Variable with only its
                // name set.
                switch (foundContainedAttribute.Format)
                {
                    case (int)FDCAT.AttributeFormat.Double:
                    case (int)FDCAT.AttributeFormat.Currency:
                    case (int)FDCAT.AttributeFormat.Int32:
                        v.ValueType = VariableType.Float;
                        v.Value = 1.0;
                        break;
                    default: break;
                }

                return v;
            }
            
            // The whole quoted text becomes the result's name, and the result is null whenever
            // Calculator finds no document, attribute, child or matching value.
            return Calculator.GetChildrenValues(_Session, _DocumentOID, functionText, values, Calculator.Operation.Sum);
        }

        #endregion
    }
}
