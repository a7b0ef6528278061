/*
 * Internal control contract with a read-only flag plus settable date, text and OID result.
 */
using System;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Coordination
{
    internal interface ICoordinationControl
    {
        bool ReadOnly { get; }
        DateTime DateTime { get; set; }
        String Text { get; set; }
        DS.OID Result { get; set; }
    }
}
