/*
 * Puts a document in line for a status update by setting its queue flag to 1 in a cloned session,
 * with object locks ignored.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.DigitalSignature.Schema;
using Dravodor.JalmeZo.ExternalModules.DigitalSignature.SignatureStatus.Queue.Reload;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature.SignatureStatus.Queue.Reload
{
    internal class DocumentMarker : IDocumentMarker
    {
        ISession _Session;
        public DocumentMarker(ISession session)
        {
            _Session = session ?? throw new ArgumentNullException(nameof(session));
        }
        public void MarkAsAddedToQueue(OID documentID)
        {
            using (var session = _Session.Clone())
            {
                var obj = session.ObjectDataManager;
                using (obj.BeginIgnoreObjectLocks())
                {
                    // The value is a short 1 because Reloader selects documents whose flag equals
                    // (short)1, and ObjectProcessor deletes the flag once the status is written.
                    var p = ObjectPropertyBuilder.Create((short)1, SignatureStatusForDocument.Attributes.FlagAddedToQueue.Tag);
                    obj.SetProperties(documentID, new DS.ObjectProperty[] { p });
                }
            }
        }
    }
}
