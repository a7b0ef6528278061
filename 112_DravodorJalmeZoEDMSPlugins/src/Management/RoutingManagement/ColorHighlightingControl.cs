/*
 * Loads three highlighting settings from the library object: task highlighting on or off,
 * due-date-approaching highlighting on or off, and a day count. It shows them in two check boxes
 * and a numeric box, and writes back only the values the user changed. The three fields hold the
 * last loaded or saved values and act as the baseline that Dirty and SaveRoutine compare against.
 * The host calls ActivateRoutine first, which sets the session and attaches the change handlers.
 * After saving it calls SaveRoutine and then SaveCompleted, and finally Shutdown detaches the
 * handlers.
 */
using System;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using DS;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema.Library.Schema;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.EDMS.Plugins.Management.RoutingManagement
{
	public partial class ColorHighlightingControl : UserControl, IRouteManagementSettingsControl
	{
		private bool _ColorHighlightingOfTasks;
		private bool _ColorHighlightingDueDateApproaching;
		private short _DueDateApproachNumberOfDays;
		private IJalmeZoSession _Session;

		#region Constructors

		public ColorHighlightingControl()
		{
			this.InitializeComponent();

            // hide ColorLinkLabel, messages are not highlighted
		    _ColorLinkLabel.Visible = false;
		}

		#endregion

		#region IPluginControl Members

		public IRouteManagementHostForm HostForm { get; set; }

		public void ActivateRoutine(IObjectHolder objectHolder)
		{
			IPropertyValueHolder[] propertyValueHolders;
			// The cast throws InvalidCastException if the holder does not implement
			// ISessionHolder.
			_Session = ((ISessionHolder)objectHolder).Session;

			// These defaults stay in effect for any property that does not exist on the library
			// object: both switches off and 7 days.
			_ColorHighlightingOfTasks = false;
			_ColorHighlightingDueDateApproaching = false;
			_DueDateApproachNumberOfDays = 7;
			
			// The returned holders follow the order of the tag array, so indexes 0, 1 and 2 below
			// must stay in step with it.
			propertyValueHolders = _Session.GetObjectProperties(Library.Objects.LibraryOID,
															  new TPropertyTag[]
                                                                  {
                                                                      Library.Attributes.ColorHighlightingOfTasks.Tag,
                                                                      Library.Attributes.ColorHighlightDueDateApproaching.Tag,
                                                                      Library.Attributes.ColorHighlightDueDateApproaching_NumberOfDays.Tag,
                                                                  });

			if (propertyValueHolders[0].Exists)
				_ColorHighlightingOfTasks = propertyValueHolders[0].Property.GetbVal();

			if (propertyValueHolders[1].Exists)
				_ColorHighlightingDueDateApproaching = propertyValueHolders[1].Property.GetbVal();

			if (propertyValueHolders[2].Exists)
				_DueDateApproachNumberOfDays = propertyValueHolders[2].Property.GetiVal();

			// The range is set before Value is assigned, because NumericUpDown throws
			// ArgumentOutOfRangeException for a value outside Minimum..Maximum.
			_NumericUpDownDays.Minimum = 1;
			_NumericUpDownDays.Maximum = 365;

			// A stored count of 0 or 400 is replaced by 7. Because the baseline field is reset
			// too, Dirty stays false, and 7 is only written if the user edits the days.
			if ((Decimal)_DueDateApproachNumberOfDays < _NumericUpDownDays.Minimum ||
				(Decimal)_DueDateApproachNumberOfDays > _NumericUpDownDays.Maximum)
				_DueDateApproachNumberOfDays = 7;

			// The controls are filled before the handlers are attached, so loading does not raise
			// a dirty notification.
			_ColorCheckBox.Checked = _ColorHighlightingOfTasks;
			_CheckBoxDueDateApproachColoring.Checked = _ColorHighlightingDueDateApproaching;
			_NumericUpDownDays.Value = _DueDateApproachNumberOfDays;

			_UpdateControls();

			_ColorCheckBox.CheckedChanged += _ColorCheckBox_CheckedChanged;
			_CheckBoxDueDateApproachColoring.CheckedChanged += _CheckBoxDueDateApproachColoring_CheckedChanged;
			_NumericUpDownDays.ValueChanged += _NumericUpDownDays_ValueChanged;
		}

		/// <summary>
		/// The due-date check box and day count can only be edited while task highlighting is
		/// checked.
		/// </summary>
		private void _UpdateControls()
		{
			bool highlightingOfTasksIsOn = _ColorCheckBox.Checked;
			_CheckBoxDueDateApproachColoring.Enabled = highlightingOfTasksIsOn;
			_NumericUpDownDays.Enabled = highlightingOfTasksIsOn;
		}

		private void _NumericUpDownDays_ValueChanged(object sender, EventArgs e)
		{
			// HostForm must be assigned before the user edits, otherwise this throws
			// NullReferenceException.
			HostForm.RaiseDirtyChanged();
		}

		private void _CheckBoxDueDateApproachColoring_CheckedChanged(object sender, EventArgs e)
		{
			HostForm.RaiseDirtyChanged();
		}

		/// <summary>
		/// This also re-runs the enabling rule, so unchecking task highlighting greys out the
		/// dependent controls.
		/// </summary>
		private void _ColorCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			HostForm.RaiseDirtyChanged();
			_UpdateControls();
		}

		/// <summary>
		/// Example: if 7 days were loaded and the user picks 10, Dirty is true. Setting it back to
		/// 7 makes Dirty false again.
		/// </summary>
		public bool Dirty
		{
			get
			{
				// The value is limited to 1..365, so it always fits in Int16.
				Int16 numberOfDays = (Int16)_NumericUpDownDays.Value;
				Boolean differenceColorHighlightingOfTasks = !(_ColorCheckBox.Checked == _ColorHighlightingOfTasks);
				Boolean differenceColorHighlightingDueDApproaching = !(_CheckBoxDueDateApproachColoring.Checked == _ColorHighlightingDueDateApproaching);
				Boolean differenceDueDateApproachNumberOfDays = !(numberOfDays == _DueDateApproachNumberOfDays);

				return differenceColorHighlightingOfTasks ||
					differenceColorHighlightingDueDApproaching ||
					differenceDueDateApproachNumberOfDays;
			}
		}

		/// <summary>
		/// This must run after SaveRoutine, since SaveRoutine writes only values that differ from
		/// these fields. Updating the fields first would make it write nothing.
		/// </summary>
		public void SaveCompleted()
		{
            _ColorHighlightingOfTasks = _ColorCheckBox.Checked;
            _ColorHighlightingDueDateApproaching = _CheckBoxDueDateApproachColoring.Checked;
            _DueDateApproachNumberOfDays = (Int16)_NumericUpDownDays.Value;
        }

		/// <summary>
		/// Only changed settings go into the list, and they are written in one SetProperties call.
		/// Nothing is written when none changed.
		/// </summary>
		public void SaveRoutine()
		{
			System.Collections.Generic.List<ObjectProperty> objectProperties = new System.Collections.Generic.List<ObjectProperty>();

			if (_ColorCheckBox.Checked != _ColorHighlightingOfTasks)
			{
				ObjectProperty objectProperty = ObjectPropertyBuilder.Create(_ColorCheckBox.Checked,
													   Library.Attributes.ColorHighlightingOfTasks.Tag);

				objectProperties.Add(objectProperty);
			}

			if (_CheckBoxDueDateApproachColoring.Checked != _ColorHighlightingDueDateApproaching)
			{
				ObjectProperty objectProperty = ObjectPropertyBuilder.Create(_CheckBoxDueDateApproachColoring.Checked,
													   Library.Attributes.ColorHighlightDueDateApproaching.Tag);

				objectProperties.Add(objectProperty);
			}

			Int16 newNumberOfDays = (Int16)_NumericUpDownDays.Value;
			if (newNumberOfDays != _DueDateApproachNumberOfDays)
			{
				ObjectProperty objectProperty = ObjectPropertyBuilder.Create(newNumberOfDays,
													   Library.Attributes.ColorHighlightDueDateApproaching_NumberOfDays.Tag);

				objectProperties.Add(objectProperty);
			}

			if (objectProperties.Count > 0)
			{
				_Session.ObjectDataManager.SetProperties(Library.Objects.LibraryOID,
													 objectProperties.ToArray());
			}
		}

		/// <summary>
		/// If ActivateRoutine runs twice without this call, each handler is attached twice and
		/// RaiseDirtyChanged fires twice per edit.
		/// </summary>
		public void Shutdown()
		{
			_ColorCheckBox.CheckedChanged -= _ColorCheckBox_CheckedChanged;
			_CheckBoxDueDateApproachColoring.CheckedChanged -= _CheckBoxDueDateApproachColoring_CheckedChanged;
			_NumericUpDownDays.ValueChanged -= _NumericUpDownDays_ValueChanged;
		}

		#endregion
	}
}
