/*
 * Replaces a route point's placeholder executor with the route's author. ReplaceExecutor returns
 * false and leaves the output null unless the point's executor is the special author-replacer
 * marker. For a marked point it checks the license first. It then produces two properties to apply
 * to the point: the author's OID as executor, and a display name built from the point's category
 * name and the author name.
 */
using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using PMC = Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder;
using PropertyNames = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes
{
    class RoutePointExecutorReplacerRouteAuthor : IRoutePointExecutorReplacer
    {
        /// <summary>
        /// Format for the new display name: the category name, a period and a space, then the
        /// author name. For example, category "Review" and author name "Route owner" give "Review.
        /// Route owner".
        /// </summary>
        public const string POINT_NAME_PATTERN = "{0}. {1}" ;

        IWorkflowsLicensing _Licensing ;

        public RoutePointExecutorReplacerRouteAuthor(IWorkflowsLicensing licensing)
        {
            _Licensing = licensing
                ?? throw new ArgumentNullException("licensing") ;
        }

        #region IRoutePointExecutorReplacer

        public bool ReplaceExecutor(IObjectDataManager obj, IPointsInformation pointsInformation, IRouteContext context, RoutePoint point, out DS.ObjectProperty[] propertiesToApply)
        {
            propertiesToApply = null ;
            if (!point.ExecutorOID.IsEquals(Schema.SpecialExecutor.RouteAuthorReplacer)) { return false ; }

            // On a license without this feature, a marked point fails the whole call with
            // RouteException instead of returning false. The message uses the display name of the
            // marker executor.
            if (!_Licensing.ExecutorAsWorkflowAuthorShortCodeAllowed)
            {
                string pointName = obj.GetObjectDisplayName(point.ExecutorOID) ;
                throw new RouteException(
                    string.Format(
                        Resources.NotAllowedByLicense, 
                        pointName)) ;
            }

            DS.OID author = context.Route.Author ;
            string authorName = pointsInformation.GetRouteAuthor() ;

            string categoryName = pointsInformation.GetCategoryName(point.CategoryOID) ;
            string newPointName = string.Format(POINT_NAME_PATTERN, categoryName, authorName) ;

            propertiesToApply = new DS.ObjectProperty[]
            {
                PMC.Create(author, Schema.RoutePoint.Attributes.Executor.Tag),
                PMC.Create(newPointName, PropertyNames.DisplayName)
            } ;
            return true ;
        }

        #endregion
    }
}
