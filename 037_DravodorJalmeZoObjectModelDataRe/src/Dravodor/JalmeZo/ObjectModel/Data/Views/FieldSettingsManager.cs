/*
 * Round-trips a list of field settings through XML with XmlSerializer, keeping a default column
 * scheme as the first element of the serialized array. Save writes the current default scheme,
 * then one entry for each setting that passes its checks. Load reads the array back and takes
 * element 0 as the new default scheme. It then gives each remaining entry an attribute, either
 * from a category found through the session or built from the entry's own hexadecimal type and id.
 * The root element and the default scheme are instance state shared between calls, so a Save after
 * a Load writes the scheme that was loaded.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettingsEx;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using FieldSettingsEx = Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettingsEx;

namespace Dravodor.JalmeZo.ObjectModel.Data.Views
{
    /// <summary>
    /// Manager for load/save FieldSettings from/to xml stream.
    /// </summary>
    public class FieldSettingsManager : IFieldSettingsManager
    {
        #region Private vars


        /// <summary>
        /// We need to data source to find category for exists attribute, or return null if it is not exists. 
        /// Example:
        /// Inkoming document type card is abstract, then there is category with
        /// attributes for Registration field. Concrete implemented
        /// card contain specific fields, it reference to template attribute.
        /// For example if we load field settings from file in second template (
        /// counters) this templates aren't compatible
        /// so we must not pass anything.
        /// </summary>
        private IJalmeZoSession _Session;

        /// <summary>
        /// Root element simple from loading.
        /// </summary>
        private RootElementEx _RootElement = new RootElementEx();

        /// <summary>
        /// Default scheme from loading.
        /// </summary>
        private FieldSettingsEx.FieldAttributes _DefaultScheme = new DefaultColumnScheme();

        #endregion

        /// <summary>
        /// The session is stored and read only by _SetAttributes, which looks up categories through
        /// its CategoriesManager.
        /// </summary>
        public FieldSettingsManager(IJalmeZoSession session)
        {
            _Session = session;
        }

        public void Save(IFieldSettings[] fieldSettingsCollection, Stream saveStream)
        {
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(RootElementEx));
            // The array has one slot more than the input: slot 0 holds the default scheme and
            // input item i goes to slot i + 1. For three settings the length is 4; rejected items
            // leave their slot null, and Load skips null slots.
            _RootElement.childElement.childElementArray = new FieldSettingsEx.FieldAttributes[fieldSettingsCollection.Length + 1];

            if (_DefaultScheme != null)
            {
                _RootElement.childElement.childElementArray[0] = _DefaultScheme;
            }
            else
            {
                // _DefaultScheme starts as a DefaultColumnScheme and Load throws instead of
                // storing null, so this branch is reached only if that rule is broken; nothing is
                // written to the stream then.
                throw new Exception(Resource.FailDefaultScheme);
            }
            for (int i = 1; i <= fieldSettingsCollection.Length; i++)
            {
                if (
                    fieldSettingsCollection[i - 1] != null
                    && fieldSettingsCollection[i - 1].Attribute != null
                    && PropertyTag.IsValid(fieldSettingsCollection[i - 1].Attribute.Tag)
                    )
                {
                    _RootElement.childElement.childElementArray[i] = new FieldSettingsEx.FieldAttributes(fieldSettingsCollection[i - 1]);
                }
            }
            xmlSerializer.Serialize(saveStream, _RootElement);
        }

        public IFieldSettings[] Load(Stream loadStream)
        {
            List<IFieldSettings> fieldSettingsList = new List<IFieldSettings>();

            XmlSerializer xmlSerializer = new XmlSerializer(typeof(RootElementEx));
            // Rewinding requires a seekable stream, and a stream just filled by Save can be read
            // from its start without the caller resetting it.
            loadStream.Position = 0;
            // DTD processing is ignored and no XmlResolver is set, so the reader does not resolve
            // external entities while parsing.
            _RootElement = (RootElementEx)xmlSerializer.Deserialize(XmlReader.Create(loadStream, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null }));

            // Get default attributs
            _DefaultScheme = _RootElement.childElement.childElementArray[0];
            // A missing default scheme fails the whole load with an exception rather than
            // returning a partial list.
            if (_DefaultScheme == null)
                throw new Exception(Resource.FailDefaultScheme);

            // Get settings from xml.
            for (int i = 1; i < _RootElement.childElement.childElementArray.Length; i++)
            {
                if (_RootElement.childElement.childElementArray[i] != null)
                    fieldSettingsList.Add(_RootElement.childElement.childElementArray[i]);                
            }

            // After this call every loaded item has an Attribute assigned, so the filter below
            // keeps or drops items only by the validity of that attribute's tag.
            _SetAttributes(fieldSettingsList);

            // Add settings with filled attributes
            List<IFieldSettings> resultList = new List<IFieldSettings>();
            int j = 0;
            for (int i = 0; i < fieldSettingsList.Count; i++)
            {

                if (fieldSettingsList[i].Attribute != null && PropertyTag.IsValid(fieldSettingsList[i].Attribute.Tag))
                {
                    resultList.Add(fieldSettingsList[i]);
                    // Display indexes are renumbered densely in kept order: if three items load
                    // and the middle one is dropped, the survivors get 0 and 1.
                    resultList[j].DisplayIndex = j;
                    j++;
                }
            }

            // The loaded entries are released here; _DefaultScheme keeps the loaded scheme, and
            // the next Save allocates a fresh array.
            _RootElement.childElement.childElementArray = null;
            return resultList.ToArray();
        }
        
        /// <summary>
        /// Sets the attributes.
        /// </summary>
        /// <param name="collectionLoadInto"> The collection to load into.</param>
        private void _SetAttributes(IList<IFieldSettings> collectionLoadInto)
        {
            for (int i = 0; i < collectionLoadInto.Count; i++)
            {
                // Items come only from the deserialized FieldAttributes array, so this cast holds
                // for Load; any other IFieldSettings implementation would throw
                // InvalidCastException.
                FieldSettingsEx.FieldAttributes curItem = (FieldSettingsEx.FieldAttributes)collectionLoadInto[i];
                // Only KindType 1 entries are looked up in a category. Their Kind holds a category
                // part and an attribute name joined by "#:#", and the category part is two pieces
                // joined by ':'. For example, "Cat:Registration#:#Number" gives category
                // "Registration" and attribute "Number".
                if (curItem.KindType == 1 && !string.IsNullOrEmpty(curItem.Kind))
                {
                    // Empty pieces are removed, so a leading or trailing separator does not count
                    // toward the two required parts.
                    string[] attributeValueSplitted = curItem.Kind.Split(new string[] { "#:#" }, StringSplitOptions.RemoveEmptyEntries);
                    if (attributeValueSplitted == null || attributeValueSplitted.Length != 2 || string.IsNullOrEmpty(attributeValueSplitted[0]) || string.IsNullOrEmpty(attributeValueSplitted[1]))
                    {
                        _SetNullAttribute(curItem);
                        continue;
                    }
                    string[] categoryValueSplitted = attributeValueSplitted[0].Split(new char[] { ':' });
                    // A category part with more than one ':' gives more than two pieces and falls
                    // back like any other malformed value.
                    if (categoryValueSplitted.Length != 2)
                    {
                        _SetNullAttribute(curItem);
                        continue;
                    }
                    string categoryName = categoryValueSplitted[1];
                    string atrName = attributeValueSplitted[1];

                    // Only the first category returned is used, even if the lookup finds several.
                    ICategoryDescriptionHolder[] categoryPool = _Session.CategoriesManager.FindCategories(new string[] { categoryName });
                    if (categoryPool.Length == 0 || categoryPool[0] == null)
                    {
                        _SetNullAttribute(curItem);
                        continue;
                    }
                    if (categoryPool[0][atrName] != null)
                    {
                        curItem.Attribute = categoryPool[0][atrName];
                    }
                    else
                    {
                        _SetNullAttribute(curItem);
                    }
                    continue;
                }

                // Every other KindType, 0 included, gets a standalone attribute built from Type
                // and Kind.
                if (curItem.KindType == 0)
                {
                    _SetNullAttribute(curItem);
                    continue;
                }
                else
                {
                    _SetNullAttribute(curItem);
                    continue;
                }
            }
        }
        /// <summary>
        /// Sets the attribute as DS attribute.
        /// </summary>
        /// <param name="curItem">The cur attribut item.</param>
        /// <returns>True if success; otherwise False.</returns>
        private bool _SetNullAttribute(FieldSettingsEx.FieldAttributes curItem)
        {
            short type = 0;
            short attributeId = 0;
            AttributeDescriptionHolderSimple descriptionHolder;

            try
            {
                // Type is parsed as hexadecimal and its low 16 bits are kept. "1F" gives 31, while
                // "FFFFFFFF" parses to -1, masks to 65535 and becomes -1 as a short.
                type = (short)(Convert.ToInt32(curItem.Type, 16) & 0xFFFF);
                attributeId = _ExtractAttibuteId(curItem);
                // An id of 0 means Kind was empty or not a hexadecimal number, and the method
                // reports false.
                if (attributeId == 0)
                    return false;
            }
            catch (FormatException)
            {
                return false;
            }
            catch (ArgumentException)
            {
                return false;
            }
            catch (OverflowException)
            {
                return false;
            }
            finally
            {
                // The finally block runs on every path, so curItem.Attribute is replaced even when
                // false is returned. Type and id then keep whatever was parsed before the exit, or
                // 0.
                descriptionHolder = new Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettingsEx.AttributeDescriptionHolderSimple(curItem.DisplayLabel, new DS.TPropertyTag(type, attributeId));
                curItem.Attribute = descriptionHolder;
                
            }

            return true;
        }

        /// <summary>
        /// Extracts the attibute id.
        /// </summary>
        /// <param name="curItem">The cur item.</param>
        /// <returns>Attribute tag as short.</returns>
        private static short _ExtractAttibuteId(FieldSettingsEx.FieldAttributes curItem)
        {
            if (string.IsNullOrEmpty(curItem.Kind))
            {
                return 0;
            }
            // "0x001A" becomes "001A" and parses to 26. A category-style Kind such as
            // "Cat:Registration#:#Number" does not parse as hex and yields 0.
            string attibuteString = curItem.Kind.Trim();
            if (attibuteString.StartsWith("0x", StringComparison.Ordinal))
            {
                // The prefix is stripped because hexadecimal number parsing does not accept "0x".
                attibuteString = attibuteString.Substring(2);
            }
            short result = 0;
            if (short.TryParse(attibuteString, NumberStyles.HexNumber, NumberFormatInfo.CurrentInfo, out result))
            {
                return result;
            }
            return 0;
        }
    }
}
