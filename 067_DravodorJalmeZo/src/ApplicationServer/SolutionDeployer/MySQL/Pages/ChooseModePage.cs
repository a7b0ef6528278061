/*
 * Lets the user pick export or import, or in automatic mode applies the given mode and skips past,
 * then builds the rest of the wizard. ShowPage records the mode the page was shown with, the radio
 * buttons update the current mode and the Next button, and ValidatePage assembles the following
 * pages. The file, server and end pages are rebuilt whenever the mode differs from the one
 * recorded at show time and are reused when it stays the same, while the confirmation and actions
 * pages are built only once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

namespace Dravodor.JalmeZo.ApplicationServer.SolutionDeployer.MySQL.Pages
{
	using Resources = Dravodor.JalmeZo.ApplicationServer.SolutionDeployer.MySQL.Resource;
	/// <summary>
	/// ChooseModePage
	/// </summary>
	public class ChooseModePage : Dravodor.FUIS.Wizard.Page
	{
		#region "Fields"

		private MainForm.Mode _WizardMode;
		private MainForm.Mode _PreviousWizardMode;
		private bool _Auto;
		private string _MyIniFilePath;
		private string _FilePath;
		private ChooseSaveOpenDumpFilePage _ChooseSaveOpenDumpFilePage;
		private ChooseServerPage _ChooseServerPage;
		private Dravodor.FUIS.Wizard.Blocks.ActionsConfirmationPage _ActionsConfirmationPage;
		private Dravodor.FUIS.Wizard.Blocks.ActionsPage _ActionsPage;
		private EndWizardPage _EndWizardPage;

		#endregion

		#region "Create/Destroy"

		public ChooseModePage(bool auto, MainForm.Mode wizardMode, string myIniFilePath, string filePath)
		{
			// HACK Устанавливаю языка для потока как CultureInfo.CurrentCulture
			Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
			InitializeComponent();
			label1.Text = string.Format(Resources.ChooseModePage_label1_Text, Dravodor.JalmeZo.ApplicationServer.ProductName.Name);
			label2.Text = string.Format(Resources.ChooseModePage_label2_Text, Dravodor.JalmeZo.ApplicationServer.ProductName.Name);
			_Auto = auto;
			_WizardMode = wizardMode;
			_MyIniFilePath = myIniFilePath;
			_FilePath = filePath;
		}

		private void rb_CheckedChanged(object sender, EventArgs e)
		{
			CheckWizardMode();
		}

		/// <summary>
		/// Next is enabled only while one of the two buttons is checked; selecting the checked
		/// button moves focus to it.
		/// </summary>
		private void CheckWizardMode()
		{
			Master.NextEnabled = true;
			if (rb_Export.Checked)
			{
				rb_Export.Select();
				_WizardMode = MainForm.Mode.Export;
			}
			else
				if (rb_Import.Checked)
				{
					rb_Import.Select();
					_WizardMode = MainForm.Mode.Import;
				}
				else
				{
					Master.NextEnabled = false;
				}
		}

		private void ChooseModePage_ShowPage(object sender, Dravodor.FUIS.Wizard.Page.ShowEventArgs e)
		{
			// Captured before any change, so CheckWizardModeChanged can tell whether the user
			// picked another mode before leaving the page.
			_PreviousWizardMode = _WizardMode;
			if (_Auto)
			{
				switch (_WizardMode)
				{
					case MainForm.Mode.Export:
						// Setting Checked raises CheckedChanged, which runs CheckWizardMode and
						// enables Next before the page is skipped in the direction of travel.
						rb_Export.Checked = true;
						Master.Skip(e.Direction);
						break;

					case MainForm.Mode.Import:
						rb_Import.Checked = true;
						Master.Skip(e.Direction);
						break;

					default:
						// Any value outside Export and Import is rejected here.
						throw new InvalidEnumArgumentException("_Auto", (int)(_WizardMode), typeof(MainForm.Mode));
				}
			}
			else
			{
				CheckWizardMode();
			}
		}

		private bool CheckWizardModeChanged()
		{
			return _WizardMode != _PreviousWizardMode;
		}

		private void ChooseModePage_ValidatePage(object sender, CancelEventArgs e)
		{
			CheckWizardMode();
			// The order of this list is the order of the remaining pages: file, server,
			// confirmation only when not automatic, actions, end.
			List<Dravodor.FUIS.Wizard.Page> pages = new List<Dravodor.FUIS.Wizard.Page>();
			pages.Add(ChooseSaveOpenDumpFilePage);
			pages.Add(ChooseServerPage);
			if (!_Auto)
			{
				pages.Add(ActionsConfirmationPage);
			}
			pages.Add(ActionsPage);
			pages.Add(EndWizardPage);
			Dravodor.FUIS.Wizard.Page[] sequence = pages.ToArray();
			SetSequence(sequence);
		}

		#endregion

		#region "Pages"

		private ChooseSaveOpenDumpFilePage ChooseSaveOpenDumpFilePage
		{
			get
			{
				// Rebuilt when first needed or when the mode changed since ShowPage; each getter
				// checks this on its own, so all three mode-dependent pages are recreated
				// together.
				if (_ChooseSaveOpenDumpFilePage == null || CheckWizardModeChanged())
				{
					_ChooseSaveOpenDumpFilePage = new ChooseSaveOpenDumpFilePage(_Auto, _WizardMode, _FilePath);
				}
				return _ChooseSaveOpenDumpFilePage;
			}
		}

		private ChooseServerPage ChooseServerPage
		{
			get
			{
				if (_ChooseServerPage == null || CheckWizardModeChanged())
				{
					_ChooseServerPage = new ChooseServerPage(_Auto, _WizardMode, _MyIniFilePath);
				}
				return _ChooseServerPage;
			}
		}

		private Dravodor.FUIS.Wizard.Blocks.ActionsConfirmationPage ActionsConfirmationPage
		{
			get
			{
				// Does not depend on the mode, so one instance serves every pass through this
				// page.
				if (_ActionsConfirmationPage == null)
				{
					_ActionsConfirmationPage = new Dravodor.FUIS.Wizard.Blocks.ActionsConfirmationPage();
				}
				return _ActionsConfirmationPage;
			}
		}

		private Dravodor.FUIS.Wizard.Blocks.ActionsPage ActionsPage
		{
			get
			{
				if (_ActionsPage == null)
				{
					_ActionsPage = new Dravodor.FUIS.Wizard.Blocks.ActionsPage();
				}
				return _ActionsPage;
			}
		}

		private EndWizardPage EndWizardPage
		{
			get
			{
				if (_EndWizardPage == null || CheckWizardModeChanged())
				{
					_EndWizardPage = new EndWizardPage(_Auto, _WizardMode, _MyIniFilePath, _FilePath);
				}
				return _EndWizardPage;
			}
		}

		#endregion
		#region Windows Forms Designer generated code

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components = null;

	    protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ChooseModePage));
			this.rb_Export = new System.Windows.Forms.RadioButton();
			this.label1 = new System.Windows.Forms.Label();
			this.rb_Import = new System.Windows.Forms.RadioButton();
			this.label2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// rb_Export
			// 
			resources.ApplyResources(this.rb_Export, "rb_Export");
			this.rb_Export.Name = "rb_Export";
			this.rb_Export.TabStop = true;
			this.rb_Export.UseVisualStyleBackColor = true;
			this.rb_Export.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// rb_Import
			// 
			resources.ApplyResources(this.rb_Import, "rb_Import");
			this.rb_Import.Name = "rb_Import";
			this.rb_Import.TabStop = true;
			this.rb_Import.UseVisualStyleBackColor = true;
			this.rb_Import.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// ChooseModePage
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.label2);
			this.Controls.Add(this.rb_Import);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.rb_Export);
			this.Name = "ChooseModePage";
			this.ShowPage += new Dravodor.FUIS.Wizard.Page.ShowEventHandler(this.ChooseModePage_ShowPage);
			this.ValidatePage += new System.ComponentModel.CancelEventHandler(this.ChooseModePage_ValidatePage);
			this.Controls.SetChildIndex(this.rb_Export, 0);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.rb_Import, 0);
			this.Controls.SetChildIndex(this.label2, 0);
			this.ResumeLayout(false);
        }

		private System.Windows.Forms.RadioButton rb_Export;
		private Label label1;
		private RadioButton rb_Import;
		private Label label2;

		#endregion


	}
}
