/*
 * Exposes the objects visible to one user session as LDAP entries. A search maps the DN to an
 * object id, sends that object, and walks its children through the session's object data manager,
 * sending a SearchResultEntry for each object that has attributes. Objects are fetched in batches
 * of at most 100, and the DNs returned for each batch drive the recursion into the next level. The
 * owning server session is held only weakly and must be passed as the custom parameter for a
 * search to run.
 */
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol.Asn1;
using DP=Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol;

namespace Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Server.DataStorage {
	internal class ObjectEntry: IEntry, IDisposable {
		private System.WeakReference _JalmeZoServerSession;			// Owner
		private FD.IUserSession _UserSession;
		private Dravodor.JalmeZo.ApplicationServer.ISession _Session;
		private DS.OID[] _RootOIDs;
		public ObjectEntry(ServerSession jalmeZoServerSession, FD.IUserSession userSession) {
			this._JalmeZoServerSession=new WeakReference(jalmeZoServerSession);
			this._UserSession=userSession;
			// The same user session object is also used through the application-server session
			// interface for DN, attribute and child lookups.
			this._Session=(Dravodor.JalmeZo.ApplicationServer.ISession)userSession;
			// A one-element array holding the default OID, used as the starting point when the DN
			// maps to no object id.
			this._RootOIDs=new DS.OID[1];
			return;
		}
        private void _TransmitSearchResponseForObjects(DP.IResponseTransmitter responseTransmitter, DP.SearchRequest searchRequest, string searchDN, out string[] dns, params DS.OID[] oids) {
			if(oids.Length==0) {dns=new string[0]; return;} // Abort if there are no OIDs
			int index, length, deltaLength;
			DS.OID[] newOIDs;
			string[] newDNs;
			// Batches of at most 100 ids are each handled by a recursive call, and the returned
			// DNs are copied to the same positions; e.g. 250 ids give batches of 100, 100 and 50.
			if(oids.Length>100) { // Max. # of objects in any one batch:
				index=0;
				length=oids.Length;
				dns=new string[length];
				while(length>0) {
					deltaLength=Math.Min(100, length); // deltaLength always equals 100, except for in the last iteration
					newOIDs=new DS.OID[deltaLength];
					Array.Copy(oids, index, newOIDs, 0, deltaLength);	// Copy up to 100 objects
					this._TransmitSearchResponseForObjects(responseTransmitter, searchRequest, searchDN, out newDNs, newOIDs); // Call self
					newDNs.CopyTo(dns, index);
					length-=deltaLength;
					index+=deltaLength;
				}
			} else {
				dns=Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Server.DataStorage.Object.GetDNs(this._Session, searchDN, oids);
				DP.AttributeList[] objectsAttributes=Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Server.DataStorage.Object.GetObjectsAttributes(this._Session, oids);
				// Objects whose attribute list comes back null are not sent, but their DN stays in
				// dns so the caller still recurses into them.
				for(int jj=0; jj<objectsAttributes.Length; jj++) { // Now process resulting objects
					DP.AttributeList attributeList=objectsAttributes[jj];
					if(attributeList!=null) responseTransmitter.TransmitResponse(new DP.SearchResultEntry(dns[jj], attributeList));
				}
			}
		}
		public void Search(DP.SearchRequest searchRequest, DP.IResponseTransmitter responseTransmitter, string searchDN, int scope, IEntry[] linkedDSEs, object customParameter) {
			this._Search(searchRequest, responseTransmitter, searchDN, scope, linkedDSEs, customParameter, false);
		}
		private void _Search(DP.SearchRequest searchRequest, DP.IResponseTransmitter responseTransmitter, string searchDN, int scope, IEntry[] linkedDSEs, object customParameter, bool skipOneObjectTransmission) {
			// Reference comparison with the weakly held owner: searches for other server sessions
			// return nothing. Once the owner is collected, Target is null and only a null
			// customParameter still passes.
			if(customParameter!=this._JalmeZoServerSession.Target) return;
			DS.OID[] oids;
			DS.OID oid;
			if(!DataStorage.Object.GetOIDFromDN(searchDN, out oid))
				oids=_RootOIDs;
			else
				oids=new DS.OID[] {oid};
			// The start object is sent for base and subtree scope, except in recursive calls,
			// where the parent level already sent it among its children.
			if(scope==LDAP.Protocol.Scope.BaseObject || scope==LDAP.Protocol.Scope.WholeSubtree) {
				if(!skipOneObjectTransmission) {
					string[] dns;
					this._TransmitSearchResponseForObjects(responseTransmitter, searchRequest, searchDN, out dns, oids);
				}
			}
			if(scope!=LDAP.Protocol.Scope.BaseObject) {
				if(scope==LDAP.Protocol.Scope.SingleLevel) scope=LDAP.Protocol.Scope.BaseObject; // Because we retrieve the children level now and want to stop at next level
				// Children of the start object are sent, then each child is searched with skip
				// set. For single level the scope is now base, so those calls send nothing and do
				// not descend; subtree scope recurses to every depth.
				DS.OID[] children=this._Session.ObjectDataManager.GetChildren(oids, null, new DS.TableRestriction(), true, false);
				string[] newDNs;
				this._TransmitSearchResponseForObjects(responseTransmitter, searchRequest, searchDN, out newDNs, children); // Subordinates are children
				for(int j=0; j<newDNs.Length; j++) _Search(searchRequest, responseTransmitter, newDNs[j], scope, linkedDSEs, customParameter, true); 
			}
        }
		/// <summary>
		/// Destroy failures are swallowed, including the null session on a repeated call, so
		/// Dispose can run more than once without throwing.
		/// </summary>
		public void Dispose() {
			try {
				((FD.XInterface)this._UserSession).Destroy();
				} catch {}
			this._Session=null;
			this._UserSession=null;
			this._JalmeZoServerSession=null;
			return;
		}
	}
}
