/*
 * Picks a file name that is not yet among the keys of existingFiles.
 */
using System.Collections.Generic;

namespace Dravodor.JalmeZo.QRCodes.Plugin.Data.FileNameCompose
{
    public interface IUniqFileNameComposer
    {
        string GetUniqueFileName(Dictionary<string, object> existingFiles, string fileName);
    }
}
