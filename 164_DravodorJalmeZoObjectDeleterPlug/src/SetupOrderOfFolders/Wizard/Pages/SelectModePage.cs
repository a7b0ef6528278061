/*
 * First page after the start page. Two radio buttons choose Setup or Reset, and when the page is
 * validated it sets the rest of the wizard's page sequence for that mode. Later pages are created
 * lazily and kept, so moving back and forth reuses their state. ConfirmationPage and ProgressPage
 * read SelectedMode back from this page.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Dravodor.FUIS;
using Dravodor.FUIS.Wizard;

namespace Dravodor.JalmeZo.ObjectDeleter.Plugin.SetupOrderOfFolders.Wizard.Pages
{
    /// <summary>
    /// Страница выбора режима работы мастера.
    /// </summary>
    [ToolboxItem(false), System.ComponentModel.Browsable(false)]
    internal class SelectModePage : Page
    {
        /// <summary>
        /// Setup is the default, matching the radio button checked in the designer code.
        /// </summary>
        public enum Mode
        {
            Setup = 0,
            Reset
        }

        /// <summary>
        /// Cached page instances handed to SetSequence.
        /// </summary>
        private SelectActors _SelectActors;
        private SetupOrderFoldersPage _SetupOrderFoldersPage;
        private ConfirmationPage _ConfirmationPage;
        private ProgressPage _ProgressPage;
        private FinishPage _FinishPage;

        private IContainer components;

        private Mode _SelectedMode;

        public Mode SelectedMode
        {
            get { return _SelectedMode; }
        }

        /// <summary>
        /// Recorded once in the constructor, so _CheckWizardModeChanged compares the current mode
        /// with the mode at construction, which is Setup given the designer defaults.
        /// </summary>
        private Mode _PreviousWizardMode;

        private bool _CheckWizardModeChanged()
        {
            return _SelectedMode != _PreviousWizardMode;
        }
        
        public SelectModePage() : base()
        {            
            InitializeComponent();
            _SetMode();
            _PreviousWizardMode = _SelectedMode;
        }

        /// <summary>
        /// Reused while the mode matches the constructed mode; a fresh page is built when it
        /// differs, which drops any earlier selection.
        /// </summary>
        private SelectActors SelectActors
        {
            get
            {
                if (_SelectActors == null || _CheckWizardModeChanged())
                {
                    _SelectActors = new SelectActors();
                }
                return _SelectActors;
            }
        }
        private SetupOrderFoldersPage SetupOrderFoldersPage
        {
            get
            {
                if (_SetupOrderFoldersPage == null || _CheckWizardModeChanged())
                {
                    _SetupOrderFoldersPage = new SetupOrderFoldersPage();
                }
                return _SetupOrderFoldersPage;
            }
        }

        /// <summary>
        /// ConfirmationPage, ProgressPage and FinishPage are shared by both sequences and are built
        /// only once.
        /// </summary>
        private ConfirmationPage ConfirmationPage
        {
            get
            {
                if (_ConfirmationPage == null)
                {
                    _ConfirmationPage = new ConfirmationPage();
                }
                return _ConfirmationPage;
            }
        }

        private ProgressPage ProgressPage
        {
            get
            {
                if (_ProgressPage == null)
                {
                    _ProgressPage = new ProgressPage();
                }
                return _ProgressPage;
            }
        }

        private FinishPage FinishPage
        {
            get
            {
                if (_FinishPage == null)
                {
                    _FinishPage = new FinishPage();
                }
                return _FinishPage;
            }
        }

        /// <summary>
        /// Setup runs actor selection, folder ordering, confirmation, progress and finish; Reset
        /// goes straight to confirmation, progress and finish.
        /// </summary>
        private void SelectModePage_ValidatedPage(object sender, EventArgs e)
        {
            switch (SelectedMode)
            {
                case Mode.Setup:
                    SetSequence(SelectActors, SetupOrderFoldersPage, ConfirmationPage, ProgressPage, FinishPage);
                    break;
                case Mode.Reset:
                    SetSequence(ConfirmationPage, ProgressPage, FinishPage);
                    break;
            }
        }
        
        /// <summary>
        /// Both radio handlers recompute the mode from the Reset button, so the order in which the
        /// two CheckedChanged events fire does not matter.
        /// </summary>
        private void _SetupOrderFoldersRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            _SetMode();
        }
        private void _ResetOrderFoldersRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            _SetMode();
        }

        /// <summary>
        /// Any state other than a checked Reset button means Setup.
        /// </summary>
        private void _SetMode()
        {
            _SelectedMode = Mode.Setup;
            if (_ResetOrderFoldersRadioButton.Checked)
            {
                _SelectedMode = Mode.Reset;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectModePage));
            this._SetupOrderFoldersRadioButton = new System.Windows.Forms.RadioButton();
            this._ResetOrderFoldersRadioButton = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // _SetupOrderFoldersRadioButton
            // 
            resources.ApplyResources(this._SetupOrderFoldersRadioButton, "_SetupOrderFoldersRadioButton");
            this._SetupOrderFoldersRadioButton.Checked = true;
            this._SetupOrderFoldersRadioButton.Name = "_SetupOrderFoldersRadioButton";
            this._SetupOrderFoldersRadioButton.TabStop = true;
            this._SetupOrderFoldersRadioButton.UseVisualStyleBackColor = true;
            this._SetupOrderFoldersRadioButton.CheckedChanged += new System.EventHandler(this._SetupOrderFoldersRadioButton_CheckedChanged);
            // 
            // _ResetOrderFoldersRadioButton
            // 
            resources.ApplyResources(this._ResetOrderFoldersRadioButton, "_ResetOrderFoldersRadioButton");
            this._ResetOrderFoldersRadioButton.Name = "_ResetOrderFoldersRadioButton";
            this._ResetOrderFoldersRadioButton.UseVisualStyleBackColor = true;
            this._ResetOrderFoldersRadioButton.CheckedChanged += new System.EventHandler(this._ResetOrderFoldersRadioButton_CheckedChanged);
            // 
            // SelectModePage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._ResetOrderFoldersRadioButton);
            this.Controls.Add(this._SetupOrderFoldersRadioButton);
            this.Name = "SelectModePage";
            this.PageLayout = Dravodor.FUIS.Wizard.PageLayout.Exterior;
            this.ValidatedPage += new System.EventHandler(this.SelectModePage_ValidatedPage);
            this.Controls.SetChildIndex(this._SetupOrderFoldersRadioButton, 0);
            this.Controls.SetChildIndex(this._ResetOrderFoldersRadioButton, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        private RadioButton _SetupOrderFoldersRadioButton;
        private RadioButton _ResetOrderFoldersRadioButton;
        #endregion
    }
}
