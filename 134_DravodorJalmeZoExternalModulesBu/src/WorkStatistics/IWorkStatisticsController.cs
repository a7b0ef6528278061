
/*
 * Declares a controller contract with a Licensed flag that callers can both read and set.
 */
namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.WorkStatistics
{
	internal interface IWorkStatisticsController
	{
		bool Licensed { get; set; }
	}
}
