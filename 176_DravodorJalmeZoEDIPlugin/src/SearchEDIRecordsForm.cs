/*
 * For a chosen date range, finds outgoing-document records created in that range and links each
 * one under the department of its sender user, writing progress to a log file in a temp folder.
 * The Search handler builds a creation-time restriction and fetches record IDs in creation order.
 * It then hands them in batches of 50 to _AddRefToAck, which reads each record's sender and
 * resolves the department through _GetDepartment. A user-to-department cache is shared by all
 * batches of one run. _GetDepartment can redirect a department whose integration is disabled to
 * another department, and in that case it first removes the disabled department's existing links.
 * _Log writes only while _LogFile is open during a run, and the Open Log button opens the folder
 * of the most recent run.
 */
using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using DS;
using ExceptionForm = Dravodor.FUIS.ErrorUI.ExceptionForm;
using StreamWriter = System.IO.StreamWriter;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using BaseRecord = Dravodor.JalmeZo.ExternalModules.EDI.Schema.BaseRecord;
using DocumentOutgoing = Dravodor.JalmeZo.ExternalModules.EDI.Schema.DocumentOutgoing;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.FUIS;
using Dravodor.TemplateLibrary.IO;
using Settings = Dravodor.JalmeZo.ExternalModules.EDI.Schema.Settings;
using Employee = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
using System.IO;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using System.Diagnostics;
using Dravodor.TemplateLibrary;
using PropertySort = DS.PropertySort;
using SortOrder = DS.SortOrder;


namespace Dravodor.JalmeZo.EDI.Plugin
{
	public partial class SearchEDIRecordsForm : Form
	{
		#region .ctor

		/// <summary>
		/// The data manager supplies every query and every change that the form makes.
		/// </summary>
		public SearchEDIRecordsForm(IObjectDataManager obj)
		{
			this.InitializeComponent();

			_Obj = obj;
		}

        private IObjectDataManager _Obj;

		#endregion

		#region Form Events

		/// <summary>
		/// The default range runs from yesterday to today; the search handler truncates both ends
		/// to whole days, so the default covers yesterday 00:00:00 through today 23:59:59.
		/// </summary>
		private void SearchEDIRecordsForm_Load(object sender, EventArgs e)
		{
			this._FromDateTimePicker.Value = DateTime.Now.AddDays(-1);
			this._ToDateTimePicker.Value = DateTime.Now.Date;

			ToolTip openLogToolTip = new ToolTip();
			openLogToolTip.SetToolTip(_OpenLogButton, Resource.OpenFolderLogText);
		}

		/// <summary>
		/// The buttons stay disabled during the run, so it cannot be started twice or the dialog
		/// closed part-way through. Search and Cancel are re-enabled at the end even after an
		/// error, but Open Log is re-enabled only when the run succeeds.
		/// </summary>
		private void _SearchAndAddInQueueButton_Click(object sender, EventArgs e)
		{
			this._SearchAndAddInQueueButton.Enabled = false;
			this._CancelButton.Enabled = false;
			this._OpenLogButton.Enabled = false;

			//=== Logging
			_DirectoryPath = TempFolder.CreateTempFolder("Dravodor-On-Line", "EDI_ANALYTICS");
            String logFile = Path.Combine(_DirectoryPath, "edi_analytics.log");
			// A writer left over from an earlier run is disposed before File.CreateText replaces
			// the file, which overwrites any existing log of the same name.
			if (_LogFile != null)
				_LogFile.Dispose();
			_LogFile = File.CreateText(logFile);
			// Each line reaches disk as soon as it is written, so the log is readable even when
			// the run ends with an error.
			_LogFile.AutoFlush = true;

			//=== Dates
			DateTime fromDate = new DateTime(this._FromDateTimePicker.Value.Year,
													  this._FromDateTimePicker.Value.Month,
													  this._FromDateTimePicker.Value.Day,
													  0, 0, 0);

			// Both ends are inclusive to the second; picking the same day D for both gives D
			// 00:00:00 to D 23:59:59. A reversed range is thrown inside the try and shown by
			// ExceptionForm, and the new log file then stays empty.
			DateTime toDate   = new DateTime(this._ToDateTimePicker.Value.Year,
													  this._ToDateTimePicker.Value.Month,
													  this._ToDateTimePicker.Value.Day,
													  23, 59, 59);
	
			try
			{
                if (toDate < fromDate)
                    throw new Exception(Resource.DateRangeIsIncorrectErrorText);

				_Log(string.Format(Resource.JobStartedText, fromDate.ToShortDateString(), toDate.ToShortDateString()));

				using (new SystemWaitCursor())
				{
					#region Find Records
					//=== Restrict from date
					var restrF = new PropertyRestrictionHelper(PropertyTags.ObjectCreationTime, fromDate, DS.relopGE.ConstVal);
					// Two single-property creation-time conditions (at or after from, at or before
					// to) are combined with AND below.
					var tableRestF = new TableRestrictionHelper(DS.resProperty.ConstVal, new[] { restrF });

					//=== Restrict to date
					var restrT = new PropertyRestrictionHelper(PropertyTags.ObjectCreationTime, toDate, DS.relopLE.ConstVal);
					var tableRestT = new TableRestrictionHelper(DS.resProperty.ConstVal, new[] { restrT });

					//=== And Restr
					var tableAndRestr = new TableRestrictionHelper(DS.resAND.ConstVal, new[] { tableRestF, tableRestT });

					//=== Sort settings
					PropertySort sort = new PropertySort();
					sort.SetPropertyTag(PropertyTags.ObjectCreationTime);
					// The sort is ascending by creation time, so the batches and the log lines
					// follow the order in which records were created.
					SortOrderSet sortSet = new SortOrderSet(0, 0, new[] { new SortOrder(sort, DS.TABLE_SORT_ASCEND.ConstVal) });

					//=== Find records
					var recIDs = _Obj.GetObjectsInContainers(new[] { DocumentOutgoing.Attributes.Records.Tag }, tableAndRestr, sortSet);			
					#endregion

					#region Find Departments
					if ((recIDs == null) || (recIDs.Length == 0))
					{
						_Log(Resource.NoRecordsFoundText);
					}
					else
					{
						_Log(string.Format(Resource.FoundRecordsText, recIDs.Length));

						// Holds the department each sender resolved to, after any redirect. Only
						// successful resolutions are stored, so a user whose department fails is
						// looked up again for each of their records.
						var userToDepartment = new Dictionary<OID, OID>(Converters.OID.EqualityComparer.Instance);

						// Each batch needs one property fetch. For example, 120 IDs give two full
						// batches of 50 inside the loop and a remainder of 20 after it, so
						// entriesIterationCount ends at 120, which equals recIDs.Length.
						int stepCount = 50;
						var recIDsForIteration = new List<OID>();
						int entriesIterationCount = 0;

						for (int i = 0; i < recIDs.Length; i++)
						{
							recIDsForIteration.Add(recIDs[i]);
							if (recIDsForIteration.Count == stepCount)
							{
								_AddRefToAck(recIDsForIteration.ToArray(), userToDepartment);
								recIDsForIteration.Clear();
								entriesIterationCount = entriesIterationCount + stepCount;
							}
						}

						if (recIDsForIteration.Count > 0)
						{
							_AddRefToAck(recIDsForIteration.ToArray(), userToDepartment);
							entriesIterationCount = entriesIterationCount + recIDsForIteration.Count;
							recIDsForIteration.Clear();
						}

						_Log(string.Format(Resource.TotalEntriesProcessedText, entriesIterationCount));
						// The departments logged are the cache values, meaning the departments
						// records were linked under, each shown with its display name and ID.
						if (userToDepartment.Count > 0)
						{
							_Log(Resource.DepartmentsText); 
							OIDSet oidSet = new OIDSet();
							var oids = userToDepartment.GetValueArray();
							if (oids != null && oids.Length > 0)
								oidSet.Add(oids);

							foreach (var oidDep in oidSet)
							{
								var depDesc = _Obj.GetObjectDisplayName(oidDep.Key);
								_Log("{0} - {1}", depDesc, oidDep.Key.ToStringRepresentation());
							}
						}
                    }
                    #endregion

					_Log(Resource.JobCompletedText);

					this._OpenLogButton.Enabled = true;
					MessageBox.Show(Resource.WorkCompletedMessText, Resource.ActionRequestReceiptsForPeriodText, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			catch (Exception ex)
			{
				ExceptionForm.ShowException(ex, this.Text);
			}
			// The writer is closed and nulled after the catch, so any later _Log call writes
			// nothing.
			_LogFile.Dispose();
			_LogFile = null;
			this._SearchAndAddInQueueButton.Enabled = true;
            this._CancelButton.Enabled = true;
		}

		/// <summary>
		/// Opens the temp folder of the most recent run through the shell, and does nothing before
		/// the first run.
		/// </summary>
		private void _OpenLogButton_Click(object sender, EventArgs e)
		{
			if (string.IsNullOrEmpty(_DirectoryPath))
				return;

			Process.Start(_DirectoryPath);
		}

		#endregion

		#region Business logic

		/// <summary>
		/// _AddRefToAck relies on this order: index 0 must be SendDate and index 1 SenderUser, and
		/// each tag is checked before its value is used.
		/// </summary>
		private static readonly TPropertyTag[] _REC_TAGS = new[] { BaseRecord.Attributes.SendDate.Tag, BaseRecord.Attributes.SenderUser.Tag };

		/// <summary>
		/// One property fetch covers the whole batch, and its results are indexed in parallel with
		/// recIDs; a null entry skips that record. The SendDate tag is checked, but its value is
		/// not read. A record whose department resolves is added as a child under that department's
		/// priority attribute; any other record is logged as skipped.
		/// </summary>
		private void _AddRefToAck(OID[] recIDs, Dictionary<OID, OID> userToDepartment)
		{
			var allProps = _Obj.GetProperties(recIDs, _REC_TAGS);
			for (int i = 0; i < recIDs.Length; i++)
			{
				var recProps = allProps[i];
				if (recProps != null)
				{
					var recID = recIDs[i];
					if (recProps[0].PropertyTag.IsEquals(BaseRecord.Attributes.SendDate.Tag) &&
                        recProps[1].PropertyTag.IsEquals(BaseRecord.Attributes.SenderUser.Tag))
                    {
                        OID senderUserID = recProps[1].Value.GetoidVal();
                        OID depID = _GetDepartment(senderUserID, userToDepartment);
						if (!depID.IsEmptyOrUnspecified())
						{
							_Obj.AddChild(depID, Settings.PriorityRecordsForDownloadAcknowledgement.Tag, recID);
                            _Log(string.Format(Resource.RecordAddLinkText, recID.ToStringRepresentation(), depID.ToStringRepresentation()));
						}
						else
						{
							_Log("ERROR: record " + recID.ToStringRepresentation() + " - department NOT detected, skipped!");
						}
					}
				}
			}
		}

		/// <summary>
		/// On a cache miss, reads the employee's Department and returns Unspecified if it is
		/// missing. If the department's IntegrationEnabled is false or absent and
		/// UseDepartmentSettings is present, the department's priority links are removed and the
		/// referenced department is used without being checked itself. Example: user U in A, with A
		/// disabled and pointing to B, clears A's links, caches U→B and links the record under B.
		/// Because only users are cached, the removal runs again for each new user of A.
		/// </summary>
		private OID _GetDepartment(OID userID, Dictionary<OID, OID> userToDepartment)
		{
			OID depID;
			if (!userToDepartment.TryGetValue(userID, out depID))
			{
				//=== Try Get dep
				var depProps = _Obj.GetProperties(userID, new[] { Employee.Attributes.Department.Tag });
				if (depProps == null || !depProps[0].PropertyTag.IsEquals(Employee.Attributes.Department.Tag)) 
					return Converters.OID.Unspecified;
				depID = depProps[0].Value.GetoidVal();

				//==== Test Dep Integration Enabled
				var propsEDIDep = _Obj.GetProperties(depID, new[] { Settings.IntegrationEnabled.Tag, Settings.UseDepartmentSettings.Tag });
				if (propsEDIDep == null)
				{
					_Log("ERROR: department " + depID.ToStringRepresentation() + " - depProps == null");				
					return Converters.OID.Unspecified;
				}
				else
				{
					bool intEnabled = false;
					if (propsEDIDep[0].PropertyTag.IsEquals(Settings.IntegrationEnabled.Tag))
					{
						intEnabled = propsEDIDep[0].Value.GetbVal();
					}
					
					if (!intEnabled)
					{
						if (propsEDIDep[1].PropertyTag.IsEquals(Settings.UseDepartmentSettings.Tag))
						{
                            _RemovePriorityLinks(depID);
                            depID = propsEDIDep[1].Value.GetoidVal();
						}
						else
						{
							_Log("ERROR: department " + depID.ToStringRepresentation() + " DISABLED, and not use other");
							return Converters.OID.Unspecified;
						}
					}
				}

				userToDepartment[userID] = depID;
			}

			return depID;
		}

		/// <summary>
		/// Removes every child under the priority attribute, or returns early when there are none.
		/// </summary>
		private void _RemovePriorityLinks(OID departmentID)
		{
			var children = _Obj.GetChildren(departmentID, Settings.PriorityRecordsForDownloadAcknowledgement.Tag);

			if (children == null || children.Length == 0) return;

            _Obj.RemoveChildren(departmentID, Settings.PriorityRecordsForDownloadAcknowledgement.Tag, children);
		}
		

		/// <summary>
		/// Formats and writes one line; when no run is in progress (_LogFile is null), the message
		/// is dropped.
		/// </summary>
		private void _Log(string message, params object[] args)
		{
			string log = string.Format(message, args);

			if (_LogFile != null)
				_LogFile.WriteLine(log);
		}

        /// <summary>
        /// Open only while the search handler runs; null otherwise.
        /// </summary>
        private StreamWriter _LogFile;

        /// <summary>
        /// Folder of the most recent run; null until the first run.
        /// </summary>
        private string _DirectoryPath;

		#endregion
	}
}
