/*
 * Wizard form for recalculating users' object sizes. It holds the session that the pages read
 * through Master and fixes the page order: welcome, user selection, confirmation, progress,
 * finish.
 */
using System.Windows.Forms;
using Dravodor.FUIS.Wizard;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.RecalculateObjectSizeWizard.Pages;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.RecalculateObjectSizeWizard;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.RecalculateObjectSizeWizard
{
    /// <summary>
    /// Мастер пересчёта размеров объектов пользователей.
    /// </summary>
	internal partial class Wizard : Master
	{
        /// <summary>
        /// Сессия.
        /// </summary>
        public IJalmeZoSession Session;

        /// <summary>
        /// Простой конструктор мастера.
        /// </summary>
        public Wizard(IJalmeZoSession jalmeZoSession)
            : base()
        {
            InitializeComponent();

            // Pages read Session when they are shown or performed, not in their constructors, and
            // it is set before any page is reached.
            Session = jalmeZoSession;
            // The order matters because ConfirmationActors and ProgressPage find SelectActors
            // through GetPreviousPage, so it must come before both.
            SetSequence(new Page[]
                {
                    new WelcomePage(),
                    new SelectActors(),
                    new ConfirmationActors(),
                    new ProgressPage(),
                    new FinishPage()
                }
            );
        }
	}
}
