/*
 * Collects control report rows in a list created with the object. List returns that same list, so
 * rows are added through it directly.
 */
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.TratmentLegalPersons
{
    public class ExecutorData
    {
        private List<ControlInformation> _List = new List<ControlInformation>();

        public ExecutorData()
        {
        }

        public List<ControlInformation> List
        {
            get { return _List; }
        }

        private void AppendInformation(ControlInformation controlInformation)
        {
            _List.Add(controlInformation);
        }
    }
}
