/*
 * Send record variant carrying ready single packs: XML and PDF as bytes, the PDF body file name
 * and additional FileSinglePackSign files, on top of ISendRecordBase.
 */
using System.Collections.Generic;

using DS;

using Dravodor.JalmeZo.ExternalModules.EDI.DigitalSignatures;
using Dravodor.TemplateLibrary.Queue;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Queue.Sender.SenderClientSign
{
    internal interface ISendRecordClientSignature : ISendRecordBase, IQueueObject
    {
        FileSinglePackSign[] AdditionalFiles { get; }

        byte[] XmlSinglePack { get; }
        byte[] PdfSinglePack { get; }

        string PdfBodyFileName { get; }
    }
}
