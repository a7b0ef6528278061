/*
 * A dialog lists the objects found under a document's execution property and lets the user tick
 * some of them; the ticked object identifiers are read back through SelectedItems. Assigning
 * Document builds the grid columns once, wraps the column value provider in a checkbox provider
 * that is also read as the selection provider, and hooks selection changes so OK is enabled only
 * while something is ticked. Refresh opens the children container, restricts it to the task
 * category (narrowed further to control statuses when the checkbox is on), and pre-ticks the
 * objects found under the control terms property. Form size and the checkbox state are kept in
 * Settings, which are loaded in the constructor and saved on closing while SaveSettings is true.
 */
namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.Control
{
	using System;
	using PropertyTags = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;
	using Object = System.Object;
	using String = System.String;
	using System.Windows.Forms;
	using System.Configuration;
	using Dravodor.JalmeZo.ObjectModel.Data;
	using Dravodor.JalmeZo.ApplicationServer.Converters;
	using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
	using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
	using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
	using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
	using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
	using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
	using Dravodor.JalmeZo.ExternalModules.EDMS.Controllable.Schema;

	public class TaskChoisedForm : System.Windows.Forms.Form, IPersistComponentSettings
	{

		#region [.field's.]

		private Settings _Settings;

		private IObjectContainer _Container;

		private IJalmeZoSession _Session;

		private IObjectHolder _Document;

		private ICategoryDescriptionHolder _TaskCategory;

		private System.Collections.Generic.Dictionary<DS.OID, System.Object> _SelectedItems = new System.Collections.Generic.Dictionary<DS.OID, System.Object>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

		private Boolean _SaveSettings = true;

		#endregion

		public TaskChoisedForm()
		{
			this.InitializeComponent();
			// InitializeComponent has to run before this, because LoadComponentSettings writes to
			// the checkbox and sets the form size. The key is set before loading so that values
			// are read under the full type name.
			this._Settings = new Settings();
			this._Settings.SettingsKey = typeof(TaskChoisedForm).FullName;
			this.LoadComponentSettings();
			FontApplier.ApplyFont(this);
		}

		#region [.props.]

		public IObjectHolder Document
		{
			get
			{
				return this._Document;
			}
			set
			{
				this._Document = value;
				// Only the first assignment that meets the guard in _InitializeColumns builds the
				// columns. Later assignments just replace the document.
				this._InitializeColumns();
			}
		}

		public IJalmeZoSession Session
		{
			get
			{
				return this._Session;
			}
			set
			{
				this._Session = value;
			}
		}

		private ICategoryDescriptionHolder TaskCategory
		{
			get
			{
				// Without a document there is no session to search, so the category stays
				// unresolved and column setup is skipped.
				if(this._Document == null)
					return null;

				// The lookup is done once and cached. The first result of the search is taken.
				if(this._TaskCategory == null)
					this._TaskCategory = this._Document.Session.CategoriesManager.FindCategories(new String[]{"Dravodor.Document.CA.Task"})[0];

				return this._TaskCategory;
			}
		}
		#endregion

		#region [.control's handlers.]

		private void TasksToPrintSelectionForm_Load(object sender, System.EventArgs e)
		{
		}


		///<summary>
		///Добавляет колонки в ObjectContainerControl.
		///</summary>
		private void _InitializeColumns()
		{
			// A non-empty column collection means setup already ran, so repeated Document
			// assignments do not add duplicate columns.
			if(this._ObjectContainerControl.Columns.Count != 0 || this._Document == null || this.TaskCategory == null)
				return;

			// Passing a null attribute with the checkbox column type adds a tick column that is
			// not bound to any task attribute.
			var checkBoxColumn = this._ObjectContainerControl.Columns.Add((IAttributeDescriptionHolder)null, typeof(DataGridViewCheckBoxColumn));
			checkBoxColumn.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCellsExceptHeader;
			checkBoxColumn.Resizable = false;

			#region [.вносит нужные поля.]
			this._ObjectContainerControl.Columns.Add(this.TaskCategory["Category"]);
			this._ObjectContainerControl.Columns.Add(this.TaskCategory[PropertyTags.CA_Task.EDMS_FIELD_EXECUTOR]).DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
			this._ObjectContainerControl.Columns.Add(this.TaskCategory[PropertyTags.CA_Task.EDMS_FIELD_DOC_TYPE]).DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			this._ObjectContainerControl.Columns.Add(this.TaskCategory[PropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE]).DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			this._ObjectContainerControl.Columns.Add(this.TaskCategory[PropertyTags.CA_Task.EDMS_FIELD_DOCUMENT_CONTENT]).DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			this._ObjectContainerControl.Columns.Add(this.TaskCategory[PropertyTags.CA_Task.EDMS_FIELD_REPORT_DATE]).DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

#endregion

			//Оборачиваем провайдер значений колонок провайдером флажков
			this._ObjectContainerControl.ColumnValueProvider = new CheckBoxColumnValueProvider(this._ObjectContainerControl, this._ObjectContainerControl.ColumnValueProvider);

			// The handler is attached only when the provider supports ISelectionProvider3.
			// Otherwise OK stays disabled by the line below.
			if(this.SelectionProvider != null)
			{
				ISelectionProvider3 sel3 = this.SelectionProvider as ISelectionProvider3;
				if(sel3 != null)
					sel3.SelectionChanged += this.selectionProvider3_SelectionChanged;
			}
			this.OK_button.Enabled = false;
		}


		private void selectionProvider3_SelectionChanged(Object sender, System.EventArgs e)
		{
			// For example, ticking two rows makes SelectedItems return two identifiers, so OK is
			// enabled. Clearing both disables it again.
			this.OK_button.Enabled = this.SelectedItems.Length != 0;
		}

		#endregion

		#region [.UI read handlers.]

		///<summary>
		///Вернет провайдер выделения пунктов.
		///</summary>
		private ISelectionProvider SelectionProvider
		{
			get
			{
				return this._ObjectContainerControl.ColumnValueProvider as ISelectionProvider;
			}
		}


		public DS.OID[] SelectedItems
		{
			get
			{
				// With no selection provider, an empty array is returned instead of null, so
				// callers can always read Length.
				if(this.SelectionProvider == null)
					return new DS.OID[0];

				return SelectionProviderHelper.GetSelectedOIDs(this.SelectionProvider).ToArray();
			}
			set
			{
				ISelectionProvider selProvider = this.SelectionProvider;
				// A null value, or a grid with no selection provider, leaves the current ticks
				// unchanged.
				if(selProvider != null && value != null)
					selProvider.SetSelection(value);
			}
		}
		#endregion

		#region [.refreshing.]
		public override void Refresh()
		{
			// The grid is detached before the old container is disposed, so it never holds a
			// disposed container.
			this._ObjectContainerControl.ObjectContainer = null;
			this._DisposeContainer();

			if(this._Document == null)
			{
				this._ObjectContainerControl.ObjectContainer = null;
			}
			else
			{
				IObjectPropertyHolder reader = this.Document[PropertyTags.CA_IncomingLetter.EDMS_FIELD_DOCUMENT_EXECUTION];
				// The list stays empty unless the execution property exists. In that case no
				// restriction is applied and nothing is pre-ticked.
				if(reader != null && reader.Exists)
				{
					this._Container = reader.OpenChildrenObjectsContainer();
					this._ObjectContainerControl.ObjectContainer = this._Container;

					//Ограничение списка задачами
					this._ObjectContainerControl.RestrictObjectContainer(this.ControlableTasksChekBox.Checked ? ControlableRestriction : Restriction);

					reader = this.Document[PropertyTags.CA_IncomingLetter.EDMS_FIELD_CONTROL_TERMS];
					if(reader != null && reader.Exists)
					{
						using(IObjectContainer container = reader.OpenChildrenObjectsContainer())
						{
							// The identifiers are taken from this temporary container, which the
							// using block disposes when it ends.
							container.AutoDisposeQueryObjects = false;
							DS.OID[] oids = container.GetObjectOIDs(0, false);
							// Existing ticks are replaced only when at least one identifier was
							// found.
							if(oids != null && oids.Length != 0)
								this.SelectedItems = oids;
						}
					}
				}
			}

			base.Refresh();
		}


		public static DS.TableRestriction Restriction
		{
			get
			{
				// Builds a new restriction on each call: an AND with a single property test,
				// object category OID equal to the task category id.
				return new TableRestrictionHelper(DS.resAND.ConstVal,
					new TableRestrictionHelper(DS.resProperty.ConstVal,
					new PropertyRestrictionHelper(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID, CA_Task.CategoryId, DS.relopEQ.ConstVal)
					));
			}
		}

		public static DS.TableRestriction ControlableRestriction
		{
			get
			{
				// For example, a task with status ToControl passes the OR branch and then the
				// category test. A task with any other control value is filtered out.
				return new TableRestrictionHelper(DS.resAND.ConstVal,
					new TableRestrictionHelper(DS.resOR.ConstVal,
						new PropertyRestrictionHelper(Controllable.Attributes.Control.Tag, StatusControl.Control, DS.relopEQ.ConstVal),
						new PropertyRestrictionHelper(Controllable.Attributes.Control.Tag, StatusControl.ToControl, DS.relopEQ.ConstVal),
						new PropertyRestrictionHelper(Controllable.Attributes.Control.Tag, StatusControl.TakenOffFromControl, DS.relopEQ.ConstVal)
						),
					//задача по категории// 
					new TableRestrictionHelper(DS.resProperty.ConstVal,
						new PropertyRestrictionHelper(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID, CA_Task.CategoryId, DS.relopEQ.ConstVal)
					));
			}
		}

		private void _DisposeContainer()
		{
			// The field is nulled after disposal, so a second call, from Refresh or Dispose, does
			// nothing.
			if(this._Container != null)
			{
				((IDisposable)this._Container).Dispose();
				this._Container = null;
			}
		}
		#endregion

		#region [.IPersistComponentSettings.]
		public void LoadComponentSettings()
		{
			// Reload re-reads the stored values before they are applied to the form.
			this._Settings.Reload();
			this.Size = this._Settings.FormSize;
			this.ControlableTasksChekBox.Checked = this._Settings.Chek;
		}

		public void ResetComponentSettings()
		{
			// Only the stored values are reset. The form keeps its current size and checkbox state
			// until LoadComponentSettings runs again.
			this._Settings.Reload();
			this._Settings.Reset();
		}

		public void SaveComponentSettings()
		{
			this._Settings.FormSize = this.Size;
			this._Settings.Chek = this.ControlableTasksChekBox.Checked;
			this._Settings.Save();
		}

		public Boolean SaveSettings
		{
			get
			{
				return this._SaveSettings;
			}
			set
			{
				this._SaveSettings = value;
			}
		}

		public String SettingsKey
		{
			get
			{
				return this._Settings.SettingsKey;
			}
			set
			{
				this._Settings.SettingsKey = value;
			}
		}

		#endregion

		private void checkBox1_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			// Toggling applies the matching restriction to the container already shown, without
			// reopening it through Refresh.
			if(this.ControlableTasksChekBox.Checked)
			{
				this._ObjectContainerControl.RestrictObjectContainer(ControlableRestriction);
			}
			else
			{
				this._ObjectContainerControl.RestrictObjectContainer(Restriction);
			}
		}

		private void TaskChoisedForm_FormClosing(Object sender, FormClosingEventArgs e)
		{
			// Saved on close when SaveSettings is set, whichever button closed the dialog.
			if(this.SaveSettings)
				this.SaveComponentSettings();
		}

		#region [.designer.]

		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.GroupBox groupBox1;

		private System.Windows.Forms.Button OK_button;

		private System.Windows.Forms.Button Cancel_button;

		private System.Windows.Forms.Label label1;

		private ObjectContainerControl _ObjectContainerControl;

		private System.Windows.Forms.CheckBox ControlableTasksChekBox;

		protected override void Dispose(Boolean disposing)
		{
			if(disposing && this.components != null)
			{
				this.components.Dispose();
			}
			// The container opened by Refresh is released here as well as the designer components.
			if(disposing)
				this._DisposeContainer();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TaskChoisedForm));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this._ObjectContainerControl = new ObjectContainerControl();
			this.OK_button = new System.Windows.Forms.Button();
			this.Cancel_button = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.ControlableTasksChekBox = new System.Windows.Forms.CheckBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.AccessibleDescription = null;
			this.groupBox1.AccessibleName = null;
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.BackgroundImage = null;
			this.groupBox1.Controls.Add(this._ObjectContainerControl);
			this.groupBox1.Font = null;
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// _ObjectContainerControl
			// 
			this._ObjectContainerControl.AccessibleDescription = null;
			this._ObjectContainerControl.AccessibleName = null;
			resources.ApplyResources(this._ObjectContainerControl, "_ObjectContainerControl");
			this._ObjectContainerControl.BackgroundImage = null;
			this._ObjectContainerControl.Font = null;
			this._ObjectContainerControl.Name = "_ObjectContainerControl";
			this._ObjectContainerControl.SplitterDistance = 168;
			// 
			// OK_button
			// 
			this.OK_button.AccessibleDescription = null;
			this.OK_button.AccessibleName = null;
			resources.ApplyResources(this.OK_button, "OK_button");
			this.OK_button.BackgroundImage = null;
			this.OK_button.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OK_button.Font = null;
			this.OK_button.Name = "OK_button";
			this.OK_button.UseVisualStyleBackColor = true;
			// 
			// Cancel_button
			// 
			this.Cancel_button.AccessibleDescription = null;
			this.Cancel_button.AccessibleName = null;
			resources.ApplyResources(this.Cancel_button, "Cancel_button");
			this.Cancel_button.BackgroundImage = null;
			this.Cancel_button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Cancel_button.Font = null;
			this.Cancel_button.Name = "Cancel_button";
			this.Cancel_button.UseVisualStyleBackColor = true;
			// 
			// label1
			// 
			this.label1.AccessibleDescription = null;
			this.label1.AccessibleName = null;
			resources.ApplyResources(this.label1, "label1");
			this.label1.Font = null;
			this.label1.Name = "label1";
			// 
			// ControlableTasksChekBox
			// 
			this.ControlableTasksChekBox.AccessibleDescription = null;
			this.ControlableTasksChekBox.AccessibleName = null;
			resources.ApplyResources(this.ControlableTasksChekBox, "ControlableTasksChekBox");
			this.ControlableTasksChekBox.BackgroundImage = null;
			this.ControlableTasksChekBox.Font = null;
			this.ControlableTasksChekBox.Name = "ControlableTasksChekBox";
			this.ControlableTasksChekBox.UseVisualStyleBackColor = true;
			this.ControlableTasksChekBox.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
			// 
			// TaskChoisedForm
			// 
			this.AcceptButton = this.OK_button;
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = null;
			this.CancelButton = this.Cancel_button;
			this.Controls.Add(this.ControlableTasksChekBox);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.Cancel_button);
			this.Controls.Add(this.OK_button);
			this.Controls.Add(this.groupBox1);
			this.Font = null;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TaskChoisedForm";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TaskChoisedForm_FormClosing);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
