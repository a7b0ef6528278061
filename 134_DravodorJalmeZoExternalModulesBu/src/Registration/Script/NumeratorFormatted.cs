/*
 * Builds a formatted registration number from a pattern in which keywords appear in angle
 * brackets. The keyword NUMBER_VALUE becomes the counter value, and every other keyword is
 * resolved against the document through RegDocFieldValueFinder with an empty custom dictionary.
 * Keywords are found with a regex, resolved in order, and then replaced in the pattern. An empty
 * pattern returns the plain number, and so does any keyword whose resolution throws.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Helpers;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Script;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ApplicationServer.Scripting.ServerSide.Schema;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Script
{
    public class NumeratorFormatted : DisposableMarshalByRefObject, INumeratorFormatted
    {
        private string _FormattedNumber;
        public string FormattedNumber
        {
            get { return _FormattedNumber; }
            set { _FormattedNumber = value; }
        }

        /// <summary>
        /// Replaced on every FormatString call, so one instance keeps only the finder of its latest
        /// call, and concurrent calls on one instance share this field.
        /// </summary>
        private Helpers.RegDocFieldValueFinder _RegDocFieldValueFinder;

        /// <summary>
        /// Example: pattern "&lt;NUMBER_VALUE&gt;/&lt;DEPT&gt;" with number 42, where DEPT resolves
        /// to "ABC", gives "42/ABC". A keyword that resolves to nothing leaves an empty string in
        /// its place.
        /// </summary>
        public string FormatString( string pattern, DS.OID documentOID, int number, ISession session )
        {
            string result = string.Empty;
            
            if ( string.IsNullOrEmpty( pattern ) )
            {
                return number.ToString();
            }
            else
            {
                Dictionary<string, string> emptyDictionary = new Dictionary<string, string>();
                // The empty dictionary turns off the finder's custom lookup, so every keyword
                // other than NUMBER_VALUE is read from the document's properties.
                _RegDocFieldValueFinder = new RegDocFieldValueFinder( session.ObjectDataManager, documentOID, emptyDictionary );
                string[] keyKords = _FindKeyWords( pattern );
                List<string> searchedVaues = new List<string>();
                // One value is added per keyword in the same order. If a lookup throws, its value
                // is skipped, and the count check below then falls back to the plain number.
                foreach ( var Kord in keyKords )
                {
                    try
                    {
                        if ( Kord.Equals( "NUMBER_VALUE" ) )
                        { 
                            searchedVaues.Add( number.ToString() ); 
                        }
                        else
                        {
                            if ( !string.IsNullOrEmpty( Kord ) )
                            {
                                searchedVaues.Add( _RegDocFieldValueFinder.GetValueByKeyWord( Kord ) );
                            }
                        }
                    }
                    catch ( Exception )
                    {
                    }
                }

               Dictionary<string, string> keyWordsAndValues = new Dictionary<string, string>();
                // Values are paired with keywords by position. A keyword that appears twice is
                // stored once, its second value overwriting the first, and the replace step still
                // replaces both occurrences.
                if ( searchedVaues != null && searchedVaues.Count == keyKords.Length )
                {
                    for ( int i = 0; i < keyKords.Length; i++ )
                    {
                      keyWordsAndValues[ keyKords[ i ] ] = searchedVaues[ i ];
                    } 
                }
                else
                {
                    return number.ToString(); //will not format this reg number
                }
                
                return _InternalFormat( pattern, keyWordsAndValues );
            }
        }

        /// <summary>
        /// Extracts keyword names in pattern order. For example,
        /// "&lt;YEAR&gt;-&lt;NUMBER_VALUE&gt;" gives ["YEAR", "NUMBER_VALUE"]. A bracketed text
        /// containing '&lt;', '|' or '&gt;' is not matched, and "&lt;&gt;" yields an empty name
        /// that is dropped.
        /// </summary>
        private string[] _FindKeyWords( string numberFormat )
        {
            if ( string.IsNullOrEmpty( numberFormat ) )
            {
                throw new ArgumentNullException( "numberFormat" );
            }

            List<string> result = new List<string>();

            string pattern = @"<[^<|>]*>";
            var matches = Regex.Matches( numberFormat, pattern, RegexOptions.IgnoreCase );
            foreach ( Match match in matches )
            {
                if ( !string.IsNullOrEmpty( match.Value ) )
                {
                    // Strips the leading '<' and, on the next line, the trailing '>', which every
                    // match has.
                    var keyWord = match.Value.Remove( 0, 1 );
                    keyWord = keyWord.Remove( keyWord.Length - 1, 1 );
                    if ( !string.IsNullOrEmpty( keyWord ) )
                    {
                       result.Add( keyWord );
                    }
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// Rebuilds "&lt;key&gt;" for each pair and replaces all its occurrences with plain string
        /// replacement. A value that itself contains another "&lt;key&gt;" text may be replaced
        /// again, depending on the order in which the dictionary enumerates its pairs.
        /// </summary>
        private string _InternalFormat( string numberFormat, Dictionary<string, string> keyWordsAndValues )
        {
            foreach ( var pair in keyWordsAndValues )
            {
                string keyWordPattern = pair.Key.Insert( 0, "<" );
                keyWordPattern = keyWordPattern.Insert( keyWordPattern.Length, ">" );
                numberFormat = numberFormat.Replace( keyWordPattern, pair.Value );
            }
            return numberFormat;
        }
    }
}
