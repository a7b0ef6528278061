/*
 * Turns a keyword into a display string for one registration document. A non-empty value in the
 * caller's dictionary wins; otherwise the keyword is taken as a category attribute name on the
 * document. Names may contain a separator that follows an object-reference attribute to the
 * referenced object, and they may do so repeatedly. A found property is converted to text by its
 * property type. Lookup and conversion errors are swallowed and give an empty string, so callers
 * get "" rather than an exception for anything missing.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using OID = DS.OID;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using DS;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Helpers
{
    public class RegDocFieldValueFinder
    {
        private IObjectDataManager _Obj;
        private OID _RegDocOID;
        /// <summary>
        /// The initializer is replaced in the constructor by the caller's dictionary, which may be
        /// null.
        /// </summary>
        private Dictionary<string, string> _CustomKeyWordsAndValues = new Dictionary<string, string>();
        /// <summary>
        /// Turned off when the supplied dictionary is null or empty, so that lookups go straight to
        /// the document properties.
        /// </summary>
        private bool _TryGetValueFromCustomCollection = true;

        public RegDocFieldValueFinder( IObjectDataManager obj, OID regDocOID, Dictionary<string, string> customKeyWordsAndValues )
        {
            _Obj = obj ?? throw new ArgumentNullException( "obj" );

            // Both the message and the parameter name of the exception are "regDocOID".
            if ( OIDExtensions.IsEmptyOrUnspecified( regDocOID ) )
            {
                throw new ArgumentException( "regDocOID", "regDocOID" );
            }

            if ( customKeyWordsAndValues == null || customKeyWordsAndValues.Count == 0 )
            {
                _TryGetValueFromCustomCollection = false;
            }

            _RegDocOID = regDocOID;
            // The caller's dictionary object itself is kept, so entries the caller adds or changes
            // later are seen by later lookups.
            _CustomKeyWordsAndValues = customKeyWordsAndValues;
        }

        /// <summary>
        /// Returns the custom value when there is one, otherwise the converted property value. An
        /// empty string means nothing usable was found. Only a null or empty keyword throws.
        /// </summary>
        public string GetValueByKeyWord( string keyWord )
        {
            if ( string.IsNullOrEmpty( keyWord ) )
            {
                throw new ArgumentNullException( "keyWord" );
            }
            string result = string.Empty;

            // A key that is present but maps to an empty value does not count as found, and lookup
            // falls through to the document properties.
            if ( _TryGetValueFromCustomCollection && _CustomKeyWordsAndValues != null && _CustomKeyWordsAndValues.TryGetValue( keyWord, out result ) )
            {
                if ( !string.IsNullOrEmpty( result ) )
                {
                    return result;
                }
            }
            
            // Reset because a failed TryGetValue leaves result null, and a found empty value would
            // otherwise be carried on; the method must return "" in both cases.
            result = string.Empty;
            var findedValue = _GetPropertyValueByUniqueName( _RegDocOID, keyWord );

            if ( findedValue.PropertyTag.Type != DS.ptError.ConstVal )
            {
                // Any exception while converting the value is caught, so the method then returns
                // whatever result held, normally "".
                try
                {
                    switch ( findedValue.PropertyTag.Type )
                    {
                        case DS.ptString8.ConstVal: result = findedValue.Value.GetstrVal(); break;
                        case DS.ptUnicodeString.ConstVal: result = findedValue.Value.GetwstrVal(); break;
                        case DS.ptTime.ConstVal:
                            {
                                // The time value is read as a Windows file time, in 100 ns ticks
                                // since 1601 UTC, and formatted with DateTime's default
                                // culture-dependent ToString.
                                DateTime dt = DateTime.FromFileTime( findedValue.Value.GettVal() );
                                dt = dt.ToLocalTime();
                                result = dt.ToString();
                                break;
                            }
                        // For this type the value is read as an OID, and the text returned is the
                        // referenced object's DisplayName; an empty reference or a failed read
                        // leaves "".
                        case 0x0F00:
                            {
                                OID refOID = findedValue.Value.GetoidVal();

                                if ( !ApplicationServer.Converters.OID.IsEmptyOrUnspecified( refOID ) )
                                {
                                    var objProps = _Obj.GetProperties( refOID, new TPropertyTag[] { ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName } );
                                    if ( objProps != null && objProps[ 0 ].PropertyTag.Type != DS.ptError.ConstVal )
                                    {
                                        result = objProps[ 0 ].Value.GetstrVal();
                                    }
                                }
                                break;
                            }
                        // Other types produce no text; the type code is written to the
                        // Registration trace source as an error and "" is returned.
                        default:
                            {
                                var errMessage = string.Format( "Not supported property type for numerator formatting: {0}", findedValue.PropertyTag.Type );
                                Dravodor.JalmeZo.ExternalModules.BusinessLogic.TraceSources.Registration.Instance.TraceError( errMessage );
                                break;
                            }
                    }
                }
                catch ( Exception )
                {
                }
            }
            return result;
        }

        /// <summary>
        /// Resolves a unique attribute name on objOID, splitting it at the first separator. The
        /// regex class matches '\', '|' and '/'. For example, "Author/DisplayName" gives index 6,
        /// so the method reads the "Author" attribute of objOID. If that attribute is an object
        /// reference, it recurses on the referenced object with "DisplayName". On any miss the
        /// method returns a default ObjectProperty.
        /// </summary>
        private ObjectProperty _GetPropertyValueByUniqueName( OID objOID, string uniqueName )
        {
            if ( ApplicationServer.Converters.OID.IsEmptyOrUnspecified( objOID ) )
            {
                throw new ArgumentException( "objOID", "objOID" );
            }
            if ( string.IsNullOrEmpty( uniqueName ) )
            {
                throw new ArgumentNullException( "uniqueName" );
            }

            ObjectProperty result = new ObjectProperty();

            int index = -1;
            string pattern = @"[\\|/]";//detect slash and backslash 
            var matches = Regex.Matches( uniqueName, pattern );
            if ( matches.Count > 0 )
            {
                index = matches[ 0 ].Index;
            }

            var categoryManager = _Obj.CategoriesManager;

            // A separator at position 0, as in "/Name", gives index 0, so the whole string,
            // separator included, goes to the plain lookup in the else branch.
            if ( index > 0 )
            {
                string firstPartOfUniqueName = uniqueName.Substring( 0, index );
                // The remainder can contain more separators, which the recursive call splits
                // again, one level per separator.
                uniqueName = uniqueName.Remove( 0, index + 1 );
                try
                {
                    var categoryUniqueNameProps = categoryManager.GetPropertyTags( 
                                                                                                categoryManager.GetObjectCategory( objOID ), 
                                                                                                new string[] { firstPartOfUniqueName }, 
                                                                                                true
                                                                                              );
                    if ( categoryUniqueNameProps != null && categoryUniqueNameProps[ 0 ].Type != DS.ptError.ConstVal )
                    {
                        var refProp = _Obj.GetProperties(objOID, new TPropertyTag[] { categoryUniqueNameProps[ 0 ]});
                        if ( refProp != null && refProp[ 0 ].PropertyTag.Type != DS.ptError.ConstVal )
                        {
                            // Only object-reference attributes are followed; a path through any
                            // other attribute type yields the default result.
                            if ( AttributeFormat.GetFormatByTagType(refProp[0].PropertyTag.Type) == ApplicationServer.ObjectDataManagment.Categories.AttributeFormat.ObjectReference )
                            {
                                OID refOID = refProp[ 0 ].Value.GetoidVal();
                                // An empty reference makes the recursive call throw
                                // ArgumentException, which the catch below swallows, leaving the
                                // default result.
                                result = _GetPropertyValueByUniqueName( refOID, uniqueName );
                            }
                        }
                    }
                }
                catch ( Exception )
                { }
            }
            else
            {
                // A name without a usable separator is looked up directly in the category of
                // objOID, and its property is returned as stored.
                try
                {
                    var categoryUniqueNameProps = categoryManager.GetPropertyTags( 
                                                                                                categoryManager.GetObjectCategory( objOID ), 
                                                                                                new string[] { uniqueName }, 
                                                                                                true
                                                                                              );
                    if ( categoryUniqueNameProps != null && categoryUniqueNameProps[ 0 ].Type != DS.ptError.ConstVal )
                    {
                        var refProp = _Obj.GetProperties( objOID, new TPropertyTag[] { categoryUniqueNameProps[ 0 ] } );
                        if ( refProp != null && refProp[ 0 ].PropertyTag.Type != DS.ptError.ConstVal )
                        {
                            result = refProp[ 0 ];
                        }
                    }
                }
                catch ( Exception )
                { }
            }
            return result;
        }
    }
}
