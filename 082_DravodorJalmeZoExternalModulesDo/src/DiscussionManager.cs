/*
 * Hands each caller a facade that binds one user session to the module's shared
 * DiscussionManagerInternal and forwards every call to it. A send passes the whole user session,
 * so the shared manager can check and read with the sender's rights. Subscribing and unsubscribing
 * pass only the user the session currently acts as, and the document's notification hub uses that
 * user to decide who is already listening.
 */
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer;
using DS;
using OID = DS.OID;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ExternalModules.DocumentDiscussion.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;

namespace Dravodor.JalmeZo.ExternalModules.DocumentDiscussion
{
   class DiscussionManager : DisposableMarshalByRefObject, IDiscussionManager
   {
      ISession _UserSession;
      DiscussionManagerInternal _InternalManager;

      public DiscussionManager(DiscussionManagerInternal internalManager, ISession userSession)
      {
         _UserSession = userSession;
         _InternalManager = internalManager;
      }

      #region IDiscussionManager Members

      public void SendDiscussionMessage(DS.OID document, string message, params OID[] recipientUsers)
      {
         _InternalManager.SendDiscussionMessageInternal(_UserSession, document, message, recipientUsers);
      }

      public void SubscribeEvents(OID document, IDiscussionNotificable notificable)
      {
         _InternalManager.SubscribeEvents(document, notificable, _UserSession.AccessControlManager.RoleManager.ActAsUserOID);
      }

      public void UnSubscribeEvents(OID document, IDiscussionNotificable notificable)
      {
         _InternalManager.UnSubscribeEvents(document, notificable, _UserSession.AccessControlManager.RoleManager.ActAsUserOID);
      }
      #endregion IDiscussionManager Members
   }
}
