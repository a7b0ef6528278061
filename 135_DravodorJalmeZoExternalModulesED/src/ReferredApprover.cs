using System;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV
{
    /// <summary>
    /// Определяет исполнителя после которого должно быть отослано эл. сообщение
    /// </summary>
    [Serializable()]
    public class ReferredApprover
    {
        /// <summary>
        /// Идентификатор исполнителя
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string idnumber { get; set; }
    }
}
