using System;
using System.Xml.Serialization;

using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV
{

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public enum Sex
    {

        /// <remarks/>
        [XmlEnum("0")]
        Unspecified,

        /// <remarks/>
        [XmlEnum("1")]
        Female,

        /// <remarks/>
        [XmlEnum("2")]
        Male,
    }



    /// <remarks/>
    [System.SerializableAttribute()]
    public enum Collectivity
    {

        /// <remarks/>
        [XmlEnum("0")]
        No,

        /// <remarks/>
        [XmlEnum("1")]
        Yes,
    }
}
