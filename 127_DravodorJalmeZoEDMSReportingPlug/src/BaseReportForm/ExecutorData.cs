/*
 * Wraps a single list of report rows for one executor; the list is created with the object and
 * exposed directly, so callers add rows to it in place.
 */
using System.Collections.Generic;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.BaseReportForm
{
	public class ExecutorData
	{
		private List<ControlInformation> _List = new List<ControlInformation>();

		public ExecutorData()
		{
		}


		public List<ControlInformation> List
		{
			get
			{
				return this._List;
			}
		}

		void AppendInformation( ControlInformation controlInformation )
		{
			this._List.Add( controlInformation );
		}
	}
}
