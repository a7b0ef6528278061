/*
 * Gathers ControlInformation entries for one executor in a list created with the object. The List
 * property returns that same instance, so callers can change its contents directly.
 */
using System.Collections.Generic;


namespace Dravodor.JalmeZo.EDMS.Reporting.TratmentLegalPersons
{
    public class ExecutorData
    {
        private List<ControlInformation> _List = new List<ControlInformation>();
        public ExecutorData()
        {
        }
        public List<ControlInformation> List
        {
            get{return _List;}
        }
        private void AppendInformation(ControlInformation controlInformation)
        {
            _List.Add(controlInformation);
        }
    }
}
