/*
 * Adds per-task results to an operation result. The array starts empty, so a new instance yields
 * zero entries rather than null, though the setter accepts null.
 */
using System;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces
{
    [System.Serializable]
    public class OperationResultResolution : OperationResult
    {
        public OperationResult[] TaskCreationResults
        {
            get
            {
                return this._TaskCreationResults;
            }
            set
            {
                this._TaskCreationResults = value;
            }
        }

        protected OperationResult[] _TaskCreationResults = new OperationResult[0];
    }
}
