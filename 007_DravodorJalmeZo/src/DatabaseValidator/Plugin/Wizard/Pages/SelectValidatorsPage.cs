/*
 * This is the first page of the validator wizard. It lists every validator the wizard holds with a
 * checkbox and keeps Next enabled only while at least one is checked. On leaving, it stores the
 * checked validators as SelectedValidators. It then replaces the following pages with each
 * selected validator's settings page, followed by an ActionsPage that runs the checks.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;


using Dravodor.FUIS.Wizard;

namespace Dravodor.JalmeZo.DatabaseValidator.Plugin.Wizard.Pages
{
	internal class SelectValidatorsPage : Page
	{
		
		private ColumnHeader columnHeader1;
		private ColumnHeader columnHeader2;
		private ImageList imageList1;
		private System.ComponentModel.IContainer components;
		private ListView listView1;

		private ValidatorWizard _Wizard;

		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectValidatorsPage));
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // listView1
            // 
            resources.ApplyResources(this.listView1, "listView1");
            this.listView1.CheckBoxes = true;
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.listView1.FullRowSelect = true;
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.SmallImageList = this.imageList1;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listView1_ItemChecked);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "document_gear.png");
            // 
            // SelectValidatorsPage
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.listView1);
            this.Name = "SelectValidatorsPage";
            this.ShowPage += new Dravodor.FUIS.Wizard.Page.ShowEventHandler(this.SelectValidatorsPage_ShowPage);
            this.ValidatePage += new System.ComponentModel.CancelEventHandler(this.SelectValidatorsPage_ValidatePage);
            this.Controls.SetChildIndex(this.listView1, 0);
            this.ResumeLayout(false);
			
			
		}

		
		public SelectValidatorsPage()
		{
			InitializeComponent();
		}

		private void SelectValidatorsPage_ShowPage(object sender, Dravodor.FUIS.Wizard.Page.ShowEventArgs e)
		{
			// Coming back with Back keeps the existing list and its check marks, because
			// rebuilding would clear them.
			if (e.Direction == Dravodor.FUIS.Wizard.Master.PageDirection.PreviousPage)
				return;

			_Wizard = this.Master as ValidatorWizard;

			listView1.Items.Clear();
			IValidator[] validators = _Wizard.Validators;
			for (int i = 0; i < validators.Length; i++)
			{
				ListViewItem item = new ListViewItem(validators[i].Name);
				item.SubItems.Add(validators[i].Description);
				item.Tag = validators[i];

				if (validators[i].Icon != null)
				{
					// Index 0 is the built-in default image. Each validator icon is appended, so
					// its index is the new count minus one.
					imageList1.Images.Add(validators[i].Icon);
					item.ImageIndex = imageList1.Images.Count - 1;
				}
				else
				{
					item.ImageIndex = 0;
				}

				listView1.Items.Add(item);
			}

			listView1.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);

			_ValidatePage();
		}

		/// <summary>
		/// Shared by showing the page, checking an item and leaving the page, so the Next button
		/// and the leave check always agree.
		/// </summary>
		private Boolean _ValidatePage()
		{
			var valid = listView1.CheckedItems.Count > 0;
			_Wizard.NextEnabled = valid;
			return valid;
		}

		private void SelectValidatorsPage_ValidatePage(object sender, CancelEventArgs e)
		{
			// Cancelling keeps the user on this page when nothing is checked.
			e.Cancel = !_ValidatePage();

			if(!e.Cancel)
			{
				var list = new List<IValidator>();
				for (int i = 0; i < listView1.CheckedItems.Count; i++)
					list.Add((IValidator)listView1.CheckedItems[i].Tag);

				_Wizard.SelectedValidators = list.ToArray();

				var validatorsList = _Wizard.SelectedValidators;
				var listOfPages = new List<Page>();
				for(int i = 0; i < validatorsList.Length; i++)
				{
					if(validatorsList[i].SettingsPage != null)
					{
						// Each settings page is titled with its validator's name so the user can
						// tell them apart.
						validatorsList[i].SettingsPage.PageTitle = validatorsList[i].Name;
						validatorsList[i].SettingsPage.PageDescription = Resources.WIZARD_DESC;
						listOfPages.Add(validatorsList[i].SettingsPage);
					}
				}

				// ActionsPage comes last so that all settings are entered before validation runs.
				listOfPages.Add(new ActionsPage());
				var pages = listOfPages.ToArray();
				this.SetSequence(pages);
			}
		}

		private void listView1_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			_ValidatePage();
		}		
	}
}
