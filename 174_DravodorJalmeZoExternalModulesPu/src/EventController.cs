/*
 * Reacts to server events registered under the name "EventPushNotification". It handles only
 * user-modification events, and for those it discards every stored push token of the modified user
 * through the token helper. That user's devices then receive nothing until they register a token
 * again.
 */
using DS;
using DS.Events;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Events;
using Dravodor.JalmeZo.ExternalModules.EDMS;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema;
using static Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.PushNotifications.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;

namespace Dravodor.JalmeZo.ExternalModules.PushNotifications
{
    public class EventController : EventControllerBase2
    {
        public EventController(ISession session, ITokenHelper tokenHelper) : base(session, "EventPushNotification", TraceSources.Main.Instance)
        {
            _TokenHelper = tokenHelper;
        }

        private ITokenHelper _TokenHelper;

        protected override bool _RaiseOldOnEvent
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Dispatches on the event discriminator; every type other than eUserModified falls through
        /// the switch and is ignored.
        /// </summary>
        protected override void _ProcessEvent(_Event serverEvent)
        {
            switch ((EventTypeEnum)serverEvent.Info.Discriminator)
            {
                case EventTypeEnum.eUserModified:
                    // RemoveAllTokens validates the agent id first, so it throws if the id is not
                    // an existing user or the acting user is neither that user nor an
                    // administrator.
                    _TokenHelper.RemoveAllTokens(serverEvent.Info.GetaUserModified().UserInfo.AgentId);
                    break;
            }
        }
    }

}
