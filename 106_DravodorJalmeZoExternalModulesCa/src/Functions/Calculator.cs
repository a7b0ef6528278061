/*
 * Sums one attribute across the child documents that a document holds in a containment attribute,
 * and hands the total to the math parser as a Variable. GetChildrenValues matches fields[0]
 * against the attribute display names of the document's category, follows that attribute to its
 * contained category, and matches fields[1] there. It then loads the children reached through the
 * first attribute, reads the second attribute from each one, and adds the values in a branch
 * chosen by that attribute's property type. Every lookup that finds nothing ends in a null result
 * rather than an exception.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Linq;
using Dravodor.MathParser;
using FDSERVER = Dravodor.JalmeZo.ApplicationServer;
using FDCAT = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;

#endregion

namespace Dravodor.JalmeZo.ExternalModules.CalculatedFields.Functions
{
    /// <summary>
    /// Calculations
    /// </summary>
    public static class Calculator
    {
        /// <summary>
        /// Specifies Operation to Calculate
        /// </summary>
        public enum Operation
        {
            /// <summary>
            /// Calculate Sum
            /// </summary>
            Sum = 0
        }

        /// <summary>
        /// Returns Children Values in one value
        /// </summary>
        /// <param name="session">Session</param>
        /// <param name="documentOID">Document OID</param>
        /// <param name="fieldName">Field name</param>
        /// <param name="fields">Array of Attributes</param>
        /// <param name="operation">Operation to Calculate</param>
        /// <returns></returns>
        public static Variable GetChildrenValues(FDSERVER.ISession session, DS.OID documentOID, string fieldName, string[] fields, Calculator.Operation operation)
        {
            // An empty or unspecified OID ends the lookup with null before the server is queried
            // at all.
            if (DS.OIDExtensions.IsEmptyOrUnspecified(documentOID))
            {
                return null;
            }

            // A document that the server reports as absent also yields null.
            if (!session.ObjectDataManager.GetExistance(documentOID))
            {
                return null;
            }

            // The document's category supplies the attribute list that fields[0] is matched
            // against.
            DS.OID docTypeOID = session.ObjectDataManager.CategoriesManager.GetObjectCategory(documentOID);
            if (DS.OIDExtensions.IsEmptyOrUnspecified(docTypeOID))
            {
                return null;
            }

            // Only the first returned description is used, since exactly one category OID is
            // requested; no description, or one without attributes, yields null.
            FDCAT.CategoryDescription[] cateirs = session.ObjectDataManager.CategoriesManager.GetCategoryDescriptions(new DS.OID[] { docTypeOID }, FDCAT.CategoryDescription.Fields.All, FDCAT.AttributeDescription.Fields.All, true);
            if (cateirs == null || cateirs.Length == 0 || cateirs[0].Attributes==null || cateirs[0].Attributes.Length==0)
            {
                return null;
            }

            FDCAT.AttributeDescription foundAttribute = null;
            // Display names are compared case-insensitively by lowering both sides, and the first
            // match wins, so with attributes named "Items" and "ITEMS" only the earlier one is
            // used; fields must hold at least two entries, fields[0] naming the containment
            // attribute here and fields[1] the child attribute below.
            for (int k = 0; k < cateirs[0].Attributes.Length; k++)
            {
                if (cateirs[0].Attributes[k].DisplayName.ToLower().CompareTo(fields[0].ToLower()) == 0)
                {
                    foundAttribute = cateirs[0].Attributes[k];
                    break;
                }
            }

            if (foundAttribute == null)
            {
                return null;
            }

            // The matched attribute must point at a contained category; an attribute with no
            // contained category yields null.
            DS.OID containedCategory = foundAttribute.ContainedCategoryOID;
            if (DS.OIDExtensions.IsEmptyOrUnspecified(containedCategory))
            {
                return null;
            }

            // The contained category describes the child documents, so fields[1] is looked up
            // among its attributes with the same case-insensitive, first-match rule.
            FDCAT.CategoryDescription[] newCateirs = session.ObjectDataManager.CategoriesManager.GetCategoryDescriptions(new DS.OID[] { containedCategory }, FDCAT.CategoryDescription.Fields.All, FDCAT.AttributeDescription.Fields.All, true);
            if (newCateirs == null || newCateirs.Length == 0 || newCateirs[0].Attributes == null || newCateirs[0].Attributes.Length == 0)
            {
                return null;
            }

            FDCAT.AttributeDescription foundContainedAttribute = null;
            for (int k = 0; k < newCateirs[0].Attributes.Length; k++)
            {
                if (newCateirs[0].Attributes[k].DisplayName.ToLower().CompareTo(fields[1].ToLower()) == 0)
                {
                    foundContainedAttribute = newCateirs[0].Attributes[k];
                    break;
                }
            }

            if (foundContainedAttribute == null)
            {
                return null;
            }

            //get all children documents
            DS.OID[] childrenOIDs = session.ObjectDataManager.GetChildren(new DS.OID[] { documentOID }, new DS.TPropertyTag[] { foundAttribute.Tag }, new DS.TableRestriction());
            // The children are those reached from the document through the containment attribute's
            // tag, with an empty table restriction; finding none yields null.
            if (childrenOIDs == null || childrenOIDs.Length == 0)
            {
                return null;
            }

            //get all properties from children documents
            DS.ObjectProperty[][] properties = session.ObjectDataManager.GetProperties(childrenOIDs, new DS.TPropertyTag[] { foundContainedAttribute.Tag });
            // properties holds one inner array per child, each asked for the single child
            // attribute, so only element [0] of each inner array is read below.
            if (properties == null || properties.Length == 0)
            {
                return null;
            }

            // The branch is chosen by the property type carried in the child attribute's tag; a
            // type with no case here falls through to the final null.
            switch (foundContainedAttribute.Tag.Type)
            {
                case DS.ptI2.ConstVal:
                    {
                        List<short> shortEqualsToAttributeTag = new List<short>();
                        for (int k = 0; k < properties.Length; k++)
                        {
                            // A child's value is taken only when its returned tag equals the
                            // requested tag, so a child whose first property carries another tag
                            // is left out of the total.
                            if (DS.TPropertyTagExtensions.IsEquals(properties[k][0].PropertyTag, foundContainedAttribute.Tag))
                            {
                                shortEqualsToAttributeTag.Add(properties[k][0].Value.GetiVal());
                            }
                        }

                        // No matching values, or an operation other than Sum, leaves the branch
                        // and ends in null rather than a zero total.
                        if (shortEqualsToAttributeTag.Count > 0 && operation == Operation.Sum)
                        {
                            Variable v = new Variable();
                            v.Name = fieldName;
                            // Integer totals are tagged Float and handed over as double, like the double and
                            // currency branches below.
                            v.ValueType = VariableType.Float;
                            // Short values are added in an int, so for example 30000 + 30000 gives
                            // 60000 instead of wrapping as a short would.
                            int sum = 0;
                            for (int k = 0; k < shortEqualsToAttributeTag.Count; k++)
                            {
                                sum += shortEqualsToAttributeTag[k];
                            }

                            v.Value = (double)sum;
                            return v;
                        }
                    }
                    break;
                case DS.ptLong.ConstVal:
                    {
                        // 32-bit values are collected with GetlVal and summed in the long below.
                        List<int> intEqualToAttributeTag = new List<int>();
                        for (int k = 0; k < properties.Length; k++)
                        {
                            if (DS.TPropertyTagExtensions.IsEquals(properties[k][0].PropertyTag, foundContainedAttribute.Tag))
                            {
                                intEqualToAttributeTag.Add(properties[k][0].Value.GetlVal());
                            }
                        }

                        if (intEqualToAttributeTag.Count > 0 && operation == Operation.Sum)
                        {
                            Variable v = new Variable();
                            v.Name = fieldName;
                            v.ValueType = VariableType.Float;
                            // The total is kept in a long, so many int values can be added
                            // without wrapping around.
                            long sum = 0;
                            for (int k = 0; k < intEqualToAttributeTag.Count; k++)
                            {
                                sum += intEqualToAttributeTag[k];
                            }

                            v.Value = (double)sum;
                            return v;
                        }
                    }
                    break;
                case DS.ptI8.ConstVal:
                    {
                        // 64-bit values are collected with GetliVal and summed in a long before
                        // the total is converted to double.
                        List<long> longEqualToAttributeTag = new List<long>();
                        for (int k = 0; k < properties.Length; k++)
                        {
                            if (DS.TPropertyTagExtensions.IsEquals(properties[k][0].PropertyTag, foundContainedAttribute.Tag))
                            {
                                longEqualToAttributeTag.Add(properties[k][0].Value.GetliVal());
                            }
                        }

                        if (longEqualToAttributeTag.Count > 0 && operation == Operation.Sum)
                        {
                            Variable v = new Variable();
                            v.Name = fieldName;
                            v.ValueType = VariableType.Float;
                            long sum = 0;
                            for (int k = 0; k < longEqualToAttributeTag.Count; k++)
                            {
                                sum += longEqualToAttributeTag[k];
                            }

                            v.Value = (double)sum;
                            return v;
                        }
                    }
                    break;
                case DS.ptDouble.ConstVal:
                    {
                        // Double values are collected with GetdblVal and summed directly in a
                        // double, with no conversion step.
                        List<double> doubleEqualsToAttributeTag = new List<double>();
                        for (int k = 0; k < properties.Length; k++)
                        {
                            if (DS.TPropertyTagExtensions.IsEquals(properties[k][0].PropertyTag, foundContainedAttribute.Tag))
                            {
                                doubleEqualsToAttributeTag.Add(properties[k][0].Value.GetdblVal());
                            }
                        }

                        if (doubleEqualsToAttributeTag.Count > 0 && operation == Operation.Sum)
                        {
                            Variable v = new Variable();
                            v.Name = fieldName;
                            v.ValueType = VariableType.Float;
                            double sum = 0;
                            for (int k = 0; k < doubleEqualsToAttributeTag.Count; k++)
                            {
                                sum += doubleEqualsToAttributeTag[k];
                            }

                            v.Value = sum;
                            return v;
                        }
                    }
                    break;
                case DS.ptCurrency.ConstVal:
                    {
                        List<double> curEqualsToAttributeTag = new List<double>();
                        for (int k = 0; k < properties.Length; k++)
                        {
                            if (DS.TPropertyTagExtensions.IsEquals(properties[k][0].PropertyTag, foundContainedAttribute.Tag))
                            {
                                // Currency is stored as an OLE Automation currency integer scaled
                                // by 10,000; Decimal.FromOACurrency removes the scale, so 123456
                                // becomes 12.3456, which is then converted to double for summing.
                                curEqualsToAttributeTag.Add((Double)(Decimal.FromOACurrency(properties[k][0].Value.GetcurVal())));
                            }
                        }

                        if (curEqualsToAttributeTag.Count > 0 && operation == Operation.Sum)
                        {
                            Variable v = new Variable();
                            v.Name = fieldName;
                            v.ValueType = VariableType.Float;
                            double sum = 0;
                            for (int k = 0; k < curEqualsToAttributeTag.Count; k++)
                            {
                                sum += curEqualsToAttributeTag[k];
                            }

                            v.Value = sum;
                            return v;
                        }
                    }
                    break;
                // Any other property type produces no total and reaches the null below.
                default:
                    break;
            }

            // Reached when a branch found nothing to add, when the operation is not Sum, or when
            // the property type has no branch.
            return null;
        }
    }
}
