/*
 * Builds a formatted registration number for a document from its numerator's Pattern property.
 * Format reads the pattern and creates a field-value finder bound to the document. FormatNumber
 * then finds each <keyword> in the pattern, looks up a value for it and substitutes the value back
 * in. NUMBER_VALUE takes the raw number, and other keywords are resolved through the finder. When
 * the pattern is missing or unreadable, or formatting produces an empty string, the plain number
 * is returned instead.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using DS;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using String = System.String;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using OID = DS.OID;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration
{
    public class Formatter : IDisposable
    {
        #region private fields
        /// <summary>
        /// Session supplied by the caller; Dispose only drops the reference.
        /// </summary>
        private SessionHolder _SSH;

        /// <summary>
        /// Assigned anew on every Format call that finds a usable pattern and read by
        /// _GetValuesByKeyWords, so FormatNumber depends on Format having set it first.
        /// </summary>
        private RegDocFieldValueFinder _RegDocFieldValueFinder;
        #endregion
        
        #region public
        public Formatter(SessionHolder session)
        {
            _SSH = session;
        }

        internal void ClearCache()
        {}

        public string Format(OID? numerator, OID documentOID, int number)
        {
            if (!numerator.HasValue) 
                throw new ArgumentNullException("numerator");

            if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsEmptyOrUnspecified(documentOID))
                throw new ArgumentNullException("documentOID");

            ObjectProperty[] propRegNumberFormat;
            // Reads only the Pattern tag. The result is used when it exists, is not an
            // exception-typed property and holds a non-empty string.
            propRegNumberFormat = _SSH.ObjectDataManager.GetProperties(numerator.Value, new TPropertyTag[] { Schema.NumeratorForDocumentsTypes.Attributes.Pattern.Tag });
            if ((propRegNumberFormat != null)
                && (propRegNumberFormat[0].PropertyTag.Type != (int)ObjectPropertyType.Exception)
                && (!String.IsNullOrEmpty(propRegNumberFormat[0].Value.GetstrVal())))
            {
                Dictionary<string, string> keyWordsAndValues = new Dictionary<string, string>();
                _RegDocFieldValueFinder = new RegDocFieldValueFinder(_SSH.Session, documentOID, keyWordsAndValues);

                string number_string = FormatNumber(propRegNumberFormat[0].Value.GetstrVal(), number);
                // An empty result, such as from a pattern with no keywords, falls through to the
                // plain number.
                if (!String.IsNullOrEmpty(number_string))
                    return number_string;
            }

            return number.ToString();
        }
        #endregion
        
        #region support
        //Определяет ключевые слова в строке и возвращает
        //отформатированный номер
        private string FormatNumber(string numberFormat, int number)
        {
            if (String.IsNullOrEmpty(numberFormat))
                throw new ArgumentNullException("numberFormat");

            string numberString = String.Empty;
            //1. Определить ключевые слова
            string[] keyWords = _FindKeyWords(numberFormat);

            //2. Получить значения ключей
            if (keyWords != null && keyWords.Length > 0)
            {
                // Example: pattern "<NUMBER_VALUE>-<X>" with number 15 gives keywords NUMBER_VALUE
                // and X and values "15" and whatever the finder returns for X, so the result is
                // "15-" followed by that value.
                string[] keyWordsValues = _GetValuesByKeyWords(keyWords, number);
                Dictionary<string, string> keyWordsAndValues = new Dictionary<string, string>();
                // Every keyword has a value: a lookup that throws gives an empty one, so the other
                // keywords are still replaced.
                if (keyWordsValues != null && keyWordsValues.Length == keyWords.Length)
                {
                    // A keyword that appears twice collapses into one entry; the replacement step
                    // still covers every occurrence.
                    for (int i = 0; i < keyWords.Length; i++)
                        keyWordsAndValues[keyWords[i]] = keyWordsValues[i];
                }

                //3. Форматировать номер                
                numberString = _InternalFormat(numberFormat, keyWordsAndValues);
            }

            return numberString;
        }

        private string[] _FindKeyWords(string numberFormat)
        {
            if (String.IsNullOrEmpty(numberFormat))
                throw new ArgumentNullException("numberFormat");

            List<string> keyWordsList = new List<string>();
            // Matches '<', then any run of characters other than '<', '|' and '>', then '>'. So
            // "<A|B>" is not taken as a keyword, and "<>" yields an empty one that is dropped
            // below.
            string regExText = "<[^<|>]*>";//получение всех ключей вида <... >
            MatchCollection matchKeyNames = Regex.Matches(numberFormat,
                                   regExText,
                                   RegexOptions.IgnoreCase);
            string keyWord;
            foreach (Match m in matchKeyNames)            
            {
                if (!String.IsNullOrEmpty(m.Value))
                {
                    // Strips the surrounding angle brackets.
                    keyWord = m.Value.Remove(0, 1);
                    keyWord = keyWord.Remove(keyWord.Length - 1, 1);
                    if(!String.IsNullOrEmpty(keyWord))
                        keyWordsList.Add(keyWord);
                }
            }
            return keyWordsList.ToArray();
        }

        private string[] _GetValuesByKeyWords(string[] keyWords, int number)
        {
            if (keyWords == null)
                throw new ArgumentNullException("keyWords");

            List<string> keyWordsValuesList = new List<string>();
            foreach (string keyWord in keyWords)
            {
                try
                {
                    // Case-sensitive comparison; only the exact spelling NUMBER_VALUE takes the
                    // number.
                    if (keyWord.Equals("NUMBER_VALUE"))
                    {
                        keyWordsValuesList.Add(number.ToString());
                        continue;
                    }
                    if (!String.IsNullOrEmpty(keyWord))
                    {
                        keyWordsValuesList.Add(_RegDocFieldValueFinder.GetValueByKeyWord(keyWord));
                    }
                }
                catch (Exception)
                {
                    keyWordsValuesList.Add(String.Empty);
                }
            }
            return keyWordsValuesList.ToArray();
        }

        private string _InternalFormat(string numberFormat, Dictionary<string, string> keyWordsAndValues)
        {
            if (String.IsNullOrEmpty(numberFormat))
                throw new ArgumentNullException("numberFormat");

            if (keyWordsAndValues == null)
                throw new ArgumentNullException("keyWordsAndValues");

            string keyForRemove;
            foreach (var keyValuePair in keyWordsAndValues)
            {
                // Rebuilds "<key>" and replaces every occurrence with its value, one keyword at a
                // time in dictionary order.
                keyForRemove = keyValuePair.Key.Insert(0, "<");
                keyForRemove = keyForRemove.Insert(keyForRemove.Length, ">");                
                numberFormat = numberFormat.Replace(keyForRemove, keyValuePair.Value);
            }

            return numberFormat;
        }

        #endregion

        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only the session reference is cleared.
                _SSH = null;
            }
        }

        #endregion

    }

}
