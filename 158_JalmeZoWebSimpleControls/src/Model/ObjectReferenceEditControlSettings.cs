/*
 * Extends the field settings with what an object-reference editor needs. The dictionary OID and
 * the tags are kept as strings, which ObjectReferenceEditControlHelper converts, and hidden object
 * OIDs are kept as a string array behind a typed view.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using JalmeZo.Web.Extenders;
using System.Web.Script.Serialization;

namespace JalmeZo.Web.SimpleControls.Model
{
    public class ObjectReferenceEditControlSettings : SimpleControlSettings
    {

        public string DictionaryOID { get; set; }
        public string DictionaryContainerContentsTag { get; set; }
        public string DictionaryHierarchyContainerTag { get; set; }

        public bool SelectFirstIfValueEmpty { get; set; }
        public string Restriction { get; set; }

        public string[] HiddenOIDsText { get; set; }

        /// <summary>
        /// Each read converts the strings anew, and each write replaces the string array.
        /// ScriptIgnore keeps this property out of JavaScriptSerializer output, so only
        /// HiddenOIDsText is serialized.
        /// </summary>
        [ScriptIgnore]
        public DS.OID[] HiddenOIDs { get { return HiddenOIDsText.ToOIDs(); } set { HiddenOIDsText = Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToStrings(value); } } 

    }
}
