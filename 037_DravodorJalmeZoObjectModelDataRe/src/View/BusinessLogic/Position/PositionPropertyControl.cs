/*
 * Shows and edits a position. A text box edits the value of the position's display attribute, and
 * a list shows the Employee-category objects reached through the position's Position attribute,
 * sorted by display name. Activation looks up the Employee category and its attributes once, then
 * fills the list. Picking an employee opens that employee's window form modally through a
 * FormObjectSite, which refreshes the parent form's control after a successful save or delete.
 * While the modal form is open, _InChangeEmployeeMode makes Refresh re-check only the selected
 * employee; otherwise Refresh reloads the whole list.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser;
using Dravodor.FUIS;
using Dravodor.FUIS.ErrorUI;
using DS;
using PropertySort = DS.PropertySort;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Position
{
	[
	Browsable(false),
	ToolboxItem(false)
	]
	[
	SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")
	]
	internal class PositionPropertyControl : BasePropertiesControl
	{
		public const string UniqueName = "{644A99FF-D2CB-4d7d-A362-68E29304FC11}";

		// Dictionary containing employee in positions
		private Dictionary<DS.OID, ActorsListItem> _ActorsInPosition = new Dictionary<DS.OID, ActorsListItem>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

		private TextBox textBox;
		private Label label1;
		private GroupBox groupBox2;
		private ActorsList actorsList;
		private Button buttonChange;
		private GroupBox groupBox1;
		private bool _Dirty;
		private readonly DS.OID _UsersDictionary = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID;
		private readonly TPropertyTag _TagUsers = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserContainer;
		/// <summary>
		/// Used in _GetActorsInPosition to restrict the query to objects whose category is the
		/// Employee category.
		/// </summary>
		private readonly TPropertyTag _TagObjectCategory = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID;

		private IAttributeDescriptionHolder _AttrPosition;
		private IAttributeDescriptionHolder _AttrUserDisplayName;

		/// <summary>
		/// Stays null until the first successful category lookup. Once it is set, later activations
		/// skip the lookup and only fill the text box and reload the list.
		/// </summary>
		private ICategoryDescriptionHolder _CategoryEmployee;

		public PositionPropertyControl(): base()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PositionPropertyControl));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.textBox = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.buttonChange = new System.Windows.Forms.Button();
			this.actorsList = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.ActorsList();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Controls.Add(this.textBox);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// textBox
			// 
			resources.ApplyResources(this.textBox, "textBox");
			this.textBox.Name = "textBox";
			this.textBox.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// groupBox2
			// 
			resources.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.Controls.Add(this.buttonChange);
			this.groupBox2.Controls.Add(this.actorsList);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;
			// 
			// buttonChange
			// 
			resources.ApplyResources(this.buttonChange, "buttonChange");
			this.buttonChange.Name = "buttonChange";
			this.buttonChange.UseVisualStyleBackColor = true;
			this.buttonChange.Click += new System.EventHandler(this.buttonChange_Click);
			// 
			// actorsList
			// 
			resources.ApplyResources(this.actorsList, "actorsList");
			this.actorsList.Name = "actorsList";
			this.actorsList.SelectionChanged += new System.EventHandler(this.actorsList_SelectionChanged);
			this.actorsList.DoubleClick += new System.EventHandler(this.actorsList_DoubleClick);
			// 
			// PositionPropertyControl
			// 
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Name = "PositionPropertyControl";
			resources.ApplyResources(this, "$this");
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#region Activation

		protected override void ActivateRoutine()
		{
			// Fill properties
			textBox.Text = PositionDisplayName;

			if (_CategoryEmployee == null)
			{
				ICategoryDescriptionHolder[] categories = ((ISessionHolder)this.ObjectHolder).Session.CategoriesManager.FindCategories(new string[] { "JalmeZo.Business logic.Employee" });
				// Zero or several matching categories both count as a broken schema.
				// _DisableActorsList disables the control and always throws, so categories[0] is
				// read only when exactly one category was found.
				if ((categories == null) || (categories.Length != 1))
				{
					_DisableActorsList();
				}
				_CategoryEmployee = categories[0];
				// This is the Employee attribute whose value is a position. Its tag drives both
				// the list query and the per-employee check in Refresh.
				_AttrPosition = _CategoryEmployee["Position"];
				_AttrUserDisplayName = _CategoryEmployee.DisplayAttribute;

				if ((_AttrPosition == null) || (_AttrUserDisplayName == null))
				{
					_DisableActorsList();
				}
			}

			// Refresh actors list
			_RefreshActorsList();
		}

		private void _DisableActorsList()
		{
			Enabled = false;
			throw new Exception("Invalid database schema. This form cannot be loaded.");
		}

		#endregion

		protected override string MessageBoxCaption
		{
			get
			{
				return string.Format(Resources.PositionFormText, ObjectHolder.DisplayName);
			}
		}

		protected override string CreationFormText
		{
			get
			{
				return Resources.PositionPropertyControlCreation;
			}
		}

		public override bool Dirty
		{
			get
			{
				return base.Dirty || _Dirty;
			}
		}

		protected override string FormUniqueName
		{
			get
			{
				return UniqueName;
			}
		}

		private string PositionDisplayName
		{
			get
			{
				// Reads the value stored under the category's display attribute. A missing or
				// non-existent property gives an empty string rather than null.
				IObjectPropertyHolder holder = ObjectHolder[ObjectHolder.Category.DisplayAttribute.Tag];
				if ((holder == null) || !holder.Exists) return string.Empty;
				return holder.ToString();
			}
		}

		//Handlers
		private void textBox1_TextChanged(object sender, EventArgs e)
		{
			// Passes the attribute name, the stored value and the edited text. This also runs when
			// ActivateRoutine assigns the text box, and at that point the old and new values
			// match.
			ProcessValueChanged<string>(ObjectHolder.Category.DisplayAttribute.Name, PositionDisplayName, textBox.Text);
		}

		private void actorsList_SelectionChanged(object sender, EventArgs e)
		{
			buttonChange.Enabled = actorsList.SelectedItems.Count > 0;
		}

		private void buttonChange_Click(object sender, EventArgs e)
		{
			// The Tag is the IObjectHolder stored by _RefreshActorsList. The button is enabled
			// only while something is selected.
			_ChangeEmployee((IObjectHolder)actorsList.SelectedItems[0].Tag);
		}

		private bool _InChangeEmployeeMode = false;

		private void _ChangeEmployee(IObjectHolder user)
		{
			try
			{
				// Set before the modal form opens, so a Refresh raised by that form's save or
				// delete takes the narrow path. The finally block clears it whether or not the
				// form opened.
				_InChangeEmployeeMode = true;

				_OpenEmployeeForm((IObjectHolder)actorsList.SelectedItems[0].Tag);
			}
			catch (Exception e)
			{
				ExceptionForm.ShowException(e, MessageBoxCaption);
			}
			finally
			{
				// The card is modal, so once it closes the flag is no longer needed.
				_InChangeEmployeeMode = false;
			}
		}

		public override void Refresh()
		{
			if (_InChangeEmployeeMode)
			{
				try
				{
					IObjectHolder employee = (IObjectHolder)actorsList.SelectedItems[0].Tag;
					// The employee stays in the list only while this property exists and holds
					// this position's Id. For example, moving the employee to another position and
					// saving removes its row.
					IObjectPropertyHolder posPropToCheck = employee[_AttrPosition.Tag];
					// An employee whose position is cleared or points elsewhere leaves the list.
					if ((posPropToCheck == null) || (!posPropToCheck.Exists) ||
						!Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(posPropToCheck.OID, ObjectHolder.Id))
					{
						// Relies on _RefreshActorsList having recorded this employee's item in
						// _ActorsInPosition under the same Id.
						actorsList.Items.Remove(_ActorsInPosition[employee.Id]);
						_ActorsInPosition.Remove(employee.Id);
					}
				}
				finally
				{
					// Also cleared here, so a second save within the same modal session goes to
					// the full reload below.
					_InChangeEmployeeMode = false;
				}
			}
			else
			{
				_RefreshActorsList();
			}

			base.Refresh();
		}

		// Refresh actors list
		private void _RefreshActorsList()
		{
			actorsList.SuspendLayout();
			actorsList.Items.Clear();

			// _GetActorsInPosition also empties _ActorsInPosition, so the dictionary is rebuilt in
			// step with the list items.
			IObjectHolder[] actorsInPosition = _GetActorsInPosition();

			for (int i = 0; i < actorsInPosition.Length; i++)
			{
				ActorsListItem item = new ActorsListItem(actorsInPosition[i].DisplayName, ActorsListItemType.User);
				item.Tag = actorsInPosition[i];
				actorsList.Items.Add(item);
				_ActorsInPosition[actorsInPosition[i].Id] = item;
			}
			buttonChange.Enabled = actorsList.SelectedItems.Count > 0;
			actorsList.Focus();
			actorsList.ResumeLayout();
		}

		private IObjectHolder[] _GetActorsInPosition()
		{
			_ActorsInPosition.Clear();
			// The container is opened from this position's Position-attribute property. The
			// holders it returns are kept as item tags after the using block ends, which is why
			// AutoDisposeQueryObjects is turned off.
			using (IObjectContainer container = ObjectHolder[_AttrPosition.Tag].OpenParentObjectsContainer())
			{
				container.AutoDisposeQueryObjects = false;
				container.Restriction = new TableRestrictionHelper(4,
					new PropertyRestrictionHelper(_TagObjectCategory, _CategoryEmployee.Id, 4)
							).GetTableRestriction();

				PropertySort sort = new DS.PropertySort();
				sort.SetPropertyTag(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName);
				container.SortOrders.Add(new DS.SortOrder(sort, 0));
				container.ReSetFetchedAttributes(new IAttributeDescriptionHolder[] { _AttrUserDisplayName });

				return container.QueryObjects(0, false);
			}
		}

		// Shows employee form
		private void _OpenEmployeeForm(IObjectHolder user)
		{
			using (new SystemWaitCursor())
			{
				// The form comes from the employee's category. If it is not both an IWindowForm
				// and an IPersistObject, the method returns without showing anything.
				using (IWindowForm form = ((IInfoManagerSupport)user.Category).FormInfoManager.OpenForm(FormContext.Window, null) as IWindowForm)
				{
					IPersistObject persistObj = form as IPersistObject;
					if ((form == null) || (persistObj == null))
					{
						// Do nothing
						return;
					}

					// Show modal
					FormObjectSite objectSite = new FormObjectSite(form, user, this);
					((IForm)form).SetSite(ViewSite);
					// LoadObject receives the FormObjectSite built with this control as its
					// parent, so a successful save or delete in the employee form refreshes this
					// control. ShowModal then blocks until the form closes.
					persistObj.LoadObject(user, user.ParentContainerAttribute, objectSite);
					form.ShowModal();

					return;
				}
			}
		}

		private void actorsList_DoubleClick(object sender, EventArgs e)
		{
			// Show emmployee browser/property form
			if (actorsList.SelectedItems.Count == 0)
			{
				return;
			}

			// Show selected employee
			_ChangeEmployee((IObjectHolder)actorsList.SelectedItems[0].Tag);
		}

		[
		SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")
		]
		protected override bool SaveAllowed
		{
			get
			{
				// Before activation there is no edited text to check, so saving is not blocked.
				if (!Activated)
				{
					return true;
				}

				string displayName = Activated ? textBox.Text : ObjectHolder.DisplayName;
				if (string.IsNullOrEmpty(displayName))
				{
					// An empty name throws with a resource message instead of returning false.
					throw new ApplicationException(Resources.PositionManagementNameMustSpecified);
				}

				return true;
			}
		}

		protected override void SaveRoutine()
		{
			base.SaveRoutine();
		}

		public override void SaveCompleted()
		{
			_Dirty = false;
			// The local flag is cleared and listeners are told the form is clean before the base
			// finishes its own completion.
			RaiseDirtyChanged(false);
			base.SaveCompleted();
		}

		public override void Shutdown()
		{
			_Dirty = false;
			RaiseDirtyChanged(false);
			_ActorsInPosition.Clear();
			base.Shutdown();
		}

		public override bool DeleteAllowed
		{
			get
			{
				return base.DeleteAllowed && actorsList.Items.Count == 0;
			}
		}

		protected override ActionStatus DeleteRoutine()
		{
			try
			{
				// Removal goes through the parent object's Positions attribute. Any failure is
				// shown to the user and reported as Failed rather than thrown. Deletion is only
				// reachable when DeleteAllowed saw an empty employee list.
				ObjectHolder.Parent.RemoveObjects(ObjectHolder.Parent.Category["Positions"], new IObjectHolder[] { ObjectHolder });
				return ActionStatus.Done;
			}
			catch (Exception e)
			{
				ExceptionForm.ShowException(e, string.Format(Resources.PositionFormText, ObjectHolder.DisplayName));
				return ActionStatus.Failed;
			}
		}
	}

	/// <summary>
	/// A window-form site that refreshes the parent form's control after a save or delete returns
	/// Done. Every status, Done or not, is passed back unchanged.
	/// </summary>
	internal class FormObjectSite: WindowFormObjectSite
	{
		private IInplaceForm _ParentForm;

		public FormObjectSite(IWindowForm form, IObjectHolder holder, IInplaceForm parentForm):
			base(form, holder)
		{
			_ParentForm = parentForm;
		}

		public override ActionStatus SaveObject()
		{
			return _RefreshParentForm(base.SaveObject());
		}

		public override ActionStatus DeleteObject()
		{
			return _RefreshParentForm(base.DeleteObject());
		}

		private ActionStatus _RefreshParentForm(ActionStatus actionStatus)
		{
			if (actionStatus == ActionStatus.Done)
			{
				_ParentForm.Control.Refresh();
			}
			return actionStatus;
		}
	}
}
