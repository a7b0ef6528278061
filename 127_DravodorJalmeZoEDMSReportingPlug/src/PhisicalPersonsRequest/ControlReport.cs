/*
 * ControlInformation holds one row of report text, with dates also kept as strings. ControlReport
 * gathers those rows in a list, keeps a report type caption, and supplies column header captions.
 * Most headers are read from Resource, while the execution-date and notes headers return fixed
 * text.
 */
using System;
using System.Collections.Generic;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.PhisicalPersonsRequest {
    public class ControlInformation {        
        
        public string NumberInfo {
            get;
            set;
        }

        /// <summary>
        /// Dates are plain strings, so the code that fills them decides their format.
        /// </summary>
        public string DateIncomingInfo {
            get;
            set;
        }

        public string ContentInfo {
            get;
            set;
        }

        public string ExecutorInfo {
            get;
            set;
        }

        public string AddressInfo {
            get;
            set;
        }

        public string FullNameInfo {
            get;
            set;
        }

        public string ConsiderationResultInfo {
            get;
            set;
        }

        public string DateExecutionInfo {
            get;
            set;
        }

        public string NotesInfo {
            get;
            set;
        }
    }

    public class ControlReport {
        List<ControlInformation> _ControlInformations;
        /// <summary>
        /// Starts as an empty string, so ReportTypeText is not null until a caller assigns null.
        /// </summary>
        string _ReportTypeText = String.Empty;

        public ControlReport() {
            // The list is created here, so ControlInformations starts empty rather than null.
            _ControlInformations = new List<ControlInformation>();
        }

        public List<ControlInformation> ControlInformations {
            get { return _ControlInformations; }
            // Assigning replaces the reference: the report then shares the caller's list, and
            // later changes to it show up here.
            set { _ControlInformations = value; }
        }

        public string HeaderNumber {
            get { return Resource.Header_Number; }
        }

        public string HeaderDateIncoming {
            get { return Resource.Header_DateIncoming; }
        }

        public string HeaderContent {
            get { return Resource.Header_Content; }
        }

        public string HeaderExecutor {
            get { return Resource.Header_Executor; }
        }

        public string HeaderConsiderationResult {
            get { return Resource.Header_ConsiderationResult; }
        }

        public string HeaderAddress {
            get { return Resource.Header_Address; }
        }

        public string HeaderFullName {
            get { return Resource.Header_FullName; }
        }

        public string HeaderDateExecution {
            // Unlike the headers above, this one and HeaderNotes return fixed English text that
            // does not come from Resource.
            get { return "Control"; }
        }

        public string HeaderNotes {
            get { return "Notes"; }
        }


        public string ReportTypeText {
            get { return _ReportTypeText; }
            set { _ReportTypeText = value; }
        }
    }
}
