/*
 * Last page of the recalculation wizard. Its designer part marks it as finished and gives it the
 * exterior layout. This part only builds the page through InitializeComponent.
 */
using Dravodor.FUIS.ActionProgress;
using Dravodor.FUIS.Wizard;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.FUIS.Wizard.Blocks;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.RecalculateObjectSizeWizard.Pages
{
    /// <summary>
    /// Страница с сообщением о завершении пересчёта.
    /// </summary>
    [System.ComponentModel.ToolboxItem(false)]
    [System.ComponentModel.Browsable(false)]
    internal partial class FinishPage : Page
    {
        /// <summary>
        /// Простой конструктор страницы.
        /// </summary>
        public FinishPage()
            : base()
        {
            InitializeComponent();
        }

        private void FinishPage_ValidatePage(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }
    }
}
