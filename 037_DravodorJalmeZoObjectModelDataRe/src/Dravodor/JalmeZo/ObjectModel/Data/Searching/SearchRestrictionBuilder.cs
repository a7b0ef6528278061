/*
 * Builds nested DS.TableRestriction trees for string searches over an attribute and, when given,
 * its sub-object container, and maps restriction objects to integer type codes.
 * BuildSubObjectRestriction ties the parts together: it picks a display property tag through
 * GetDispayPropertyTag and _FindDisplayAttribute, then hands the single formatted value and the
 * attribute's own tag to BuildStringRestriction. The class keeps no state, so its methods can be
 * called in any order.
 */
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchBuilder.Dom;

namespace Dravodor.JalmeZo.ObjectModel.Data.Searching
{

    /// <summary>
    /// Конструктор поискового выражения.
    /// </summary>
    public static class SearchRestrictionBuilder
    {
        #region Public  methods

        /// <summary>
        /// Puts one PropertyRestriction per trimmed value into res and, when the sub-container tag
        /// has Id 0, a ContentRestriction for the same value into subRes at the same index. values
        /// and each element must be non-null, since Length and Trim are called on them. The outer
        /// result has type 1, and its items depend on the sub-container tag: no tag gives [res]; Id
        /// 0 gives [res, a type-9 wrapper around a type-1 pair of res and subRes]; any other Id
        /// gives only [a type-9 wrapper around res].
        /// </summary>
        public static DS.TableRestriction BuildStringRestriction(string[] values, DS.TPropertyTag stringPropertyTag, DS.TPropertyTag? subContainerPropertyTag)
        {
            var res = new DS.TableRestriction();
            res.RestrictionType = 0;
            res.Restriction = new object[values.Length];

            var subRes = new DS.TableRestriction();
            subRes.RestrictionType = 0;
            subRes.Restriction = new object[values.Length];


            for (int i = 0; i < values.Length; ++i)
            {
                var value = values[i];
                value = value.Trim();
                // или ищем по прямому совпадению
                DS.PropertyRestriction valueRes = new DS.PropertyRestriction();
                valueRes.PropertyTag = stringPropertyTag;
                valueRes.relop = 6;
                valueRes.PropertyValue.PropertyTag = stringPropertyTag;
                valueRes.PropertyValue.Value.SetstrVal(value);
                ((object[])res.Restriction)[i] = valueRes;


                var proptag = subContainerPropertyTag;

                if (proptag.HasValue && proptag.Value.Id == 0)
                {
                    // если есть подобъект

                    var subPropRes = new DS.ContentRestriction();

                    subPropRes.PropertyTag.Type = 258;

                    subPropRes.PropertyValue.PropertyTag.Type = 30;

                    subPropRes.PropertyValue.Value.SetstrVal(value);

                    subPropRes.FuzzyLevel = 65537;

                    ((object[])subRes.Restriction)[i] = subPropRes;

                }
            }

            // When subContainerPropertyTag has no value, subRestriction gets neither a sub-object
            // tag nor an inner restriction, and the wrapper built from it is left out of the
            // result, which then holds only res.
            DS.SubRestriction subRestriction = new DS.SubRestriction();
            DS.TableRestriction resUnion = new DS.TableRestriction();
            // если подобъект определен
            if (subContainerPropertyTag.HasValue)
            {
                // устанавливаем атрибут подобъекта
                subRestriction.PropertyTagSubObject = subContainerPropertyTag.Value;

                // если подобъект системный, то единствнный вариант присоединить обе части рестрикшена
                // для обычного значения и значения подобъекта
                if (subContainerPropertyTag.Value.Id == 0)
                {

                    resUnion.RestrictionType = 1;
                    resUnion.Restriction = new object[2];
                    ((object[])resUnion.Restriction)[0] = res;
                    ((object[])resUnion.Restriction)[1] = subRes;
                    subRestriction.Restriction = resUnion;
                }
                else
                {
                    subRestriction.Restriction = res;
                }
            }

            // Type code 9 matches the code GetTableRestrictionType returns for a
            // DS.SubRestriction, the single item this wrapper holds.
            DS.TableRestriction subAll = new DS.TableRestriction();
            subAll.RestrictionType = 9;
            subAll.Restriction = new object[] { subRestriction };


            DS.TableRestriction restriction = new DS.TableRestriction();
            restriction.RestrictionType = 1;
            // для несистемного подобъекта возвращаем в идентичном диалоге поиск только по подобъектам
            if (subContainerPropertyTag.HasValue && subContainerPropertyTag.Value.Id != 0)
            {
                restriction.Restriction = new object[] { subAll };
            }
            else
            {
                restriction.Restriction = new object[subContainerPropertyTag.HasValue ? 2 : 1];
                ((object[])restriction.Restriction)[0] = res;

                if (subContainerPropertyTag.HasValue)
                    ((object[])restriction.Restriction)[1] = subAll;
            }

            return restriction;
        }

        /// <summary>
        /// Starts from PropertyTags.DisplayName and replaces it only with the display attribute of
        /// the containing category or, when there is none, of the view category. The view category
        /// is not consulted once a containing category exists, even if that category yields no
        /// usable tag.
        /// </summary>
        public static DS.TPropertyTag GetDispayPropertyTag(IAttributeDescriptionHolder attribute)
        {
            var displayAttributeTag = PropertyTags.DisplayName; // по умолчанию

            var container = attribute.ContainedCategory;

            if (container != null)
            {
                _FindDisplayAttribute(container, ref displayAttributeTag);
            }
            else
            {
                // пробуем отнаследоваться
                var inherited = attribute.ViewCategory;
                if (inherited != null)
                {
                    _FindDisplayAttribute(inherited, ref displayAttributeTag);
                }
            }
            return displayAttributeTag;
        }

        /// <summary>
        /// Overwrites the caller's tag only when the category has a display attribute whose tag
        /// type is 30 or 31; in every other case the value passed by ref stays unchanged.
        /// </summary>
        private static void _FindDisplayAttribute(ICategoryDescriptionHolder category, ref DS.TPropertyTag displayAttributeTag)
        {
            var displayAttrDescr = category.DisplayAttribute;
            // ищем название аттрибута
            if (displayAttrDescr != null
                &&
                (displayAttrDescr.Tag.Type == 30
                 ||
                 displayAttrDescr.Tag.Type == 31))
            {
                displayAttributeTag = displayAttrDescr.Tag;
            }
        }

        /// <summary>
        /// Returns 65535 for null and 0 for an object that matches none of the listed types. The
        /// checks use is in a fixed order, so an object matching several types gets the code of the
        /// first one it matches.
        /// </summary>
        public static int GetTableRestrictionType(object restriction)
        {
            if (restriction == null)
            {
                return 65535;
            }

            if (restriction is DS.ExistRestriction)
            {
                return 8;
            }

            if (restriction is DS.PropertyRestriction)
            {
                return 4;
            }

            if (restriction is DS.ContentRestriction)
            {
                return 3;
            }

            if (restriction is DS.CommentRestriction)
            {
                return 10;
            }

            if (restriction is DS.SubRestriction)
            {
                return 9;
            }

            if (restriction is DS.BitMaskRestriction)
            {
                return 6;
            }

            return 0;
        }

        /// <summary>
        /// The attribute's own tag is passed as the sub-container tag, so its Id decides the shape:
        /// Id 0 searches the display tag directly and the sub-object content, any other Id searches
        /// only through the sub-object wrapper.
        /// </summary>
        public static DS.TableRestriction BuildSubObjectRestriction(IAttributeDescriptionHolder attribute, string formattedValue)
        {
            DS.TPropertyTag displayPropertyTag = GetDispayPropertyTag(attribute);
            DS.TableRestriction valueRestriction = SearchRestrictionBuilder.BuildStringRestriction(new string[] { formattedValue }, displayPropertyTag, attribute.Tag);
            return valueRestriction;
        }
        #endregion
    }
}
