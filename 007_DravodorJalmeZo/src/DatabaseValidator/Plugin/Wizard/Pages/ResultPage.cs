/*
 * Shows the outcome of every selected validator as a tree. Each root node stands for one validator
 * and holds it in its Tag. Its children are either a pass/fail line or grouped error and warning
 * messages. The tree is rebuilt from the wizard's SelectedValidators each time the page is shown.
 * Selecting a repairable validator enables the repair button, which asks for confirmation, runs
 * Repair and refills that root. The save button writes the same errors and warnings to a text
 * file.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;

using Dravodor.FUIS.Wizard;
using Dravodor.FUIS.ErrorUI;

#pragma warning disable 1591

namespace Dravodor.JalmeZo.DatabaseValidator.Plugin.Wizard.Pages
{
	/// <summary>
	/// Страница окончания работы мастера.
	/// </summary>
	internal class ResultPage : Page
	{
		private ImageList imageList1;
		private System.ComponentModel.IContainer components;
		private Label label1;
		private Button button1;
		private TreeView treeView1;
		private Button button2;

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ResultPage));
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.label1 = new System.Windows.Forms.Label();
			this.button1 = new System.Windows.Forms.Button();
			this.treeView1 = new System.Windows.Forms.TreeView();
			this.button2 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "error.ico");
			this.imageList1.Images.SetKeyName(1, "WarningHS.png");
			this.imageList1.Images.SetKeyName(2, "check2.png");
			this.imageList1.Images.SetKeyName(3, "gear.png");
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// button1
			// 
			resources.ApplyResources(this.button1, "button1");
			this.button1.Name = "button1";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// treeView1
			// 
			resources.ApplyResources(this.treeView1, "treeView1");
			this.treeView1.ImageList = this.imageList1;
			this.treeView1.Name = "treeView1";
			this.treeView1.ShowNodeToolTips = true;
			this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
			// 
			// button2
			// 
			resources.ApplyResources(this.button2, "button2");
			this.button2.Name = "button2";
			this.button2.UseVisualStyleBackColor = true;
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// ResultPage
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.button2);
			this.Controls.Add(this.treeView1);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.label1);
			this.Name = "ResultPage";
			this.ShowPage += new Dravodor.FUIS.Wizard.Page.ShowEventHandler(this.FinishPage_ShowPage);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.button1, 0);
			this.Controls.SetChildIndex(this.treeView1, 0);
			this.Controls.SetChildIndex(this.button2, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		public ResultPage()
		{
			InitializeComponent();
			
			// The repair button stays off until treeView1_AfterSelect finds a selected node whose
			// validator reports CanRepair.
			button1.Enabled = false;
			Finished = true;
		}

		private ValidatorWizard _Wizard;

		/// <summary>
		/// Also stores the wizard in _Wizard, which button2_Click later reads to build the report.
		/// </summary>
		private void FinishPage_ShowPage(object sender, Dravodor.FUIS.Wizard.Page.ShowEventArgs e)
		{
			treeView1.Nodes.Clear();
			_Wizard = Master as ValidatorWizard;

			IValidator[] validators = _Wizard.SelectedValidators;
			for (int i = 0; i < validators.Length; i++)
				_FillList(validators[i]);
		}

		/// <summary>
		/// Reuses an existing root tagged with the same validator. After a repair, fresh status
		/// lines then go under the old node and no duplicate root appears. Image indices 0 to 3
		/// follow the names given in InitializeComponent: error, warning, check and gear.
		/// </summary>
		private void _FillList(IValidator v)
		{
			TreeNode treeNode = null;
			for (int i = 0; i < treeView1.Nodes.Count; i++)
			{
				if (treeView1.Nodes[i].Tag == v)
				{
					treeNode = treeView1.Nodes[i];
					break;
				}
			}

			if (treeNode == null)
			{
				treeNode = new TreeNode(v.Name);
				treeNode.Tag = v;

				if (v.Icon == null)
				{
					treeNode.ImageIndex = 3;
					treeNode.SelectedImageIndex = 3;
				}
				else
				{
					// Add returns the new image's position, so a validator's own icon gets an
					// index after the four built-in images.
					Int32 index = imageList1.Images.Add(v.Icon, IconManager.BackColor);
					treeNode.ImageIndex = index;
					treeNode.SelectedImageIndex = index;
				}

				treeView1.Nodes.Add(treeNode);
			}
			
			// A validator with its own result page gets only a pass/fail line here, because its
			// details are on that page.
			if (v.ResultPage != null)
			{
				if (v.Result)
					_CreateTreeNode(treeNode, Resources.CHECK_OK, 2);
				else
					_CreateTreeNode(treeNode, Resources.CHECK_BAD, 0);
			}
			else if((v.Errors == null || v.Errors.Length == 0) && (v.Warnings == null || v.Warnings.Length == 0))
			{
				_CreateTreeNode(treeNode, v.Result ? Resources.CHECK_OK : Resources.CHECK_BAD, v.Result ? 2 : 0);
			}
			else
			{
				if (v.Errors != null && v.Errors.Length != 0)
				{
					TreeNode errors = _CreateTreeNode(treeNode, Resources.WIZARD_ERROR, 0);
					
					for (int i = 0; i < v.Errors.Length; i++)
						_CreateTreeNode(errors, v.Errors[i], 0);
				}

				if (v.Warnings != null && v.Warnings.Length != 0)
				{
					TreeNode warnings = _CreateTreeNode(treeNode, Resources.WIZARD_WARNINGS, 1);

					for (int i = 0; i < v.Warnings.Length; i++)
						_CreateTreeNode(warnings, v.Warnings[i], 1);
				}
			}

			treeNode.Expand();
		}

		private TreeNode _CreateTreeNode(TreeNode rootNode, String message, Int32 imageIndex)
		{
			// The node text has CR and LF removed, so a message of several lines fits on one tree
			// line. For example, "Table A\r\nmissing" becomes "Table Amissing", and the full text
			// stays in the tooltip.
			var node = new TreeNode(message.Replace("\n", String.Empty).Replace("\r", String.Empty));
			node.ToolTipText = message;
			node.ImageIndex = imageIndex;
			node.SelectedImageIndex = imageIndex;
			rootNode.Nodes.Add(node);
			return node;
		}

		private void button1_Click(object sender, EventArgs e)
		{
			// The button can only be enabled when the selected node's Tag is a repairable
			// IValidator, so this cast matches that rule.
			IValidator v = (IValidator)treeView1.SelectedNode.Tag;

			var dialogResult = MessageBox.Show(Master, String.Format(Resources.WIZARD_ASKREPAIR, v.Name), Resources.ACTION_TEXT, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if (dialogResult == DialogResult.No)
				return;

			// The old status children are cleared before Repair so that _FillList can append the
			// new state under the same root.
			treeView1.SelectedNode.Nodes.Clear();
			v.Repair();
			_FillList(v);
		}

		private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
		{
			button1.Enabled = treeView1.SelectedNode != null && treeView1.SelectedNode.Tag is IValidator &&
				((IValidator)treeView1.SelectedNode.Tag).CanRepair;
		}

		private void button2_Click(object sender, EventArgs e)
		{
			string fileName;
			using (var saveDialog = new SaveFileDialog())
			{
				saveDialog.Filter = Resources.TextFilesMask;
				if (saveDialog.ShowDialog(this) != DialogResult.OK)
					return;
				fileName = saveDialog.FileName;
			}

			try
			{
				// FileMode.Create overwrites a file that already exists. Any failure while opening
				// or writing is shown through ExceptionForm and does not propagate.
				using (var stream = File.Open(fileName, FileMode.Create))
				{
					using (var writer = new StreamWriter(stream))
					{
						for (int i = 0; i < _Wizard.SelectedValidators.Length; i++)
						{
							// Each validator block is a caption line with its name and
							// description, then a blank line. Each error is followed by a blank
							// line, then another blank line, then the warnings, one per line.
							writer.WriteLine(String.Format(Resources.REPORT_CAPTION, _Wizard.SelectedValidators[i].Name,
															_Wizard.SelectedValidators[i].Description));
							writer.WriteLine();

							if (_Wizard.SelectedValidators[i].Errors != null && _Wizard.SelectedValidators[i].Errors.Length != 0)
							{
								writer.WriteLine(Resources.REPORT_ERRORS);

								for (int j = 0; j < _Wizard.SelectedValidators[i].Errors.Length; j++)
								{
									writer.WriteLine(_Wizard.SelectedValidators[i].Errors[j]);
									writer.WriteLine();
								}
							}

							writer.WriteLine();

							if (_Wizard.SelectedValidators[i].Warnings != null && _Wizard.SelectedValidators[i].Warnings.Length != 0)
							{
								writer.WriteLine(Resources.REPORT_WARNINGS);

								for (int j = 0; j < _Wizard.SelectedValidators[i].Warnings.Length; j++)
									writer.WriteLine(_Wizard.SelectedValidators[i].Warnings[j]);
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				ExceptionForm.ShowException(ex, Resources.ACTION_TEXT);
			}
		}
	}
}
