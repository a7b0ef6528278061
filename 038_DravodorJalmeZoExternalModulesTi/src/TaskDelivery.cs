/*
 * Hooks task delivery in the routing module: before a task is delivered, if its executor category
 * is Recipient or derives from it, mails the executor a ticket link via TaskMailSender while
 * acting as the task's author. The delivery info is returned unchanged on every path, and mail
 * failures are only traced, never thrown to the caller.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ExternalModules.TicketAuthentication.Schema;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;

namespace Dravodor.JalmeZo.ExternalModules.TicketAuthentication
{
	using FD = Dravodor.JalmeZo.ApplicationServer;
    internal class TaskDelivery : ITaskDelivery
    {
        private FD.ISession _Session = null;

        public TaskDelivery(FD.ISession session)
        {
            _Session = session;
        }

        public TaskDeliveryInfo BeforeTaskDelivery(TaskDeliveryInfo info)
        {
            if (info == null)
                return info;

            if(DS.OIDExtensions.IsEmptyOrUnspecified(info.Task.ExecutorCategoryID))
                return info;
			
			if(!_Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(info.Task.ExecutorCategoryID,Recipient.CategoryOID))
				return info;

            try
            {
                // A clone is used so the act-as switch stays off the shared _Session; the original
                // session is passed as the admin session, which TaskMailSender uses to obtain the
                // ticket manager.
                using (FD.ISession session = _Session.Clone())
                {
                    DS.OID saveAuthor = info.Task.AuthorID;

                    session.AccessControlManager.RoleManager.BeginActAs(saveAuthor);
                    try
                    {
                        TaskMailSender taskMailSender = new TaskMailSender(session, _Session, info.Task.TaskID, info.Task.ExecutorID);

                        taskMailSender.Send();
                    }
                    finally
                    {
                        // EndActAs runs in finally so the clone leaves act-as mode even when
                        // sending throws, before the clone is disposed.
                        session.AccessControlManager.RoleManager.EndActAs();
                    }
                }
            }
            catch (Exception exc)
            {
                TraceSources.Main.Instance.TraceError("BeforeTaskDelivery: " + exc.ToString());
            }

            return info;
        }
    }
}
