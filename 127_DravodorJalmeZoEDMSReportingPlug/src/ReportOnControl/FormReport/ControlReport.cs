/*
 * Describes a whole control report: a fixed set of localized column captions and header parts,
 * plus the list of ControlInformation rows under them. Each caption property has the same name as
 * the ControlInformation cell it heads, so a caption and its cells can be matched by name.
 */
using System.Collections.Generic;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.ReportOnControl.FormReport {
    public class ControlReport {
        /// <summary>
        /// Starts with an empty row list so rows can be appended right after construction; the
        /// public setter can still replace the list, including with null.
        /// </summary>
        public ControlReport() {
            ControlInformations = new List<ControlInformation>();
        }

        /// <summary>
        /// Read from the resource class on every get, so the text follows the resource culture in
        /// effect at that moment.
        /// </summary>
        public string HeaderBegin {
            get {
                return Resource.HeaderBegin;
            }
        }

        public string HeaderBody {
            get {
                return Resource.HeaderBody;
            }
        }

        /// <summary>
        /// Only the closing header part is settable; the opening and body parts are fixed resource
        /// texts.
        /// </summary>
        public string HeaderEnd { get; set; }

        public List<ControlInformation> ControlInformations { get; set; }

        /// <summary>
        /// From here on each getter returns a column caption, not row data; the values themselves
        /// live in the ControlInformation items.
        /// </summary>
        public string Number {
            get {
                return Resource.Number;
            }
        }

        public string IndexDataOfDocument {
            get {
                return Resource.IndexDataOfDocument;
            }
        }

        public string InformationAboutDoucment {
            get {
                return Resource.InformationAboutDoucment;
            }
        }

        public string SupervisoryPerson {
            get {
                return Resource.SupervisoryPerson;
            }
        }

        public string Korrespondent {
            get {
                return Resource.Korrespondent;
            }
        }

        public string PlanedData {
            get {
                return Resource.PlanedData;
            }
        }

        public string TransefData {
            get {
                return Resource.TransefData;
            }
        }

        public string DayOfExpried {
            get {
                return Resource.DayOfExpried;
            }
        }

        public string AboutOfExecuting {
            get {
                return Resource.AboutOfExecuting;
            }
        }

        public string GroundsAboutTransferOfTerms {
            get {
                return Resource.GroundsAboutTransferOfTerms;
            }
        }
    }
}
