/*
 * Wizard for moving contact persons from the object in the given holder to another correspondent;
 * the constructor requires a holder and lays out the page sequence.
 */
namespace Dravodor.JalmeZo.EDMS.Contacts.Plugin.MoveContactsWizard
{
    using System;
    using System.Windows.Forms;

    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using Dravodor.JalmeZo.EDMS.Contacts.Plugin.MoveContactsWizard;
    using Dravodor.JalmeZo.EDMS.Contacts.Plugin.MoveContactsWizard.Pages;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;


    public partial class MoveContactsForm : Dravodor.FUIS.Wizard.Master
    {
        /// <summary>
        /// Passed to every page except FinishPage.
        /// </summary>
        public IObjectHolder _ObjectHolder;

        public MoveContactsForm(IObjectHolder objectHolder)
        {
            this.InitializeComponent();
            FontApplier.ApplyFont(this);

            this._ObjectHolder = objectHolder;
            if (this._ObjectHolder == null)
            {
                throw new ArgumentNullException("ObjectHolder");
            }

            // Order matters: the confirmation, progress and finish pages look up SelectContacts
            // and SelectCorrespondent as previous pages, so those two must come first.
            this.SetSequence(new Dravodor.FUIS.Wizard.Page[]
                                 {
                                     new SelectContacts(this._ObjectHolder),
                                     new SelectCorrespondent(this._ObjectHolder),
                                     new ConfirmationContacts(this._ObjectHolder),
                                     new ProgressPage(this._ObjectHolder),
                                     new FinishPage()
                                 });
        }
    }
}
