/*
 * Lets the user, or the command line in automatic mode, pick export or import, and then builds the
 * rest of the wizard from that choice. The mode is kept in _WizardMode and synced from the two
 * radio buttons by CheckWizardMode. ShowPage records it as the previous mode, and ValidatePage
 * compares against that record to decide whether the file and server pages must be rebuilt. In
 * automatic mode the page ticks the requested radio and skips itself. The page also supplies the
 * mode line shown on the confirmation page.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Dravodor.FUIS.Wizard;
using Dravodor.FUIS.Wizard.Blocks;

namespace Dravodor.JalmeZo.ApplicationServer.SolutionDeployer.Pages
{
	/// <summary>
	/// Представляет страницу мастера выбора режима работы мастера.
	/// </summary>
	public class ChooseModePage : Page, IActionsConfirmationPageSupplier
	{
		private bool _Auto;
		private MainForm.Mode _WizardMode;
		/// <summary>
		/// Mode as it was when the page was last shown; it differs from _WizardMode only after the
		/// user switches mode on this page.
		/// </summary>
		private MainForm.Mode _PreviousWizardMode;
		private string _FilePath;
		private string _ConnectionString;
		private bool _ClearDataBase;

		/// <summary>
		/// Pages created lazily by the properties below and reused on later passes through the
		/// wizard.
		/// </summary>
		private ChooseSaveOpenDumpFilePage _ChooseSaveOpenDumpFilePage;
		private ChooseServerPage _ChooseServerPage;
		private EndWizardPage _EndWizardPage;
		private ActionsConfirmationPage _ActionsConfirmationPage;
		private ActionsPage _ActionsPage;

		/// <summary>
		/// Создаёт новый экземпляр страницы <see cref="ChooseModePage">ChooseModePage</see>.
		/// </summary>
		/// <param name="auto"></param>
		/// <param name="wizardMode"></param>
		/// <param name="filepath"></param>
		/// <param name="connectionString"></param>
		/// <param name="clearDataBase"></param>
		public ChooseModePage(bool auto, MainForm.Mode wizardMode, string filepath, string connectionString, bool clearDataBase)
		{
            // Same culture step as in MainForm, so the labels below load from the regional
            // culture.
            Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
			InitializeComponent();

			label1.Text = string.Format(Resource.ChooseModePage_label1_Text, Dravodor.JalmeZo.ApplicationServer.ProductName.Name);
			label2.Text = string.Format(Resource.ChooseModePage_label2_Text, Dravodor.JalmeZo.ApplicationServer.ProductName.Name);

			_Auto = auto;
			_WizardMode = wizardMode;
			_PreviousWizardMode = wizardMode;
			_FilePath = filepath;
			_ConnectionString = connectionString;
			_ClearDataBase = clearDataBase;
		}

		#region Events

		private bool CheckWizardModeChanged()
		{
			return _WizardMode != _PreviousWizardMode;
		}

		private void CheckWizardMode()
		{
			// Next is enabled first and disabled only when neither radio is checked; both radios
			// are read, so a call from either CheckedChanged gives the same result.
			Master.NextEnabled = true;

			if (rb_Export.Checked)
			{
				// что бы выполнялось событие CheckedChanged
				rb_Export.Select();

				_WizardMode = MainForm.Mode.Export;
			}
			else if (rb_Import.Checked)
			{
				// что бы выполнялось событие CheckedChanged
				rb_Import.Select();

				_WizardMode = MainForm.Mode.Import;
			}
			else
				Master.NextEnabled = false;
		}

		/// <summary>
		/// Raised by both radios, so a switch runs this twice, once for the radio being unchecked
		/// and once for the one being checked.
		/// </summary>
		private void rb_CheckedChanged(object sender, EventArgs e)
		{
			CheckWizardMode();
		}

		private void ChooseModePage_ShowPage(object sender, Page.ShowEventArgs e)
		{
			// Recorded before any change is made, so CheckWizardModeChanged later reports a switch
			// made on this page.
			_PreviousWizardMode = _WizardMode;

			// In automatic mode the radio is ticked and the page is skipped in the direction the
			// wizard was moving, so going back also passes over it.
			if (_Auto)
			{
				switch (_WizardMode)
				{
					case MainForm.Mode.Export:
						rb_Export.Checked = true;
						Master.Skip(e.Direction);
						break;

					case MainForm.Mode.Import:
						rb_Import.Checked = true;
						Master.Skip(e.Direction);
						break;

					default:
						// Reached only for a value outside the two enum members.
						throw new InvalidEnumArgumentException("_Auto", (int) _WizardMode, typeof (MainForm.Mode));
				}
			}
			else
				CheckWizardMode();
		}

		private ChooseSaveOpenDumpFilePage ChooseSaveOpenDumpFilePage
		{
			get
			{
				// Rebuilt when the mode changed since ShowPage, because the page is constructed
				// with the mode. Example: shown as Export, the user picks Import, and Next creates
				// a new page for Import.
				if (_ChooseSaveOpenDumpFilePage == null || CheckWizardModeChanged())
					_ChooseSaveOpenDumpFilePage = new ChooseSaveOpenDumpFilePage(_Auto, _WizardMode, _FilePath);

				return _ChooseSaveOpenDumpFilePage;
			}
		}

		private ChooseServerPage ChooseServerPage
		{
			get
			{
				if (_ChooseServerPage == null || CheckWizardModeChanged())
					_ChooseServerPage = new ChooseServerPage(_WizardMode, _ConnectionString, _ClearDataBase, _Auto);

				return _ChooseServerPage;
			}
		}

		private EndWizardPage EndWizardPage
		{
			get
			{
				// Does not depend on the mode, so it is created once and kept.
				if (_EndWizardPage == null)
					_EndWizardPage = new EndWizardPage(_Auto);

				return _EndWizardPage;
			}
		}

		private ActionsConfirmationPage ActionsConfirmationPage
		{
			get
			{
				if (_ActionsConfirmationPage == null)
				{
					_ActionsConfirmationPage = new ActionsConfirmationPage();
				}
				return _ActionsConfirmationPage;
			}
		}

		private ActionsPage ActionsPage
		{
			get
			{
				if (_ActionsPage == null)
				{
					_ActionsPage = new ActionsPage();
				}
				return _ActionsPage;
			}
		}

		private void ChooseModePage_ValidatePage(object sender, CancelEventArgs e)
		{
			// Syncs _WizardMode from the radios before the getters below compare it with the
			// recorded mode.
			CheckWizardMode();

			var sequence = new List<Page>();

			sequence.Add(this.ChooseSaveOpenDumpFilePage);

			sequence.Add(this.ChooseServerPage);

			// The confirmation page is included for interactive runs and for automatic runs
			// without a connection string. Example: -m import -f a.fd -cs X runs with no
			// confirmation, and dropping -cs adds it.
			if (!_Auto)
			{
				sequence.Add(ActionsConfirmationPage);
			}
			else if (string.IsNullOrEmpty(_ConnectionString))
			{
				sequence.Add(ActionsConfirmationPage);
			}

			sequence.Add(ActionsPage);

			sequence.Add(this.EndWizardPage);

			// SetSequence receives the pages as an object array, and the order of the list is the
			// order the wizard shows them.
			object[] pages = sequence.ToArray();

			SetSequence(pages);
		}

		#region IActionsConfirmationPageSupplier Members

		public string[] ActionConfirmationDescriptions
		{
			get
			{
				// Any mode other than Export is described as import.
				string mode = _WizardMode == MainForm.Mode.Export ? Resource.SolutionExport : Resource.SolutionImport;
				return new[]
				{
					string.Format(Resource.WizardMode, mode)
				};
			}
		}

		#endregion

		#region Choose Wizard mode

		/// <summary>
		/// Clicking a description label ticks its radio, which raises rb_CheckedChanged.
		/// </summary>
		private void label1_Click(object sender, EventArgs e)
		{
			rb_Export.Checked = true;
		}

		private void label2_Click(object sender, EventArgs e)
		{
			rb_Import.Checked = true;
		}

		#endregion

		#endregion

		#region IDisposable Members

		/// <summary>
		/// Очищает все используемые ресурсы.
		/// </summary>
		/// <param name="disposing">Истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		#endregion

		#region Windows Form Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof (ChooseModePage));
			this.rb_Export = new System.Windows.Forms.RadioButton();
			this.rb_Import = new System.Windows.Forms.RadioButton();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// rb_Export
			// 
			resources.ApplyResources(this.rb_Export, "rb_Export");
			this.rb_Export.Checked = true;
			this.rb_Export.Name = "rb_Export";
			this.rb_Export.TabStop = true;
			this.rb_Export.UseVisualStyleBackColor = true;
			this.rb_Export.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
			// 
			// rb_Import
			// 
			resources.ApplyResources(this.rb_Import, "rb_Import");
			this.rb_Import.Name = "rb_Import";
			this.rb_Import.UseVisualStyleBackColor = true;
			this.rb_Import.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.AutoEllipsis = true;
			this.label1.Name = "label1";
			this.label1.Click += new System.EventHandler(this.label1_Click);
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.AutoEllipsis = true;
			this.label2.Name = "label2";
			this.label2.Click += new System.EventHandler(this.label2_Click);
			// 
			// ChooseModePage
			// 
			this.Controls.Add(this.label2);
			this.Controls.Add(this.rb_Export);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.rb_Import);
			this.Name = "ChooseModePage";
			resources.ApplyResources(this, "$this");
			this.ShowPage += new Page.ShowEventHandler(this.ChooseModePage_ShowPage);
			this.ValidatePage += new CancelEventHandler(this.ChooseModePage_ValidatePage);
			this.Controls.SetChildIndex(this.rb_Import, 0);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.rb_Export, 0);
			this.Controls.SetChildIndex(this.label2, 0);
			this.ResumeLayout(false);

		}

		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Checked by the designer, so interactive runs start with Export chosen.
		/// </summary>
		private System.Windows.Forms.RadioButton rb_Export;
		private System.Windows.Forms.RadioButton rb_Import;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;

		#endregion
	}
}
