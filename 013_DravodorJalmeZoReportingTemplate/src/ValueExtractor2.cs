/*
 * Resolves one value of a stored object by walking a path of attribute names, paired step by step
 * with category names, and renders it as text for a report template. GetValue and GetValueOIDs
 * both go through _GetValue. _GetValue looks up the first category by name and finds the attribute
 * by name in that category's description. It then reads the property from the object, and it
 * recurses into the referenced object while the attribute is a single object reference and more
 * path steps remain. GetValue then turns the result into a display name, a "; "-joined list of
 * names, or formatted text through _ToString. The session, the object identifier, the container
 * tag and the contents restriction are fixed by the constructor, and every lookup shares them; the
 * last two only narrow child lists of multi-reference attributes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Formatters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Attributes = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentTypeField.Attributes;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.Reporting.Templates
{
    /// <summary>Получитель значений из объекта</summary>
    public class ValueExtractor2: Disposable
    {
        /// <summary>
        /// Only stores its arguments and makes no session call. The contents restriction is applied
        /// later only when its Restriction member is not null; otherwise a default TableRestriction
        /// is used.
        /// </summary>
        public ValueExtractor2(ISession session, OID objectID, TPropertyTag containerTag, TableRestriction contentsRestriction)
        {
            _Session = session;
            _ObjectID = objectID;
            _ContainerTag = containerTag;
            _ContentsRestriction = contentsRestriction;
        }

        /// <summary>Полчучить значение атрибута</summary>
        /// <param name="categoriesUniqueNames">Имена категорий для поиска атрибута</param>
        /// <param name="attributeUniqueNames">Путь на атрибут</param>
        /// <param name="numbersInWords">флаги (Преобразовывать число в пропись)</param>
        /// <param name="customFormat">Формат элемента шаблона</param>
        /// <param name="insertCurrencySymbol"></param>
        /// <returns>значение атрибута</returns>
        public string GetValue(string[] categoriesUniqueNames, string[] attributeUniqueNames, bool numbersInWords, 
                                string customFormat, bool insertCurrencySymbol)
        {
            // An empty or null category list yields an empty string without touching the session,
            // because _GetValue needs at least one category to start the walk.
            string res = string.Empty;
            if (categoriesUniqueNames == null || categoriesUniqueNames.Length == 0)
            {
                return res;
            }
            AttributeDescription attrDescr;
            // Every path in _GetValue that stores a value also sets attrDescr, so the formatting
            // branches below can rely on it. When the category or attribute is not found,
            // attrDescr stays null and the value is the freshly constructed one.
            PropertyValue value = _GetValue(categoriesUniqueNames, attributeUniqueNames, _ObjectID, out attrDescr);
            if (value.Discriminator != DiscriminatorEmpty)
            {
                switch(value.Discriminator)
                {
                    case DiscriminatorOID:
                        // When the attribute is the object's own identifier tag, the OID is
                        // printed as its string representation. Any other single reference is
                        // shown as the referenced object's display name.
                        if (attrDescr != null && attrDescr.Tag.IsEquals(PropertyTags.ObjectOID))
                        {
                            res = value.GetoidVal().ToStringRepresentation();
                        }
                        else
                        {
                            res = _Session.ObjectDataManager.GetObjectDisplayName(value.GetoidVal());
                        }
                        break;
                    case DiscriminatorMVOID:
                        // Display names are fetched in one call and joined with "; ". Null, empty
                        // or whitespace names are skipped, so ["A", "", "B"] gives "A; B", and a
                        // null array leaves the result empty.
                        string[] objectReferences = _Session.ObjectDataManager.GetObjectDisplayNames(value.GetMVoidVal());
                        if (objectReferences != null)
                        {
                            for (int i = 0; i < objectReferences.Length; i++)
                            {
                                string s = objectReferences[i];
                                if (!String.IsNullOrWhiteSpace(s))
                                {
                                    if (res.Length > 0)
                                    {
                                        res += "; ";
                                    }
                                    res += s;
                                }
                            }
                        }
                        break;
                    default:
                        // All remaining value kinds, including plain numbers, strings, currency
                        // and booleans, are formatted by _ToString.
                        res = _ToString(attrDescr, value, numbersInWords, customFormat, insertCurrencySymbol);
                        break;
                }
            }
            return res;
        }

        /// <summary>
        /// Chooses the text form of a scalar value. With numbersInWords, integral and currency
        /// values are spelled out and anything else falls back to the standard formatter. Without
        /// it, the attribute's currency format wins over customFormat, then customFormat applies,
        /// then booleans use resource texts, and the rest go to the standard formatter.
        /// </summary>
        private string _ToString(AttributeDescription attribute, PropertyValue propValue, bool numbersInWords, string customFormat, 
                                    bool insertCurrencySymbol)
        {
            string strResult = string.Empty;
            if (numbersInWords)
            {
                ObjectProperty objectProperty = new ObjectProperty(attribute.Tag, propValue);
                switch(objectProperty.Value.Discriminator)
                {
                    case DiscriminatorShort: 
                        // All three integral kinds are spelled out with РодЧисло.Средний, the same
                        // setting in each case.
                        strResult = Formatters.СуммаПрописью.Число.Пропись((Int32)(objectProperty.Value.GetiVal()),
                                                            Formatters.СуммаПрописью.РодЧисло.Средний);
                        break;
                    case DiscriminatorLongLong: 
                        strResult = Formatters.СуммаПрописью.Число.Пропись(objectProperty.Value.GetliVal(),
                                                            Formatters.СуммаПрописью.РодЧисло.Средний);
                        break;
                    case DiscriminatorLong: 
                        strResult = Formatters.СуммаПрописью.Число.Пропись((Int32)(objectProperty.Value.GetlVal()),
                                                            Formatters.СуммаПрописью.РодЧисло.Средний);
                        break;
                    case DiscriminatorCurrency: 
                        // FromOACurrency divides the stored 64-bit value by 10000, so 123456789
                        // becomes 12345.6789, and rounding to two places makes it 12345.68 before
                        // it is spelled out.
                        decimal curValue = decimal.FromOACurrency(objectProperty.Value.GetcurVal());
                        curValue = decimal.Round(curValue, 2);

                        // The currency words depend on the symbol stored on the attribute, or on
                        // the current culture when no symbol is stored.
                        strResult = Formatters.СуммаПрописью.Сумма.Пропись(curValue, _GetFormatCurrency(attribute));
                        break;
                    default:
                        strResult = ObjectPropertyFormatter.ToString(objectProperty, (AttributeFormat)attribute.Format);
                        break;
                }
            }
            else
            {
                ObjectProperty objectProperty = new ObjectProperty(attribute.Tag, propValue);
                // Currency-format attributes ignore customFormat, because this check comes before
                // it.
                if (attribute.Format == AttributeFormatCurrency)
                {
                    // As above, a stored 123456789 becomes 12345.68 here.
                    decimal value = decimal.FromOACurrency(objectProperty.Value.GetcurVal());
                    value = decimal.Round(value, 2);

                    // The currency symbol is read from the attribute definition's own object
                    // (AttributeOID), not from the data object.
                    ObjectProperty[] properties = _Session.ObjectDataManager.GetProperties(attribute.AttributeOID, 
                                                                                new TPropertyTag[]{Attributes.CurrencySymbol.Tag});
                    // The symbol is appended with no space, for example "12345.68$". This needs
                    // both the insertCurrencySymbol flag and a first returned property carrying
                    // the CurrencySymbol tag; otherwise only the number is printed. The "0.00"
                    // pattern always gives two decimals, with the current culture's separator.
                    if (insertCurrencySymbol && properties != null && properties[0].PropertyTag.IsEquals(Attributes.CurrencySymbol.Tag))
                    {
                        strResult = string.Format("{0}{1}", string.Format("{0:0.00}", value), properties[0].Value.GetstrVal());
                    }
                    else
                    {
                        strResult = string.Format("{0:0.00}", value);
                    }
                }
                else if (!string.IsNullOrEmpty(customFormat))
                {
                    strResult = ObjectPropertyFormatter.ToString(objectProperty, customFormat, null,
                                                                                (AttributeFormat)attribute.Format);
                }
                else if (attribute.Format == AttributeFormatBoolean)
                {
                    // The true and false texts come from the resource manager under
                    // Resources.Culture, so they follow that culture rather than the attribute's
                    // format.
                    if (objectProperty.Value.GetbVal())
                    {
                        strResult = Resources.BooleanTextTrue;
                    }
                    else
                    {
                        strResult = Resources.BooleanTextFalse;
                    }
                }
                else
                {
                    strResult = ObjectPropertyFormatter.ToString(objectProperty, (AttributeFormat)attribute.Format);
                }
            }

            return strResult;
        }

        /// <summary>
        /// Picks the currency used for amounts in words. It starts from Доллары, then matches the
        /// first character of the trimmed stored symbol. When no symbol is stored, it matches the
        /// current culture name instead.
        /// </summary>
        private Formatters.СуммаПрописью.Валюта _GetFormatCurrency(AttributeDescription attribute)
        {
            Formatters.СуммаПрописью.Валюта format = Formatters.СуммаПрописью.Валюта.Доллары;
            ObjectProperty[] properties = _Session.ObjectDataManager.GetProperties(attribute.AttributeOID,
                                                                                        new TPropertyTag[] { Attributes.CurrencySymbol.Tag });
            string currencySymbol = string.Empty;
            if (properties != null && properties[0].PropertyTag.IsEquals(Attributes.CurrencySymbol.Tag))
            {
                currencySymbol = properties[0].Value.GetstrVal();
            }

            if (!string.IsNullOrWhiteSpace(currencySymbol))
            {
                currencySymbol = currencySymbol.Trim();
                // Only the first character is checked, so a ruble symbol written as "руб." matches
                // 'р'. A symbol made only of spaces is treated as no symbol.
                char symbol = currencySymbol[0];

                // An unmatched first character, such as '£', keeps the default Доллары.
                switch (symbol)
                {
                    case '$':
                        format = Formatters.СуммаПрописью.Валюта.Доллары;
                        break;
                    case '€':
                        format = Formatters.СуммаПрописью.Валюта.Евро;
                        break;
                    case '₴':
                        format = Formatters.СуммаПрописью.Валюта.Гривны;
                        break;
                    case 'р':
                        format = Formatters.СуммаПрописью.Валюта.Рубли;
                        break;
                }                
            }
            else
            {
                // Any culture other than the three listed, for example "de-DE", also keeps
                // Доллары.
                switch (Thread.CurrentThread.CurrentCulture.Name)
                {
                    case "en-US":
                        format = Formatters.СуммаПрописью.Валюта.Доллары;
                        break;
                    case "ru-RU":
                        format = Formatters.СуммаПрописью.Валюта.Рубли;
                        break;
                    case "uk-UA":
                        format = Formatters.СуммаПрописью.Валюта.Гривны;
                        break;
                }
            }
            return format;
        }

        public SortOrderSet? SortOrderInfo { get; set; }

        /// <summary>Получить значение из объекта</summary>
        /// <param name="categoriesUniqueName">Категории</param>
        /// <param name="attributeUniqueNames">Путь к нужному значению</param>
        /// <param name="objectOID">Идентификатор объекта</param>
        /// <param name="attrDescr">Описание атрибута</param>
        /// <returns>Значение атрибута</returns>
        private PropertyValue _GetValue(string[] categoriesUniqueName, string[] attributeUniqueNames, OID objectOID, out AttributeDescription attrDescr)
        {
            // Only the first category and the first attribute name are used at each level, and the
            // rest drive recursion. For categories ["Contract","Company"] and attributes
            // ["Customer","Name"], it finds "Customer" in "Contract". If that attribute is a
            // single reference, it repeats with ["Company"] and ["Name"] on the referenced object.
            PropertyValue value = new PropertyValue();
            attrDescr = null;

            if (categoriesUniqueName == null || categoriesUniqueName.Length == 0)
            {
                return value;
            }
            string strCategoryName = categoriesUniqueName[0];
            if (attributeUniqueNames == null || attributeUniqueNames.Length == 0)
            {
                return value;
            }
            string strAttributeName = attributeUniqueNames[0];

            /* Поиск нужной категории
             */
            OID[] categories = _Session.ObjectDataManager.CategoriesManager.FindCategories(new string[] { strCategoryName });
            if (categories == null || categories.Length == 0)
            {
                return value;
            }

            /* Получение описание категории
             */
            CategoryDescription[] categoryDescriptions = _Session.ObjectDataManager.CategoriesManager.GetCategoryDescriptions(new OID[] { categories[0] },
                                                                                                                CategoryDescription.Fields.Name,
                                                                                                                AttributeDescription.Fields.Name
                                                                                                                | AttributeDescription.Fields.Format
                                                                                                                | AttributeDescription.Fields.Tag,
                                                                                                                true);

            if (categoryDescriptions == null || categoryDescriptions.Length == 0
                || categoryDescriptions[0].Attributes == null || categoryDescriptions[0].Attributes.Length == 0)
            {
                return value;
            }

            /* Поиск нужного атрибута
             */
            AttributeDescription attribute = null;
            // Matching is an exact, case-sensitive comparison of Name, and the first matching
            // attribute wins.
            foreach (AttributeDescription attr in categoryDescriptions[0].Attributes)
            {
                if (attr.Name == strAttributeName)
                {
                    attribute = attr;
                    break;
                }
            }

            /* Поиск свойства объекта
             */
            if (attribute != null)
            {
                // A property counts as missing when the call returns null or when the first entry
                // carries a different tag than the one requested.
                ObjectProperty[] property = _Session.ObjectDataManager.GetProperties(objectOID, new TPropertyTag[] { attribute.Tag });
                if (property == null || !property[0].PropertyTag.IsEquals(attribute.Tag))
                {
                    // Отсутствующее логическое свойство считается равным false
                    if (attribute.Format == AttributeFormatBoolean)
                    {
                        attrDescr = attribute;
                        value.SetbVal(false);
                        return value;
                    }
                    // Если атрибутом контейнером является многозначный атрибут, то попытаться получить его значения через обжекто менеджер
                    if (attribute.Tag.Type == ptmvOID.ConstVal)
                    {
                        // When no children are found, the value is left as constructed and
                        // attrDescr stays null, so callers treat it like a failed lookup.
                        List<OID> resList = new List<OID>();
                        TableRestriction tableRestriction = new TableRestriction();
                        if (_ContentsRestriction.Restriction != null)
                        {
                            tableRestriction = _ContentsRestriction;
                        }

                        OID[] children = _Session.ObjectDataManager.GetChildren(new OID[] { objectOID },
                                                                                new TPropertyTag[] { attribute.Tag },
                                                                                tableRestriction);
                        if (children != null && children.Length > 0)
                        {
                            resList.AddRange(children);
                        }

                        if (resList.Count > 0)
                        {
                            attrDescr = attribute;
                            value.SetMVoidVal(resList.ToArray());
                        }
                    }

                    return value;
                }

                // When the stored property is the container attribute and a restriction is set,
                // the stored list is replaced by children fetched under that restriction. If that
                // fetch returns null, the unrestricted stored value is used.
                if (attribute.Tag.Type == ptmvOID.ConstVal && _ContainerTag.IsEquals(attribute.Tag) && _ContentsRestriction.Restriction != null)
                {
                    OID[] containerChildren = _Session.ObjectDataManager.GetChildren(new OID[] { objectOID },
                                                                                new TPropertyTag[] { _ContainerTag },
                                                                                _ContentsRestriction);
                    if (containerChildren != null)
                    {
                        attrDescr = attribute;
                        value.SetMVoidVal(containerChildren);
                        return value;
                    }
                }

                // attrDescr is set here for the non-recursive case. The recursive call below
                // overwrites it through its own out parameter.
                value = property[0].Value;
                attrDescr = attribute;

                /*  Определенный атрибут - ссылка на другой объект. 
                    Проделать действия для этого атрибута, что и для всех остальных
                */
                if (attribute.Tag.Type == ptOID.ConstVal
                    && attributeUniqueNames.Length > 1)
                {
                    // The category list may be shorter than the attribute path. With one category
                    // and two attribute names, the nested call gets an empty category array and
                    // returns an empty value. In that case the reference found at this level is
                    // not returned.
                    string[] strCategoriesUniqueNames = new string[categoriesUniqueName.Length - 1];
                    for (int i = 1; i < categoriesUniqueName.Length; i++)
                    {
                        strCategoriesUniqueNames[i - 1] = categoriesUniqueName[i];
                    }
                    string[] strAttributeUniqueNames = new string[attributeUniqueNames.Length - 1];
                    for (int i = 1; i < attributeUniqueNames.Length; i++)
                    {
                        strAttributeUniqueNames[i - 1] = attributeUniqueNames[i];
                    }

                    OID oidObject = property[0].Value.GetoidVal();

                    // The result is whatever the deeper step produces, so a missing property
                    // further down yields an empty value, not this reference.
                    return _GetValue(strCategoriesUniqueNames, strAttributeUniqueNames, oidObject, out attrDescr);
                }
            }

            // Reached when the attribute name was not found in the category, with attrDescr still
            // null, or after a plain, non-recursive read.
            return value;
        }
     
        /// <summary>Получить значения (множественный атрибут)</summary>
        /// <param name="categoriesUniqueNames">Категории</param>
        /// <param name="attributeUniqueNames">Путь к нужному значению</param>
        /// <returns>Значения</returns>
        public OID[] GetValueOIDs(string[] categoriesUniqueNames, string[] attributeUniqueNames)
        {
            // Returns null unless the resolved value is a multi-reference list. That list includes
            // the restricted children chosen in _GetValue.
            OID[] res = null;
            if (categoriesUniqueNames == null || categoriesUniqueNames.Length == 0)
            {
                return res;
            }
            AttributeDescription attrDescr;
            PropertyValue value = _GetValue(categoriesUniqueNames, attributeUniqueNames, _ObjectID, out attrDescr);
            if (value.Discriminator == DiscriminatorMVOID)
            {
                res = value.GetMVoidVal();
            }

            return res;
        }

        /// <summary>
        /// These values are compared with PropertyValue.Discriminator and
        /// AttributeDescription.Format to choose a branch.
        /// </summary>
        private const short DiscriminatorEmpty = 0;
        private const short DiscriminatorShort = 2;
        private const short DiscriminatorLong = 3;
        private const short DiscriminatorCurrency = 6;
        private const short DiscriminatorLongLong = 20;
        private const short DiscriminatorOID = 0x0F00;
        private const short DiscriminatorMVOID = 0x1F00;
        private const int AttributeFormatCurrency = 1009;
        private const int AttributeFormatBoolean = 1010;

        /// <summary>
        /// Set once in the constructor and shared by every lookup of this instance.
        /// </summary>
        private ISession _Session;
        private OID _ObjectID;
        private TPropertyTag _ContainerTag;
        private TableRestriction _ContentsRestriction;
    }
}
