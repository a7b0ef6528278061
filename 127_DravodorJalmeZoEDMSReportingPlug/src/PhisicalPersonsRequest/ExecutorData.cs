/*
 * Holds a list of ControlInformation rows created with the object. List has no setter, but callers
 * can still add to the list it returns, while AppendInformation appends only from inside the
 * class.
 */
using System.Collections.Generic;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.PhisicalPersonsRequest {
    public class ExecutorData {
        List<ControlInformation> _List=new List<ControlInformation>();

        public ExecutorData() { }

        public List<ControlInformation> List {
            get { return _List; }
        }

        private void AppendInformation(ControlInformation controlInformation ) {
            _List.Add(controlInformation);
        }
    }
}
