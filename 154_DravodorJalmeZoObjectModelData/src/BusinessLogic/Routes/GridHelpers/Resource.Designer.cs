namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.GridHelpers
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Resources;

    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [DebuggerNonUserCode]
    internal class Resource
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal Resource()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager(
                        "Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.GridHelpers.Resource",
                        typeof(Resource).Assembly);
                }

                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string RoutePointWasChangedByOtherUser
        {
            get { return ResourceManager.GetString("RoutePointWasChangedByOtherUser", resourceCulture); }
        }

        internal static string RouteRouteStateClosed
        {
            get { return ResourceManager.GetString("RouteRouteStateClosed", resourceCulture); }
        }

        internal static string RouteRouteStateExecuting
        {
            get { return ResourceManager.GetString("RouteRouteStateExecuting", resourceCulture); }
        }

        internal static string RouteRouteStateNotStarted
        {
            get { return ResourceManager.GetString("RouteRouteStateNotStarted", resourceCulture); }
        }

        internal static string RouteStateAgree
        {
            get { return ResourceManager.GetString("RouteStateAgree", resourceCulture); }
        }

        internal static string RouteStateCancelled
        {
            get { return ResourceManager.GetString("RouteStateCancelled", resourceCulture); }
        }

        internal static string RouteStateClosed
        {
            get { return ResourceManager.GetString("RouteStateClosed", resourceCulture); }
        }

        internal static string RouteStateExecuted
        {
            get { return ResourceManager.GetString("RouteStateExecuted", resourceCulture); }
        }

        internal static string RouteStateExecuting
        {
            get { return ResourceManager.GetString("RouteStateExecuting", resourceCulture); }
        }

        internal static string RouteStateNotAgree
        {
            get { return ResourceManager.GetString("RouteStateNotAgree", resourceCulture); }
        }

        internal static string RouteStateNotDelivered
        {
            get { return ResourceManager.GetString("RouteStateNotDelivered", resourceCulture); }
        }

        internal static string RouteStateNotExemained
        {
            get { return ResourceManager.GetString("RouteStateNotExemained", resourceCulture); }
        }

        internal static string RouteStateNotExemainedAndTimeOut
        {
            get { return ResourceManager.GetString("RouteStateNotExemainedAndTimeOut", resourceCulture); }
        }

        internal static string RouteStateNotStarted
        {
            get { return ResourceManager.GetString("RouteStateNotStarted", resourceCulture); }
        }

        internal static string RouteStateTakeOff
        {
            get { return ResourceManager.GetString("RouteStateTakeOff", resourceCulture); }
        }

        internal static string RouteStateTimeOut
        {
            get { return ResourceManager.GetString("RouteStateTimeOut", resourceCulture); }
        }
    }
}
