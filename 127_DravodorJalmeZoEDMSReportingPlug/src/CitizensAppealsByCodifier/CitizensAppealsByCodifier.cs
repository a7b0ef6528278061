/*
 * Shows counts of citizen appeals for a chosen period as an HTML table in an embedded browser,
 * with a name and a period edited on the form. Name edits are validated and passed to the base
 * form as changes of the object's display name, so that saving can be blocked or allowed.
 * Generating a report first saves the object and makes sure it carries a settings attachment and
 * an HTML template attachment. It then deserializes the settings into groups of items, lets each
 * item compute its counts, and fills the template placeholders. The resulting HTML is kept for
 * saving to a file and printed through the browser.
 */
using System;
using DS;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Dravodor.JalmeZo.EDMS.Reporting.Plugin.BaseReport2;
using Dravodor.JalmeZo.EDMS.Reporting.Plugin.CitizensAppealsByCodifier.ReportSettings;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Utils;
using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.FUIS;
using Dravodor.FUIS.ErrorUI;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.CitizensAppealsByCodifier
{
	[Browsable(false)]
	[ToolboxItem(false)]
	public partial class CitizensAppealsByCodifier : BaseReport2.BaseReport2
	{		
		/// <summary>
		/// Attachment file names looked up on the report object and, when missing, created with
		/// sample content from the resources.
		/// </summary>
		const string REPORT_SETTINGS_FILE = "report.xml";
		const string RESULT_HTM_FILE = "result.htm";
		
    	/// <summary>
    	/// Создает новый экземпляр <see cref="CitizensAppealsByCodifier" />
    	/// </summary>
		public CitizensAppealsByCodifier() 
		{
			InitializeComponent();
       	}

        /// <summary>
        /// Нативная печать, без предварительного просмотра
        /// </summary>
        protected override void PrintReportForObject(DS.OID reportOID)
        {
            _WebBrowser.ShowPrintDialog();
        }
		
		/// <summary>
		/// Активация контролов
		/// </summary>
		protected override void ActivateRoutine()
		{
			base.ActivateRoutine();
			_LastGeneratedHTML = String.Empty;
			// Default period is the current month to date: if today is the 15th, start is the 1st
			// at 00:00:00 and end is the 15th at 23:59:59.
			_DateTimePickerStart.Value = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1,0,0,0);
			_DateTimePickerEnd.Value = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, 23, 59, 59);
			
			// _Name holds the last saved name and serves as the old value passed to
			// ProcessValueChanged; the text is set before the handler is subscribed below, so this
			// assignment raises no change notification.
			_NameTextBox.Text = _Name = String.Empty;
			if (!IsNew)
			{
                IObjectPropertyHolder holder = ObjectHolder[ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName];
				if (holder != null && holder.Exists)
				{
					_NameTextBox.Text = _Name = holder.StringValue;
				}
			}
			// Passing true only clears old error marks, so a freshly activated form shows no
			// errors before the user edits anything.
			_ValidateControls(true);
			
			// Paired with _UnsubscribeEvents in Shutdown; each activation adds the handler once.
			_SubscribeEvents();
		}

		void _SubscribeEvents()
		{
			_NameTextBox.TextChanged += _NameTextBox_TextChanged;
		}

		void _UnsubscribeEvents()
		{
			_NameTextBox.TextChanged -= _NameTextBox_TextChanged;
		}

		void _NameTextBox_TextChanged(object sender, EventArgs e)
		{
			_ValidateControls(false);
            ProcessValueChanged(ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName, _Name,
                _NameTextBox.Text);
		}
		
		/// <summary>
		/// Clears all error marks, then checks that the name is non-blank and that start is not
		/// after end, stopping at the first failure; returns whether the form is valid.
		/// </summary>
		bool _ValidateControls(bool fromActivateRoutine)
		{
			_ErrorProvider.SetError(_NameTextBox, String.Empty);
			_ErrorProvider.SetError(_DateTimePickerStart, String.Empty);
			_ErrorProvider.SetError(_DateTimePickerEnd, String.Empty);
			if (fromActivateRoutine)
			{
				return true;
			}
			if (String.IsNullOrWhiteSpace(_NameTextBox.Text))
			{
				_ErrorProvider.SetError(_NameTextBox, Resource.NameNotSpecified);
				// Negative padding pulls the icon back into the text box area.
				_ErrorProvider.SetIconPadding(_NameTextBox, -20);
				return false;
			}
			_ErrorProvider.SetError(_NameTextBox, String.Empty);
			if (_DateTimePickerStart.Value > _DateTimePickerEnd.Value)
			{
				_ErrorProvider.SetError(_DateTimePickerStart, Resource.InvalidReportPeriod);
				return false;
			}
			return true;
		}

        #region ILocalizableForm implementation

        public override bool CanSave
        {
            get
            {
                // Validation runs only on an activated form, whose controls hold current values;
                // otherwise the base decides alone.
                if (Activated)
                {
                    if (!_ValidateControls(false))
                    {
                        return false;
                    }
                }
                return base.CanSave;
            }
        }

        public override void SaveCompleted()
        {
            base.SaveCompleted();
            // Later edits are compared against this newly saved name.
            _Name = _NameTextBox.Text;
        }
		
		/// <summary>
		/// Шатдаун формы
		/// </summary>
		public override void Shutdown()
		{
			_UnsubscribeEvents();
			base.Shutdown();
		}
        #endregion
		
		/// <summary>
		/// Looks up both attachments on the object by file name. If either is missing, the user may
		/// create samples; on OK, both attachments are created from the resource samples and the
		/// out IDs are replaced with the new ones. Returns false only if the user cancels.
		/// </summary>
		bool _ValidateReportSettings(out DS.OID xmlAttachID, out DS.OID htmlAttachID)
		{
			SettingsFile xmlFile = new SettingsFile(Session, ObjectHolder.Id, REPORT_SETTINGS_FILE);
			xmlAttachID = xmlFile.AttachID;
			SettingsFile htmlFile = new SettingsFile(Session, ObjectHolder.Id, RESULT_HTM_FILE);
			htmlAttachID = htmlFile.AttachID;
			
			if (xmlAttachID.IsEmptyOrUnspecified() || htmlAttachID.IsEmptyOrUnspecified())
			{
				if (MessageBox.Show(this.Parent, Resource.ReportSettingsFileNotFoundCreateSample, Resource.GenerateReport, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
				{
					return false;
				}
				
				var oman = Session.ObjectDataManager;
				Attach att = new Attach(REPORT_SETTINGS_FILE);
				att.CreateAttach(Session.Session, ObjectHolder.Id, false);
				DS.OID xmlAttID = xmlAttachID = att.ID;
				_WriteUTF8Body(xmlAttID, Resource.report);
				Attach img = new Attach(RESULT_HTM_FILE);
				img.CreateAttach(Session.Session, ObjectHolder.Id, false);
				DS.OID htmlAttID = htmlAttachID = img.ID;
				_WriteUTF8Body(htmlAttID, Resource.result);
			}
			return true;
		}

        /// <summary>
        /// Выполнить действие "Сформировать отчет"
        /// </summary>
        protected override void _ActionGenerateReport_Perform(object sender, EventArgs e)
        {
            // The object must be saved before its attachments are read or created; if saving
            // fails, the action stops.
            if (ObjectSite.SaveObject() == ActionStatus.Failed)
            {
                return;
            }
            DS.OID xmlReportAttachID, htmlReportAttachID;

            if (!_ValidateReportSettings(out xmlReportAttachID, out htmlReportAttachID))
            {
                return;
            }
            
            var pv = Session.GetObjectProperties(xmlReportAttachID, new DS.TPropertyTag[] { ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_DATA_BIN });
            // A missing or empty settings body ends the action without a message.
            if (pv == null || pv.Length == 0 || !pv[0].Exists)
            {
                return;
            }
            var data = ReportData.Deserialize(pv[0].Property.GetbinVal());
            using (new SystemWaitCursor())
            {
                try
                {
                    // Any exception from building, including the ApplicationExceptions thrown for
                    // bad settings or a missing template, is shown in an error dialog and not
                    // rethrown.
                    _BuildReport(data, _DateTimePickerStart.Value, _DateTimePickerEnd.Value, htmlReportAttachID);
                }
                catch (Exception ex)
                {
                    ExceptionForm.ShowException(ex.Message, ex.ToString(), Resource.GenerateReport);
                }
            }
            
        }
        
        /// <summary>
        /// Формирует отчет
        /// </summary>
        void _BuildReport(ReportData data, DateTime fromDate, DateTime toDate, DS.OID htmlReportAttachID)
        {
        	// Settings without groups leave the browser and the last HTML unchanged.
        	if (data == null || data.Groups == null || data.Groups.Length == 0)
        	{
        		return;
        	}

            var citizenAppealsFolderID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
            // The appeals folder of the department from the EDMS module is passed to every item's
            // Calculate; a missing key is rethrown with the department name in the message.
            using (var epf = (IDepartment)Session.ExternalModuleManager.GetExternalModuleInterface("EDMS", typeof(IDepartment).ToString()))
            {
                try
                {
                    citizenAppealsFolderID = epf.CitizenRequestsFolder;
                }
                catch (KeyNotFoundException ex)
                {
                    throw new ApplicationException(String.Format(Resource.CitizenAppealsFolderNotFoundInDepartment, epf.Name), ex);
                }
            }
        	
        	ReportGroup[] _Groups = data.Groups;
        	string rows = String.Empty;
			for (int i = 0; i < _Groups.Length; i++)
			{
				var group = _Groups[i];
				string responsibleUndertakerDummy = group.Name;     // унп для группы не используется, сведения собираются 
				                                                    // по всем подразделениям 
				if (group.Items == null || group.Items.Length == 0)
				{
					// Every group must list at least one item, or the whole report fails.
					throw new ApplicationException(String.Format(Resource.GroupInXMLHasNoItems, group.ToString()));
				}
				// TotalGroup
				int _Total = 0;
		        int _AuthoritiesWithPower = 0;
		        int _ByEmail = 0;
		        int _PersonalReception = 0;
		        int _ViaExecutivePersion = 0;
				// Separates each group's rows from the rows of the group before it.
				if (!String.IsNullOrWhiteSpace(rows))
				{
					rows += Environment.NewLine;
				}
				String childrenRows = String.Empty;
				for(int j = 0; j < group.Items.Length; j++)
				{
					ReportSubItem item = group.Items[j];
                    // Calculate fills the item's four channel counts for the period and folder,
                    // and they are read right after.
                    item.Calculate(Session, fromDate, toDate, citizenAppealsFolderID);
					childrenRows += item.GetHTMLRow() + Environment.NewLine;
					// TotalGroup
					_Total += item.ViaExecutivePersion;
					// The group total sums all four channels over all items; for example, items
					// (executive 2, personal 1, email 0, authorities 3) and (1, 0, 4, 0) give a
					// total of 11 and channel sums of 3, 1, 4 and 3.
					_Total += item.PersonalReception;
					_Total += item.ByEmail;
					_Total += item.AuthoritiesWithPower;
					// GRS
					_AuthoritiesWithPower += item.AuthoritiesWithPower;
					_ByEmail += item.ByEmail;
					_PersonalReception += item.PersonalReception;
					_ViaExecutivePersion += item.ViaExecutivePersion;
				}
				// TotalGroup
				group.Total = _Total;
				//		GRS
				group.AuthoritiesWithPower = _AuthoritiesWithPower;
				group.ByEmail = _ByEmail;
				group.PersonalReception = _PersonalReception;
				group.ViaExecutivePersion = _ViaExecutivePersion;
				// The group row is built after its sums are set and placed above its items' rows.
				String parentRow = group.GetHTMLRow();
				
				rows += parentRow;
				rows += childrenRows;
			}
			
			string htmlResult = String.Empty;
			var pv = Session.GetObjectProperties(htmlReportAttachID, new DS.TPropertyTag[] { ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_DATA_BIN });
			if (pv != null && pv.Length != 0 && pv[0].Exists)
			{
				byte[] data1 = pv[0].Property.GetbinVal();
				// The template is read as UTF-8; a missing template body raises an error.
				htmlResult = System.Text.Encoding.UTF8.GetString(data1);
			}
			else
			{
				throw new ApplicationException(Resource.ReportTemplateOrSettingsFileNotFound);
			}
			// Placeholders are plain text replacements: the dates are formatted as short dates and
			// TABLE_ROWS receives the collected rows.
			string html = htmlResult.Replace("FROM_DATE", String.Format("{0:d}", _DateTimePickerStart.Value));
			html = html.Replace("TO_DATE", String.Format("{0:d}", _DateTimePickerEnd.Value));
			html = html.Replace("TABLE_ROWS", rows);

			// Kept for the save action, which writes this string and not the browser content.
			_LastGeneratedHTML = html;
			_WebBrowser.DocumentText = html;
			UpdateActionsButtons();
        }

        /// <summary>
        /// Выполнить действие "Сохранить отчет"
        /// </summary>
        protected override void _ActionSaveReport_Perform(object sender, System.EventArgs e)
        {
            if (ObjectSite.SaveObject() == ActionStatus.Failed)
            {
                return;
            }
            using (SaveFileDialog sfd = new SaveFileDialog())
            {
                // The proposed file name is built from the period and passed through
                // _NormalizeFileName.
                sfd.FileName = _NormalizeFileName(String.Format(Resource.ReportSaveToFilePattern, _DateTimePickerStart.Value, _DateTimePickerEnd.Value));
                sfd.Filter = Resource.HtmlFilter;
                if (sfd.ShowDialog() == DialogResult.OK)
                {
                	String fileName = Path.GetExtension(sfd.FileName);
                	// When a .pdf extension is chosen, nothing is written.
                	if (String.Compare(fileName, ".pdf", true) == 0)
                	{
                		return;
                	}
                    File.WriteAllText(sfd.FileName, _LastGeneratedHTML, Encoding.UTF8);
                }
            }
        }

        /// <summary>
        /// Осуществить нажатие кнопки
        /// </summary>
        /// <param name="actionUniqueName">Уникальное имя действия, к которому привязана кнопка</param>
        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);
        }
    }
}
