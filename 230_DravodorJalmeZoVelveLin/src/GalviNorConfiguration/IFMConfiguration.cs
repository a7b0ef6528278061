/*
 * Declares read-only access to one configuration string, the queue folder.
 */
using System;

using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.Encryption.Schema;

namespace Dravodor.JalmeZo.VelveLin.GalviNorConfiguration
{
    interface IFMConfiguration
    {
        String QueueFolder            { get; }
    }

    
}
