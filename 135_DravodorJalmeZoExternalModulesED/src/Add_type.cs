using System;
using System.Xml.Serialization;

using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.SEV;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV
{
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public enum Add_type
    {
        /// <remarks/>
        [XmlEnum("0")]
        Additions,

        /// <remarks/>
        [XmlEnum("1")]
        InformationOrAnswers,

        /// <remarks/>
        [XmlEnum("2")]
        LinksToOtherDocuments,

        /// <remarks/>
        [XmlEnum("3")]
        LinksToOtherDocumentReplacement,

        /// <remarks/>
        [XmlEnum("4")]
        Something4,

        /// <remarks/>
        [XmlEnum("5")]
        Something5,
    }
}
