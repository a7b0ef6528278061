/*
 * Wizard page that takes the database server connection and then carries out the solution export
 * or import as the wizard's action. ShowPage either fills the connection control from a supplied
 * string and moves on, or restores the last saved string from user settings with an empty
 * password. ValidatePage opens a session through the control and saves the string. Perform later
 * uses that session together with the path held by ChooseSaveOpenDumpFilePage, so validation must
 * have succeeded first. RollbackTransaction deletes an export file, and the begin and commit steps
 * do nothing.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.IO;
using FDAS = Dravodor.JalmeZo.ApplicationServer;
using FUIS = Dravodor.FUIS;
using Resource = Dravodor.JalmeZo.ApplicationServer.SolutionDeployer.Resource;
using Dravodor.FUIS.Wizard.Blocks;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.SolutionDeployer;

namespace Dravodor.JalmeZo.ApplicationServer.SolutionDeployer
{
    namespace Pages
    {
        /// <summary>/// Страница выбора сервера./// </summary>
        public class ChooseServerPage : Dravodor.FUIS.Wizard.Page, IActionsConfirmationPageSupplier, Dravodor.FUIS.Wizard.Blocks.IAction
        {
            MainForm.Mode _WizardMode;
            /// <summary>
            /// Connection string passed by the caller; when non-empty, the page fills it in and
            /// advances on its own, and a failed connect sets it to null.
            /// </summary>
            string _ConnectionString;
            bool _ClearDataBase;
            bool _Auto = false;
            /// <summary>
            /// Session opened in ValidatePage; Perform dereferences it, so it is null until
            /// validation has succeeded.
            /// </summary>
            ISession _Session;

            private System.ComponentModel.IContainer components;
            private Dravodor.JalmeZo.ApplicationServer.Connection.UI.Control ConnectionControl;

            /// <summary>
            /// Leaves the mode, connection string and flags at their defaults; with a null
            /// connection string the page waits for the user.
            /// </summary>
            public ChooseServerPage()
            {
                System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;
                InitializeComponent();
                base.PageTitle = String.Format(Resource.ChooseServerPage_PageTitle, Dravodor.JalmeZo.ApplicationServer.ProductName.Name);
            }

            public ChooseServerPage(MainForm.Mode wizardMode, string connectionString, bool clearDataBase, bool auto)
            {
                System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;
                InitializeComponent();
                base.PageTitle = String.Format(Resource.ChooseServerPage_PageTitle, Dravodor.JalmeZo.ApplicationServer.ProductName.Name);
                this._WizardMode = wizardMode;
                this._ConnectionString = connectionString;
                this._ClearDataBase = clearDataBase;
                this._Auto = auto;
            }

            private void ChooseServerPage_ShowPage(object sender, Dravodor.FUIS.Wizard.Page.ShowEventArgs e)
            {
                if (this._Auto)
                {
                    // In auto mode the user cannot return to earlier pages from here.
                    this.Master.BackEnabled = false;
                }
                if (!String.IsNullOrEmpty(this._ConnectionString))
                {
                    ConnectionControl.ConnectionString = this._ConnectionString;
                    // With a supplied connection string the page does not wait for input.
                    this.Master.MoveNext();
                }
                else
                    { //Get last connection string
                        try
                        {
                            // When no per-user config file exists yet, Upgrade tries to carry
                            // settings over from a previous version of the application's settings;
                            // any failure is swallowed so the page still shows.
                            if (!System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.PerUserRoamingAndLocal).HasFile)
                                FDAS.SolutionDeployer.Settings.Default.Upgrade();
                        }
                        catch { };
                        if (!String.IsNullOrEmpty(FDAS.SolutionDeployer.Settings.Default.ConnectionString))
                        {
                            ConnectionControl.ConnectionString = FDAS.SolutionDeployer.Settings.Default.ConnectionString;
                            // The saved string is restored but the password is cleared, so the
                            // user has to enter it again.
                            ConnectionControl.Password = String.Empty;
                        }
                    }
            }

            private void ChooseServerPage_ValidatePage(object sender, CancelEventArgs e)
            {
                try
                {
                    // The string is saved to user settings only after Connect succeeds, so a
                    // string that fails to connect is not stored here.
                    this._Session = (ISession)ConnectionControl.Connect();
                    FDAS.SolutionDeployer.Settings.Default.ConnectionString = ConnectionControl.ConnectionString;
                    FDAS.SolutionDeployer.Settings.Default.Save();
                }
                catch
                {
                    // Clearing the supplied string stops the next showing of the page from
                    // auto-advancing with it; the exception is then rethrown unchanged.
                    _ConnectionString = null;
                    throw;
                }
            }

            #region IActionsConfirmationPageSupplier Members

            /// <summary>
            /// One line with the server, login and display name as currently held by the connection
            /// control.
            /// </summary>
            public string[] ActionConfirmationDescriptions
            {
                get
                {
                    return new string[] { 
          String.Format(Resource.ServerConnectionParameters, this.ConnectionControl.Server, this.ConnectionControl.Login, this.ConnectionControl.ServerDisplayName)
        };
                }
            }

            #endregion

            #region IAction Members

            /// <summary>
            /// Action title chosen by mode; any other mode throws InvalidOperationException.
            /// </summary>
            public string Description
            {
                get
                {
                    switch (_WizardMode)
                    {
                        case MainForm.Mode.Export:
                            return Resource.SolutionExportToFile;
                        case MainForm.Mode.Import:
                            return Resource.SolutionImportFile;
                        default:
                            throw new InvalidOperationException();
                    }
                }
            }

            /// <summary>
            /// Reads the path from the ChooseSaveOpenDumpFilePage instance that the wizard holds,
            /// so it reflects that page's text at the moment of the call.
            /// </summary>
            string _FileName
            {
                get
                {
                    return ((ChooseSaveOpenDumpFilePage)Master.GetPage(typeof(ChooseSaveOpenDumpFilePage))).FileName;
                }
            }

            /// <summary>
            /// Nothing to start; the only undo work is in RollbackTransaction.
            /// </summary>
            public void BeginTransaction()
            {
            }

            /// <summary>
            /// Both modes wrap the file in a 131072-byte (128 KiB) BufferedStream inside a
            /// StreamExWrapper and report progress through a ProgressCallBack built on the
            /// notifier; any other mode throws InvalidOperationException.
            /// </summary>
            public void Perform(FUIS.ActionProgress.INotificatable ActionProgressNotificatable)
            {
                switch (_WizardMode)
                {
                    case MainForm.Mode.Export:
                        {
                            // FileMode.Create makes a new file or truncates an existing one.
                            using (var File = new StreamExWrapper(new System.IO.BufferedStream(System.IO.File.Open(this._FileName, FileMode.Create), 131072)))
                            {
                                this._Session.ObjectDataManager.Deployer.Export(
                                        File,
                                        new ProgressCallBack(ActionProgressNotificatable)
                                    );
                                // Called inside the using block, after Export returns and before
                                // the wrapper and its streams are disposed.
                                File.WriteDataComplete();
                            }
                        }
                        break;
                    case MainForm.Mode.Import:
                        {
                            // Opened read-only; FileMode.Open throws if the file is missing at
                            // this point.
                            using (var File = new StreamExWrapper(new System.IO.BufferedStream(System.IO.File.Open(this._FileName, FileMode.Open, FileAccess.Read), 131072)))
                            {
                                this._Session.ObjectDataManager.Deployer.Import2(
                                  File,
                                  true, true,
                                  new ProgressCallBack(ActionProgressNotificatable)
                                );
                            }
                        }
                        break;

                    default:
                        throw new InvalidOperationException();

                }
            }

            public void CommitTransaction()
            {
            }

            /// <summary>
            /// On export, deletes the possibly partly written target file and ignores any failure;
            /// an import leaves its source file untouched.
            /// </summary>
            public void RollbackTransaction()
            {
                if (this._WizardMode == MainForm.Mode.Export)
                {
                    try
                    {
                        File.Delete(this._FileName);
                    }
                    catch { };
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

            private void InitializeComponent()
            {
                System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChooseServerPage));
                this.ConnectionControl = new Dravodor.JalmeZo.ApplicationServer.Connection.UI.Control();
                this.SuspendLayout();
                // 
                // ConnectionControl
                // 
                this.ConnectionControl.BackColor = System.Drawing.SystemColors.Control;
                resources.ApplyResources(this.ConnectionControl, "ConnectionControl");
                this.ConnectionControl.Name = "ConnectionControl";
                // 
                // ChooseServerPage
                // 
                this.AutoSelectPageControl = false;
                this.Controls.Add(this.ConnectionControl);
                this.Name = "ChooseServerPage";
                resources.ApplyResources(this, "$this");
                this.ShowPage += new Dravodor.FUIS.Wizard.Page.ShowEventHandler(this.ChooseServerPage_ShowPage);
                this.ValidatePage += new System.ComponentModel.CancelEventHandler(this.ChooseServerPage_ValidatePage);
                this.Controls.SetChildIndex(this.ConnectionControl, 0);
                this.ResumeLayout(false);
            }
        }
    }
}
