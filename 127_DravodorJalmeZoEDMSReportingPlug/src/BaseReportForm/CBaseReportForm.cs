/*
 * Hosts a report-parameter form inside a message view. On activation it creates the three
 * selection helpers, subscribes to the treatment-type combo, loads the message's attachments and
 * fills the combo. The first combo selection raises the change handler, which sets the report type
 * and, when the item names a file, looks for a matching attachment. Named actions reach
 * ActionPerform, which forwards them to the folder, employee or assigned-type dialogs or to the
 * virtual GenerateReport. Shutdown drops the helpers, unsubscribes and releases the attachment
 * container. Because the selection helpers exist only between ActivateRoutine and Shutdown, the
 * select actions assume the form is active.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Dravodor.JalmeZo.EDMS.Reporting.Plugin.Components;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.EDMS.Reporting.Plugin.ReportOnControl;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.BaseReportForm
{
	[ToolboxItem(false)]
	[Browsable(false)]
	internal partial class CBaseReportForm : BasePropertiesControl
	{
		public DateTime _DeadlineDate = new DateTime();
		public Dravodor.JalmeZo.ObjectModel.Data.IObjectContainer _AttachmentContainer = null;
		/// <summary>
		/// Stays null when the container or its query returns nothing; the combo handler indexes
		/// this array.
		/// </summary>
		public Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder[] _AttachmentList = null;

		public ReportType _ReportType = ReportType.Unspecified;
		public string _SelectedRdlcFileName = string.Empty;
		/// <summary>
		/// Index into _AttachmentList of the attachment matching the selected combo item; -1 until
		/// a match is found. A later selection with no match leaves the previous value in place.
		/// </summary>
		public int _SelectedHolder = -1;

		protected ReportSourceFolders _SourceFolders = null;
		protected ReportSourceEmployees _SourceEmployees = null;
		protected ReportSourceAssignedType _SourceAssignedType = null;

		public static string UniqueName = typeof(CBaseReportForm).FullName;
		public static string ActionGenerateReportName = @"CBaseReportForm._ActionGenerateReport_ParamsForm";
		public static string ActionSelectFoldersName = @"CBaseReportForm._ActionSelectFolders_ParamsForm";
		public static string ActionSelectEmployeesName = @"CBaseReportForm._ActionSelectEmployees_ParamsForm";
		public static string ActionSelectAssignedTypesName = @"CBaseReportForm._ActionSelectAssignedTypes_ParamsForm";
		
		public CBaseReportForm()
		{
			this.InitializeComponent();
			FontApplier.ApplyFont( this );
		}
		#region Source

		/// <summary>
		/// Hides the three selection actions before the base setup runs; generate report is not
		/// hidden here. Each lookup returns null when there is no action manager, and that hide is
		/// then skipped.
		/// </summary>
		protected override void InitializeActionsButtons()
		{
			JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IAction selectFolders = this._FindActionByName(ActionSelectFoldersName);
			if (selectFolders != null)
			{
				selectFolders.Visible = false;
			}
			JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IAction employees = this._FindActionByName(ActionSelectEmployeesName);
			if (employees != null)
			{
				employees.Visible = false;
			}
			JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IAction assignedType = this._FindActionByName(ActionSelectAssignedTypesName);
			if (assignedType != null)
			{
				assignedType.Visible = false;
			}
			base.InitializeActionsButtons();
		}

		JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IAction _FindActionByName( string name )
		{
			if( this._ActionManager == null )
			{
				return null;
			}
			return this._ActionManager.FindAction( name );
		}

		void _ActionSelectFolders_Perform()
		{
            this._SourceFolders.SelectFolders( this.ObjectHolder.Session );
        }

		void _ActionSelectEmployees_Perform()
		{
			this._SourceEmployees.SelectEmployees( this.ObjectHolder.Session );
		}

		void _ActionSelectAssignedTypes_Perform()
		{
			this._SourceAssignedType.SelectAssignedTypes( this.ObjectHolder.Session );
		}


		#endregion Source

		#region Override

		protected override string FormUniqueName
		{
			get
			{
				return CBaseReportForm.UniqueName;
			}
		}

		/// <summary>
		/// Order matters here. The handler is subscribed before the combo is filled, so setting
		/// SelectedIndex to 0 raises it and sets _ReportType. The attachments are loaded before
		/// that, because the handler reads _AttachmentList.
		/// </summary>
		protected override void ActivateRoutine()
		{
			base.ActivateRoutine();
			this._SourceFolders = new ReportSourceFolders( this );
			this._SourceEmployees = new ReportSourceEmployees( this );
			this._SourceAssignedType = new ReportSourceAssignedType( this );
			this._AdviseOnEvents();
			this._FindAttachmentList();
			this._FillComboBoxes();
			// Starts the period on day 1 of the current month at midnight; for example, any day of
			// a month gives the 1st of that month and year.
			DateTime firstDay = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
			_DateTimePickerBeginOfPeriod.Value = firstDay;
		}

		protected override string[] StandardActionNamesToHide
		{
			get
			{
				return new string[]
					{
						JalmeZo.ObjectModel.DataRepresentation.Plugins.StandardActionNames.ActionDeleteObject
					};
			}
		}

		#endregion Override


		void _FindAttachmentList()
		{
			// Opens the child container behind the message's attachments property. If either step
			// returns null, a warning box is shown and the list stays null.
			this._AttachmentContainer = this.ObjectHolder[JalmeZo.ApplicationServer.Messaging.Schema.Message.PR_MESSAGE_ATTACHMENTS].OpenChildrenObjectsContainer();
			if( this._AttachmentContainer == null )
			{
				MessageBox.Show( this, Resource.FilesNotFoundString, Resource.ReportFormOptions_Name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
				return;
			}

			this._AttachmentList = this._AttachmentContainer.QueryObjects( 0, false );
			if( this._AttachmentList == null )
			{
				MessageBox.Show( this, Resource.FilesNotFoundString, Resource.ReportFormOptions_Name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
				return;
			}
		}

		public override void Shutdown()
		{
			base.Shutdown();
			this._SourceFolders = null;
			this._SourceEmployees = null;
			this._SourceAssignedType = null;
			this._UnadviseOnEvents();
			// The container field is passed by reference to the disposal helper.
			Disposable.TryDisposeAndClear( ref this._AttachmentContainer );
		}

		void _AdviseOnEvents()
		{
			this._ComboBoxTratmentType.SelectedIndexChanged += new EventHandler( this._ComboBoxTratmentType_SelectedIndexChanged );
		}

		/// <summary>
		/// Index 0, the reminder report, is the only choice that enables the reminder-days box. The
		/// report type starts as the enum value equal to the index; for example, index 2 gives
		/// (ReportType)2 and disables the box. The file search runs only when the selected item is
		/// a ComboItemVSFileName. It then takes the first attachment whose long file name equals
		/// the item's file name, and that item's report type replaces the one derived from the
		/// index.
		/// </summary>
		void _ComboBoxTratmentType_SelectedIndexChanged( object sender, EventArgs e )
		{
			#region NumericUpDown Enabled
			if( this._ComboBoxTratmentType.SelectedIndex == 0 )
			{
				this._NumericUpDownDeadlineReminders.Enabled = true;
			}
			else
			{
				this._NumericUpDownDeadlineReminders.Enabled = false;
			}
			#endregion
			#region Select report TYPE and SelectedHolder
			this._ReportType = (ReportType)this._ComboBoxTratmentType.SelectedIndex;

			ComboItemVSFileName comboItemVSFileName = this._ComboBoxTratmentType.SelectedItem as ComboItemVSFileName;
			if( comboItemVSFileName != null )
			{
				for( int index = 0; index < _AttachmentList.Length; index++ )
				{
					JalmeZo.ObjectModel.Data.IObjectPropertyHolder attachLongFilename = this._AttachmentList[index][JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_LONG_FILENAME];
					if( attachLongFilename != null
						&& attachLongFilename.Exists
						&& string.Equals( comboItemVSFileName.FileName, attachLongFilename.StringValue ) )
					{
						this._ReportType = comboItemVSFileName.ReportType;
						this._SelectedHolder = index;
						break;
					}
				}
			}
			#endregion
		}

		void _FillComboBoxes()
		{
		    using (new Dravodor.FUIS.SystemWaitCursor())
		    {
                // Время отчета по умолчанию.
                this._NumericUpDownDeadlineReminders.Value = 7;

                this._ComboBoxTratmentType.Items.Add(Resource.ReportReminderText);
                this._ComboBoxTratmentType.Items.Add(Resource.WithGroupReport);
                this._ComboBoxTratmentType.Items.Add(Resource.WithoutGroupReport);
                this._ComboBoxTratmentType.SelectedIndex = 0;
		    }
		}

		/// <summary>
		/// Fetches or creates the executor's entry and then appends the row. Two calls with the
		/// same key therefore leave one entry holding two rows, ordered by the dictionary's key
		/// comparer.
		/// </summary>
		void _AddValueToDictionary( SortedDictionary<ExecutorDescription, ExecutorData> executor2data, ExecutorDescription executorDescription, ControlInformation controlInformation )
		{
			ExecutorData executorData;
			if( executor2data.TryGetValue( executorDescription, out executorData ) == false )
			{
				executorData = new ExecutorData();
			}
			executorData.List.Add( controlInformation );
			executor2data[executorDescription] = executorData;

		}

		public virtual void GenerateReport()
		{
			// Here only a trace line is written, so the generate action has a visible effect only
			// when a derived form overrides this.
			System.Diagnostics.Trace.WriteLine("!!! отработал виртуальный генератор отчетов !!!\n");
		}

		void _ActionGenerateReport_Perform()
		{
			this.GenerateReport();
		}
		
 		#region UNADVISE
     
		void _UnadviseOnEvents()
      		{
			// A new delegate for the same instance method compares equal to the one added, so this
			// removes the earlier subscription.
			this._ComboBoxTratmentType.SelectedIndexChanged -= new EventHandler( this._ComboBoxTratmentType_SelectedIndexChanged );
      		}

		#endregion UNADVISE

		#region Propertys
		public ReportType TypeOfReport
		{
			get { return this._ReportType; }
		}

		#endregion		
			

		public DateTime DateBeginOfPeriod
		{
			get
			{
				return this._DateTimePickerBeginOfPeriod.Value;
			}
		}

		public DateTime DateEndOfPeriod
		{
			get
			{
				return this._DateTimePickerEndOfPeriod.Value;
			}
		}

		private void AssignedType_Load(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// The base handler always runs first. An action name that matches none of the four
		/// constants gets only the base handling.
		/// </summary>
		public override void ActionPerform( string actionUniqueName )
		{
			base.ActionPerform( actionUniqueName );
			if( actionUniqueName == CBaseReportForm.ActionGenerateReportName )
			{
				this._ActionGenerateReport_Perform();
				return;
			}

			if( actionUniqueName == CBaseReportForm.ActionSelectFoldersName )
			{
				this._ActionSelectFolders_Perform();
				return;
			}

			if( actionUniqueName == CBaseReportForm.ActionSelectEmployeesName )
			{
				this._ActionSelectEmployees_Perform();
				return;
			}

			if( actionUniqueName == CBaseReportForm.ActionSelectAssignedTypesName )
			{
				this._ActionSelectAssignedTypes_Perform();
				return;
			}
		}
	}
}
