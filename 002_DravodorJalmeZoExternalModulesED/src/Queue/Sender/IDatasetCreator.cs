/*
 * Builds, for one document, arrays of string-keyed value maps grouped under integer keys.
 */
using System.Collections.Generic;

using DS;
namespace Dravodor.JalmeZo.ExternalModules.EDI.Queue.Sender
{
    internal interface IDatasetCreator
    {
        Dictionary<int, Dictionary<string, object>[]> CreateDataset(OID documentID);

    }
}
