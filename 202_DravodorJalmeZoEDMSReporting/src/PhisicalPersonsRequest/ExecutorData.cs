using System.Collections.Generic;

namespace Dravodor.JalmeZo.EDMS.Reporting.PhisicalPersonsRequest
{
    /// <summary>
    /// Holds the control records that belong to one executor; the grouped report writes one header
    /// row per executor followed by these records.
    /// </summary>
    public class ExecutorData
    {
        #region fields declaration
        private List<ControlInformation> _List = new List<ControlInformation>();
        #endregion

        #region constructor implementation
        /// <summary>
        /// ExecutorData contructor implementation.
        /// </summary>
        public ExecutorData()
        {
        }
        #endregion

        #region class's properties implementation
        /// <summary>
        /// ControlInformation's list implementation.
        /// </summary>
        public List<ControlInformation> List
        {
            get
            {
                // Returns the live list, so callers fill it directly; the private
                // AppendInformation is not reachable from outside.
                return _List;
            }
        }
        #endregion

        #region private methods implementation
        /// <summary>
        /// Add new ControlInformation into the list.
        /// </summary>
        /// <param name="controlInformation">New ControlInformation's instance.</param>
        private void AppendInformation(ControlInformation controlInformation)
        {
            _List.Add(controlInformation);
        }
        #endregion
    }
}
