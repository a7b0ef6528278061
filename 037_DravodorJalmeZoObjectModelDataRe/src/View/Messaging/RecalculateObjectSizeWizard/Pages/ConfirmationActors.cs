/*
 * Confirmation page of the size-recalculation wizard. It lists the users chosen on the
 * SelectActors page under a lead-in text, so the operator sees who will be affected before the
 * progress page runs. The list is rebuilt from the current selection and the wizard's session each
 * time ActionConfirmationDescriptions is read.
 */
using System.Collections.Generic;
using DS;
using Dravodor.FUIS.ActionProgress;
using Dravodor.FUIS.Wizard;
using Dravodor.FUIS.Wizard.Blocks;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.RecalculateObjectSizeWizard.Pages
{
    /// <summary>
    /// Страница с подтверждением перед выполнением пересчёта.
    /// </summary>
    [System.ComponentModel.ToolboxItem(false)]
    [System.ComponentModel.Browsable(false)]
    internal partial class ConfirmationActors : ActionsConfirmationPage, IActionsConfirmationPageSupplier
    {
        /// <summary>
        /// Простой конструктор страницы с подтверждением.
        /// </summary>
        public ConfirmationActors()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Возвращает описание пользователей на которых будет наложены действия.
        /// </summary>
        public string[] ActionConfirmationDescriptions
        {
            get
            {
                // GetPreviousPage finds the SelectActors page earlier in the sequence; Wizard
                // places it before this page.
                SelectActors selectedUserPage = (SelectActors)GetPreviousPage(typeof(SelectActors));
                OID[] selectedUsers = selectedUserPage.SelectedActors;
                // The cast requires the hosting master to be Wizard, whose Session field provides
                // the server session.
                IJalmeZoSession session = ((Wizard)Master).Session;

                List<string> descriptions = new List<string>();
                // The confirmation text comes first, followed by one display name per selected
                // user, so two selected users give three strings.
                descriptions.Add(Resources.ConfirmText);

                string[] usersNames = session.GetObjectsDisplayNames(selectedUsers);
                descriptions.AddRange(usersNames);

                return descriptions.ToArray();
            }
        }
    }
}
