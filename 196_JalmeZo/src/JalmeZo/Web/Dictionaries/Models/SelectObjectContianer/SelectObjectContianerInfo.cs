/*
 * Models the settings of an object-selection dialog in a form that JavaScriptSerializer can send
 * to and read back from the page. OID arrays are stored as string arrays. Typed OID properties
 * convert on each access and carry ScriptIgnore, so only the text forms are serialized.
 */
namespace JalmeZo.Web.Dictionaries.Models.SelectObjectContianer
{
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using String = System.String;
    using JalmeZo.Web.Extenders;
    using System;

    public class SelectObjectContianerInfo
    {
        public String ObjectSelectDisplayName { get; set; }
        public RootInfo[] Roots { get; set; }
        public String[] SelectedObjectsOIDsText { get; set; }

        [System.Web.Script.Serialization.ScriptIgnore]
        public DS.OID[] SelectedObjectsOIDs
        {
            // Reading converts the stored strings again each time. Assigning replaces the whole
            // text array with the string forms of the given OIDs.
            get { return this.SelectedObjectsOIDsText.ToOIDs(); }
            set { this.SelectedObjectsOIDsText = OID.ToStrings(value); }
        }

        public bool MultiSelect { get; set; }
        public string Restriction { get; set; }
        /// <summary>
        /// HiddenOIDsText follows the same pattern: the text form is serialized, and HiddenOIDs is
        /// a typed view over it.
        /// </summary>
        public String[] HiddenOIDsText { get; set; }

        [System.Web.Script.Serialization.ScriptIgnore]
        public DS.OID[] HiddenOIDs
        {
            get
            {
                return this.HiddenOIDsText.ToOIDs();
            }
            set
            {
                this.HiddenOIDsText = OID.ToStrings(value);
            }
        }

        public bool DisableTreeContextMenu { get; set; }
        public bool HideTree { get; set; }
        public bool HideHeader { get; set; }
        public String Prefix { get; set; }
        public Int32 IconSize { get; set; }
    }
}
