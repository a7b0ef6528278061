/*
 * Wizard page that collects the path of the solution file to write on export or read on import.
 * The path is typed into a text box with file-system autocompletion or picked through a file
 * dialog. The constructor stores the auto flag, the mode and a preset path. ShowPage then either
 * fills in the preset and skips the page in auto mode, or sets the dialog title and existence
 * check for the mode. Each text change re-runs CheckErrors, which tints the box and toggles the
 * wizard's Next button, while ValidatePage checks the file before the wizard moves on.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.SolutionDeployer;
using Dravodor.FUIS.Wizard;
using Dravodor.FUIS.Wizard.Blocks;
using Resource = Dravodor.JalmeZo.ApplicationServer.SolutionDeployer.Resource;

namespace Dravodor.JalmeZo.ApplicationServer.SolutionDeployer
{
    namespace Pages
    {
        ///<summary>/// Страница выбора файла решения./// </summary>
        public class ChooseSaveOpenDumpFilePage : Dravodor.FUIS.Wizard.Page, IActionsConfirmationPageSupplier
        {
            /// <summary>
            /// When true, ShowPage takes the path from _FilePathAuto and leaves the page without
            /// user input, and ValidatePage skips the overwrite prompt.
            /// </summary>
            private bool _Auto = false;
            /// <summary>
            /// Text box background captured in the constructor and restored by CheckErrors whenever
            /// the path is non-empty.
            /// </summary>
            private Color _BaseColor;
            /// <summary>
            /// Tint derived from _BaseColor in the constructor and shown by CheckErrors while the
            /// path is empty.
            /// </summary>
            private Color _ErrorColor;
            private MainForm.Mode _WizardMode;
            private string _FilePathAuto;

            private System.ComponentModel.IContainer components;
            private System.Windows.Forms.TextBox txt_SaveDumpFilePath;
            private System.Windows.Forms.Button btn_OpenSDialog;
            private System.Windows.Forms.Label label1;
            private System.Windows.Forms.OpenFileDialog Open_SaveFD;
            private System.Windows.Forms.ToolTip toolTip1;

            public ChooseSaveOpenDumpFilePage(bool auto, MainForm.Mode wizardMode, string filePath)
            {
                // Aligns the UI culture with the regional culture before InitializeComponent, so
                // the localized resources applied there are picked for that culture.
                System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;
                InitializeComponent();

                toolTip1.Tag = string.Format(Resource.ChooseSaveOpenDumpFilePage_toolTip1_Tag, Dravodor.JalmeZo.ApplicationServer.ProductName.Name);
                toolTip1.SetToolTip(this.txt_SaveDumpFilePath, string.Format(Resource.ChooseSaveOpenDumpFilePage_toolTip1_Tag, Dravodor.JalmeZo.ApplicationServer.ProductName.Name));

                PageDescription = string.Format(Resource.ChooseSaveOpenDumpFilePage_PageDescription, Dravodor.JalmeZo.ApplicationServer.ProductName.Name);
                PageTitle = string.Format(Resource.ChooseSaveOpenDumpFilePage_PageTitle, Dravodor.JalmeZo.ApplicationServer.ProductName.Name);
                Open_SaveFD.Filter = string.Format(Resource.ChooseSaveOpenDumpFilePage_Open_SaveFD_Filter, Dravodor.JalmeZo.ApplicationServer.ProductName.Name);

                _Auto = auto;
                this._WizardMode = wizardMode;
                this._FilePathAuto = filePath;

                _BaseColor = txt_SaveDumpFilePath.BackColor;
                // Red is forced to 255, and green and blue are divided by 1.4 and truncated; a
                // 255,255,255 background gives 255,182,182, a reddish shade.
                _ErrorColor = Color.FromArgb(255, (int)(_BaseColor.G / 1.4), (int)(_BaseColor.B / 1.4));
            }

            /// <summary>
            /// Path shown on the page; when used off the control's thread, the getter and setter
            /// hand a lambda that re-enters this property to SynchronizeInvoker, otherwise they
            /// touch the text box directly. The getter trims surrounding whitespace, the setter
            /// stores the value as given.
            /// </summary>
            public string FileName
            {
                get
                {
                    return this.InvokeRequired
                        ? TemplateLibrary.SynchronizeInvoker.Invoke<string>(this, new TemplateLibrary.SynchronizeInvoker.Invoker<string>(() => this.FileName))
                        : txt_SaveDumpFilePath.Text.Trim();
                }
                set
                {
                    if (this.InvokeRequired)
                        TemplateLibrary.SynchronizeInvoker.Invoke(this, new TemplateLibrary.SynchronizeInvoker.VoidInvoker(() => this.FileName = value));
                    else
                        this.txt_SaveDumpFilePath.Text = value;
                }
            }

            /// <summary>
            /// Only text equal to String.Empty counts as missing; any other text restores the base
            /// color and enables Next.
            /// </summary>
            void CheckErrors()
            {
                if (this.txt_SaveDumpFilePath.Text == String.Empty)
                {
                    this.txt_SaveDumpFilePath.BackColor = this._ErrorColor;
                    this.Master.NextEnabled = false;
                }
                else
                {
                    this.txt_SaveDumpFilePath.BackColor = this._BaseColor;
                    this.Master.NextEnabled = true;
                }
            }

            /// <summary>
            /// Runs each time the page is shown; CheckErrors sets the Next button for the current
            /// text before any auto skip.
            /// </summary>
            private void ChooseSaveDumpFilePage_ShowPage(object sender, Page.ShowEventArgs e)
            {
                this.txt_SaveDumpFilePath.Select();
                // These existence-check settings stay in force only on the auto path; the non-auto
                // branch below sets them again together with the dialog title.
                if (_WizardMode == MainForm.Mode.Export)
                {
                    this.Open_SaveFD.CheckFileExists = true;
                }
                else
                    if (_WizardMode == MainForm.Mode.Import)
                    {
                        this.Open_SaveFD.CheckFileExists = false;
                    }

                CheckErrors();

                // In auto mode with a preset path, the path is filled in and the page is skipped
                // in the direction the wizard was moving, so no input is needed.
                if (_FilePathAuto != "" && _Auto)
                {
                    FileName = _FilePathAuto;
                    this.Master.Skip(e.Direction);
                }
                else
                {
                    if (_WizardMode == MainForm.Mode.Export)
                    {
                        // Export writes the file, so the dialog accepts names of files that do not
                        // exist yet.
                        Open_SaveFD.Title = Resource.SolutionFileSaving;
                        this.Open_SaveFD.CheckFileExists = false;
                    }
                    else
                        if (_WizardMode == MainForm.Mode.Import)
                        {
                            // Import reads the file, so the dialog only accepts an existing one.
                            Open_SaveFD.Title = Resource.SolutionFileOpening;
                            this.Open_SaveFD.CheckFileExists = true;
                        }
                    CheckErrors();
                }
            }

            private void txt_SaveDumpFilePath_TextChanged(object sender, System.EventArgs e)
            {
                CheckErrors();
            }

            /// <summary>
            /// On export outside auto mode, an existing target brings up an OK/Cancel overwrite
            /// prompt, and Cancel keeps the user on this page; in auto mode an existing file is
            /// overwritten without asking. In any other mode the file must exist.
            /// </summary>
            private void ChooseSaveDumpFilePage_ValidatePage(object sender, CancelEventArgs e)
            {
                if (_WizardMode == MainForm.Mode.Export)
                {
                    if (!_Auto && System.IO.File.Exists(FileName) && MessageBox.Show(Resource.ToOverriteExistingFile, Resource.Warning, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                    {
                        e.Cancel = true;
                    }
                }
                else
                    if (!System.IO.File.Exists(this.FileName))
                    {
                        // A missing file raises an ApplicationException whose message names the
                        // path, rather than setting e.Cancel.
                        throw new ApplicationException(string.Format(Resource.SelectedFileNotExists, FileName));
                    }
            }

            private void btn_OpenSDialog_Click(object sender, System.EventArgs e)
            {
                // The chosen path reaches the text box only on OK, and setting it runs CheckErrors
                // through TextChanged.
                if (Open_SaveFD.ShowDialog() == DialogResult.OK)
                {
                    FileName = Open_SaveFD.FileName;
                }
            }

            /// <summary>
            /// Returns a single line naming the file as destination on export or as source on
            /// import; any other mode throws InvalidOperationException.
            /// </summary>
            public string[] ActionConfirmationDescriptions
            {
                get
                {
                    string str;
                    switch (_WizardMode)
                    {
                        case MainForm.Mode.Export:
                            str = string.Format(Resource.DestinationSolutionFileName, FileName);
                            break;

                        case MainForm.Mode.Import:
                            str = string.Format(Resource.SourceSolutionFileName, FileName);
                            break;

                        default:
                            throw new InvalidOperationException();
                    }
                    return new string[] { str };
                }
            }

            /// <summary>
            /// Disposing the component container also releases the tooltip, which was created
            /// inside it, before the base control cleanup.
            /// </summary>
            protected override void Dispose(bool disposing)
            {
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }

            /// <summary>
            /// Creates the controls and wires TextChanged, Click, ShowPage and ValidatePage to the
            /// handlers above; layout and texts come from the page's resources.
            /// </summary>
            private void InitializeComponent()
            {
                this.components = new System.ComponentModel.Container();
                System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChooseSaveOpenDumpFilePage));
                this.txt_SaveDumpFilePath = new System.Windows.Forms.TextBox();
                this.btn_OpenSDialog = new System.Windows.Forms.Button();
                this.label1 = new System.Windows.Forms.Label();
                this.Open_SaveFD = new System.Windows.Forms.OpenFileDialog();
                this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
                this.SuspendLayout();
                // 
                // txt_SaveDumpFilePath
                // 
                this.txt_SaveDumpFilePath.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
                this.txt_SaveDumpFilePath.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystem;
                resources.ApplyResources(this.txt_SaveDumpFilePath, "txt_SaveDumpFilePath");
                this.txt_SaveDumpFilePath.Name = "txt_SaveDumpFilePath";
                this.toolTip1.SetToolTip(this.txt_SaveDumpFilePath, resources.GetString("txt_SaveDumpFilePath.ToolTip"));
                this.txt_SaveDumpFilePath.TextChanged += new System.EventHandler(this.txt_SaveDumpFilePath_TextChanged);
                // 
                // btn_OpenSDialog
                // 
                resources.ApplyResources(this.btn_OpenSDialog, "btn_OpenSDialog");
                this.btn_OpenSDialog.Name = "btn_OpenSDialog";
                this.btn_OpenSDialog.UseVisualStyleBackColor = true;
                this.btn_OpenSDialog.Click += new System.EventHandler(this.btn_OpenSDialog_Click);
                // 
                // label1
                // 
                resources.ApplyResources(this.label1, "label1");
                this.label1.Name = "label1";
                // 
                // Open_SaveFD
                // 
                this.Open_SaveFD.CheckFileExists = false;
                resources.ApplyResources(this.Open_SaveFD, "Open_SaveFD");
                // 
                // toolTip1
                // 
                resources.ApplyResources(this.toolTip1, "toolTip1");
                // 
                // ChooseSaveOpenDumpFilePage
                // 
                this.Controls.Add(this.label1);
                this.Controls.Add(this.txt_SaveDumpFilePath);
                this.Controls.Add(this.btn_OpenSDialog);
                this.Name = "ChooseSaveOpenDumpFilePage";
                resources.ApplyResources(this, "$this");
                this.ShowPage += new Dravodor.FUIS.Wizard.Page.ShowEventHandler(this.ChooseSaveDumpFilePage_ShowPage);
                this.ValidatePage += new System.ComponentModel.CancelEventHandler(this.ChooseSaveDumpFilePage_ValidatePage);
                this.Controls.SetChildIndex(this.btn_OpenSDialog, 0);
                this.Controls.SetChildIndex(this.txt_SaveDumpFilePath, 0);
                this.Controls.SetChildIndex(this.label1, 0);
                this.ResumeLayout(false);
                this.PerformLayout();
            }
        }
    }
}
