/*
 * Registers ticket-based authentication with the application server: it reports the method name
 * and hands each authentication attempt a new Context bound to the server site.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Authentication;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ExternalModules.TicketAuthentication.Authentication
{
	class Algorithm : MarshalByRefObject, IServerAlgorithm
	{		
		public DSA.AuthMethod AuthMethod
		{
			get { return new DSA.AuthMethod("Ticket", "Ticket"); }
		}

		public DSA.IContext CreateContext(IServerAlgorithmSite serverSite)
		{			
			return new Context(serverSite);
		}		
	}
}
