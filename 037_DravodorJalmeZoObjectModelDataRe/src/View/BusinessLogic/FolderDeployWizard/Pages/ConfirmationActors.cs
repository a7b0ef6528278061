/*
 * Confirmation page that turns the user selection into two lists, users who should receive the
 * folder and users who should lose it, and shows them as text. The description getter reads the
 * selection from SelectActors and the current state from WelcomePage, then stores the lists in the
 * public arrays UsersFolderAdd and UsersFolderRemove. ProgressPage later reads those arrays, so
 * they are filled only after this getter has run; until then they are null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Dravodor.FUIS.Wizard;
using DS;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.FUIS.Wizard.Blocks;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.FolderDeployWizard.Pages
{
    /// <summary>
    /// Предоставляет функциональность страницы мастера развертывания папки для подтверждения действия,
    /// связанного с изменением
    /// </summary>
    [ToolboxItem(false)]
    [Browsable(false)]
    public class ConfirmationActors: ActionsConfirmationPage,IActionsConfirmationPageSupplier
    {
    #region Variables

        /// <summary>
        /// Экземпляр, работающий с JalmeZo в рамках сессии
        /// </summary>
        IJalmeZoSession _JalmeZoSession;

        /// <summary>
        /// ID папки, задействованной в изменении   
        /// </summary>
        OID _FolderOID;

        /// <summary>
        /// Список OID пользователей, у которых необходимо удалить папку.
        /// </summary>
        public OID[] UsersFolderRemove;

        /// <summary>
        /// Список OID пользователей, у которых необходимо добавить папку
        /// </summary>
        public OID[] UsersFolderAdd;       

        private System.ComponentModel.IContainer components;

    #endregion

    #region Interface implementations

        /// <summary>
        /// Получает описание действия 
        /// </summary>
        public string[] ActionConfirmationDescriptions
        {
            // The add list holds selected users that are not keys of WelcomePage.UserOnFolders.
            // The remove list holds users from WelcomePage.Users that are keys but were not
            // selected. Example: keys {A, B}, selected {B, C} and Users {A, B, C} give add {C} and
            // remove {A}, and B stays as it is.
            get
            {
                List<OID> UsersAdd = new List<OID>();
                List<OID> UsersRemove = new List<OID>();
                //получение ранее добавленных пользователей через окно добавления пользователей
                SelectActors _SelectActors = (SelectActors)GetPreviousPage(typeof(SelectActors));
                WelcomePage _WalcomePage = (WelcomePage)GetPreviousPage(typeof(WelcomePage));
                List<OID> _UsersAdd = new List<OID>();
                _UsersAdd.AddRange(_SelectActors.SelectedActors);
                //загрузка данных о шаблоне пользователям при входе в окно
                List<OID> _UsersRemove = new List<OID>();
                _UsersRemove.AddRange(Sets.GetKeyArray(_WalcomePage.UserOnFolders));
                // Only users in this array can land in the remove list; a key of UserOnFolders
                // that is missing from Users is never removed.
                OID[] users = _WalcomePage.Users;
                for (int i = 0; i < _UsersAdd.Count; i++)
                {
                    if (!_UsersRemove.Contains(_UsersAdd[i]))
                    {
                        UsersAdd.Add(_UsersAdd[i]);
                    }
                }                
                //создание списка для добавления и списка для удалить
                for (int i = 0; i < users.Length; i++)
                {
                    OID user = users[i];
                    if (_UsersRemove.Contains(user) && !_UsersAdd.Contains(user))
                    {
                        UsersRemove.Add(user);
                    }
                }   
                // The arrays are rebuilt on every call, so the last evaluation of this getter
                // decides what ProgressPage performs.
                UsersFolderAdd = new OID[UsersAdd.Count]; 
                UsersFolderRemove = new OID[UsersRemove.Count];               
                UsersAdd.CopyTo(UsersFolderAdd);
                UsersRemove.CopyTo(UsersFolderRemove);
                string folderName = _JalmeZoSession.GetObjectsDisplayNames(new OID[] { _FolderOID })[0];
                // Entry 0 holds the add text and entry 1 the remove text. An entry with nothing to
                // report stays null, and += on a null string starts from an empty string.
                string[] Description = new string[2];
                if (UsersAdd.Count > 0)
                {
                    Description[0] += String.Format(Resources.ActionAddUsersFolder, folderName);
                    for (int i = 0; i < UsersAdd.Count; i++)
                    {
                        // Each user name goes on its own line below the heading.
                        Description[0] += '\n' + _JalmeZoSession.ObjectDataManager.GetObjectDisplayName(UsersFolderAdd[i]);
                    }
                }
                if (UsersRemove.Count > 0)
                {
                    Description[1] += String.Format(Resources.ActionRemoveUsersFolder, folderName);
                    for (int i = 0; i < UsersRemove.Count; i++)
                    {
                        Description[1] += '\n' + _JalmeZoSession.ObjectDataManager.GetObjectDisplayName(UsersFolderRemove[i]);
                    }                  
                }  
                // With nothing to add or remove, only the notice is shown and Next is disabled, so
                // the wizard cannot move on to ProgressPage from this state.
                if(UsersAdd.Count == 0 && UsersRemove.Count == 0)
                {
                    Description[0] += Resources.ActionNotAddRemove;
                    Master.NextEnabled = false;
                }
                return Description;
            }
        }    


    #endregion

    #region Interface overridings

    #endregion

    #region Constructors and descructor
        public ConfirmationActors(IJalmeZoSession jalmeZoSession,OID folderOID)
        {
            InitializeComponent();
            // Save params

            _JalmeZoSession = jalmeZoSession;
            _FolderOID = folderOID;

        }        
    #endregion

    #region Own methods

    #endregion

    /// <summary>
        /// Cleans up any resources being used.
        /// </summary>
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
        /// The container created here is what Dispose later releases through components.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion
    }
}
