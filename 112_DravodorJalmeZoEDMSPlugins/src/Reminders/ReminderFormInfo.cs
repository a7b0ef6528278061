/*
 * Describes the reminder form to the form infrastructure: an inplace, low-priority form whose
 * instances are new ReminderForm objects, identified by the static UniqueName and shown under a
 * localized name and description from Resources. It also declares one category, three forms it
 * overrides, an online-help key and an action list copied from BasePropertiesControlActions. Every
 * array-valued property builds a new array on each read, so callers never share one instance.
 */
using System.Collections.Generic;
using System.Drawing;

using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;

using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard;

namespace Dravodor.JalmeZo.EDMS.Plugins.Reminders
{
	public class ReminderFormInfo :
		IFormInfoOverride,
		IFormInfo,
		IExtensionContextInfo,
		ICommandsInfo,
		IFormInfoOnlineHelp
	{
		/// <summary>
		/// Уникальное имя формы.
		/// </summary>
		public static readonly string UniqueName = "RemindersForm_000000000BC44932253444D380ECCA810AE9B83A";

#region IFormInfo

		public FormContext Context
		{
			get
			{
				return FormContext.Inplace;
			}
		}

		public FormPriority Priority
		{
			get
			{
				return FormPriority.Low;
			}
		}

		/// <summary>
		/// Each call returns a fresh ReminderForm, so no form instance is shared between callers.
		/// </summary>
		public IForm CreateInstance()
		{
			return new ReminderForm();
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

#endregion

#region IExtensionContextInfo

		/// <summary>
		/// Explicit implementation that returns the static field, so the interface lookup and the
		/// static lookup always yield the same name.
		/// </summary>
		string IExtensionContextInfo.UniqueName 
		{
			get
			{
				return UniqueName;
			}
		}

		public string Name
		{
			get
			{
				return Resources.ReminderForm_Name;
			}
		}

		public string Description
		{
			get
			{
				return Resources.ReminderForm_Description;
			}
		}

		#endregion

		#region IFormInfoLogicallyGrouped Members

		public string[] CategoryNames
		{
			get
			{
				return new string[] { "JalmeZo.EDMS.Reminder" };
			}
		}

		public string[] GetCategoryAttributeNames(string categoryName)
		{
			return null;
		}

		#endregion

#region IFormInfoOverride

		/// <summary>
		/// Уникальные имена переопределяемых форм.
		/// </summary>
		public string[] OverridenFromsUniqueNames
		{
			get
			{
				// The last entry is read from DocumentCardInplaceForm rather than written out, so
				// this override tracks that form's name.
				return new string[] { 
					"{09115DF0-7033-45da-AD97-4FA7169C88BC}", 
					"{36DA49CE-8C74-4CAA-8ACF-DCEFC973F7F5}", 
					DocumentCardInplaceForm.UniqueName
				};
			}
		}

		#endregion IFormInfoOverride

		#region IFormInfoOnlineHelp
		public string URL
		{
			get
			{
				return "00000004F4E70FEE4C954AD88C94CC818B05CA07";
			}
		}
		#endregion IFormInfoOnlineHelp
		public IActionInfo[] ActionInfos
		{
			get
			{
				// Copies the base property-control actions into a new list and then a new array,
				// so a caller editing the result does not alter
				// BasePropertiesControlActions.ActionInfos.
				List<IActionInfo> actions = new List<IActionInfo>();
				actions.AddRange(BasePropertiesControlActions.ActionInfos);
				return actions.ToArray();
			}
		}
	}
}
