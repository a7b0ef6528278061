/*
 * Registers the received-requests report form with the plugin host. The host reads its context,
 * priority, names and help key, calls CreateInstance to get a new ReceivedPhisicalPersonsRequest
 * control, and reads ActionInfos to build the menu. The action names given here are the same
 * static strings that the control's ActionPerform compares against, so the two files must stay in
 * step.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Dravodor.JalmeZo.EDMS.Reporting.Plugin.BaseReportForm;
using Dravodor.JalmeZo.EDMS.Reporting.Plugin.ReceivedPhisicalPersonsRequestReport;
using Dravodor.JalmeZo.EDMS.Reporting.Plugin.ReportOnControl;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.ReceivedPhisicalPersonsRequestReport
{
	public class ReceivedPhisicalPersonsRequestInfo : IFormInfo, IExtensionContextInfo, ICommandsInfo, IFormInfoOnlineHelp
	{
		public FormContext Context
		{
			get
			{
				return FormContext.SettingsProvider;
			}
		}

		public FormPriority Priority
		{
			get
			{
				return FormPriority.Normal;
			}
		}

		public IForm CreateInstance()
		{
			// Each call returns a new control; its session, folders and dates are only set later
			// in ActivateRoutine.
			return new ReceivedPhisicalPersonsRequest();
		}

		public IFormInfo Clone()
		{
			return null;
		}

		public Image Icon
		{
			get
			{
				return null;
			}
		}

		public string UniqueName
		{
			get
			{
				// Taken from the control type's full name, so renaming or moving that class
				// changes this key.
				return typeof(ReceivedPhisicalPersonsRequest).FullName;
			}
		}

		public string Name
		{
			get
			{
				// Name and Description return the same resource string.
				return Resource.ReceivedPhisicalPersonsRequestDescription;
			}
		}

		public string Description
		{
			get
			{
				return Resource.ReceivedPhisicalPersonsRequestDescription;
			}
		}

		public string[] CategoryNames
		{
			get
			{
				return new string[]
				{
					"JalmeZo.EDMS.Reporting.Received phisical persons of request"
				};
			}
		}

		public string[] GetCategoryAttributeNames(string categoryName)
		{
			return null;
		}

		public string URL
		{
			get
			{
				return "0000000439385053A5CB4842B88C3E0CBEDF9F2A";
			}
		}

		public IActionInfo[] ActionInfos
		{
			get
			{
				// A new list is built on each read: the base control's actions first, then the
				// three report actions.
				List<IActionInfo> list = new List<IActionInfo>();

				//Действия контрола BasePropertiesControl
				list.AddRange(BasePropertiesControlActions.ActionInfos);

                //Выбрать исходные папки
				ActionInfo actionSelectFolders = new ActionInfo(CBaseReportForm.ActionSelectFoldersName, Plugin.Resource.ActionSelectFoldera_Description, Plugin.Resource.ActionSelectFoldera_Description, Plugin.Resource.image_SelectFolder, 20, System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText, true, Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.StandardMenuNames.MenuItemFile, null, false, Shortcut.None, 1);
				// Uses the base report form's action name, which ActionPerform routes to folder
				// selection.
				list.Add(actionSelectFolders);

				//Сформировать отчет
				ActionInfo actionRepeat = new ActionInfo(
					ReceivedPhisicalPersonsRequest.ActionGenerateReportName,
					Resource.ActionGenerateReport_Description,
					Resource.ActionGenerateReport_Description,
					ReportOnControl.Resource.document_gear,
					20,
					System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText,
					true,
					StandardMenuNames.MenuItemFile,
					null, false, Shortcut.None, 2);
				// Its Enabled state is switched off by _UpdateControls while the background worker
				// is busy.
				list.Add(actionRepeat);

				//Сохранить как отчет
				ActionInfo actionRepeatSave = new ActionInfo(
					ReceivedPhisicalPersonsRequest.ActionSaveReportName,
					Resource.ActionSaveReportDesciption,
					Resource.ActionSaveReportDesciption,
					ReportOnControl.Resource.save_report,
					21,
					System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText,
					true,
					StandardMenuNames.MenuItemFile,
					null, false, Shortcut.None, 3);
				// Its Enabled state is switched on by _UpdateControls only after the builder
				// reports Finished.
				list.Add(actionRepeatSave);
				return list.ToArray();
			}
		}
	}
}
