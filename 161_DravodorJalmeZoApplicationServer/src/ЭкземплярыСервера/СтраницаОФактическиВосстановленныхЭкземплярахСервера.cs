/*
 * A wizard page that shows an information text with two radio choices: finish the wizard, or go on
 * to the page given to the constructor. On Load the resource text is used as a format string and
 * filled with both captions and the product name. When the finish choice is checked at validation,
 * navigation is cancelled and the master form closes with OK; otherwise the stored page is
 * sequenced after validation.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator.ЭкземплярыСервера
{
    public partial class СтраницаОФактическиВосстановленныхЭкземплярахСервера : Dravodor.FUIS.Wizard.Page
    {
        private Dravodor.FUIS.Wizard.Page _СледующаяСтраница;
        
        public СтраницаОФактическиВосстановленныхЭкземплярахСервера(Dravodor.FUIS.Wizard.Page следующаяСтраница)
        {
            InitializeComponent();
            _СледующаяСтраница= следующаяСтраница;
        }

        private void _КнопкаЗавершенияРаботыМастера_CheckedChanged(object sender, EventArgs e)
        {
            // The designer starts with the finish choice checked and Finished true, and this keeps
            // Finished matching the choice.
            base.Finished = _КнопкаЗавершенияРаботыМастера.Checked;
        }

        private void СтраницаОФактическиВосстановленныхЭкземплярахСервера_ValidatePage(object sender, CancelEventArgs e)
        {
            if(_КнопкаЗавершенияРаботыМастера.Checked) {
                // Cancelling validation keeps the wizard from moving on; Master is cast to Form,
                // so a non-Form master throws InvalidCastException here.
                e.Cancel= true;
                base.Finished= true;
                ((Form) base.Master).DialogResult= DialogResult.OK;
                ((Form) base.Master).Close();
            }
        }

        private void СтраницаОФактическиВосстановленныхЭкземплярахСервера_ValidatedPage(object sender, EventArgs e)
        {
            base.SetSequence( _СледующаяСтраница);
        }

        private void СтраницаОФактическиВосстановленныхЭкземплярахСервера_Load(object sender, EventArgs e)
        {
            if( this.DesignMode)
                return;

            // Format arguments are 0 for the finish caption, 1 for the continue caption and 2 for
            // the product name; a placeholder above 2 or a stray brace in the text throws
            // FormatException.
            _МеткаТекста.Text= string.Format( _МеткаТекста.Text, _КнопкаЗавершенияРаботыМастера.Text, _КнопкаПродолженияНастройкиСервера.Text, ApplicationServer.ProductName.Name);
        }
    }
}
