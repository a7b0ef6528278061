/*
 * A properties panel for a delegation record that lets the user pick an employee and a start and
 * end date-time, loads the stored values when activated, and checks that an employee is chosen,
 * the start lies after now and the end lies after the start. ActivateRoutine must run first: it
 * subscribes the change handlers, fills the controls, then clears _IsActivated, so validation
 * stays silent while stored values load. On save it writes the chosen employee's display name and,
 * for an existing record whose dates changed, pushes the new dates as start times to the linked
 * task objects. A nested layout engine places labels in a left column and editors in a right
 * column.
 */
using System;
using System.Collections.Generic; //List
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;

using Dravodor.JalmeZo.ApplicationServer.AccessControl.Roles.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.HumanResources;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.AccessControl.Roles.Schema.PropertyTags;
     
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Employee
{
    [Browsable(false)]
    [ToolboxItem(false)]
    public partial class PlanDistributionDelegationForm : BasePropertiesControl
    {
		public static string UniqueName = typeof(PlanDistributionDelegationForm).FullName;
	
		#region PlanDistributionDelegationFormLayoutEngine

		/// <summary>
		/// Positions the six child controls by hand each time the form lays out, instead of using
		/// designer coordinates.
		/// </summary>
		private class PlanDistributionDelegationFormLayoutEngine : System.Windows.Forms.Layout.LayoutEngine
		{
			/// <summary>
			/// Created on first access and then shared by every form instance; it holds no per-form
			/// state.
			/// </summary>
			private static PlanDistributionDelegationFormLayoutEngine _Instance;
			public static PlanDistributionDelegationFormLayoutEngine Instance
			{
				get
				{
					if (_Instance == null)
						_Instance = new PlanDistributionDelegationFormLayoutEngine();
					return _Instance;
				}
			}

			/// <summary>
			/// The container must be a PlanDistributionDelegationForm, since every step reads its
			/// fields through frm.
			/// </summary>
			public override bool Layout(object container, LayoutEventArgs layoutEventArgs)
			{
				PlanDistributionDelegationForm frm = (container as PlanDistributionDelegationForm);

				const int xyAdditionalOffset = 5;
				// Labels start 6 px down and editors 4 px down, so label text sits 2 px lower than
				// the editor beside it.
				int currentVerticalOffsetLeftColumn = xyAdditionalOffset + 1;
				int currentVerticalOffsetRightColumn = xyAdditionalOffset -1;
				int maxLabelWidth = 0;
				int currentHorizontalControlOffset = xyAdditionalOffset;

				// The label column width is the user label's cached width or the from-date label's
				// width, whichever is larger; the by-date label is not measured.
				maxLabelWidth = frm.UserLabelWidth;

				if (maxLabelWidth < frm._FromDateLabel.Width)
					 maxLabelWidth = frm._FromDateLabel.Width;

				frm._UserLabel.SetBounds(currentHorizontalControlOffset, currentVerticalOffsetLeftColumn, maxLabelWidth, frm._UserLabel.Height);
				currentHorizontalControlOffset = currentHorizontalControlOffset + maxLabelWidth;
				// Editors fill the rest of the row, e.g. a label width of 70 on a 300 px form puts
				// editors at x = 75 with width 300 - 75 - 5 = 220.
				int tempWidth = frm.Width - currentHorizontalControlOffset - xyAdditionalOffset;
				frm._User.SetBounds(currentHorizontalControlOffset, currentVerticalOffsetRightColumn, tempWidth, frm._User.Height);

				// Each row advances by the user editor's height plus 5, and the next row does the
				// same, so row spacing follows that editor rather than the date pickers.
				currentVerticalOffsetLeftColumn = currentVerticalOffsetLeftColumn + frm._User.Height + xyAdditionalOffset;
				currentVerticalOffsetRightColumn = currentVerticalOffsetRightColumn + frm._User.Height + xyAdditionalOffset;

				// Subtracting maxLabelWidth returns the label to the left margin of 5.
				frm._FromDateLabel.SetBounds(currentHorizontalControlOffset - maxLabelWidth, currentVerticalOffsetLeftColumn, maxLabelWidth, frm._FromDateLabel.Height);
				frm._FromDate.SetBounds(currentHorizontalControlOffset, currentVerticalOffsetRightColumn, tempWidth, frm._FromDate.Height);

				currentVerticalOffsetLeftColumn = currentVerticalOffsetLeftColumn + frm._User.Height + xyAdditionalOffset;
				currentVerticalOffsetRightColumn = currentVerticalOffsetRightColumn + frm._User.Height + xyAdditionalOffset;

				frm._ByDateLabel.SetBounds(currentHorizontalControlOffset - maxLabelWidth, currentVerticalOffsetLeftColumn, maxLabelWidth, frm._ByDateLabel.Height);
				frm._ByDate.SetBounds(currentHorizontalControlOffset, currentVerticalOffsetRightColumn, tempWidth, frm._ByDate.Height);
				// Per the LayoutEngine contract, returning true asks the parent to lay out again.
				return true;
			}
		}

		#endregion //PlanDistributionDelegationFormLayoutEngine

		/// <summary>
		/// Cached on first read as the label width plus 10; later changes to the label's width are
		/// not picked up.
		/// </summary>
		System.Int32? _UserLabelWidth = null;
		int UserLabelWidth
		{
			get
			{
				if (!_UserLabelWidth.HasValue)
					_UserLabelWidth = _UserLabel.Width + 10;

				return _UserLabelWidth.Value;
			}
		}

		/// <summary>
		/// Values as loaded from the object, used as the old value when reporting a change and, on
		/// save, to detect changed dates; they stay Unspecified or MinValue when nothing is stored.
		/// </summary>
		DS.OID _ProvisionDelegationToEmployeeOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
		DateTime _ProvisionDelegationFromDate = DateTime.MinValue;
		DateTime _ProvisionDelegationByDate = DateTime.MinValue;
		string _UserName = null;
		/// <summary>
		/// True until activation finishes; while true, validation always passes and shows no
		/// errors.
		/// </summary>
		bool _IsActivated = true;
		
		public PlanDistributionDelegationForm()
        {
			InitializeComponent();
		}

		/// <summary>
		/// Handlers are attached before InitializeControls, so the values it sets raise change
		/// notifications, while validation stays suppressed until the flag is cleared.
		/// </summary>
		protected override void ActivateRoutine()
		{
			_User.OnValueChanged += new EventHandler(_User_OnValueChanged);
			_FromDate.ValueChanged += new EventHandler(_FromDate_ValueChanged);
			_ByDate.ValueChanged += new EventHandler(_ByDate_ValueChanged);
			InitializeControls();
			_IsActivated = false;
		}

		void _ByDate_ValueChanged(object sender, EventArgs e)
		{
			// Reports the loaded value against the picker's current value to the base class, then
			// refreshes the error icons.
			ProcessValueChanged<System.DateTime>(PropertyTags.ProvisionDelegationByDate, _ProvisionDelegationByDate, _ByDate.Value);
			_ValidateDateFileds();
		}

		void _FromDate_ValueChanged(object sender, EventArgs e)
		{
			ProcessValueChanged<System.DateTime>(PropertyTags.ProvisionDelegationFromDate, _ProvisionDelegationFromDate, _FromDate.Value);
			_ValidateDateFileds();
		}

		void _User_OnValueChanged(object sender, EventArgs e)
		{
			// A cleared selection is not reported, and the last fetched name is kept.
			if (_User.Value == null) return;
			ProcessValueChanged<object>(PropertyTags.ProvisionDelegationToEmployee, _ProvisionDelegationToEmployeeOID, _User.Value);
			var _OID = (DS.OID)_User.Value;
			// The display name is fetched once per selection and kept for SaveRoutine.
			string[] names = ((ISessionHolder)ObjectHolder).Session.GetObjectsDisplayNames(new DS.OID[] { _OID });
			_UserName = names[0];
			_ValidateDateFileds();
		}
	
		void InitializeControls()
		{
			// If the employee dictionary category is found, the editor picks from that dictionary;
			// otherwise it falls back to this object's own attribute with the form manager.
			ICategoryDescriptionHolder usersCategory = ((ISessionHolder)ObjectHolder).Session.CategoriesManager.FindCategories(new string[] { "JalmeZo.Business logic.Employee dictionary" })[0];

			if (usersCategory != null)
			{
				_User.Attribute = usersCategory[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents.Tag];
				_User.DictionaryOID = UserDictionary.OID;
				_User.UseObjectModelForm = true;
			}
			else
			{
				_User.Attribute = this.ObjectHolder.Category[PropertyTags.ProvisionDelegationToEmployee];
				_User.FormManager = this.FormManager;
			}

			// The current culture's full date-time pattern shows the time as well as the date.
			_FromDate.CustomFormat = CultureInfo.CurrentCulture.DateTimeFormat.FullDateTimePattern;
			_FromDate.Format = DateTimePickerFormat.Custom;
			_ByDate.CustomFormat = CultureInfo.CurrentCulture.DateTimeFormat.FullDateTimePattern;
			_ByDate.Format = DateTimePickerFormat.Custom;

			List<DS.OID> OIDs = new List<DS.OID>();
			// The acting user's OID is hidden from the choices offered by the employee editor.
			OIDs.Add(((ISessionHolder)ObjectHolder).Session.ActAsUserOID);
			IObjectPropertyHolder user = ObjectHolder[PropertyTags.ProvisionDelegationToEmployee];
			if (user!=null && user.Exists)
			{
				_ProvisionDelegationToEmployeeOID = user.OID;
				_User.Value = _ProvisionDelegationToEmployeeOID;
			}
			_User.HiddenContentsItemOIDs = OIDs.ToArray();
			IObjectPropertyHolder fromDate = ObjectHolder[PropertyTags.ProvisionDelegationFromDate];
			if (fromDate != null && fromDate.Exists)
			{
				_ProvisionDelegationFromDate = fromDate.DateValue;
				_FromDate.Value = _ProvisionDelegationFromDate;
				IObjectPropertyHolder  taskFromDate= ObjectHolder[PropertyTags.TaskOfProvisionDelegation];
				// When a linked provision task exists, its Enabled flag decides whether all three
				// editors are enabled.
				if (taskFromDate != null && taskFromDate.Exists )
				{
					DS.OID fromDateOID = taskFromDate.OID;
					DS.ObjectProperty[] taskProperties = ((ISessionHolder)ObjectHolder).Session.ObjectDataManager.GetProperties(fromDateOID, new DS.TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema.PropertyTags.Enabled });
					if (taskProperties != null && DS.TPropertyTagExtensions.IsEquals(taskProperties[0].PropertyTag, Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema.PropertyTags.Enabled))
					{
						bool taskEnabled = taskProperties[0].Value.GetbVal();
						_SetEnabledControlState(taskEnabled);
					}
				}
			}
			else
				_FromDate.Value = DateTime.Now.AddDays(1);

			IObjectPropertyHolder byDate = ObjectHolder[PropertyTags.ProvisionDelegationByDate];
			if (byDate != null && byDate.Exists)
			{
				_ProvisionDelegationByDate = byDate.DateValue;
				_ByDate.Value = _ProvisionDelegationByDate;
			}
			else
				_ByDate.Value = DateTime.Now.AddDays(2);
		}

		private void _SetEnabledControlState(bool enabled)
		{
			_User.Enabled = enabled;
			_FromDate.Enabled = enabled;
            _ByDate.Enabled = enabled;
		}

		/// <summary>
		/// Checks run in order user, start, end and stop at the first failure, leaving the icons of
		/// later checks as they were; each passing check clears its own error, and the negative
		/// padding draws the icon inside the control. Example: start = now + 1 day, end = start - 1
		/// hour fails the last check and marks the end picker.
		/// </summary>
		private bool _ValidateDateFileds()
		{
			if (_IsActivated)
				return true;

            if (_User.Value == null)
			{
				_ErrorProvider.SetError(_User, Resource.FieldCannotBeEmptyText);
                _ErrorProvider.SetIconPadding(_User, -58);

                return false;
			}

			DateTime fromDt = _FromDate.Value;
			DateTime byDt = _ByDate.Value;
			DateTime currentDt = DateTime.Now;

			_ErrorProvider.SetError(_User, string.Empty);

            // Compared with the clock on every call, so a form left open can turn invalid later.
            if (fromDt <= currentDt)
			{
				_ErrorProvider.SetError(_FromDate, Resource.ValueMustBeGreaterCurrentDateText);
                _ErrorProvider.SetIconPadding(_FromDate, -55);

                return false;
			}

			_ErrorProvider.SetError(_FromDate, string.Empty);

			if (byDt <= fromDt)
			{
				_ErrorProvider.SetError(_ByDate, Resource.ValueMustBeGreaterValueSpecifiedFieldFromDateText);
                _ErrorProvider.SetIconPadding(_ByDate, -55);

                return false;
			}

			_ErrorProvider.SetError(_ByDate, string.Empty);
			return true;
		}

		#region Save

		/// <summary>
		/// Reading this property also updates the error icons.
		/// </summary>
		public override bool CanSave => _ValidateDateFileds();

		protected override void SaveRoutine()
		{
			// Only set when an employee was picked through the editor during this session.
			if (!string.IsNullOrWhiteSpace(_UserName))
				(ObjectHolder[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName]).StringValue = _UserName;

			// Task start times are updated only for saved records and only for dates that differ
			// from the loaded ones, before the base save runs.
			if (!ObjectHolder.IsNew)
			{
				if (!_ProvisionDelegationFromDate.Equals(_FromDate.Value))
				{
					IObjectPropertyHolder taskFromDate = ObjectHolder[PropertyTags.TaskOfProvisionDelegation];
					if (taskFromDate != null && taskFromDate.Exists)
					{
						DS.OID fromDateOID = taskFromDate.OID;
						((ISessionHolder)ObjectHolder).Session.ObjectDataManager.SetProperties(fromDateOID, new DS.ObjectProperty[]
							{
								ObjectPropertyBuilder.Create(_FromDate.Value, Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema.PropertyTags.StartTime)
							});
					}
				}

				if (!_ProvisionDelegationByDate.Equals(_ByDate.Value))
				{
					IObjectPropertyHolder taskByDate = ObjectHolder[PropertyTags.TaskOfCancelingDelegation];
					if (taskByDate != null && taskByDate.Exists)
					{
						DS.OID byDateOID = taskByDate.OID;
						((ISessionHolder)ObjectHolder).Session.ObjectDataManager.SetProperties(byDateOID, new DS.ObjectProperty[]
							{
								ObjectPropertyBuilder.Create(_ByDate.Value, Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema.PropertyTags.StartTime)
							});
					}
				}
			}
			base.SaveRoutine();
		}

		public override void SaveCompleted()
		{
			base.SaveCompleted();

			var newEmployeeOID = (DS.OID)_User.Value;
			var newFromDate   = _FromDate.Value;
			var newByDate     = _ByDate.Value;
		}

		#endregion // Save

		public override void Shutdown()
		{
			_UserName = null;
			// Removal with a new delegate works because delegates to the same method on the same
			// instance compare equal.
			_User.OnValueChanged -= new EventHandler(_User_OnValueChanged);
            _FromDate.ValueChanged -= new EventHandler(_FromDate_ValueChanged);
            _ByDate.ValueChanged -= new EventHandler(_ByDate_ValueChanged); 
			base.Shutdown();
		}

		/// <summary>
		/// Makes WinForms use the shared custom engine for this form's children.
		/// </summary>
		public override System.Windows.Forms.Layout.LayoutEngine LayoutEngine
		{
			get
			{
				return PlanDistributionDelegationFormLayoutEngine.Instance;
			}
		}
    }
}
