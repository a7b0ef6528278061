/*
 * Holds one pending request to link an object into a container of a target object, plus the
 * polling state that DeferredAddLinksManager updates on each timer pass.
 */
using System;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.DeferredAddLinks
{
    class AdditionRecord
    {
        public AdditionRecord(OID objectOID, TPropertyTag containerTag, OID whereToPutObjectOID)
        {
            ObjectOID = objectOID;
            ContainerTag = containerTag;
            WhereToPutObjectOID = whereToPutObjectOID;
            AddTime = DateTime.Now;
        }
        public OID ObjectOID { get; private set; }
        public TPropertyTag ContainerTag { get; private set; }
        public OID WhereToPutObjectOID { get; private set; }
        public DateTime AddTime { get; set; }
        public DateTime LastPollTime { get; set; }
        /// <summary>
        /// MinValue means no cleanup deadline has been set yet.
        /// </summary>
        public DateTime TimeToCleaning { get; set; }
        public Int32 NumberOfPolls { get; set; }
    }
}
