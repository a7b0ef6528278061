/*
 * Holds one tree node's identifiers as strings and exposes typed views of them. Each typed
 * property parses its text field on every read and writes the string form back on set, so the text
 * fields are the only stored state. The ScriptIgnore marks keep the typed properties out of
 * JavaScriptSerializer output, so only the text forms are serialized.
 */
using System.Drawing;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel.Data;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Helpers;
using System.Web.Script.Serialization;
using System.Web.UI;

namespace JalmeZo.Web.Tree.Models.Tree
{
    public class TreeNodeSettings
    {
        #region Public properties

        public string ObjectOIDText { get; set; }

        [ScriptIgnore]
        public DS.OID ObjectOID
        {
            get
            {
                // Blank or whitespace-only text yields OID.Unspecified without parsing. The
                // hierarchy tag and category properties below follow the same rule, the tag
                // returning PropertyTag.Empty.
                if (string.IsNullOrWhiteSpace(ObjectOIDText))
                    return OID.Unspecified;

                return OID.FromFormattedString(ObjectOIDText);
            }
            set { ObjectOIDText = DS.OIDExtensions.ToStringRepresentation(value); }
        }

        public string HierarchyTagText { get; set; }

        [ScriptIgnore]
        public DS.TPropertyTag HierarchyTag
        {
            get
            {
                if (string.IsNullOrWhiteSpace(HierarchyTagText))
                    return PropertyTag.Empty;

                return PropertyTag.FromString(HierarchyTagText);
            }
            set { HierarchyTagText = DS.TPropertyTagExtensions.ToStringRepresentation(value); }
        }

        public string CategoryOIDText { get; set; }

        [ScriptIgnore]
        public DS.OID CategoryOID
        {
            get
            {
                if (string.IsNullOrWhiteSpace(CategoryOIDText))
                    return OID.Unspecified;

                return OID.FromFormattedString(CategoryOIDText);
            }
            set { CategoryOIDText = DS.OIDExtensions.ToStringRepresentation(value); }
        }

        public string DisplayName { get; set; }

        public int Size { get; set; }

        public Size ImageSize
        {
            get
            {
                // Size 0, the int default, means 16 and gives a 16x16 square; any other value,
                // such as 24, passes through unchanged and gives 24x24.
                var size1 = Size == 0 ? 16 : Size;
                return new Size(size1, size1);
            }
        }

        #endregion
    }
}
