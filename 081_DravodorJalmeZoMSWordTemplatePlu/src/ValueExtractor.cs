/*
 * Resolves a chain of category and attribute unique names against a set of source objects in a
 * JalmeZo session, and turns the final values into text or object identifiers. _GetValueInternal
 * walks the chain. It follows each object-valued attribute to the objects it references and stops
 * at the first non-object attribute, whose property rows it returns. GetValues, GetValue and
 * GetValueOIDs then act on the type of the last resolved attribute: object references become
 * display names or OIDs, and other values are formatted. When SortOrderInfo is set, object links
 * are followed through ordered child lookups instead of property reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dravodor.JalmeZo.ObjectModel.Data;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.Formatters.СуммаПрописью;
using Dravodor.JalmeZo.ApplicationServer.Formatters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using OID = DS.OID;
using SortOrderSet = DS.SortOrderSet;

namespace Dravodor.JalmeZo.MSWordTemplate.Plugin
{
	/// <summary>
	/// The session and SourceDataObjectOIDs must both be set before any Get method is called. The
	/// parameterless constructor leaves the session null, and nothing in the class can assign it
	/// later.
	/// </summary>
	public class ValueExtractor
	{
		IJalmeZoSession _Session = null;
		public ValueExtractor()
		{
		}
		public ValueExtractor(IJalmeZoSession session, params OID[] sourceDataObjectOIDs)
		{
			_Session = session;
			this.SourceDataObjectOIDs = sourceDataObjectOIDs;
		}
		public OID[] SourceDataObjectOIDs { get; set; }
		IJalmeZoSession Session { get { return _Session; } }
		/// <summary>
		/// Returns one entry per property row, in the order of oids. A row whose DisplayName does
		/// not exist leaves its entry null.
		/// </summary>
		private string[] _GetObjectsDisplayNamesArray(OID[] oids)
		{
			var DisplayNames = new string[oids.Length];
			var oidsProps = Session.GetObjectsProperties(oids, PropertyTags.DisplayName);
			for (int i = 0; i < oidsProps.Length; i++)
			{
				if (oidsProps[i][0].Exists)
				{
					DisplayNames[i] = oidsProps[i][0].Property.GetstrVal();
				}
			}
			return DisplayNames;
		}
		/// <summary>
		/// Joins the names with "; ". A separator is added only once the text so far is non-empty,
		/// so null or empty names at the start add nothing.
		/// </summary>
		private string _GetObjectsDisplayNames(params OID[] oids)
		{
			string teResult = string.Empty;
			var names = _GetObjectsDisplayNamesArray(oids);
			for (int i = 0; i < names.Length; i++)
			{
				if (!string.IsNullOrEmpty(teResult)) teResult += "; ";
				teResult += names[i];
			}
			return teResult;
		}
		/// <summary>
		/// Returns null when resolution reports an error, with the message left in errorInfo.
		/// Non-object values come back as one string per row and are never written in words.
		/// </summary>
		public string[] GetValues(string[] attributeUniqueNames, string[] categoryUniqueNames, out string errorInfo)
		{
			IAttributeDescriptionHolder attr;
			var oidsProps = _GetValueInternal(attributeUniqueNames, categoryUniqueNames, out attr, out errorInfo);
			if (!string.IsNullOrEmpty(errorInfo))
				return null;

			switch (attr.Tag.Type)
			{
				case ptOID.ConstVal:
				case ptmvOID.ConstVal:
					return _GetObjectsDisplayNamesArray(_ToOIDs(oidsProps));
				default:
					return _ToStringArray(oidsProps, attr, false);
			}
		}
		/// <summary>
		/// Unlike the other entry points, this one returns the error text as the value itself, so
		/// the caller receives the message in place of the data.
		/// </summary>
		public string GetValue(string[] attributeUniqueNames, string[] categoryUniqueNames, bool numbersInWords)
		{
			string errorInfo = string.Empty;
			IAttributeDescriptionHolder attr;
			var oidsProps = _GetValueInternal(attributeUniqueNames, categoryUniqueNames, out attr, out errorInfo);
			if (!string.IsNullOrEmpty(errorInfo)) 
				return errorInfo;

			switch (attr.Tag.Type)
			{
				case ptOID.ConstVal:
				case ptmvOID.ConstVal:
					return _GetObjectsDisplayNames(_ToOIDs(oidsProps));
				default:
					return _ToString(oidsProps, attr, numbersInWords);
			}
		}
		/// <summary>
		/// Only an object-valued final attribute is accepted. Any other type yields null, with a
		/// message naming the attribute.
		/// </summary>
		public OID[] GetValueOIDs(string[] attributeUniqueNames, string[] categoryUniqueNames, out string errorInfo)
		{
			IAttributeDescriptionHolder attr;
			var properties = _GetValueInternal(attributeUniqueNames, categoryUniqueNames, out attr, out errorInfo);
			if (!string.IsNullOrEmpty(errorInfo))
				return null;

			switch (attr.Tag.Type)
			{
				case ptOID.ConstVal:
				case ptmvOID.ConstVal:
					return _ToOIDs(properties);
				default:
					errorInfo = string.Format("При получении данных для таблицы встретился не объектный атрибут. Имя: '{0}'. Уникальное имя: '{1}'.", attr.DisplayName, attr.Name);
					return null;
			}
		}
		/// <summary>
		/// When set, each object link in the chain is followed with GetChildren in this order.
		/// Property reads then wait until a non-object attribute or the end of the chain.
		/// </summary>
		public SortOrderSet? SortOrderInfo { get; set; }

		/// <summary>
		/// The two name arrays are parallel: entry i names an attribute inside category i. Example:
		/// attributes ["Contract","Sum"] with categories ["Doc","Agreement"] first reads Contract
		/// on the source objects and converts the references to OIDs. It then reads Sum of category
		/// Agreement on those objects and returns those rows. If every attribute is object-valued,
		/// the last object property rows are returned instead.
		/// </summary>
		private IPropertyValueHolder[][] _GetValueInternal(string[] attributeUniqueNames, string[] categoryUniqueNames, out IAttributeDescriptionHolder attribute, out string resultInfo)
		{
			attribute = null;
			resultInfo = string.Empty;
			if (attributeUniqueNames == null)
				throw new ArgumentNullException("attributeUniqueNames = null");
			if (categoryUniqueNames == null)
				throw new ArgumentNullException("categoryUniqueNames = null");
			if (attributeUniqueNames.Length != categoryUniqueNames.Length)
				throw new ArgumentException("attributeUniqueNames.Length != categoryUniqueNames");
			if (attributeUniqueNames.Length == 0)
			{
				resultInfo = "Не задан список категорий и атрибутов для получения данних";
				return null;
			}

			// The first pair is resolved before the loop because unsorted mode needs its tag to
			// read the source objects up front.
			var category = Session.CategoriesManager.FindCategories(categoryUniqueNames[0])[0];
			if (category == null)
			{
				resultInfo = string.Format("Не найдена категория: '{0}'", categoryUniqueNames[0]);
				return null;
			}
			attribute = category[attributeUniqueNames[0]];
			if (attribute == null)
			{
				resultInfo = string.Format("Не найден атрибут: '{0}'", attributeUniqueNames[0]);
				return null;
			}

			IPropertyValueHolder[][] properies = null;

			if (!SortOrderInfo.HasValue)
				properies = Session.GetObjectsProperties(SourceDataObjectOIDs, attribute.Tag);

			OID[] oids = null;
			for (int i = 0; i < attributeUniqueNames.Length; i++)
			{
				// On the first pass oids is still null, so the pair resolved above is reused.
				// Later passes resolve pair i and read it from the objects reached so far.
				if (oids != null)
				{
					category = Session.CategoriesManager.FindCategories(categoryUniqueNames[i])[0];
					if (category == null)
					{
						resultInfo = string.Format("Не найдена категория: '{0}'", categoryUniqueNames[i]);
						return null;
					}
					attribute = category[attributeUniqueNames[i]];
					if (attribute == null)
					{
						resultInfo = string.Format("Не найден атрибут: '{0}'", attributeUniqueNames[i]);
						return null;
					}

					if (!SortOrderInfo.HasValue)
						properies = Session.GetObjectsProperties(oids, attribute.Tag);
				}

				switch (attribute.Tag.Type)
				{
					case ptOID.ConstVal:
					case ptmvOID.ConstVal:
						if (properies != null)
						{
							oids = _ToOIDs(properies); //Извлекаются объекты для работы с ними на следующей итерации
						}
						else if(SortOrderInfo.HasValue)
						{
							// In sorted mode the first object link starts from the source objects,
							// and each later one starts from the children found on the previous
							// pass.
							if(oids == null) {
								oids = SourceDataObjectOIDs;
							}
							oids = Session.ObjectDataManager.GetChildren(oids, new TPropertyTag[] { attribute.Tag }, default(TableRestriction), SortOrderInfo.Value, true);
						}
						break;
					default:
						if (properies == null)
						{
							// Only in sorted mode is properies still null here, so the non-object
							// value is read now from the current objects.
							properies = Session.GetObjectsProperties(oids ?? SourceDataObjectOIDs, attribute.Tag);
						}
						return properies; //Атрибут не объектный, отсюда получается результат
				}
			}
			// Reached when the chain ends on an object attribute in sorted mode. Reading ObjectOID
			// of the ordered children gives rows that _ToOIDs and the display-name lookup can use
			// like object-valued properties.
			if (properies == null && oids != null)
				properies = Session.GetObjectsProperties(oids, PropertyTags.ObjectOID);
			return properies;
		}
		/// <summary>
		/// Flattens the first property of each row into one list. A single reference adds one OID,
		/// a multi-valued one adds all its OIDs, and a missing property adds OID.Unspecified. Rows
		/// of any other type add nothing, so the result length need not match the row count.
		/// </summary>
		private OID[] _ToOIDs(IPropertyValueHolder[][] properties)
		{
			var result = new List<OID>();
			for (int i = 0; i < properties.Length; i++)
			{
				if (properties[i][0] != null && properties[i][0].Exists)
				{
					var property = properties[i][0].Property;
					switch (property.Discriminator)
					{
						case ptOID.ConstVal:
							result.Add(properties[i][0].Property.GetoidVal());
							break;
						case ptmvOID.ConstVal:
							result.AddRange(properties[i][0].Property.GetMVoidVal());
							break;
						default:
							break;
					}
				}
				else 
					result.Add(Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified);
			}
			return result.ToArray();
		}
		/// <summary>
		/// Entry i always belongs to row i, and a row whose property is missing leaves a null
		/// entry. Object references become display names; other values go through
		/// ObjectPropertyFormatter with the attribute's format.
		/// </summary>
		private string[] _ToStringArray(IPropertyValueHolder[][] properties, IAttributeDescriptionHolder attribute, bool numbersInWords)
		{
			var result = new string[properties.Length];
			for (int i = 0; i < properties.Length; i++)
			{
				if (properties[i][0] != null && properties[i][0].Exists)
				{
					var property = properties[i][0].Property;
					switch (property.Discriminator)
					{
						case ptOID.ConstVal:
							result[i] = _GetObjectsDisplayNames(new OID[] { properties[i][0].Property.GetoidVal() });
							break;
						case ptmvOID.ConstVal:
							result[i] = _GetObjectsDisplayNames(properties[i][0].Property.GetMVoidVal());
							break;
						default:
							// With numbersInWords, ptI2, ptI8 and ptLong values go to
							// Число.Пропись with РодЧисло.Средний. Currency goes to Сумма.Пропись
							// with Валюта.Гривны after Decimal.FromOACurrency turns the OLE
							// Automation scaled integer into a decimal; for example, 12345000
							// becomes 1234.5. Other types fall back to ordinary formatting.
							if (numbersInWords)
							{
								var p = new ObjectProperty(attribute.Tag, properties[i][0].Property);

								switch (p.Value.Discriminator)
								{
									case ptI2.ConstVal: result[i] = Число.Пропись((int)p.Value.GetiVal(), РодЧисло.Средний); break;
									case ptI8.ConstVal: result[i] = Число.Пропись(p.Value.GetliVal(), РодЧисло.Средний); break;
									case ptLong.ConstVal: result[i] = Число.Пропись(p.Value.GetlVal(), РодЧисло.Средний); break;
									case ptCurrency.ConstVal: result[i] = Сумма.Пропись(Decimal.FromOACurrency(p.Value.GetcurVal()), Валюта.Гривны); break;
									default:
										result[i] = ObjectPropertyFormatter.ToString(p, attribute.Format);
										break;
								}
							}
							else
							{
								var p = new ObjectProperty(attribute.Tag, properties[i][0].Property);
								result[i] = ObjectPropertyFormatter.ToString(p, attribute.Format);
							}
							break;
					}
				}
			}
			return result;
		}
		/// <summary>
		/// Joins the per-row strings with "; " under the same rule as _GetObjectsDisplayNames, so
		/// null entries at the start add nothing.
		/// </summary>
		private string _ToString(IPropertyValueHolder[][] properties, IAttributeDescriptionHolder attribute, bool numbersInWords)
		{
			string result = string.Empty;
			var values = _ToStringArray(properties, attribute, numbersInWords);
			for (int i = 0; i < values.Length; i++)
			{
				if (!string.IsNullOrEmpty(result)) 
					result += "; ";
				result += values[i];
			}
			return result;
		}
	}
}
