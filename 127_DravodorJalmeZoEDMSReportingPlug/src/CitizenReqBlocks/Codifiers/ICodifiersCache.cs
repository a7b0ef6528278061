/*
 * Contract that resolves codifier IDs, given as params, into code strings.
 */
using System;
using DS;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.CitizenReqBlocks.Codifiers
{
    interface ICodifiersCache
    {
        String[] GetCodes(params OID[] codifierIDs);
    }
}
