/*
 * Wraps a localization manager. Each read of either culture property hands the stats sink a fixed
 * label and then returns the wrapped manager's value unchanged.
 */
using System.Globalization;

namespace Dravodor.JalmeZo.Client.Performance
{
	public class LocalizationManagerStub : Dravodor.JalmeZo.ApplicationServer.Localization.IManager
	{
		private Dravodor.JalmeZo.ApplicationServer.Localization.IManager _Manager;
		private IFunctionStats _Stats;

		public LocalizationManagerStub(Dravodor.JalmeZo.ApplicationServer.Localization.IManager manager, IFunctionStats stats)
		{
			this._Manager = manager;
			if (stats == null) throw new System.ArgumentNullException("stats");
			_Stats = stats;
		}
		public System.Globalization.CultureInfo SolutionCultureInfo
		{
			get
			{
				// Nothing is cached here: every read sends a label and queries the wrapped manager
				// again.
				_Stats.DoStat("LocalizationManager.SolutionCultureInfo");
				return _Manager.SolutionCultureInfo;
			}
		}
		public string SolutionCultureName
		{
			get
			{
				_Stats.DoStat("LocalizationManager.SolutionCultureName");
				return _Manager.SolutionCultureName;
			}
		}
	}
}
