/*
 * Publishes the module's server sessions as LDAP entries, each named by a DN built from ServerName
 * and ServerUID. FindJalmeZoServerSessionByDN parses a DN, classifies how it matches a session and
 * finds that session. GetJalmeZoServerSessionDN builds the reverse mapping and returns null once a
 * session is disposed. Search answers the root DSE and the session entries itself. Anything below
 * a session is handed to the next linked entry through Searcher.LinkedSearch, with the found
 * session passed as customParameter.
 */
using System;
using System.Collections.Specialized;
using System.Text;

using Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol;
using Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol.Asn1;

using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Formatters;

namespace Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Server.DataStorage
{
	using FD = Dravodor.JalmeZo.ApplicationServer;
	internal class JalmeZoServerSessionsEntry : IEntry
	{
		#region Constants

		/// <summary>
		/// These names serve both as DN keys and as the attribute names of the transmitted session
		/// entries.
		/// </summary>
		private const string ServerUIDAttributeName = "ServerUID";
		private const string ServerNameAttributeName = "ServerName";

		#endregion

		#region Fields

		private ExternalModule _JalmeZoExternalModule;

		#endregion

		#region Construction

		public JalmeZoServerSessionsEntry(
			ExternalModule jalmeZoExternalModule)
		{
			_JalmeZoExternalModule = jalmeZoExternalModule;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Builds "ServerName=&lt;name&gt;,ServerUID=&lt;uid&gt;" and leaves out the name part when
		/// the name is null or empty; for example, name "A" and uid "U" give
		/// "ServerName=A,ServerUID=U". On ObjectDisposedException it returns null, and serverName
		/// may already be set while serverUID stays null.
		/// </summary>
		public string GetJalmeZoServerSessionDN(
			ServerSession jalmeZoServerSession,
			out string serverUID,
			out string serverName)
		{
			StringBuilder result = new StringBuilder();
			const string err = null;
			serverName = null;
			serverUID = err;
			try
			{
				serverName = jalmeZoServerSession.ServerName;
				if (!string.IsNullOrEmpty(serverName))
				{
					result.
						Append(ServerNameAttributeName).
						Append('=').
						Append(serverName).
						Append(',');
				}
				serverUID = DCEUUID.ToString(jalmeZoServerSession.ServerUID);
				result.
					Append(ServerUIDAttributeName).
					Append('=').
					Append(serverUID);
			}
			catch (ObjectDisposedException)
			{
				return err;
			}
			return result.ToString();
		}

		public string GetJalmeZoServerSessionDN(
			ServerSession jalmeZoServerSession)
		{
			string serverUID;
			string serverName;
			return GetJalmeZoServerSessionDN(jalmeZoServerSession, out serverUID, out serverName);
		}

		/// <summary>
		/// Gets DN and session.
		/// </summary>
		/// <param name="dn">Distinguished name.</param>
		/// <param name="jalmeZoServerSession">Session.</param>
		/// <returns>Search depth in DN.</returns>
		public DNMatch FindJalmeZoServerSessionByDN(
			string dn,
			out ServerSession jalmeZoServerSession)
		{
			// The out session stays null on every path that finds no session.
			jalmeZoServerSession = null;				
			NameValueCollection dnValues = LDAPDN.Parse(dn);
			string[] allKeys = dnValues.AllKeys;

			// Only the first two keys of the parsed collection are checked; when neither is
			// ServerName or ServerUID, the DN is not a session DN and None is returned.
			const int checkedKeysCount = 2;
			int keysCount = Math.Min(checkedKeysCount, allKeys.Length);
			int keyIndex = 0;
			for (; keyIndex < keysCount; keyIndex++)
			{
				const StringComparison comparisonType = StringComparison.InvariantCultureIgnoreCase;
				string name = allKeys[keyIndex];
				if (name.Equals(ServerNameAttributeName, comparisonType) || name.Equals(ServerUIDAttributeName, comparisonType))
					break;
			}
			if (keyIndex == keysCount)
				return DNMatch.None;

			string serverName = dnValues[ServerNameAttributeName];
			string serverUID = dnValues[ServerUIDAttributeName];
			int valuesCount = 0;
			if (serverUID != null)
				valuesCount++;
			if (serverName != null)
				valuesCount++;

			// Strict when the DN holds nothing but session attributes; Inner when it has extra
			// components. For example, "ServerName=A,ServerUID=U" gives 2 values and Count 2, so
			// Strict; an added third key gives Inner.
			DNMatch result = valuesCount != dnValues.Count ? DNMatch.Inner : DNMatch.Strict;
				
			// ServerUID takes precedence over the name. The match kind is returned as computed,
			// and the out session is whatever GetServerSession yields.
			if (serverUID != null)
			{
				jalmeZoServerSession = _JalmeZoExternalModule.GetServerSession(FD.Converters.DCEUUID.FromString(serverUID));
				return result;
			}
			else
			{
				// Without a UID, sessions are scanned by exact, case-sensitive name, and disposed
				// sessions are skipped. The first session with that name wins.
				ServerSession[] serverSessions = _JalmeZoExternalModule.GetServerSessions();
				for (int i = 0; i < serverSessions.Length; i++)
				{
					ServerSession session = serverSessions[i];
					try
					{
						if (session.ServerName == serverName)
						{
							jalmeZoServerSession = session;
							return result;
						}
					}
					catch (ObjectDisposedException) { }
				}

				// SameLevel here means no session carries that name; the out session stays null.
				return DNMatch.SameLevel;
			}
		}

		/// <summary>
		/// Returns false without transmitting when the session has been disposed, because its DN
		/// then comes back null.
		/// </summary>
		bool _TransmitSearchResponseForJalmeZoServerSession(
			IResponseTransmitter responseTransmitter,
			ServerSession jalmeZoServerSession)
		{
			string serverUID, serverName;
			string dn =
				GetJalmeZoServerSessionDN(jalmeZoServerSession, out serverUID, out serverName);
			if (dn == null)
				return false;

			AttributeList attributes = new AttributeList(2);
			attributes.
				Add(
					new AttributeDescriptionAndValues(
						new AttributeDescription(ServerUIDAttributeName),
						new SetOf(
							new AttributeValue(serverUID))));
			attributes.
				Add(
					new AttributeDescriptionAndValues(
						new AttributeDescription(ServerNameAttributeName),
						new SetOf(
							new AttributeValue(serverName))));

			responseTransmitter.
				TransmitResponse(new SearchResultEntry((LDAPDN)dn, attributes));
			return true;
		}

		/// <summary>
		/// The root DSE is sent as an entry with an empty DN whose only attribute is
		/// objectClass=top.
		/// </summary>
		void _TransmitSearchResponseForRootDSE(
			IResponseTransmitter responseTransmitter)
		{
			AttributeList attributes = new AttributeList(
				new AttributeDescriptionAndValues(
					new AttributeDescription("objectClass"),
					new SetOf(
						new AttributeValue("top"))));
			responseTransmitter.
				TransmitResponse(new SearchResultEntry((LDAPDN)string.Empty, attributes));
		}

		#endregion

		#region IEntry Members

		public void Search(
			SearchRequest searchRequest,
			IResponseTransmitter responseTransmitter,
			string searchDN,
			int scope,
			IEntry[] linkedDSEs,
			object customParameter)
		{
			// Base and subtree scopes both include the entry at searchDN itself. Base requests for
			// a DN inside a session are delegated here, because the descendant block below is
			// skipped for base scope.
			if (scope == SearchRequest.BaseObject || scope == SearchRequest.WholeSubtree)
			{
				if (searchDN == string.Empty)
					_TransmitSearchResponseForRootDSE(responseTransmitter);
				else
				{
					ServerSession jalmeZoServerSession;
					DNMatch match = FindJalmeZoServerSessionByDN(searchDN, out jalmeZoServerSession);
					if (match == DNMatch.Strict)
						_TransmitSearchResponseForJalmeZoServerSession(responseTransmitter, jalmeZoServerSession);
					else if (match == DNMatch.Inner && scope == SearchRequest.BaseObject)
						Searcher.LinkedSearch(searchRequest, responseTransmitter, searchDN, scope, linkedDSEs, jalmeZoServerSession);
				}
			}
			// Single-level and subtree scopes then visit the children. For a subtree at a Strict
			// DN, the session entry has already been sent above, and its descendants are delegated
			// here.
			if (scope != SearchRequest.BaseObject)
			{
				int realScope = scope;
				// Single level is rewritten to base so each child entry is returned without
				// recursing further; realScope keeps the requested scope for the Inner case.
				if (scope == SearchRequest.SingleLevel)
					scope = SearchRequest.BaseObject;
				if (searchDN == string.Empty)
				{
					// At the root, the method recurses once for each live session, using that
					// session's DN; disposed sessions give a null DN and are skipped.
					foreach (ServerSession session in _JalmeZoExternalModule.GetServerSessions())
					{
						string relativeDN = GetJalmeZoServerSessionDN(session);
						if (relativeDN != null)
							Search(searchRequest, responseTransmitter, LDAPDN.Combine(searchDN, relativeDN), scope, linkedDSEs, customParameter);
					}
				}
				else
				{
					ServerSession session;
					DNMatch match = FindJalmeZoServerSessionByDN(searchDN, out session);
					// An Inner DN is delegated with the original scope and a Strict DN with the
					// adjusted one; a single-level search at a session DN therefore reaches the
					// linked entry as a base search.
					if (match == DNMatch.Inner || match == DNMatch.Strict)
						Searcher.LinkedSearch(searchRequest, responseTransmitter, searchDN, match == DNMatch.Inner ? realScope : scope, linkedDSEs, session);
				}
			}
		}
		#endregion
	}
}
