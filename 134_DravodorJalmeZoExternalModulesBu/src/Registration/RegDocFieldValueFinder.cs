/*
 * Resolves a keyword to a display string for one registration document. The caller's keyword
 * dictionary is tried first, and otherwise the document's own properties. A keyword that misses
 * the dictionary, or maps to an empty string, is treated as an attribute path whose segments are
 * separated by a backslash, a vertical bar or a slash; each segment but the last must name an
 * object-valued attribute, which is followed to the next object. The private resolver reports
 * success through _PropertyResolved, which GetValueByKeyWord clears before each lookup and checks
 * afterwards. Lookup failures yield an empty string rather than an exception.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration
{
    public class RegDocFieldValueFinder : IDisposable
    {
        private ISession _Session;
        private DS.OID _RegDocOID;
        /// <summary>
        /// The constructor replaces this initializer with the argument, which may be null. In that
        /// case _TryGetValueFromCustomCollection keeps the dictionary from being read.
        /// </summary>
        private Dictionary<string, string> _CustomKeyWordsAndValues = new Dictionary<string, string>();
        private bool _TryGetValueFromCustomCollection = true;
        /// <summary>
        /// Set only by the resolver when the last path segment yields a value, because the returned
        /// ObjectProperty alone cannot tell success from failure.
        /// </summary>
        private bool _PropertyResolved = false;

        public RegDocFieldValueFinder(ISession session, DS.OID regDocOID, Dictionary<string, string> customKeyWordsAndValues)
        {
            // session
            if (session == null)
                throw new ArgumentNullException("session");
            _Session = session;

            // document OID
            if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsEmptyOrUnspecified(regDocOID))
                throw new ArgumentException("invalid identifier regDocOID");

            // custom collection
            if (customKeyWordsAndValues == null || customKeyWordsAndValues.Count == 0)
            {
                // A null or empty dictionary turns the dictionary lookup off, so later calls never
                // read a null field.
                _TryGetValueFromCustomCollection = false;
            }

            // initialize numerator parameters
            _RegDocOID = regDocOID;
            _CustomKeyWordsAndValues = customKeyWordsAndValues;
        }

        public string GetValueByKeyWord(string keyWord)
        {
            if (string.IsNullOrEmpty(keyWord))
                throw new ArgumentNullException("keyWord");

            string value = string.Empty;

            // try get value from custom collection
            if (!_TryGetValueFromCustomCollection || !_CustomKeyWordsAndValues.TryGetValue(keyWord, out value) || string.IsNullOrEmpty(value))
            {
               // TryGetValue sets value to null on a miss, so it is reset before the property path
               // is tried.
               value = string.Empty;
               // Cleared before each lookup because the resolver only ever sets it to true.
               _PropertyResolved = false;
               DS.ObjectProperty propVal = _GetPropertyValueByUniqueName(_RegDocOID, keyWord);
               // An error tag, or a path that cannot be resolved, leaves the value
               // empty.
               if (_PropertyResolved && propVal.PropertyTag.Type != (int)ClientApi.PropertyTypes.PtErrorCode)
               {
                   // Any exception while reading the value is swallowed, and the value held at
                   // that point is returned, normally the empty string.
                   try
                   {
                       // Only the four types below produce text. Any other type is traced and the
                       // value stays empty.
                       switch (propVal.PropertyTag.Type)
                       {
                           case (int)ClientApi.PropertyTypes.PtString8:
                               value = propVal.Value.GetstrVal();

                               break;
                           case (int)ClientApi.PropertyTypes.PtUnicode:
                               value = propVal.Value.GetwstrVal();
                               break;
                           case (int)ClientApi.PropertyTypes.PtSysTime:
                               // The stored value is a Windows file time. FromFileTime yields
                               // local time, and ToString formats it with the current culture.
                               DateTime date = DateTime.FromFileTime(propVal.Value.GettVal());
                               value = date.ToLocalTime().ToString();
                               break;
                           case (int)ClientApi.PropertyTypes.PtObject:
                               // An object reference is shown as the referenced object's
                               // DisplayName. An empty or unspecified reference, or an error
                               // result for the name, leaves the value empty.
                               DS.OID oidVal = propVal.Value.GetoidVal();
                               if (!Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsEmptyOrUnspecified(oidVal))
                               {
                                   ObjectProperty[] displayName = _Session.ObjectDataManager.GetProperties(oidVal, new TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName });
                                   if (displayName != null && displayName[0].PropertyTag.Type != (int)ClientApi.PropertyTypes.PtErrorCode)
                                   {
                                       value = displayName[0].Value.GetstrVal();
                                   }
                               }
                               break;
                           default:
                               string message = string.Format("Not supported property type for numerator formatting: {0}", propVal.PropertyTag.Type);
                               TraceSources.Registration.Instance.TraceError(message);
                               break;
                       }
                   }
                   catch (Exception) { }
               }
            }
            return value;
        }

        /// <summary>
        /// Walks the path recursively. For example, "Author/Department/Name" reads the
        /// object-valued attribute Author on objOID, then resolves "Department/Name" on the object
        /// it points to, and finally reads Name there. Only that last read sets _PropertyResolved;
        /// otherwise a default ObjectProperty is returned.
        /// </summary>
        private DS.ObjectProperty _GetPropertyValueByUniqueName(DS.OID objOID, string uniqueName)
        {
            if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsEmptyOrUnspecified(objOID))
                throw new ArgumentNullException("objOID");
            if (string.IsNullOrEmpty(uniqueName))
                throw new ArgumentNullException("uniqueName");

            DS.ObjectProperty propVal = new ObjectProperty();

            // get next attribute name
            int indexNextName = -1;
            string patternNextName = @"[\\|/]";
            MatchCollection matchNext = Regex.Matches(uniqueName, patternNextName);
            if (matchNext.Count > 0)
            {
                // Only the first separator splits; the rest stays in the remainder for the
                // recursive call.
                indexNextName = matchNext[0].Index;
            }

            // parse
            if (indexNextName > 0)
            {
                // Reached only for a separator after the first character. With a separator at
                // index 0, the else branch looks up the whole string, separator included, as one
                // name.
                string nextAttributeName = uniqueName.Substring(0, indexNextName);

                // remove from uniqueName nextName
                uniqueName = uniqueName.Remove(0, indexNextName + 1);

                // If the remainder is empty because of a trailing separator, or the linked OID is
                // empty, the recursive call throws ArgumentNullException. This try block swallows
                // it, leaving the path unresolved.
                try
                {
                    // get child attribute
                    TPropertyTag[] chPropTags;

                    // The attribute name is mapped to a tag through the object's category. Only
                    // the first returned tag is used, and an error-typed tag ends the walk.
                    chPropTags = _Session.ObjectDataManager.CategoriesManager.GetPropertyTags(_Session.ObjectDataManager.CategoriesManager.GetObjectCategory(objOID), new string[] { nextAttributeName }, true);
                    if (chPropTags != null && chPropTags[0].Type != (int)ClientApi.PropertyTypes.PtErrorCode)
                    {
                        ObjectProperty[] chObjPropVals;
                        chObjPropVals = _Session.ObjectDataManager.GetProperties(objOID, new TPropertyTag[] { chPropTags[0] });
                        if (chObjPropVals != null && chObjPropVals[0].PropertyTag.Type != (int)ClientApi.PropertyTypes.PtErrorCode)
                        {
                            // Only object-format attributes are followed. Any other type at an
                            // intermediate segment leaves the path unresolved.
                            if (AttributeFormat.GetFormatByTagType(chObjPropVals[0].PropertyTag.Type) == ClientApi.AttributeFormats.AfObject)
                            {
                                DS.OID objOIDval = chObjPropVals[0].Value.GetoidVal();
                                propVal = _GetPropertyValueByUniqueName(objOIDval, uniqueName);
                            }
                        }
                    }
                }
                catch (Exception) { }
            }
            else
            {
                try
                {
                    // get property value
                    TPropertyTag[] chPropTags;
                    // Final segment: the same name-to-tag lookup as above, but here the value
                    // itself is returned.
                    chPropTags = _Session.ObjectDataManager.CategoriesManager.GetPropertyTags(_Session.ObjectDataManager.CategoriesManager.GetObjectCategory(objOID), new string[]{ uniqueName }, true);
                    if (chPropTags != null && chPropTags[0].Type != (int)ClientApi.PropertyTypes.PtErrorCode)
                    {
                        ObjectProperty[] chObjPropVals = _Session.ObjectDataManager.GetProperties(objOID, new TPropertyTag[] { chPropTags[0] });
                        if (chObjPropVals != null && chObjPropVals[0].PropertyTag.Type != (int)ClientApi.PropertyTypes.PtErrorCode)
                        {
                            propVal = chObjPropVals[0];
                            _PropertyResolved = true;
                        }
                    }
                }
                catch (Exception) { }
            }
            return propVal;
        }

        /// <summary>
        /// Releases only the reference. The session belongs to the caller and is not disposed here.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Virtual so derived classes can release their own members. The only call in this class
        /// passes true.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this._Session = null;
            }
        }
    }
}
