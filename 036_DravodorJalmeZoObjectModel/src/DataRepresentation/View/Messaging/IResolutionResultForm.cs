/*
 * Declares a form exposing a single read-only resolved AddressDescription2 recipient.
 */
using Dravodor.JalmeZo.ApplicationServer.Messaging;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging
{
    public interface IResolutionResultForm
    {
        AddressDescription2 ResolvedRecipient { get;}
    }
}
