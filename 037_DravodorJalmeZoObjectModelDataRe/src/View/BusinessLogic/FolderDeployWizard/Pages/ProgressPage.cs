/*
 * Wizard action page that carries out the folder deployment. Perform reads the add and remove
 * arrays filled by ConfirmationActors and the per-user OID lists in WelcomePage.UserOnFolders. It
 * deletes the listed objects for users losing the folder, then copies the folder into a
 * destination folder of each user gaining it. Progress rises by 30, 30 and 40, reaching 100 when
 * both steps finish. BeginTransaction, CommitTransaction and RollbackTransaction have empty
 * bodies, so none of the work done by Perform is undone through them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Dravodor.FUIS.Wizard;
using Dravodor.FUIS.Wizard.Blocks;
using Dravodor.FUIS.ActionProgress;
using Dravodor.JalmeZo.ObjectModel.Data;
using DS;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.FolderDeployWizard.Pages
{
    /// <summary>
    /// Предоставляет функциональность страницы мастера развертывания папки сообщения ожидания выполнения длительного действия.
    /// </summary>
    [ToolboxItem(false)]
    [Browsable(false)]
    public class ProgressPage : ActionsPage, IAction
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
        /// Уникальное имя карточки
        /// </summary>
        string _UniqueFolderName;

        /// <summary>
        /// Имя карточки
        /// </summary>
        string _DisplayNameFolder;

        private System.ComponentModel.IContainer components;

        #endregion

        #region Interface implementations

        /// <summary>
        /// Text of the action, formatted with the folder display name given to the constructor.
        /// </summary>
        public string Description
        {
            get
            {
                return string.Format(Resources.DescriptionAction, _DisplayNameFolder);
            }
        }


        public void BeginTransaction()
        {
        }

        /// <summary>
        /// Cовершает действие
        /// </summary>
        public void Perform(Dravodor.FUIS.ActionProgress.INotificatable actionProgressNotificatable)
        {
            // Both pages must come before this one in the sequence. The arrays read below are set
            // only once the ConfirmationActors description getter has run, and a null array skips
            // its step.
            ConfirmationActors _ConfirmationActors = (ConfirmationActors)GetPreviousPage(typeof(ConfirmationActors));
            WelcomePage _WalcomePage = (WelcomePage)GetPreviousPage(typeof(WelcomePage));
            actionProgressNotificatable.Progress += 30;
            if (_ConfirmationActors.UsersFolderRemove != null && _ConfirmationActors.UsersFolderRemove.Length > 0)
            {
                List<OID> deletedObjectsOIDs = new List<OID>();
                for (int i = 0; i < _ConfirmationActors.UsersFolderRemove.Length; i++)
                {
                    OID[] oids;
                    // A user with no entry, or with a null or empty list, adds nothing to the
                    // deletion.
                    bool get = _WalcomePage.UserOnFolders.TryGetValue(_ConfirmationActors.UsersFolderRemove[i], out oids);
                    if (get && oids != null && oids.Length > 0)
                    {
                        for (int j = 0; j < oids.Length; j++)
                        {
                            OID folderOnListOID = oids[j];
                            // If a user's list contains the deployed folder itself, the step stops
                            // with an error naming the folder and the user. Deletion happens only
                            // after the loop, so nothing from this step has been deleted at that
                            // point.
                            if (DS.OIDExtensions.IsEquals(folderOnListOID, _FolderOID))
                            {
                                string UsersDisplayName = _JalmeZoSession.GetObjectsDisplayNames(new OID[] { _ConfirmationActors.UsersFolderRemove[i] })[0];
                                throw new System.ApplicationException(string.Format(Resources.ErrorText, _DisplayNameFolder, UsersDisplayName));                               
                            }
                            // All OIDs of all removed users are gathered for a single
                            // DeleteObjects call.
                            deletedObjectsOIDs.Add(oids[j]);
                        }

                    }
                }
                if (deletedObjectsOIDs.Count > 0)
                {
                    actionProgressNotificatable.Description = string.Format(Resources.ActionRemoved, _DisplayNameFolder);
                    _JalmeZoSession.ObjectDataManager.DeleteObjects(deletedObjectsOIDs.ToArray());
                }
            }
            actionProgressNotificatable.Progress += 30;
            if (_ConfirmationActors.UsersFolderAdd != null && _ConfirmationActors.UsersFolderAdd.Length > 0)
            {
                actionProgressNotificatable.Description = string.Format(Resources.ActionAdded, _DisplayNameFolder);
                // Destinations come back in the same order as UsersFolderAdd, so index i pairs
                // each user with that user's folder.
                OID[] _Destination = _GetDestinationFolder(_ConfirmationActors.UsersFolderAdd);
                for (int i = 0; i < _ConfirmationActors.UsersFolderAdd.Length; i++)
                {
                    // Copies the folder under the user's destination, passing the Folders
                    // attribute tag and a tag list holding Documents and Access.
                    _JalmeZoSession.ObjectDataManager.CopyObject(_FolderOID, _Destination[i], Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Folders.Tag, new TPropertyTag[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents.Tag, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Publication.BasePublication.Attributes.Access.Tag });
                }
            }
            actionProgressNotificatable.Progress += 40;
        }

        /// <summary>
        /// Получение личных папок пользователей 
        /// </summary>
        /// <param name="users">пользователи</param>
        /// <returns>OID папки</returns>
        private OID[] _GetDestinationFolder(OID[] users)
        {
            if (users == null || users.Length == 0)
            {
                throw new ArgumentException("users");
            }
            OID[] _PrivateDestinationFolder = new OID[users.Length];
            OID[] _PrivateFolder = _JalmeZoSession.MessagingManager.GetUsersPrivateFolders(users);
            OID[] _PublicDestinationFolder = _JalmeZoSession.MessagingManager.GetUsersPublicFolders(users);
            for (int i = 0; i < users.Length; i++)
            {
                _PrivateDestinationFolder[i] = _PrivateFolder[i];
                OID PublicFolder = _PublicDestinationFolder[i];
                if (!DS.OIDExtensions.IsEmptyOrUnspecified(PublicFolder))
                {
                    _PrivateDestinationFolder[i] = PublicFolder;
                }
            }
            return _PrivateDestinationFolder;
        }

        public void CommitTransaction()
        {
        }

        public void RollbackTransaction()
        {
        }


        #endregion



        #region Constructors and descructor
        public ProgressPage(IJalmeZoSession jalmeZoSession, OID folderOID, string uniqueFolderName, string displayNameFolder)
        {
            InitializeComponent();
            // Save params
            _JalmeZoSession = jalmeZoSession;
            _FolderOID = folderOID;
            _UniqueFolderName = uniqueFolderName;
            _DisplayNameFolder = displayNameFolder;

        }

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
