/*
 * Serializable description of a numerator by display name, identifier and pattern text, with no
 * checks on any value.
 */
using System;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration
{
    [Serializable]
    public class NumeratorInfo
    {
        public string Name { get; set; }
        public OID ID { get; set; }
        public string Pattern { get; set; }
    }
}
