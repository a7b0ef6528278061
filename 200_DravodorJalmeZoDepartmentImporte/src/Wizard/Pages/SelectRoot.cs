/*
 * Wizard page where the user picks a root department and a department template and chooses whether
 * to create a prefix. On show, it finds the Employee and Department categories through the session
 * and binds each picker to an attribute and a dictionary tag. On validation, it copies the choices
 * into the shared Wizard object.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;

namespace Dravodor.JalmeZo.DepartmentImporter.Plugin.Wizard.Pages
{
	public class SelectRoot : Dravodor.FUIS.Wizard.Page
	{
		private Container components = null;
		private ErrorProvider _ErrorProvider;
		private Label _LabelMain;
		private ObjectReferenceValueEditorControl objectRefRootDepartment;
		private Label _LabelTemplate;
		private ObjectReferenceValueEditorControl objectRefTemplate;
		private CheckBox _CheckBox_CreatePrefix;

		public SelectRoot()
		{
			InitializeComponent();
		}

		private void SelectSheet_ValidatedPage(object sender, EventArgs e)
		{
			Wizard w = (Wizard)Master;

			// A null picker leaves the wizard's existing RootDepartment as it was rather than
			// clearing it.
			if (objectRefRootDepartment.Value != null)
			{
				w.RootDepartment = (DS.OID)objectRefRootDepartment.Value;
			}

			if (objectRefTemplate.Value != null)
			{
				w.DepartmentTemplate = (DS.OID)objectRefTemplate.Value;
			}

			w.CreatePrefix = _CheckBox_CreatePrefix.Checked;
		}

		private void SelectSheet_ShowPage(object sender, ShowEventArgs e)
		{
			Wizard w = (Wizard)Master;

			IJalmeZoSession s = w.Session;

			//
			// Get the necessary category information.
			//
			ICategoriesManagerHolder cmh = s.CategoriesManager;

			ICategoryDescriptionHolder[] cdhs;
			IAttributeDescriptionHolder adhEmployeeDepartment, adhDepartmentTemplate;

			cdhs =
				cmh.FindCategories
				(
					new string[]
					{
						"JalmeZo.Business logic.Employee",
						"JalmeZo.Business logic.Department"
					}
				);

			// Anything but exactly two results stops the page, because the code below reads
			// cdhs[0] as Employee and cdhs[1] as Department, in request order.
			if (cdhs == null || cdhs.Length != 2)
			{
				throw new ApplicationException(Resource.RequiredCategoriesNotFound);
			}

			adhEmployeeDepartment = cdhs[0][Employee.Attributes.Department.Tag];
			objectRefRootDepartment.Attribute = adhEmployeeDepartment;
			objectRefRootDepartment.DictionaryContainerContents = Department.Attributes.Departments.Tag;

			adhDepartmentTemplate = cdhs[1][Department.Attributes.Template.Tag];
			objectRefTemplate.Attribute = adhDepartmentTemplate;
			objectRefTemplate.DictionaryContainerContents = DepartmentTemplateDictionary.Attributes.Templates.Tag;

			// The prefix option is offered, and checked by default, only when both account
			// managers are set. Otherwise it is unchecked and disabled, so CreatePrefix becomes
			// false.
			_CheckBox_CreatePrefix.Checked = _CheckBox_CreatePrefix.Enabled =
				(w.AccountManager != null && w.AccountManager2 != null);
		}

		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources;

			this.components = new System.ComponentModel.Container();
			resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectRoot));

			this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this._LabelMain = new System.Windows.Forms.Label();
			this.objectRefRootDepartment = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl();
			this._LabelTemplate = new System.Windows.Forms.Label();
			this.objectRefTemplate = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl();
			this._CheckBox_CreatePrefix = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// _ErrorProvider
			// 
			this._ErrorProvider.ContainerControl = this;
			resources.ApplyResources(this._ErrorProvider, "_ErrorProvider");
			// 
			// _LabelMain
			// 
			this._LabelMain.AccessibleDescription = null;
			this._LabelMain.AccessibleName = null;
			resources.ApplyResources(this._LabelMain, "_LabelMain");
			this._ErrorProvider.SetError(this._LabelMain, resources.GetString("_LabelMain.Error"));
			this._LabelMain.Font = null;
			this._ErrorProvider.SetIconAlignment(this._LabelMain, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_LabelMain.IconAlignment"))));
			this._ErrorProvider.SetIconPadding(this._LabelMain, ((int)(resources.GetObject("_LabelMain.IconPadding"))));
			this._LabelMain.Name = "_LabelMain";
			// 
			// objectRefRootDepartment
			// 
			this.objectRefRootDepartment.AccessibleDescription = null;
			this.objectRefRootDepartment.AccessibleName = null;
			this.objectRefRootDepartment.AdditionalContentsItemOIDs = null;
			this.objectRefRootDepartment.AdditionalItems = new ObjectDescriptor[0];
			resources.ApplyResources(this.objectRefRootDepartment, "objectRefRootDepartment");
			this.objectRefRootDepartment.BackgroundImage = null;
			this.objectRefRootDepartment.ContentsRestriction = new DS.TableRestriction?();
			this._ErrorProvider.SetError(this.objectRefRootDepartment, resources.GetString("objectRefRootDepartment.Error"));
			this.objectRefRootDepartment.Font = null;
			this._ErrorProvider.SetIconAlignment(this.objectRefRootDepartment, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("objectRefRootDepartment.IconAlignment"))));
			this._ErrorProvider.SetIconPadding(this.objectRefRootDepartment, ((int)(resources.GetObject("objectRefRootDepartment.IconPadding"))));
			this.objectRefRootDepartment.MinimumSize = new System.Drawing.Size(0, 21);
			this.objectRefRootDepartment.Name = "objectRefRootDepartment";
			this.objectRefRootDepartment.UserGroup = ((DS.OID)(resources.GetObject("objectRefRootDepartment.UserGroup")));
			// 
			// _LabelTemplate
			// 
			this._LabelTemplate.AccessibleDescription = null;
			this._LabelTemplate.AccessibleName = null;
			resources.ApplyResources(this._LabelTemplate, "_LabelTemplate");
			this._ErrorProvider.SetError(this._LabelTemplate, resources.GetString("_LabelTemplate.Error"));
			this._LabelTemplate.Font = null;
			this._ErrorProvider.SetIconAlignment(this._LabelTemplate, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_LabelTemplate.IconAlignment"))));
			this._ErrorProvider.SetIconPadding(this._LabelTemplate, ((int)(resources.GetObject("_LabelTemplate.IconPadding"))));
			this._LabelTemplate.Name = "_LabelTemplate";
			// 
			// objectRefTemplate
			// 
			this.objectRefTemplate.AccessibleDescription = null;
			this.objectRefTemplate.AccessibleName = null;
			this.objectRefTemplate.AdditionalContentsItemOIDs = null;
			this.objectRefTemplate.AdditionalItems = new ObjectDescriptor[0];
			resources.ApplyResources(this.objectRefTemplate, "objectRefTemplate");
			this.objectRefTemplate.BackgroundImage = null;
			this.objectRefTemplate.ContentsRestriction = new DS.TableRestriction?();
			this._ErrorProvider.SetError(this.objectRefTemplate, resources.GetString("objectRefTemplate.Error"));
			this.objectRefTemplate.Font = null;
			this._ErrorProvider.SetIconAlignment(this.objectRefTemplate, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("objectRefTemplate.IconAlignment"))));
			this._ErrorProvider.SetIconPadding(this.objectRefTemplate, ((int)(resources.GetObject("objectRefTemplate.IconPadding"))));
			this.objectRefTemplate.MinimumSize = new System.Drawing.Size(0, 21);
			this.objectRefTemplate.Name = "objectRefTemplate";
			this.objectRefTemplate.UserGroup = ((DS.OID)(resources.GetObject("objectRefTemplate.UserGroup")));
			// 
			// _CheckBox_CreatePrefix
			// 
			this._CheckBox_CreatePrefix.AccessibleDescription = null;
			this._CheckBox_CreatePrefix.AccessibleName = null;
			resources.ApplyResources(this._CheckBox_CreatePrefix, "_CheckBox_CreatePrefix");
			this._CheckBox_CreatePrefix.BackgroundImage = null;
			this._ErrorProvider.SetError(this._CheckBox_CreatePrefix, resources.GetString("_CheckBox_CreatePrefix.Error"));
			this._CheckBox_CreatePrefix.Font = null;
			this._ErrorProvider.SetIconAlignment(this._CheckBox_CreatePrefix, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_CheckBox_CreatePrefix.IconAlignment"))));
			this._ErrorProvider.SetIconPadding(this._CheckBox_CreatePrefix, ((int)(resources.GetObject("_CheckBox_CreatePrefix.IconPadding"))));
			this._CheckBox_CreatePrefix.Name = "_CheckBox_CreatePrefix";
			this._CheckBox_CreatePrefix.UseVisualStyleBackColor = true;
			// 
			// this
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = null;
			this.Controls.Add(this._CheckBox_CreatePrefix);
			this.Controls.Add(this.objectRefTemplate);
			this.Controls.Add(this._LabelTemplate);
			this.Controls.Add(this.objectRefRootDepartment);
			this.Controls.Add(this._LabelMain);
			this._ErrorProvider.SetError(this, resources.GetString("$this.Error"));
			this.Font = null;
			this._ErrorProvider.SetIconAlignment(this, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("$this.IconAlignment"))));
			this._ErrorProvider.SetIconPadding(this, ((int)(resources.GetObject("$this.IconPadding"))));
			this.Name = "SelectRoot";
			this.ShowPage += new ShowEventHandler(this.SelectSheet_ShowPage);
			this.ValidatedPage += new System.EventHandler(this.SelectSheet_ValidatedPage);
			this.Controls.SetChildIndex(this._LabelMain, 0);
			this.Controls.SetChildIndex(this.objectRefRootDepartment, 0);
			this.Controls.SetChildIndex(this._LabelTemplate, 0);
			this.Controls.SetChildIndex(this.objectRefTemplate, 0);
			this.Controls.SetChildIndex(this._CheckBox_CreatePrefix, 0);
			((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		}
	}
