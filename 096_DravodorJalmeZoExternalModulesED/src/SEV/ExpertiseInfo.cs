/*
 * Serializable record of three expertise dates: sent, due and reported.
 */
using System;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV
{
    [Serializable]
    public class ExpertiseInfo
    {
        public DateTime SendDate { get; set; }
        public DateTime DueDate { get; set; }
        public DateTime ReportDate { get; set; }
    }
}
