/*
 * Registers HistorySettingsForm as an inplace form of normal priority. CreateInstance builds a new
 * form on each call, and the unique name is the form's own constant. The form is bound to the
 * "JalmeZo.History.Settings" category, and its only commands are the standard property-control
 * actions.
 */
using System.Collections.Generic;
using System.Drawing;
using DS;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

namespace Dravodor.JalmeZo.History.Plugin.HistorySettingsForm
{
	public class HistorySettingsFormInfo : IFormInfo, IExtensionContextInfo, ICommandsInfo, IFormInfoOnlineHelp
	{
		#region IFormInfo Members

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
	            return FormPriority.Normal;
	        }
	    }

	    public IForm CreateInstance()
		{
			return new HistorySettingsForm();
		}

		public IFormInfo Clone()
		{
			throw new System.Exception("not expected");
		}

		public Image Icon
		{
			get { return null; }
		}

		public string UniqueName
		{
			get { return HistorySettingsForm.UniqueName; }
		}

		public string Name
		{
			get { return Resources.HistorySettings; }
		}

		public string Description
		{
			get { return Resources.HistorySettingsFormDesc; }
		}

		#endregion

		#region IExtensionContextInfo Members

		public string[] CategoryNames
		{
			get { return new[] { "JalmeZo.History.Settings" }; }
		}

		/// <summary>
		/// Returns null, so no category attributes are listed for any category name.
		/// </summary>
		public string[] GetCategoryAttributeNames(string categoryName)
		{
			return null;
		}

		#endregion

		#region IFormInfoOnlineHelp Members

		private const string _HelpUrl = "000000007B6FD2257E9648EB9FBD548E25A50603";

		public string URL
		{
			get { return _HelpUrl; }
		}

		#endregion

		#region ICommandsInfo Members

		public IActionInfo[] ActionInfos
		{
			get
			{
				// Copies the base property-control actions into a fresh array on every read, so
				// changes a caller makes to the result do not reach BasePropertiesControlActions.
				List<IActionInfo> list = new List<IActionInfo>();

				list.AddRange(BasePropertiesControlActions.ActionInfos);
	
				return list.ToArray();
			}
		}

		#endregion
	}
}
