namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.GridHelpers
{
    using System.Drawing;
    using DS;
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;

    /// <summary>
    /// Предоставляет способы определения цвета состояния информационного маршрута. 
    /// </summary>
    public static class RoutesStateCalculator
    {
        /// <summary>
        /// Both arrays are indexed by the integer value of RouteState and must keep the same length
        /// and order as that enum; an out-of-range value throws IndexOutOfRangeException.
        /// </summary>
        internal static Color[] RoutesStatesColors = new Color[] { SystemColors.Window, Color.LightYellow,
            SystemColors.Window, Color.LightCyan };

        internal static string[] RoutesStatesStrings = new string[]
        {
            string.Empty, Resource.RouteRouteStateNotStarted, Resource.RouteRouteStateExecuting,
            Resource.RouteRouteStateClosed,
        };
        
        /// <summary>
        /// Возвращает цвет состояния информационного маршрута.
        /// </summary>
        /// <param name="routeState">Состояния информационного маршрута.</param>
        /// <returns>Цвет состояния информационного маршрута.</returns>
        public static Color GetRouteStateColor(RouteState routeState)
        {
            return RoutesStatesColors[(int)routeState];
        }

        /// <summary>
        /// Возвращает строковое представление состояния информационного маршрута.
        /// </summary>
        /// <param name="routeState">Состояния информационного маршрута.</param>
        /// <returns>Строковое представление состояния информационного маршрута.</returns>
        public static string GetRouteStateString(RouteState routeState)
        {
            return RoutesStatesStrings[(int)routeState];
        }
    }

    internal static class SchemaEDMS
    {
        public static readonly TPropertyTag TagExamineDate = PropertyTag.FromUInt32(0x50A40040);
        /// <summary>
        /// Same tag value as EDMS_FIELD_REPORT_DATE in PointProperties.
        /// </summary>
        public static readonly TPropertyTag TagReportDate = PropertyTag.FromUInt32(0x50A50040);
        public static readonly TPropertyTag TagPlanDate = PropertyTag.FromUInt32(0x50A20040);
    }
}
