/*
 * Declares contacts form flags for running an import wizard after show and for closing afterwards,
 * plus visibility and a WizardFinishedWork event.
 */
using System;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.ContactsContainer
{
    public interface IContactsInplaceForm
    {
        bool RunImportWizardAfterShow { set; get; }
        bool CloseFormAfterWizardFinishedWork { get; set; }
        bool FormVisible { set; get; }
        event EventHandler WizardFinishedWork;
    }
}
