/*
 * Describes the report form to the host as an in-place form of normal priority that creates a new
 * CBaseReportForm on each CreateInstance call. Its command list is taken from
 * BaseReportFormActions. Name, Description and CategoryNames return fixed placeholder text and
 * write a trace line on every read.
 */
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using System.Collections.Generic;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.BaseReportForm
{
	internal abstract class BaseReportFormInfo : IFormInfo, IExtensionContextInfo, ICommandsInfo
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
			return new CBaseReportForm();
		}

		public IFormInfo Clone()
		{
			return null;
		}

		#endregion IFormInfo Members

		#region IExtensionInfo Members

		public System.Drawing.Image Icon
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
				// Uses the full type name of the form, which is the same value as
				// CBaseReportForm.UniqueName, so the registered name and the form's own name
				// agree.
				return typeof( CBaseReportForm ).FullName;
			}
		}

		public string Name
		{
			get
			{
				// A trace line is written on every read, not just the first.
				System.Diagnostics.Trace.WriteLine( "+++  NAME from BaseReportForm - wasn't owerloaded! +++\n" );
				return "___NAME___";
			}
		}

		public string Description
		{
			get
			{
				System.Diagnostics.Trace.WriteLine( "+++  DESCRIPTION from BaseReportForm - wasn't owerloaded! +++\n" );
				return "___DESCRIPTION___";
			}
		}

		public string[] CategoryNames
		{
			get
			{
				System.Diagnostics.Trace.WriteLine( "+++  CATEGORYNAME from BaseReportForm - wasn't owerloaded! +++\n" );
				return new string[] { "___CATEGORY_NAMES___" };
			}
		}

		public string[] GetCategoryAttributeNames( string categoryName )
		{
			return null;
		}

		#endregion IExtensionInfo Members

		#region ICommandsInfo Members

		public IActionInfo[] ActionInfos
		{
			get
			{
				List<IActionInfo> actions = new List<IActionInfo>();
				// Copies the shared action list into a fresh array, so each caller receives its
				// own array.
				actions.AddRange( BaseReportFormActions.ActionInfos );
				return actions.ToArray();
			}
		}

		#endregion ICommandsInfo Members
	}
}
