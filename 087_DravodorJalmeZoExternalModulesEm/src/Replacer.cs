/*
 * Fills [[Name]] macros in a text with attribute values of one object. ReplaceTextByMacros first
 * scans the text for macro names. _ReplaceTextByMacros then maps the object's category attributes
 * by name and replaces each macro with the formatted value from _GetValueByTagFromObjectOID. A
 * name with backslashes, such as [[Author\Name]], follows OID-typed attributes from object to
 * object by recursion, carrying the resolved prefix so the full macro can still be found in the
 * text. Unresolvable macros become empty, except reserved names at the top level, which stay;
 * without a category description the text is returned unchanged.
 */
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using DS;
using OID = DS.OID;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using System.Collections.Generic;
using System;
using System.Text;

namespace Dravodor.JalmeZo.ExternalModules.EmailNotifications
{
    public static class Replacer
    {
        /// <summary>
        /// Заменяет макросы в тексте
        /// </summary>
        /// <returns>Замененный текст</returns>
        public static string ReplaceTextByMacros(IObjectDataManager obj, string text, OID objectOID)
        {
            string[] parts;
            // text must not be null, because the scanner reads its Length.
            _ProccessMacros(text, out parts);
            // Without any macros the text is returned as given and no object data is read.
            if (parts != null && parts.Length > 0)
            {
                text = _ReplaceTextByMacros(obj, objectOID, text, parts, null);
            }
            return text;
        }

        /// <summary>
        /// Обрабатывает текст, считывая названия атрибутов из макросов
        /// </summary>
        /// <returns>Массив названий</returns>
        private static void _ProccessMacros(string str, out string[] parts)
        {
            List<string> localParts = new List<string>();
            int cursorPos = 0;
            while (cursorPos < str.Length)
            {
                // A macro opens with two adjacent '[' characters; a single '[' is plain text.
                if (str[cursorPos] == '[' && cursorPos + 1 < str.Length && str[cursorPos + 1] == '[')
                {
                    cursorPos += 2;
                    string part = string.Empty;
                    // Characters are collected until the first "]]"; if the text ends first, the
                    // partial name is dropped. For example, "Hi [[Name]]!" yields "Name", while
                    // "[[Name]" yields nothing.
                    for (int partCursorPos = cursorPos; partCursorPos < str.Length; partCursorPos++)
                    {
                        if (str[partCursorPos] == ']' && (str.Length > partCursorPos + 1 && str[partCursorPos + 1] == ']'))
                        {
                            // An empty macro "[[]]" adds no name.
                            if (string.IsNullOrEmpty(part))
                                break;

                            localParts.Add(part);
                            break;
                        }
                        part += str[partCursorPos].ToString();
                    }
                }
                cursorPos++;
            }
            parts = localParts.ToArray();
        }

        /// <summary>
        /// Заменяет макросы в тексте
        /// </summary>
        /// <returns>Замененный текст</returns>
        private static string _ReplaceTextByMacros(IObjectDataManager obj, OID objectOID, string replacedText, string[] uniqueNames, string parentUniqueName)
        {
            // Only the first returned description is used; without one, nothing in the text is
            // replaced at this level.
            CategoryDescription[] categoriesDesc = obj.CategoriesManager.GetObjectsCategoryDescription(new OID[]{ objectOID }, (CategoryDescription.Fields)479, (AttributeDescription.Fields)1535, true);
            if (categoriesDesc != null && categoriesDesc.Length > 0)
            {
                CategoryDescription categoryDesc = categoriesDesc[0];
                Dictionary<string, TPropertyTag> dictionaryTypes = new Dictionary<string, TPropertyTag>();
                if (categoryDesc != null && categoryDesc.Attributes != null)
                {
                    for(int i =0; i < categoryDesc.Attributes.Length; i++)
                    {
                        // If two attributes share a name, the tag of the first one is kept.
                        if (!dictionaryTypes.ContainsKey(categoryDesc.Attributes[i].Name))
                            dictionaryTypes[ categoryDesc.Attributes[i].Name ] = categoryDesc.Attributes[i].Tag;
                    }
                }
                for(int i = 0; i < uniqueNames.Length; i++)
                {
                    // Splitting on the backslash separates the first path step from the rest, so
                    // "Author\Name" gives ["Author", "Name"].
                    string[] names = uniqueNames[i].Split(new char[] { '\\' });
                    if (names.Length == 1)
                    {
                        string replacedValue = string.Empty;
                        string name = uniqueNames[i];
                        // Line breaks are removed only for the attribute lookup; the replacement
                        // below searches for the original macro text, so a macro broken across
                        // lines is still found.
                        name = name.Replace("\r", string.Empty);
                        name = name.Replace("\n", string.Empty);
                        // An unknown attribute leaves replacedValue empty, so the macro is erased
                        // rather than kept.
                        if (dictionaryTypes.ContainsKey(name))
                        {
                            replacedValue = _GetValueByTagFromObjectOID(obj, objectOID, dictionaryTypes[name]);
                        }
                        if (string.IsNullOrEmpty(parentUniqueName))
                        {
                            // Reserved names are left untouched only at the top level;
                            // String.Replace swaps every occurrence of the macro at once, so
                            // repeated macros need one pass.
                            if (!_ReservedNames.ContainsKey(name))
                                replacedText = replacedText.Replace(string.Format("[[{0}]]", uniqueNames[i]), replacedValue);
                        }
                        else
                        {
                            // Inside a recursion the macro in the text still carries the full
                            // path, so the parent prefix is put back: parent "Author" with name
                            // "Name" replaces "[[Author\Name]]".
                            replacedText = replacedText.Replace(string.Format(@"[[{0}\{1}]]", parentUniqueName, uniqueNames[i]), replacedValue);
                        }
                    }
                    else
                    {
                        string name = names[0];
                        name = name.Replace("\r", string.Empty);
                        name = name.Replace("\n", string.Empty);
                        if (dictionaryTypes.ContainsKey(name))
                        {
                            TPropertyTag tag = dictionaryTypes[name];
                            // Only an OID attribute, once TypeRemoveMUFlag strips its flag, can be
                            // followed to another object.
                            if (ApplicationServer.Converters.PropertyTag.TypeRemoveMUFlag(tag.Type) == DS.ptOID.ConstVal)
                            {
                                var property = obj.GetProperties(objectOID, new TPropertyTag[]{ tag });
                                if (property != null && property.Length > 0 && property[0].PropertyTag.IsEquals(tag))
                                {
                                    OID oid = property[0].Value.GetoidVal();
                                    string newParentUniqueName = string.Empty;
                                    // The prefix grows one step per level: "[[A\B\C]]" recurses
                                    // with prefix "A" and name "B\C", then with prefix "A\B" and
                                    // name "C", where the full macro is replaced.
                                    if (string.IsNullOrEmpty(parentUniqueName))
                                        newParentUniqueName = names[0];                                    
                                    else
                                        newParentUniqueName = string.Format(@"{0}\{1}", parentUniqueName, names[0]);
                                        StringBuilder newUniqueName = new StringBuilder();
                                    for (int j = 1; j < names.Length; j++)
                                    {
                                        if (newUniqueName.Length > 0)
                                            newUniqueName.Append("\\");
                                        newUniqueName.Append(names[j]);
                                    }
                                    // The recursion reads attributes of the referenced object, and
                                    // continue skips the erase step below once the reference has
                                    // been followed.
                                    replacedText = _ReplaceTextByMacros(obj, oid, replacedText, new string[] { newUniqueName.ToString() }, newParentUniqueName);
                                    continue;                                    
                                }
                            }
                        }
                        // When the first step is unknown, is not an OID, or has no value, the
                        // whole path macro is erased.
                        if (string.IsNullOrEmpty(parentUniqueName))
                        {
                            replacedText = replacedText.Replace(string.Format("[[{0}]]", uniqueNames[i]), string.Empty);
                        }
                        else
                        {
                            replacedText = replacedText.Replace(string.Format(@"[[{0}\{1}]]", parentUniqueName, uniqueNames[i]), string.Empty);
                        }
                    }
                }
            }
            return replacedText;
        }

        /// <summary>
        /// Получает значение атрибута по тегу
        /// </summary>
        private static string _GetValueByTagFromObjectOID(IObjectDataManager obj, OID objectOID, TPropertyTag tag)
        {
            // Empty is returned when the property is missing, differs from the requested tag, or
            // has a type not listed below.
            string result = string.Empty;
            var property = obj.GetProperties(objectOID, new TPropertyTag[] { tag });
            if (property != null && property.Length > 0 && property[0].PropertyTag.IsEquals(tag))
            {
                switch (ApplicationServer.Converters.PropertyTag.TypeRemoveMUFlag(tag.Type))
                {
                    case DS.ptBoolean.ConstVal:
                            // Booleans are shown as the localized yes or no text.
                            result = Resources.NoText;
                            if (property[0].Value.GetbVal())
                                result = Resources.YesText;
                        break;
                    case DS.ptCurrency.ConstVal:
                        // The OLE Automation currency value is an integer scaled by 10,000, so
                        // 12345 becomes 1.2345 before it is printed as a double.
                        double dblcurVal = decimal.ToDouble(decimal.FromOACurrency(property[0].Value.GetcurVal()));
                        result = dblcurVal.ToString();
                        break;
                    case DS.ptOID.ConstVal:
                        OID oidVal = property[0].Value.GetoidVal();
                        // An OID value is shown as the referenced object's display name, not as
                        // the identifier.
                        result = obj.GetObjectDisplayName(oidVal);
                        break;
                    case DS.ptDouble.ConstVal:
                        // Numbers are formatted with the current culture, so decimal separators
                        // follow the thread's settings.
                        result = property[0].Value.GetdblVal().ToString();
                        break;
                    case DS.ptI2.ConstVal:
                        result = property[0].Value.GetiVal().ToString();
                        break;
                    case DS.ptI8.ConstVal:
                        result = property[0].Value.GetliVal().ToString();
                        break;
                    case DS.ptLong.ConstVal:
                        result = property[0].Value.GetlVal().ToString();
                        break;
                    case DS.ptR4.ConstVal:
                        result = property[0].Value.GetfVal().ToString();
                        break;
                    case DS.ptString8.ConstVal:
                        result = property[0].Value.GetstrVal();
                        break;
                    case DS.ptTime.ConstVal:
                        // The time is a Windows file time, counted in 100-nanosecond steps from
                        // 1601 UTC, and is shown in local time with the current culture's default
                        // format.
                        var dateTimeVal = DateTime.FromFileTimeUtc(property[0].Value.GettVal()).ToLocalTime();
                        result = dateTimeVal.ToString();
                        break;
                    case DS.ptUnicodeString.ConstVal:
                        result = property[0].Value.GetwstrVal();
                        break;
                    default:
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// Имена зарезервированных атрибутов
        /// </summary>
        private static Dictionary<string, object> _ReservedNames = new Dictionary<string, object>() { { "TASK_TYPE", null }, { "AUTHOR_NAME", null },
                                                                                                    { "TASK_CONTENT", null }, { "LINK_ON_TASK", null },
                                                                                                    { "TERM", null }, { "FOLDER_NAME", null },
                                                                                                    { "LINKED_DOCUMENT_NAME", null } };
    }
}
