/*
 * Serializable pair of a number and its formatted text, which this class does not keep in step.
 */
using System;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration
{
    [Serializable]
    public class ReservedNumberInfo
    {
        public int Number { get; set; }
        public string FormattedNumber { get; set; }
    }
}
