/*
 * Declares two enums. An unassigned value of either defaults to its first member,
 * AllPointsParallel or InSeries.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes
{
    public enum RoutePointArrangeMode
    {
        AllPointsParallel,
        AllPointsSerial,
        AllPointsCustom        
    }

    public enum RoutePointsRelationDirectionEnum 
    { 
        InSeries, 
        Parallel 
    }
}
