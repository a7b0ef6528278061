/*
 * Computes values for calculated attributes and checks formulas for them, working through a single
 * stored session. GetCalculatedValueForField first looks for a category server script named by
 * _CalculatedFieldsScriptName. Without one, it reads the attribute's Formula property, turns each
 * dependency property into a typed parser variable and evaluates the formula with Abs and Round.
 * It then writes the result back in the attribute's tag type. With a script, it runs the script
 * and passes values in and out through a ScriptContext. TestFormulaForCalculatedField pulls the
 * quoted attribute names out of a formula, resolves them against the document type's attributes,
 * evaluates the formula with sample values and returns the OIDs of the referenced attributes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.Scripting;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.MathParser;
using FVariable = Dravodor.MathParser.Variable;
using SDateTime = System.DateTime;
using DS;
using String = System.String;
using OID = DS.OID;
using AttributeFormat = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat;
using static Dravodor.JalmeZo.ApplicationServer.CategoryScript.Schema.Categories;
using Dravodor.JalmeZo.ExternalModules.CalculatedFields.Schema;

namespace Dravodor.JalmeZo.ExternalModules.CalculatedFields
{
	internal class CalculatedFieldsManager : Dravodor.TemplateLibrary.DisposableMarshalByRefObject, ICalculatedFieldsManager
	{
		#region Constructor / Destructor

		/// <summary>
		/// Every property, category and script lookup in this class goes through the session stored
		/// here.
		/// </summary>
		public CalculatedFieldsManager(ISession session)
		{
			_Session = session;
		}

		#endregion // Constructor / Destructor

		#region ICalculatedFieldsManager Members

		public DS.ObjectProperty GetCalculatedValueForField( DS.OID parentCategoryOID, DS.OID attributeOID, DS.TPropertyTag attributeTag, DS.ObjectProperty[] dependencies, string[] nameDependencies )
		{
			// The script lookup comes first, so a matching server script takes precedence over the
			// attribute's stored formula.
			DS.OID calculatedFieldsScriptOID = _GetCalculatedFieldsScriptOID( parentCategoryOID );
			if ( calculatedFieldsScriptOID.IsEmptyOrUnspecified() )
			{
				DS.ObjectProperty[] formulaFormAttribute = _Session.ObjectDataManager.GetProperties( attributeOID, new DS.TPropertyTag[]  { CalculatedField.Attributes.Formula.Tag } );
				// The tag check makes sure the first returned entry really is the Formula property
				// before its string value is read.
				if ( formulaFormAttribute != null && formulaFormAttribute[ 0 ].PropertyTag.IsEquals( CalculatedField.Attributes.Formula.Tag ) )
				{
					string s = formulaFormAttribute[ 0 ].Value.GetstrVal();
					// Function names are matched case-insensitively, so "ABS" and "abs" resolve to
					// the same function.
					Dictionary<string, IFunction> functions = new Dictionary<string, IFunction>( StringComparer.InvariantCultureIgnoreCase );
					IFunction functionAbs = new Dravodor.MathParser.Functions.Abs();
					functions.Add( functionAbs.Name, functionAbs );
					IFunction functionRound = new Dravodor.MathParser.Functions.Round();
					functions.Add( functionRound.Name, functionRound );
					FunctionParser parser = new FunctionParser( functions );
					if ( dependencies != null )
					{
						List<FVariable> listOfVariables = new List<FVariable>();
						for ( int i = 0; i < dependencies.Length; i++ )
						{
							FVariable dependencVariable = new FVariable();
							// Each name is wrapped in double quotes to match how attribute names
							// appear in formulas, so Price becomes "Price". nameDependencies is
							// indexed in parallel with dependencies and must be at least as long.
							dependencVariable.Name = String.Format( "\"{0}\"", nameDependencies[ i ] );
							// A dependency whose tag type matches none of these checks is still
							// added, with ValueType and Value left as new FVariable() set them.
							if ( dependencies[ i ].PropertyTag.Type == DS.ptI2.ConstVal )
							{
								dependencVariable.ValueType = VariableType.Int;
								dependencVariable.Value = dependencies[ i ].Value.GetiVal();
							}
							if ( dependencies[ i ].PropertyTag.Type == DS.ptLong.ConstVal )
							{
								dependencVariable.ValueType = VariableType.Int;
								dependencVariable.Value = (int)dependencies[ i ].Value.GetlVal();
							}
							if ( dependencies[ i ].PropertyTag.Type == DS.ptI8.ConstVal )
							{
								dependencVariable.ValueType = VariableType.Int;
								dependencVariable.Value = dependencies[ i ].Value.GetliVal();
							}
							if ( dependencies[ i ].PropertyTag.Type == DS.ptDouble.ConstVal )
							{
								dependencVariable.ValueType = VariableType.Float;
								dependencVariable.Value = dependencies[ i ].Value.GetdblVal();
							}
							if ( dependencies[ i ].PropertyTag.Type == DS.ptCurrency.ConstVal )
							{
								dependencVariable.ValueType = VariableType.Float;
								// An OLE Automation currency is a 64-bit integer scaled by 10,000,
								// so a stored 12345 becomes 1.2345 here.
								dependencVariable.Value = (double)decimal.FromOACurrency( dependencies[ i ].Value.GetcurVal() );
							}
							if ( dependencies[ i ].PropertyTag.Type == DS.ptTime.ConstVal )
							{
								dependencVariable.ValueType = VariableType.Date;
								SDateTime t = SDateTime.FromFileTime( dependencies[ i ].Value.GettVal() );
								// FromFileTime yields local time, and the time of day is then
								// dropped, so formulas see only dates; 14:30 on a day becomes
								// 00:00 on that day.
								dependencVariable.Value = new SDateTime( t.Year, t.Month, t.Day, 0, 0, 0 );
							}
							listOfVariables.Add( dependencVariable );
						}
						FVariable res = parser.Evaluate( s, listOfVariables.ToArray() );
						DS.ObjectProperty calculatedValue = new DS.ObjectProperty();
						calculatedValue.PropertyTag = attributeTag;
						// An Int result can be written to any of the five numeric tag types. A
						// Float result is written only for double or currency tags. For any other
						// pairing the returned property keeps the tag but no value is set.
						if ( res.ValueType == VariableType.Int )
						{
							if ( attributeTag.Type == DS.ptI2.ConstVal )
							{
								// Value holds a boxed int, and unboxing must name the exact boxed
								// type, so it is unboxed as int first and then narrowed or
								// widened.
								calculatedValue.Value.SetiVal( (short)(int)res.Value );
							}
							if ( attributeTag.Type == DS.ptLong.ConstVal )
							{
								calculatedValue.Value.SetlVal( (int)res.Value );
							}
							if ( attributeTag.Type == DS.ptI8.ConstVal )
							{
								calculatedValue.Value.SetliVal( (long)(int)res.Value );
							}
							if ( attributeTag.Type == DS.ptDouble.ConstVal )
							{
								calculatedValue.Value.SetdblVal( (int)res.Value );
							}
							if ( attributeTag.Type == DS.ptCurrency.ConstVal )
							{
								// The integer is scaled into currency units, so 3 becomes 30000.
								calculatedValue.Value.SetcurVal( decimal.ToOACurrency( (decimal)(int)res.Value ) );
							}
						}
						if ( res.ValueType == VariableType.Float )
						{
							if ( attributeTag.Type == DS.ptDouble.ConstVal )
							{
								calculatedValue.Value.SetdblVal( (double)res.Value );
							}
							if ( attributeTag.Type == DS.ptCurrency.ConstVal )
							{
								calculatedValue.Value.SetcurVal( decimal.ToOACurrency( (decimal)(double)res.Value ) );
							}
						}
						return calculatedValue;
					}
					else
					{
						// With no dependencies, the formula is evaluated without variables and the
						// result is discarded. Control then continues to the script path below.
						parser.Evaluate( s, null );
					}

				}
			}

			// Inputs reach the script under these string keys, and the script is expected to store
			// its output under "CalculatedValue", which is cast back to an ObjectProperty.
			ScriptContext context = new ScriptContext();
			context[ "ISession" ] = _Session;
			context[ "Dependencies" ] = dependencies;
			context[ "AttributeOID" ] = attributeOID;
			context[ "AttributeTag" ] = attributeTag;
			_Session.ScriptingManager.ServerSide.Execute( calculatedFieldsScriptOID, context );
			return (DS.ObjectProperty)context[ "CalculatedValue" ];
		}


		#endregion // ICalculatedFieldsManager Members

		#region Private / Internal Methods

		/// <summary>
		/// Returns the OID of the first server script whose display name matches. It returns
		/// Unspecified when the category has no ServerScripts property or no script matches.
		/// </summary>
		private DS.OID _GetCalculatedFieldsScriptOID( DS.OID categoryOID )
		{
			DS.OID calculatedFieldsScriptOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
			DS.ObjectProperty[] serverScripts = _Session.ObjectDataManager.GetProperties( categoryOID, new DS.TPropertyTag[]{ CategoryWithDynamicFields.Attributes.ServerScripts.Tag } );
			if ( serverScripts != null && serverScripts[ 0 ].PropertyTag.IsEquals(CategoryWithDynamicFields.Attributes.ServerScripts.Tag ) )
			{
				DS.OID[] serverScriptOIDs = serverScripts[ 0 ].Value.GetMVoidVal();
				for ( int i = 0; i < serverScriptOIDs.Length; i++ )
				{
					string scriptName = _Session.ObjectDataManager.GetObjectDisplayName( serverScriptOIDs[ i ] );
					// Compare with ignoreCase true compares case-insensitively using the current
					// culture.
					if ( String.Compare( _CalculatedFieldsScriptName, scriptName, true ) == 0 )
					{
						calculatedFieldsScriptOID = serverScriptOIDs[ i ];
						break;
					}
				}
			}
			return calculatedFieldsScriptOID;
		}

		#endregion // Private / Internal Members

		#region Fields

		/// <summary>
		/// Session supplied at construction and shared by both public methods.
		/// </summary>
		private ISession _Session;

		#endregion // Fields

		#region Constants

		private const string _CalculatedFieldsScriptName = "CalculatedFieldsScript";

		#endregion // Constants
		#region ICalculatedFieldsManager Members


		/// <summary>
		/// Throws ApplicationException when the category description is missing, a quote is
		/// unclosed, a name cannot be resolved or a Float result targets certain integer formats.
		/// Otherwise it returns one OID per resolved name occurrence, in formula order.
		/// </summary>
		public DS.OID[] TestFormulaForCalculatedField( DS.OID documentTypeOID, DS.TPropertyTag currentAttributeTag, string formula )
		{
			List<DS.OID> dependenceAttributesOid = new List<DS.OID>();
			// Only Tag, ContainedCategoryOID and Format are requested for the attributes, and the
			// single description for documentTypeOID is taken from index 0.
			CategoryDescription d = _Session.ObjectDataManager.CategoriesManager.GetCategoryDescriptions( new DS.OID[] { documentTypeOID }, CategoryDescription.Fields.None, AttributeDescription.Fields.Tag | AttributeDescription.Fields.ContainedCategoryOID | AttributeDescription.Fields.Format, true )[0];
			if (d == null)
				throw new ApplicationException();
			AttributeDescription[] attributesOfCat = d.Attributes;
			int indexOfQuotesMark;
			int indexClosingQuotesMark;
			string attributeName = String.Empty;
			string tempFormula = formula;
			List<string> attibutesFromFormula = new List<string>();
			// Collects each quoted span in turn. For "Price" * "Qty", the first quote is found at
			// 0 and the rest becomes Price" * "Qty". The closing quote is at 5, giving Price, and
			// the remainder becomes * "Qty", which yields Qty on the next pass.
			while(true)
			{
				indexOfQuotesMark = tempFormula.IndexOf("\"");
				if (indexOfQuotesMark == -1)
					break;
				 indexOfQuotesMark = indexOfQuotesMark+1;
				 tempFormula = tempFormula.Substring(indexOfQuotesMark);
				 indexClosingQuotesMark = tempFormula.IndexOf("\"");
				 if (indexClosingQuotesMark == -1)
					 throw new ApplicationException(string.Format(Resource.MissingClosingQuotationMarkErrorText, tempFormula));
				 attributeName = tempFormula.Substring(0, indexClosingQuotesMark);
				 attibutesFromFormula.Add(attributeName);
				 indexClosingQuotesMark = indexClosingQuotesMark + 1;
				 tempFormula = tempFormula.Substring(indexClosingQuotesMark);
			}

			List<FVariable> listOfVariables = new List<FVariable>();
			for (int i = 0; i < attibutesFromFormula.Count; i++)
			{
				bool isDependence = false;
				bool present = false;
				// Exactly two backslash-separated parts mark a Parent\Child reference into a
				// contained category. Any other count is matched as a plain name.
				string[] subAttribute = attibutesFromFormula[i].Split('\\');
				if (subAttribute != null && subAttribute.Length == 2)
					isDependence = true;
				for (int j = 0; j < attributesOfCat.Length; j++)
				{

					string name = attributesOfCat[j].DisplayName;
					if (!isDependence)
					{
						// Names are compared after ToLower, so matching ignores case. A name used
						// twice in the formula adds its OID and variable twice.
						if (String.Compare(name.ToLower(), attibutesFromFormula[i].ToLower()) != 0)
							continue;
						present = true;
						dependenceAttributesOid.Add(attributesOfCat[j].AttributeOID);
						FVariable variable = new FVariable();
						variable.Name = String.Format("\"{0}\"", name);
						// Placeholder values (1 for integer formats, 1.5 for double and currency,
						// the current time for time formats) let the parser check syntax and
						// result type without real data. Formats not listed keep the variable's
						// defaults.
						switch ((AttributeFormat)attributesOfCat[j].Format)
						{
							case AttributeFormat.Int64:
							case AttributeFormat.Int64Hex:
							case AttributeFormat.Int16:
							case AttributeFormat.Int16Hex:
							case AttributeFormat.Int32:
							case AttributeFormat.Int32Hex:
								variable.ValueType = VariableType.Int;
								variable.Value = 1;
								break;
							case AttributeFormat.Double:
							case AttributeFormat.Currency:
								variable.ValueType = VariableType.Float;
								variable.Value = 1.5;
								break;
							case AttributeFormat.Time:
							case AttributeFormat.DateTime:
							case AttributeFormat.DateTimeUTC:
							case AttributeFormat.TimeUTC:
								variable.ValueType = VariableType.Date;
								variable.Value = SDateTime.Now;
								break;
						}
						listOfVariables.Add(variable);
						// Only the first category attribute with a matching name is used.
						break;
					}
					else
					{
						// For a Parent\Child reference, the OID recorded is the parent
						// attribute's, and no parser variable is added for the name.
						if (String.Compare(name.ToLower(), subAttribute[0].ToLower()) == 0)
						{
							CategoryDescription[] containedCat = _Session.ObjectDataManager.CategoriesManager.GetCategoryDescriptions(new DS.OID[] { attributesOfCat[j].ContainedCategoryOID }, CategoryDescription.Fields.None, AttributeDescription.Fields.Tag | AttributeDescription.Fields.ContainedCategoryOID | AttributeDescription.Fields.Format, true);
							if (containedCat != null && containedCat.Length > 0)
							{
								if (containedCat[0].Attributes != null && containedCat[0].Attributes.Length > 0)
								{
									for (int containedAttrIndex = 0; containedAttrIndex < containedCat[0].Attributes.Length; containedAttrIndex++)
									{
										if (containedCat[0].Attributes[containedAttrIndex].DisplayName.ToLower().CompareTo(subAttribute[1].ToLower()) == 0)
										{
											present = true;
											dependenceAttributesOid.Add(attributesOfCat[j].AttributeOID);
											break;
										}
									}
								}
							}
						}
					}
				}
				// Every quoted name must resolve, or the whole test fails, naming the offending
				// text.
				if (!present)
					throw new ApplicationException(string.Format(Resource.UnableToParse, attibutesFromFormula[i]));
			}
			Dictionary<string, IFunction> functions = new Dictionary<string, IFunction>(StringComparer.InvariantCultureIgnoreCase);
			IFunction functionAbs = new Dravodor.MathParser.Functions.Abs();
			functions.Add(functionAbs.Name, functionAbs);
			IFunction functionRound = new Dravodor.MathParser.Functions.Round();
			functions.Add(functionRound.Name, functionRound);
			// Summ is registered only in this test parser. The parser in
			// GetCalculatedValueForField offers only Abs and Round.
			IFunction functionSumm = new Functions.Summ(_Session, documentTypeOID, Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified, currentAttributeTag, true);
			functions.Add(functionSumm.Name, functionSumm);
			
		
			FunctionParser parser = new FunctionParser(functions);
			FVariable result = parser.Evaluate(formula, listOfVariables.ToArray());
			if (result.ValueType == VariableType.Float)
			{
				// A Float result is rejected only when the target tag type maps to Int32, Int16Hex
				// or Int64. Other target formats accept it.
				if (Dravodor.JalmeZo.ApplicationServer.Converters.AttributeFormat.GetFormatByTagType(currentAttributeTag.Type) == AttributeFormat.Int32
					|| Dravodor.JalmeZo.ApplicationServer.Converters.AttributeFormat.GetFormatByTagType(currentAttributeTag.Type) == AttributeFormat.Int16Hex
					|| Dravodor.JalmeZo.ApplicationServer.Converters.AttributeFormat.GetFormatByTagType(currentAttributeTag.Type) == AttributeFormat.Int64)
				{
					throw new ApplicationException(Resource.TypeResultingValueNotMatchTypeAttributeErrorText);
				}
			}
			return dependenceAttributesOid.ToArray();
		}

		#endregion
	}
}
