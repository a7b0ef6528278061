using System;
using System.Xml.Serialization;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV
{

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public enum TaskExecutorResponsible
    {

        /// <remarks/>
        [XmlEnum("0")]
        NormalExecutor,

        /// <remarks/>
        [XmlEnum("1")]
        ResponsibleExecutor,

        /// <remarks/>
        [XmlEnum("2")]
        ForReview,
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public enum Task_copy
    {

        /// <remarks/>
        [XmlEnum("0")]
        FromThisOrganization,

        /// <remarks/>
        [XmlEnum("1")]
        CopyFromOtherOrganization,
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public enum Task_reg
    {

        /// <remarks/>
        [XmlEnum("0")]
        NotRegistered,

        /// <remarks/>
        [XmlEnum("1")]
        Registered,
    }
}
