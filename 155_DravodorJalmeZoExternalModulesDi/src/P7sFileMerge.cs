/*
 * Combines a detached signature with its data into a new file in the signature's directory, named
 * "single_" + 32 hex GUID digits + the signature's file name, and returns that path.
 */
using System;
using System.IO;

namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature.Components
{
    public class P7sFileMerge
    {

        public string MergeIntoSingleP7S(string dataFile, string separateP7SFile)
        {
            string singleP7SName = "single_" + Guid.NewGuid().ToString().Replace("-", string.Empty) + Path.GetFileName(separateP7SFile);
            string resP7S = Path.Combine(Path.GetDirectoryName(separateP7SFile), singleP7SName);
            P7SUtils.Combine(separateP7SFile, dataFile, resP7S);
            return resP7S;
        }
    }
}
