/*
 * Issues access tickets for an e-mail address and builds the connection string a mail recipient
 * uses to open the server with them. CreateTicket reads the server host and port from the module
 * dictionary object and finds or creates the Ticket for the address. It adds an access record
 * whose password becomes the pass key, then compiles URL, login, password and the Ticket algorithm
 * name into TicketInfo.URL, all inside one transaction.
 */
using System;

using Dravodor.JalmeZo.ApplicationServer.Implementation;
using System.Collections.Specialized;
using Dravodor.JalmeZo.ApplicationServer.Connection;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ExternalModules.TicketAuthentication.Authentication;
using Dravodor.JalmeZo.ExternalModules.TicketAuthentication.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.TemplateLibrary;
using static DS.TPropertyTagExtensions;
using Ticket = Dravodor.JalmeZo.ExternalModules.TicketAuthentication.Authentication.Ticket;

namespace Dravodor.JalmeZo.ExternalModules.TicketAuthentication
{
	using FD = Dravodor.JalmeZo.ApplicationServer;
    internal class TicketManager : DisposableMarshalByRefObject, ITicketManager
    {
        private const string CORBA_LOC_PREF = "corbaloc::1.2@";
        private const string ACCESS_ROOT_SUFF = "/AccessRoot";

        private FD.ISession _Session = null;

        public TicketManager(FD.ISession session)
        {
            _Session = session;
        }

        public TicketInfo CreateTicket(string email, DS.OID objectForOpen)
        {
            TicketInfo ticketInfo = new TicketInfo();
            DS.ObjectProperty[] serverAndPort = _Session.ObjectDataManager.GetProperties(Schema.Dictionary.ObjectID, Schema.Dictionary.Attributes.ServerMachineNameAndPort.Tag);
            // Both a null result and a returned tag other than the requested one are treated as an
            // unconfigured server address and stop ticket creation.
            if (serverAndPort == null || !serverAndPort[0].PropertyTag.IsEquals(Schema.Dictionary.Attributes.ServerMachineNameAndPort.Tag))
                throw new System.ApplicationException(Resource.ServerAndPortNotSpecified);

            string instOv = serverAndPort[0].Value.GetstrVal();

            Ticket ticket = new Ticket(_Session, email);

            using (FD.ITransaction transactionInstOv = _Session.TransactionManager.BeginTransactionIfNotExist())
            {
                // A ticket record is created only when the Ticket for this address has no ID yet;
                // an access record is added either way and its returned password becomes the pass
                // key.
                if (DS.OIDExtensions.IsEmptyOrUnspecified(ticket.ID))
                {
                    ticket.Create();
                }

                string password = ticket.CreateAccessRecord();

                ticketInfo.TicketID = ticket.ID;
                ticketInfo.TicketPassKey = password;

                // ticket authentication allow operation under guest account
                ticketInfo.UserForOperation = GuestUser.GuestUserID;

                StringDictionary outlookConnectionInfo = new StringDictionary();

                // construct valid URL
                if (!instOv.StartsWith(CORBA_LOC_PREF, StringComparison.CurrentCultureIgnoreCase))
                {
                    instOv = CORBA_LOC_PREF + instOv;
                }
                if (!instOv.EndsWith(ACCESS_ROOT_SUFF, StringComparison.CurrentCultureIgnoreCase))
                {
                    instOv += ACCESS_ROOT_SUFF;
                }
                
                outlookConnectionInfo["URL"] = instOv;
                outlookConnectionInfo["Login"] = email;
                outlookConnectionInfo["Password"] = password;
                outlookConnectionInfo["AuthenticationAlgorithm"] = "Ticket";

                ticketInfo.URL = ConnectionString.Compile(outlookConnectionInfo);

                // A transaction is committed here only when one was returned; with null nothing is
                // committed by this method.
                if (transactionInstOv != null)
                {
                    transactionInstOv.Commit();
                }
            }
            return ticketInfo;
        }
    }
}
