/*
 * Carries the object and root that one partial selection container shows. Both are stored as text
 * for serialization, and typed ScriptIgnore properties convert them on access.
 */
namespace JalmeZo.Web.Dictionaries.Models.SelectObjectContianer
{
    using DS;
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using String = System.String;
    using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
    using System;
    using System.Web.Script.Serialization;

    public class SelectObjectContianerPartialInfo
    {
        public String ObjectOIDText { get; set; }
        
        [ScriptIgnore]
        public DS.OID ObjectOID
        {
            // Blank or whitespace text yields OID.Unspecified instead of being parsed. Any other
            // text goes to FromFormattedString.
            get { return string.IsNullOrWhiteSpace(this.ObjectOIDText) ? Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified : Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromFormattedString(this.ObjectOIDText); }
            set { this.ObjectOIDText = value.ToStringRepresentation(); }
        }

        public String RootInfoText { get; set; }

        [ScriptIgnore]
        public RootInfo RootInfo
        {
            // RootInfo is held as JSON. Blank text yields null, and each read deserializes a new
            // instance, so changes to the returned object are kept only if it is assigned back.
            get { return string.IsNullOrWhiteSpace(this.RootInfoText) ? null : new JavaScriptSerializer().Deserialize<RootInfo>(this.RootInfoText); }
            set { this.RootInfoText = new JavaScriptSerializer().Serialize(value); }
        }
    }
}
