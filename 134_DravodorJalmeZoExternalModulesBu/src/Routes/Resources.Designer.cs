namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes
{
    using System;

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        internal Resources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string CannotDeleteActiveOrFinishedPoints
        {
            get
            {
                return ResourceManager.GetString("CannotDeleteActiveOrFinishedPoints", resourceCulture);
            }
        }

        internal static string CannotStartRouteWithClosedPoint
        {
            get
            {
                return ResourceManager.GetString("CannotStartRouteWithClosedPoint", resourceCulture);
            }
        }

        internal static string CantStartRoutePreviousRouteNotFinished
        {
            get
            {
                return ResourceManager.GetString("CantStartRoutePreviousRouteNotFinished", resourceCulture);
            }
        }

        internal static string CategoryRouteDoesNotExistErrorText
        {
            get
            {
                return ResourceManager.GetString("CategoryRouteDoesNotExistErrorText", resourceCulture);
            }
        }

        internal static string CategoryRoutePointDoesNotExistErrorText
        {
            get
            {
                return ResourceManager.GetString("CategoryRoutePointDoesNotExistErrorText", resourceCulture);
            }
        }

        internal static string ControllerStart
        {
            get
            {
                return ResourceManager.GetString("ControllerStart", resourceCulture);
            }
        }

        internal static string ControllerStartSucceeded
        {
            get
            {
                return ResourceManager.GetString("ControllerStartSucceeded", resourceCulture);
            }
        }

        internal static string DepartmentHasNoHeadUser
        {
            get
            {
                return ResourceManager.GetString("DepartmentHasNoHeadUser", resourceCulture);
            }
        }

        internal static string ErrorAddingRouteToDoc
        {
            get
            {
                return ResourceManager.GetString("ErrorAddingRouteToDoc", resourceCulture);
            }
        }

        internal static string ErrorClosingObject
        {
            get
            {
                return ResourceManager.GetString("ErrorClosingObject", resourceCulture);
            }
        }

        internal static string ErrorHandlingEvent
        {
            get
            {
                return ResourceManager.GetString("ErrorHandlingEvent", resourceCulture);
            }
        }

        internal static string ExistRouteTemplateText
        {
            get
            {
                return ResourceManager.GetString("ExistRouteTemplateText", resourceCulture);
            }
        }

        internal static string FailedDeletePoint
        {
            get
            {
                return ResourceManager.GetString("FailedDeletePoint", resourceCulture);
            }
        }

        internal static string InvalidTemplateFormatErrorText
        {
            get
            {
                return ResourceManager.GetString("InvalidTemplateFormatErrorText", resourceCulture);
            }
        }

        internal static string LinkToDepartmentNotFoundInDepartmentHeadRecord
        {
            get
            {
                return ResourceManager.GetString("LinkToDepartmentNotFoundInDepartmentHeadRecord", resourceCulture);
            }
        }

        internal static string LonelyPointFound
        {
            get
            {
                return ResourceManager.GetString("LonelyPointFound", resourceCulture);
            }
        }

        internal static string MoreThanOneRouteHasLinksToThisPoint
        {
            get
            {
                return ResourceManager.GetString("MoreThanOneRouteHasLinksToThisPoint", resourceCulture);
            }
        }

        internal static string NoName
        {
            get
            {
                return ResourceManager.GetString("NoName", resourceCulture);
            }
        }

        internal static string NoneOfTheObjectsCanBeProcessed
        {
            get
            {
                return ResourceManager.GetString("NoneOfTheObjectsCanBeProcessed", resourceCulture);
            }
        }

        internal static string NoPoints
        {
            get
            {
                return ResourceManager.GetString("NoPoints", resourceCulture);
            }
        }

        internal static string NoRightsToRemoveRoute
        {
            get
            {
                return ResourceManager.GetString("NoRightsToRemoveRoute", resourceCulture);
            }
        }

        internal static string NotAllowedByLicense
        {
            get
            {
                return ResourceManager.GetString("NotAllowedByLicense", resourceCulture);
            }
        }

        internal static string ObjectIsNotARoute
        {
            get
            {
                return ResourceManager.GetString("ObjectIsNotARoute", resourceCulture);
            }
        }

        internal static string ObjectNotExists
        {
            get
            {
                return ResourceManager.GetString("ObjectNotExists", resourceCulture);
            }
        }

        internal static string PointDoesNotBelongToQueriedRoute
        {
            get
            {
                return ResourceManager.GetString("PointDoesNotBelongToQueriedRoute", resourceCulture);
            }
        }

        internal static string PointHasNotBeenLinkedByAnyOfTheQueriedRoutesButThePointLinksIt
        {
            get
            {
                return ResourceManager.GetString("PointHasNotBeenLinkedByAnyOfTheQueriedRoutesButThePointLinksIt", resourceCulture);
            }
        }

        internal static string PointsAreBelongToDifferentRoutes
        {
            get
            {
                return ResourceManager.GetString("PointsAreBelongToDifferentRoutes", resourceCulture);
            }
        }

        internal static string PointWasCloseButNotAllChildPointsAreClosed
        {
            get
            {
                return ResourceManager.GetString("PointWasCloseButNotAllChildPointsAreClosed", resourceCulture);
            }
        }

        internal static string RouteHasBeenAlreadyStartedOrNoPointsFound
        {
            get
            {
                return ResourceManager.GetString("RouteHasBeenAlreadyStartedOrNoPointsFound", resourceCulture);
            }
        }

        internal static string RouteHasNoAuthor
        {
            get
            {
                return ResourceManager.GetString("RouteHasNoAuthor", resourceCulture);
            }
        }

        internal static string RouteIsNotStarted
        {
            get
            {
                return ResourceManager.GetString("RouteIsNotStarted", resourceCulture);
            }
        }

        internal static string RoutePointAuthorIsInvalid
        {
            get
            {
                return ResourceManager.GetString("RoutePointAuthorIsInvalid", resourceCulture);
            }
        }

        internal static string RoutePointExecutorIsInvalid
        {
            get
            {
                return ResourceManager.GetString("RoutePointExecutorIsInvalid", resourceCulture);
            }
        }

        internal static string RoutePointLinksToOtherRoutePoint
        {
            get
            {
                return ResourceManager.GetString("RoutePointLinksToOtherRoutePoint", resourceCulture);
            }
        }

        internal static string TemplateOIDIsNotATemplate
        {
            get
            {
                return ResourceManager.GetString("TemplateOIDIsNotATemplate", resourceCulture);
            }
        }

        internal static string TimeoutException
        {
            get
            {
                return ResourceManager.GetString("TimeoutException", resourceCulture);
            }
        }
    }
}
