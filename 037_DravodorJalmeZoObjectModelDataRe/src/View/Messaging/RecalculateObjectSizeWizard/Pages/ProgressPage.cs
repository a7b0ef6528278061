/*
 * Progress page that also acts as the wizard's action. Perform reads the users chosen on
 * SelectActors and asks the messaging manager to recalculate object sizes one user at a time. For
 * each user it reports a description and a percentage to the notifier. The transaction methods
 * have empty bodies.
 */
using System;
using DS;
using Dravodor.FUIS.ActionProgress;
using Dravodor.FUIS.Wizard;
using Dravodor.FUIS.Wizard.Blocks;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.RecalculateObjectSizeWizard.Pages
{
    /// <summary>
    /// Страница с прогресс баром пересчёта, реализующая выполняемое действие.
    /// </summary>
    [System.ComponentModel.ToolboxItem(false)]
    [System.ComponentModel.Browsable(false)]
    internal partial class ProgressPage : ActionsPage, IAction
    {
        /// <summary>
        /// Простой конструктор страницы.
        /// </summary>
        public ProgressPage()
            : base()
        {
        }

        /// <summary>
        /// Описание действия.
        /// </summary>
        public string Description
        {
            get
            {
                return Resources.DescriptionAction;
            }
        }

        /// <summary>
        /// Пустой метод, реализующий интерфейс.
        /// </summary>
        public void BeginTransaction()
        {
        }

        /// <summary>
        /// Производит пересчёт размеров объектов выбранных пользователей.
        /// </summary>
        public void Perform(INotificatable actionProgressNotificatable)
        {
            SelectActors selectActorsPage = (SelectActors)GetPreviousPage(typeof(SelectActors));
            OID[] actors = selectActorsPage.SelectedActors;
            IJalmeZoSession session = ((Wizard)Master).Session;

            IManager manager = session.Session.MessagingManager;

            // All names are fetched in one call and indexed by the same position as actors, so
            // usersNames[i] names actors[i].
            string[] usersNames = session.GetObjectsDisplayNames(actors);
            // This is each user's share of 100. With 4 users every step adds 25. With 3 users it
            // adds about 33.33, and the float total can end slightly above 100, which the clamp
            // below caps. With no users the loop never runs, so nothing is reported.
            float countUsers = 100f / actors.Length;
            float progress = 0f;
            for (int i = 0; i < actors.Length; i++)
            {
                OID actor = actors[i];
                // The description is set before the server call, so the progress display names the
                // user who is being processed while the call runs.
                actionProgressNotificatable.Description = String.Format(Resources.RecalcForUser, usersNames[i]);
                // The call gets a one-element array, which lets progress advance after each user
                // instead of once for the whole set.
                manager.RecalculateObjectSizes(new OID[]{actor});

                progress += countUsers;
                // The clamp keeps float rounding from reporting a value past 100.
                if (progress > 100)
                {
                    progress = 100;
                }
                actionProgressNotificatable.Progress = progress;
            }
        }

        /// <summary>
        /// Пустой метод, реализующий интерфейс.
        /// </summary>
        public void CommitTransaction()
        {
        }

        /// <summary>
        /// Пустой метод, реализующий интерфейс.
        /// </summary>
        public void RollbackTransaction()
        {
        }
    }
}
