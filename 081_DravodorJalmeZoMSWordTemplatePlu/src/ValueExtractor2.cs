/*
 * Reads the value at an attribute path of one object in a session and turns it into display text
 * or a list of object IDs. GetValue and GetValueOIDs open the object on first use. _GetValue then
 * walks the path, following a single object reference into the referenced object for each further
 * name, and returns the raw property value together with the attribute it came from. GetValue
 * passes that value to _ToString for formatting. The restriction given to the constructor and the
 * optional SortOrderInfo decide which child objects, and in what order, a multi-valued reference
 * yields.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;


using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Collections;

using Dravodor.JalmeZo.ApplicationServer.Formatters;

using DS;

using Dravodor.Formatters;
using Dravodor.TemplateLibrary;
using AttributeFormat = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat;
using СуммаПрописью = Dravodor.Formatters.СуммаПрописью;

namespace Dravodor.JalmeZo.MSWordTemplate.Plugin
{
    /// <summary>
    /// Данный класс нужен для извлечения данных у таблиц и полей в формате строки.
    /// </summary>
    internal class ValueExtractor2 : Disposable
    {
        /// <summary>
        /// The session is only borrowed and is never disposed here; the object holder is opened
        /// lazily and owned by this instance.
        /// </summary>
        private IJalmeZoSession _Session;
        private OID _ObjectID;
        private IObjectHolder _ObjectHolder;
        private TPropertyTag _ContainerTag;
        private TableRestriction _ContentsRestriction;

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                // Only the holder this instance opened is released, and only on explicit disposal.
                Disposable.TryDisposeAndClear(ref _ObjectHolder);
            }
        }

        public ValueExtractor2(IJalmeZoSession session, OID objectID, TPropertyTag containerTag, TableRestriction contentsRestriction)
        {
            _Session = session;
            _ObjectID = objectID;
            _ContainerTag = containerTag;
            _ContentsRestriction = contentsRestriction;
        }

        private void _OpenObject()
        {
            // Opens at most once, and later calls reuse the holder until Dispose clears it.
            if (_ObjectHolder != null)
            {
                return;
            }

            _ObjectHolder = _Session.OpenObject(_ObjectID);
        }

        /// <summary>
        /// Returns the value of the last attribute in attribNamesPath, starting at startObject, and
        /// sets propAttribute to that attribute. A null or empty path returns the freshly built
        /// value with propAttribute null.
        /// </summary>
        private PropertyValue _GetValue(String[] attribNamesPath, IObjectHolder startObject, out IAttributeDescriptionHolder propAttribute)
        {
            PropertyValue resultValue = new PropertyValue();

            propAttribute = null;
            if (attribNamesPath == null || attribNamesPath.Length == 0)
            {
                return resultValue;
            }

            // Первым в цепочке является некоторое имя
            String firstAttribUName = attribNamesPath[0];

            // Читаем значение первого атрибута относительно того объекта, на который указывает holder
            IObjectPropertyHolder propHolder = startObject[firstAttribUName];

            // A missing property still yields a value in two cases: a Boolean attribute reads as
            // false, and a multi-valued reference yields the OIDs of its child objects under the
            // restriction. Any other missing property returns the fresh value, and propAttribute
            // stays null when no child is found.
            if (propHolder == null || !propHolder.Exists)
            {
                if (propHolder != null && propHolder.Attribute != null)
                {
                    if (propHolder.Attribute.Format == AttributeFormat.Boolean)
                    {
                        propAttribute = propHolder.Attribute;
                        resultValue.SetbVal(false);
                        return resultValue;
                    }
                    else if (propHolder.Tag.Type == ptmvOID.ConstVal)
                    {
                        using (IObjectContainer propHolderChildren = propHolder.OpenChildrenObjectsContainer())
                        {
                            if (_ContentsRestriction.Restriction != null)
                            {
                                propHolderChildren.Restriction = _ContentsRestriction;
                            }

                            List<DS.OID> allFileOIDs= new List<DS.OID>();
                            allFileOIDs.AddRange(propHolderChildren.GetObjectOIDs(0, true));
                            if (allFileOIDs.Count > 0)
                            {
                                propAttribute = propHolder.Attribute;
                                resultValue.SetMVoidVal(allFileOIDs.ToArray());
                            }
                        }
                    }
                }
                return resultValue;
            }
            else if (propHolder.Tag.Type == ptmvOID.ConstVal && _ContainerTag.IsEquals(propHolder.Tag) && _ContentsRestriction.Restriction != null)
            {
                // For the configured container attribute with a restriction set, the children are
                // requested from ObjectDataManager with that restriction. If the call returns
                // null, the code falls through to the stored value.
                var resultChildren = _Session.ObjectDataManager.GetChildren(new OID[] { startObject.Id }, new TPropertyTag[] { _ContainerTag }, _ContentsRestriction, true, true);
                if (resultChildren != null)
                {
                    propAttribute = propHolder.Attribute;
                    resultValue.SetMVoidVal(resultChildren);
                    return resultValue;
                }
            }

            // From here propAttribute is the attribute just read; the recursive call below
            // replaces it with the attribute at the end of the path.
            resultValue = propHolder.Property.Value;
            propAttribute = propHolder.Attribute;

            // A single reference with names left: path {"Customer","City"} reads Customer, opens
            // the referenced object and reads City there. The temporary holder is disposed after
            // the nested read returns.
            if (propHolder.Tag.Type == ptOID.ConstVal && attribNamesPath.Length > 1)
            {
                String[] path = new String[attribNamesPath.Length - 1];

                // остаток
                for (int i = 1; i < attribNamesPath.Length; i++)
                {
                    path[i - 1] = attribNamesPath[i];
                }

                DS.OID oid = propHolder.OID;
                using (IObjectHolder tempObject = _Session.OpenObject(oid))
                {
                    return _GetValue(path, tempObject, out propAttribute);
                }
            }

            // Sorting applies only at the last step of the path and only when the property exists
            // and none of the returns above was taken. The children are read again through a
            // container whose sort orders are replaced by SortOrderInfo's, and their OIDs replace
            // the stored value. If either order list is null, the container's own order is kept.
            SortOrderSet? optSortOrderInfo = SortOrderInfo;
            
            if (optSortOrderInfo != null)
            {
                TPropertyTag tag = propAttribute.Tag;
                if (tag.IsContainerTag() && tag.IsMultiValue())
                {
                    using (IObjectContainer container = propHolder.OpenChildrenObjectsContainer())
                    {
                        ISortOrders orders = container.SortOrders;
                        SortOrderSet? optSortOrderInfo2 = SortOrderInfo;
                        if (optSortOrderInfo2.Value.SortOrders != null && orders != null)
                        {
                            orders.Clear();
                            for (int i = 0; i < SortOrderInfo.Value.SortOrders.Length; i++)
                            {
                                SortOrderSet? optSortOrderInfo3 = SortOrderInfo;
                                DS.SortOrder value = optSortOrderInfo3.Value.SortOrders[i];
                                TPropertyTag tag1 = value.SortProperty.GetPropertyTag();
                                orders.Add(value);
                            }
                        }
                        DS.OID[] oids = container.GetObjectOIDs(0, true);
                        if (oids != null)
                        {
                            resultValue.SetMVoidVal(oids);
                        }
                    }
                }
            }

            return resultValue;
        }

        /// <summary>
        /// Функция возвращает <see cref="СуммаПрописью.Валюта"/> по символу валюты атрибута или по локализации
        /// </summary>
        private СуммаПрописью.Валюта _GetFormatCurrency(IAttributeDescriptionHolder attribute)
        {
            // Доллары is the fallback when neither the attribute's currency symbol nor the thread
            // culture name is matched.
            СуммаПрописью.Валюта locale = СуммаПрописью.Валюта.Доллары;

            AttributeDescription2 attributeSettings = _Session.CategoriesManager.GetAttributesDescription2(new IAttributeDescriptionHolder[] { attribute })[0];
            string CurrencySymbol = attributeSettings.CurrencySymbol;
            // Only the first character of the trimmed symbol is matched, so "€ EUR" selects Евро.
            // An attribute without a symbol falls back to the current culture's name.
            if (!string.IsNullOrEmpty(CurrencySymbol))
            {
                CurrencySymbol = CurrencySymbol.Trim();
                switch (CurrencySymbol[0])
                {
                    case '$': locale = СуммаПрописью.Валюта.Доллары; break;
                    case '€': locale = СуммаПрописью.Валюта.Евро; break;
                    case '₴': locale = СуммаПрописью.Валюта.Гривны; break;
                    case 'р': locale = СуммаПрописью.Валюта.Рубли; break;
                    default: break;
                }
            }
            else
            {
                string name = Thread.CurrentThread.CurrentCulture.Name;
                switch (name)
                {
                    case "ru-RU": locale = СуммаПрописью.Валюта.Рубли; break;
                    case "en-US": locale = СуммаПрописью.Валюта.Доллары; break;
                    case "uk-UA": locale = СуммаПрописью.Валюта.Гривны; break;
                    default: break;
                }
            }
            return locale;
        }

        private String _ToString(IAttributeDescriptionHolder attribute, PropertyValue propValue, Boolean numbersInWords, String customFormat, Boolean insertCurrencySymbol)
        {
            String result = string.Empty;

            // In words mode, the integer types go to СуммаПрописью.Число.Пропись with
            // РодЧисло.Средний, and currency goes to СуммаПрописью.Сумма.Пропись. Every other type
            // goes to the default formatter, so customFormat is ignored in this branch.
            if (numbersInWords)
            {
                ObjectProperty prop = new ObjectProperty(attribute.Tag, propValue);

                switch (prop.Value.Discriminator)
                {
                    case ptI2.ConstVal:
                        result = СуммаПрописью.Число.Пропись(prop.Value.GetiVal(), СуммаПрописью.РодЧисло.Средний);
                        break;
                    case ptI8.ConstVal:
                        result = СуммаПрописью.Число.Пропись(prop.Value.GetliVal(), СуммаПрописью.РодЧисло.Средний);
                        break;
                    case ptLong.ConstVal:
                        result = СуммаПрописью.Число.Пропись(prop.Value.GetlVal(), СуммаПрописью.РодЧисло.Средний);
                        break;
                    case ptCurrency.ConstVal:
                        // The OLE currency value is scaled by 10000, and Decimal.Round uses
                        // banker's rounding: 123450 becomes 12.345 and then 12.34.
                        Decimal d = Decimal.FromOACurrency(prop.Value.GetcurVal());
                        d = Decimal.Round(d, 2);
                        result = СуммаПрописью.Сумма.Пропись(d, _GetFormatCurrency(attribute));
                        break;
                    default:
                        result = ObjectPropertyFormatter.ToString(prop, attribute.Format);
                        break;
                }
            }
            else
            {
                // The attribute description is fetched on every call, but only its currency symbol
                // is used.
                AttributeDescription2 attributeSettings = _Session.CategoriesManager.GetAttributesDescription2(new IAttributeDescriptionHolder[] { attribute })[0];

                ObjectProperty prop = new ObjectProperty(attribute.Tag, propValue);

                // Currency ignores customFormat: it is rounded as above and printed with two
                // decimals in the current culture. When asked for, the symbol is appended with no
                // space, as in 12.35€.
                if (attribute.Format == AttributeFormat.Currency)
                {
                    long change = prop.Value.GetcurVal();
                    Decimal d = Decimal.FromOACurrency(change);
                    d = Decimal.Round(d, 2);

                    if (insertCurrencySymbol == true)
                    {
                        result = string.Format("{0}{1}", string.Format("{0:0.00}", d), attributeSettings.CurrencySymbol);
                    }
                    else
                    {
                        result = string.Format("{0:0.00}", d);
                    }
                }
                else
                {
                    // A non-empty customFormat goes to the formatter. Otherwise Booleans take
                    // their text from Resources, and other formats use the attribute's default
                    // formatting.
                    if (!string.IsNullOrEmpty(customFormat))
                    {
                        result = ObjectPropertyFormatter.ToString(prop, customFormat, null, attribute.Format);
                    }
                    else
                    {
                        if (attribute.Format == AttributeFormat.Boolean)
                        {
                            if (prop.Value.GetbVal())
                            {
                                result = Resources.BooleanTextTrue;
                            }
                            else
                            {
                                result = Resources.BooleanTextFalse;
                            }
                        }
                        else
                        {
                            result = ObjectPropertyFormatter.ToString(prop, attribute.Format);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Получение строкового значения поля.
        /// </summary>
        public String GetValue(String[] attributeUniqueNames, Boolean numbersInWords, String customFormat, Boolean insertCurrencySymbol)
        {
            // Returns an empty string when the value's Discriminator is 0.
            _OpenObject();

            String result = string.Empty;

            IAttributeDescriptionHolder attribute;
            PropertyValue propValue = _GetValue(attributeUniqueNames, _ObjectHolder, out attribute);

            if (propValue.Discriminator != 0)
            {
                // numbersInWords, customFormat and insertCurrencySymbol affect only values that
                // are not object references.
                switch (propValue.Discriminator)
                {
                    case ptOID.ConstVal:
                        // A single reference shows the referenced object's display name, but only
                        // when exactly one name comes back.
                        String[] strs = _Session.GetObjectsDisplayNames(new OID[] {propValue.GetoidVal()});
                        if (strs != null && strs.Length == 1)
                        {
                            result = strs[0];
                        }
                        break;
                    case ptmvOID.ConstVal:
                        String[] arrProperties = _Session.GetObjectsDisplayNames(propValue.GetMVoidVal());
                        if (arrProperties != null)
                        {
                            for (int i = 0; i < arrProperties.Length; ++i)
                            {
                                String item = arrProperties[i];
                                // Blank names are skipped and the rest are joined with "; ", so
                                // {"A", " ", "B"} gives A; B.
                                if (!string.IsNullOrWhiteSpace(item))
                                {
                                    if (result.Length > 0)
                                    {
                                        result += "; ";
                                    }
                                    result += item;
                                }
                            }
                        }
                        break;
                    default:
                        result = _ToString(attribute, propValue, numbersInWords, customFormat, insertCurrencySymbol);
                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// Set this before GetValue or GetValueOIDs to sort the children of a multi-valued
        /// container attribute at the end of a path. Null leaves them in the order the container
        /// gives.
        /// </summary>
        public SortOrderSet? SortOrderInfo
        {
            get;
            set;
        }

        public OID[] GetValueOIDs(String[] attributeUniqueNames)
        {
            OID[] result = null;

            _OpenObject();

            IAttributeDescriptionHolder attrHolder;
            PropertyValue propValue = _GetValue(attributeUniqueNames, _ObjectHolder, out attrHolder);

            // Only a multi-valued reference yields OIDs; a single reference or any other value
            // returns null.
            if (propValue.Discriminator == ptmvOID.ConstVal)
            {
                result = propValue.GetMVoidVal();
            }

            return result;
        }
    }
}
