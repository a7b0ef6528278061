/*
 * Handles one LDAP client's bind, unbind and search requests against the module's server sessions.
 * _BoundDN holds the state: null means not bound, an empty string means anonymous, and any other
 * value is the common name used to log in. A successful named bind opens a user session and wraps
 * it in an ObjectEntry, which searches consult alongside the server sessions entry. Unbind and
 * Dispose release that entry.
 */
using System;
using Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol.Asn1;

namespace Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Server {
    internal class Connection: Protocol.Server.Connection {
        private DataStorage.JalmeZoServerSessionsEntry _JalmeZoServerSessionsDSE;
        private DataStorage.ObjectEntry _JalmeZoDataStorageDSE;	// Jalmezo DSEs
        private string _BoundDN;	// Simple auth. credentials used in BIND
        private string _BaseDN;
        public Connection(ExternalModule jalmeZoExternalModule) {
            this._JalmeZoServerSessionsDSE = new DataStorage.JalmeZoServerSessionsEntry(jalmeZoExternalModule);
        }
        /// <summary>
        /// Only an empty string counts as anonymous; null means unbound, which _EnsureIsBound
        /// rejects.
        /// </summary>
        private bool _Anonymous {
            get {return this._BoundDN==String.Empty;}
        }
        private void _EnsureIsBound() {
            if(this._BoundDN==null) throw new InvalidOperationException("Not bound.");
        }
        public override Protocol.BindResponse Bind(Protocol.BindRequest bindRequest, Protocol.Controls controls) {
			// Simple authentication
			if(bindRequest.Authentication.Value.Identifier.Tag!=0) return new Protocol.BindResponse((Enumerated)7); // authMethodNotSupported
			string username=(OctetString)bindRequest.Name;
			// The base DN is stored before the anonymous check, so anonymous binds keep it too.
			this._BaseDN=(OctetString)bindRequest.DN;
            // An empty name binds anonymously and succeeds without any password check.
            if (username == String.Empty) {
				this._BoundDN=String.Empty;
				return new Protocol.BindResponse((Enumerated)0);
            }
			string password=(OctetString)bindRequest.Authentication.Value;
            ServerSession jalmeZoServerSession;
			// The name must lie inside a server session's DN (an Inner match); its CN value then
			// becomes the user name passed to Login.
			if(this._JalmeZoServerSessionsDSE.FindJalmeZoServerSessionByDN(username, out jalmeZoServerSession)==DataStorage.DNMatch.Inner) { // username validated
				if((username=Protocol.LDAPDN.Parse(username)["CN"])!=null) {
					FD.IUserSession jalmeZoUserSession;
					try {
						jalmeZoUserSession=jalmeZoServerSession.Login(username, password);
					} catch(System.Exception exception) {
						// A login failure reports invalidCredentials and returns the exception
						// message as the diagnostic text.
						return new Protocol.BindResponse((Enumerated)49, string.Empty, exception.Message, null, null);
					}
					// Releases the user session of any earlier bind before replacing it.
					if(this._JalmeZoDataStorageDSE!=null) this._JalmeZoDataStorageDSE.Dispose();
					this._JalmeZoDataStorageDSE=new DataStorage.ObjectEntry(jalmeZoServerSession, jalmeZoUserSession);
					this._BoundDN=username;	// Automatically confirms authentication
					return new Protocol.BindResponse((Enumerated)0);
				}
			}
			// A failed bind leaves _BoundDN and any earlier user session as they were, though
			// _BaseDN has already been replaced.
			return new Protocol.BindResponse((Enumerated)49); // invalidCredentials
		}
        public override void Unbind(Protocol.UnbindRequest bindRequest, Protocol.Controls controls) {
			this._EnsureIsBound();
			this._BoundDN=null;
			this._BaseDN=null;
			if(this._JalmeZoDataStorageDSE!=null) {
				this._JalmeZoDataStorageDSE.Dispose();
				this._JalmeZoDataStorageDSE=null;
			}
		}
        public override void Search(Protocol.SearchRequest searchRequest, Protocol.IResponseTransmitter responseTransmitter, Protocol.Controls controls) {
			this._EnsureIsBound();
			DataStorage.IEntry[] linkedDSEs;
			// Anonymous searches get no linked entries; bound searches link the user's ObjectEntry
			// into the search.
			if(this._Anonymous)
				linkedDSEs=null;
			else
				linkedDSEs=new DataStorage.IEntry[] {this._JalmeZoDataStorageDSE};
			DataStorage.Searcher.Search(this._JalmeZoServerSessionsDSE, searchRequest, responseTransmitter, linkedDSEs, null);
			// Success is reported after all entries are sent; an exception from the search
			// propagates instead.
			responseTransmitter.TransmitResponse(new Protocol.SearchResultDone((Enumerated)0, string.Empty, string.Empty, null)); // Operation succeeded (Do not pass on a null reference as a response message!!)
		}
        /// <summary>
        /// Base disposal runs first; the user session entry is released only on explicit disposal.
        /// </summary>
        protected override void Dispose(bool disposing) {
            base.Dispose(disposing);
			if(disposing) {
				this._JalmeZoServerSessionsDSE=null;
				if(this._JalmeZoDataStorageDSE!=null) {
					this._JalmeZoDataStorageDSE.Dispose();
					this._JalmeZoDataStorageDSE=null;
				}
			}
		}
 	}
}
