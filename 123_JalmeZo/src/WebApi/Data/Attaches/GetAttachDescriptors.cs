/*
 * Lists the attachments of a parent object as descriptors holding each attachment's OID string,
 * formatted size and long file name. All the work happens in the constructor: it fetches the
 * parent's attachment children, reads size and file name for all of them in one batch, and stores
 * the result in Attaches. Dispose only clears that array.
 */
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Formatters;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using JalmeZo.WebApi.Data.Resourses;
using JalmeZo.WebApi.Interfaces.Attaches;
using System;
using System.Collections.Generic;
using DS;

namespace JalmeZo.WebApi.Data.Attaches
{
    public class GetAttachDescriptors : IDisposable
    {
        public AttachDescriptor[] Attaches { get; set; }

        public GetAttachDescriptors (ISession session, DS.OID oID)
        {
            if (session == null) {
                throw new ApplicationException (Resource.SessionIsNull);
            }

            List<AttachDescriptor> attachDescriptors = new List<AttachDescriptor> ();

            var attachs = session.ObjectDataManager.GetChildren (oID, Message.PR_MESSAGE_ATTACHMENTS);

            // A null child list is treated as a failed parent lookup, while an empty one yields an
            // empty array rather than an error.
            if (attachs == null) {
                throw new ApplicationException (string.Format (Resource.ParentObjectError, oID.ToStringRepresentation() ));
            }
            else if (attachs.Length == 0) {
                Attaches = attachDescriptors.ToArray ();
                return;
            }

            // One row comes back per attachment, in the order of attachs, and each row lists
            // ObjectSize first and the long file name second.
            var attachProps = session.ObjectDataManager.GetProperties (attachs, new DS.TPropertyTag[] { PropertyTags.ObjectSize, Attachment.PR_ATTACH_LONG_FILENAME });

            if (attachProps == null || attachProps.Length == 0) {
                throw new ApplicationException (string.Format (Resource.ParentObjectError, oID.ToStringRepresentation ()));
            }

            for (int i = 0; i < attachs.Length; i++) {
                if (attachProps[i] == null || attachProps.Length == 0) {
                    throw new ApplicationException (string.Format (Resource.ObjectError, attachs[i].ToStringRepresentation()));
                }

                AttachDescriptor attachDescriptor = new AttachDescriptor {
                    OID = attachs[i].ToStringRepresentation ()
                };
                
                // Each value is taken only when its slot carries the expected tag, so a missing
                // property leaves Size or Name unset instead of failing.
                if (attachProps != null && attachProps[i][0].PropertyTag.IsEquals (PropertyTags.ObjectSize)) {
                    long size = attachProps[i][0].Value.GetliVal();
                    attachDescriptor.Size = InformationSizeFormatter.ToString (size);
                }

                if (attachProps != null && attachProps[i][1].PropertyTag.IsEquals (Attachment.PR_ATTACH_LONG_FILENAME)) {
                    attachDescriptor.Name = attachProps[i][1].Value.GetstrVal ();
                }

                attachDescriptors.Add (attachDescriptor);
            }

            Attaches = attachDescriptors.ToArray ();
        }

        public void Dispose ()
        {
            Attaches = null;
        }
    }
}
