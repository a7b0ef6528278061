/*
 * Builds a field dataset for a document from the settings of its category. The category can opt
 * out through a universal-template flag, or by having no unique-field-name list, and the method
 * then returns null. Otherwise each listed field name is resolved to the category's attribute tag
 * and those properties are read from the document. Each value is turned into a display string. The
 * result holds one set containing one row of name-to-string entries, or is null when no listed
 * value is present.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Formatters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;



namespace Dravodor.JalmeZo.ExternalModules.EDI.Queue.Sender
{
    using DS;

    public class DatasetCreator: IDatasetCreator
    {
        private IObjectDataManager _Obj;

        public DatasetCreator(IObjectDataManager obj)
        {
            _Obj = obj ?? throw new ArgumentNullException(nameof(obj));
        }
        #region IDatasetCreator members

        public Dictionary<int, Dictionary<string, object>[]> CreateDataset(DS.OID documentID)
        {
            Dictionary<int, Dictionary<string, object>[]> result = new Dictionary<int, Dictionary<string, object>[]>();

            IManager catMan = _Obj.CategoriesManager;
            // A document with no category cannot be resolved, so the method throws with the
            // document's display name.
            DS.OID category = catMan.GetObjectCategory(documentID);

            if(category.IsEmptyOrUnspecified())
            {
                throw new JalmeZoException(
                    string.Format(Resource.DocumentCategoryNotReceivedErrorText, _Obj.GetObjectDisplayName(documentID)));
            }

            // Both settings are requested at once; the checks below assume that only the settings
            // actually present are returned, so their positions in the array vary.
            var categoryParams = _Obj.GetProperties(category,
                new DS.TPropertyTag[] {
                    Schema.DocumentTypeExtender.Attributes.UseUniversalTemplate.Tag,
                    Schema.DocumentTypeExtender.Attributes.UniqueFieldNames.Tag });

            // No settings at all throws an error that names the category.
            if (categoryParams == null || categoryParams.Length == 0)
            {
                throw new JalmeZoException(
                    string.Format(Resource.NotSpecifiedFieldsErrorText, _Obj.GetObjectDisplayName(category)));
            }

            bool useUniversalTemplate = false;
            // The flag is read only when the first returned property is the universal-template
            // tag; if that setting is absent the flag stays false.
            if(DS.TPropertyTagExtensions.IsEquals(categoryParams[0].PropertyTag, Schema.DocumentTypeExtender.Attributes.UseUniversalTemplate.Tag))
            {
                useUniversalTemplate = categoryParams[0].Value.GetbVal();
            }

            if (useUniversalTemplate) { return null; } // dataset не используем

            // When only one property is returned, the field names are looked for at index 0.
            int namesIndex = categoryParams.Length > 1 ? 1 : 0;
            // With both settings present the names are at index 1; with only one, for example just
            // the field-name list, index 0 is checked; if that entry is not the field-name list,
            // no dataset is built.
            if (!DS.TPropertyTagExtensions.IsEquals(categoryParams[namesIndex].PropertyTag, Schema.DocumentTypeExtender.Attributes.UniqueFieldNames.Tag))
            {
                return null; // dataset не используем
            }

            string[] uniqueFieldNames = categoryParams[namesIndex].Value.GetMVstrVal();

            var attrDescr = catMan.GetCategoriesAttributeDescriptions(new DS.OID[] { category },
                AttributeDescription.Fields.Name | AttributeDescription.Fields.Tag);

            if (attrDescr == null || attrDescr.Length == 0)
            {
                throw new JalmeZoException("EDI.CreateDataset.GetCategoriesAttributeDescriptions - attrDescr == null || attrDescr.Length == 0");
            }

            // Maps each category attribute name to its tag; a repeated name keeps the tag of its
            // last occurrence.
            Dictionary<string, DS.TPropertyTag> categoryAttrTags = new Dictionary<string, DS.TPropertyTag>();
            for (int i = 0; i < attrDescr.Length; i++)
            {
                categoryAttrTags[attrDescr[i].Name] = attrDescr[i].Tag;
            }

            Dictionary<string, DS.TPropertyTag> reqestedAttrTagMap = new Dictionary<string, DS.TPropertyTag>();
            // Every configured name must exist in the category, otherwise the method throws with
            // the field and document names; a name listed twice ends up as one map entry.
            for (int i = 0; i < uniqueFieldNames.Length; i++)
            {
                DS.TPropertyTag pt;
                if (categoryAttrTags.TryGetValue(uniqueFieldNames[i], out pt))
                {
                    reqestedAttrTagMap[uniqueFieldNames[i]] = pt;
                }
                else
                {
                    throw new JalmeZoException(String.Format(Resource.NotFieldInDocumentCategoryErrorText, uniqueFieldNames[i], _Obj.GetObjectDisplayName(documentID)));
                }
            }

            // The tags to read come from the map's values, one per distinct configured name.
            DS.TPropertyTag[] tags = Dravodor.TemplateLibrary.Sets.GetValueArray<string, DS.TPropertyTag>(reqestedAttrTagMap);

            DS.ObjectProperty[] values = _Obj.GetProperties(documentID, tags);
            // A document with none of the requested values gives null instead of an empty dataset.
            if (values == null || values.Length == 0)
            {
                return null;
            }

            Dictionary<string, object> ds = new Dictionary<string, object>();

            // Each requested name takes the first returned property with a matching tag; names
            // with no returned value are left out of the row.
            foreach (var attr in reqestedAttrTagMap)
            {
                for (int i = 0; i < values.Length; i++)
                {
                    if (DS.TPropertyTagExtensions.IsEquals(values[i].PropertyTag, attr.Value))
                    {
                        string strVal = string.Empty;
                        // A container tag holds a single linked object, so its display name is
                        // used as the value.
                        if(DS.TPropertyTagTypeExtensions.IsContainerTag(values[i].PropertyTag))
                        {
                            strVal = _Obj.GetObjectDisplayName(values[i].Value.GetoidVal());
                        }
                        else
                        {
                            if(values[i].PropertyTag.Type == 7936)
                            {
                                // массив слинкованных объектов, заполняем в строку
                                StringBuilder names = new StringBuilder();
                                // Display names are joined with "; ", for example two linked
                                // objects named A and B give "A; B"; an empty array gives an empty
                                // string.
                                string[] mvObjNames = _Obj.GetObjectDisplayNames(values[i].Value.GetMVoidVal());
                                for(int k = 0; k < mvObjNames.Length; k++)
                                {
                                    if(names.Length > 0)
                                    {
                                        names.Append("; ");
                                    }
                                    names.Append(mvObjNames[k]);
                                }
                                strVal = names.ToString();
                            }
                            else
                            {
                                // Every other property type goes through the standard property
                                // formatter.
                                strVal = ObjectPropertyFormatter.ToString(values[i]);
                            }
                        }

                        ds[attr.Key] = strVal;
                        break;
                    }
                }
            }
            // If no returned tag matched a requested name, null is returned as well.
            if (ds.Count == 0)
            {
                return null;
            }

            Dictionary<string, object>[] setDs = new Dictionary<string, object>[] { ds };
            result[0] = setDs; // порядковый № набора м.б. любым положительным числом

            return result;
        }

        #endregion
    }
}
