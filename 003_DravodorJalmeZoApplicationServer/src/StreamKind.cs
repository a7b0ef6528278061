/*
 * Stream backing choice for CreateStream: automatic, memory or file.
 */
using System;
using DS;

namespace Dravodor.JalmeZo.ApplicationServer
{
    public enum StreamKind
    {
        Auto = 0,
        Memory = 1,
        File = 2
    }
}
