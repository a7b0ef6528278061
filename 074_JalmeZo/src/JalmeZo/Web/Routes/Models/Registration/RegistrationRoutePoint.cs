/*
 * Route point model for registration. It supplies no task type field settings, labels the agree
 * button with the localized register text, and limits executor choice to the Registers group.
 */
namespace JalmeZo.Web.Routes.Models.Registration
{
    using DS;
    using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.Data.Restriction;
    using JalmeZo.Web.Extenders;
    using JalmeZo.Web.Routes.Models.RoutePoint;
    using JalmeZo.Web.SimpleControls.Model;

    public class RegistrationRoutePoint : BaseRoutePoint
    {
        public override SimpleControlSettings TaskTypeFieldSettings
        {
            get { return null; }
        }

        public override string AgreeButtonCustomText
        {
            get { return Resources.Register; }
        }

        public override SimpleControlSettings ExecutorFieldSettings
        {
            get
            {
                var result = base.ExecutorFieldSettings;
                // The restriction is added only when the base returns reference edit settings; any
                // other settings, or null, pass through unchanged.
                if (result is ObjectReferenceEditControlSettings)
                {
                    var routeSettings = (ObjectReferenceEditControlSettings)result;
                    var restriction = UsersAndGroups.GetUserGroupRestriction(Groups.Registers, this.Model.JalmeZoSession);
                    // The group restriction is turned into a JavaScript string for the client
                    // control.
                    routeSettings.Restriction = restriction.ToJSString();
                }
                return result;
            }
        }
    }
}
