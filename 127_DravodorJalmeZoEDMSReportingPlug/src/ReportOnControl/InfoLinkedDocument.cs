/*
 * Holds the values the report control reads for one linked document. DateCreation stays
 * DateTime.MinValue when unset, and the report treats that as "no date".
 */
using System;
namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.ReportOnControl
{
    class InfoLinkedDocument
    {
        public String CategoryName
        {
            get;
            set;
        }

        public String PR_REGNUMBER
        {
            get;
            set;
        }

        public DateTime DateCreation
        {
            get;
            set;
        }

        public String Content
        {
            get;
            set;
        }

        public String Korrespondent
        {
            get;
            set;
        }


    }
}
