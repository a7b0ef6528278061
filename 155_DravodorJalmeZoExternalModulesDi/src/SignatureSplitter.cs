/*
 * Implements ISignatureSplitter by passing all three paths to P7SUtils.Split and returning whether
 * a data file was written.
 */
using System;

namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature.Components
{
    public class SignatureSplitter : ISignatureSplitter
    {
        public bool SplitSinglePackageSignature(string sourceP7sFile, string destP7sFile, string destDataFile)
        {
            return P7SUtils.Split(sourceP7sFile, destP7sFile, destDataFile);
        }
    }
}
