/*
 * Declares a disposable contract with a settable FormattedNumber and FormatString, which takes a
 * pattern, document OID, number and session.
 */
using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration
{
    public interface INumeratorFormatted : IDisposable
    {
        string FormattedNumber { get; set; }
        string FormatString(string pattern, OID documentOID, int number, Dravodor.JalmeZo.ApplicationServer.ISession session);
    }
}
