/*
 * Supplies the confirmation text shown before the wizard acts, built from answers on earlier pages
 * of the same wizard. SelectModePage decides the mode, and in Setup mode SelectActors supplies the
 * actors, listed by display name through the wizard's session.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Dravodor.FUIS.Wizard.Blocks;

namespace Dravodor.JalmeZo.ObjectDeleter.Plugin.SetupOrderOfFolders.Wizard.Pages
{
    /// <summary>
    /// Страница подтверждения действий для мастера.
    /// </summary>
    [ToolboxItem(false), System.ComponentModel.Browsable(false)]
    internal class ConfirmationPage : ActionsConfirmationPage, IActionsConfirmationPageSupplier
    {
        private IContainer components;
        #region IActionsConfirmationPageSupplier member

        /// <summary>
        /// Конструктор.
        /// </summary>
        public ConfirmationPage() : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Возвращает описание действия.
        /// </summary>
        public string[] ActionConfirmationDescriptions
        {
            get
            {
                // Master must be SetupOrderOfFoldersWizard, because its Session resolves the
                // display names.
                SetupOrderOfFoldersWizard wizard = Master as SetupOrderOfFoldersWizard;
                if (wizard == null)
                {
                    throw new ApplicationException("wizard = null");
                }

                SelectModePage selectModePage = (SelectModePage) GetPreviousPage(typeof (SelectModePage));
                // Read only in the Setup branch, since the Reset sequence set by SelectModePage
                // contains no SelectActors page.
                SelectActors selectActorsPage = (SelectActors) GetPreviousPage(typeof (SelectActors));
                
                // Holds one entry only. display[0] starts null and += treats null as empty, so
                // Setup yields the header text followed by one line per actor; two actors give the
                // header, a newline, the first name, a newline, and the second name.
                string[] display = new string[1];
                switch (selectModePage.SelectedMode)
                {
                    case SelectModePage.Mode.Setup:
                        display[0] += Resources.NextUsersConfiguredOrderText;
                        for (int i = 0; i < selectActorsPage.SelectedActors.Length; ++i)
                        {
                            display[0] += "\n" + wizard.Session.ObjectDataManager.GetObjectDisplayName(selectActorsPage.SelectedActors[i]);
                        }
                        break;
                    case SelectModePage.Mode.Reset:
                        // Reset lists no actors, so the text is assigned rather than appended.
                        display[0] = Resources.AllUsersResetOrderText;
                        break;
                }
                return display;
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion
    }
}
