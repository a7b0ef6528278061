/*
 * Describes one user to the transport: its id, display name and address descriptions. It uses the
 * session it was given or, when that is null, opens a session for the user through the factory on
 * first use; it disposes only a session it opened itself. The name is read once, under a lock,
 * while address descriptions are read from the store again on every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Transport;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Spooling
{
	class TransportUserIdentity: Dravodor.JalmeZo.ApplicationServer.Implementation.XInterface, IUserIdentity
	{	
		public TransportUserIdentity(Dravodor.JalmeZo.ApplicationServer.ISession session, Dravodor.JalmeZo.ApplicationServer.ISessionFactory sessionFactory, DS.OID userOID)
		{
			_SessionFactory = sessionFactory;
			_Session = session;
			_UserOID = userOID;
		}
		DS.OID _UserOID;
		/// <summary>
		/// True only when the Session getter opened the session, which tells Dispose that this
		/// object owns it.
		/// </summary>
		bool _DisposeSession;

		Dravodor.JalmeZo.ApplicationServer.ISessionFactory _SessionFactory;
		Dravodor.JalmeZo.ApplicationServer.ISession _Session;

		string _Name;
		bool _DataCollected;

		public DS.OID Id { get { return _UserOID; } }
		Dravodor.JalmeZo.ApplicationServer.ISession Session
		{
			get
			{
				if (_Session == null)
				{
					_DisposeSession = true;
					// Do not open self-owned transaction.
					_Session = _SessionFactory.CreateSession(_UserOID, true, true);
				}
				return _Session;
			}
		}

		#region IUserIdentity Members
		
		public AddressDescription[] AddressDescriptions
		{
			get
			{
				var objectAtts = DAL.GetObjectAddresses(Session.ObjectDataManager, Id);
				return DAL.GetAddressDescriptions(Session, objectAtts);
			}
		}

		/// <summary>
		/// Keeps only descriptions whose Type equals addressType under ordinal string comparison,
		/// re-reading all addresses on each call.
		/// </summary>
		public AddressDescription[] GetAddressDescriptions(string addressType)
		{
			AddressDescription[] allAddr = AddressDescriptions;
			List<AddressDescription> selectedDescriptions = new List<AddressDescription>();
			foreach (AddressDescription ad in allAddr)
				if (ad.Type == addressType)
					selectedDescriptions.Add(ad);
			return selectedDescriptions.ToArray();
		}
		/// <summary>
		/// Synchronized, so concurrent Name reads load the display name once; if the value is not a
		/// ptString8 string, _Name stays null and is not retried.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		void _EnsureDataCollected()
		{
			if (_DataCollected)
				return;
				_GetString(Session.ObjectDataManager.GetProperties(Id, new DS.TPropertyTag[] { PropertyTags.DisplayName })[0]
					, ref _Name);
				_DataCollected = true;
		}
		private static void _GetString(DS.ObjectProperty p, ref string s)
		{
			if (p.Value.Discriminator == DS.ptString8.ConstVal)
				s = p.Value.GetstrVal();
		}
		public string Name
		{
			get
			{
				_EnsureDataCollected();
				return _Name;
			}
		}

		/// <summary>
		/// Returns the first stored address, or null when the user has none.
		/// </summary>
		public AddressDescription DefaultAddressDescription
		{
			get
			{
				AddressDescription[] descriptions = AddressDescriptions;
				if (descriptions.Length < 1)
					return null;
				return descriptions[0];
			}
		}

		public AddressDescription GetDefaultAddressDescription(string addressType)
		{
			AddressDescription[] descriptions = GetAddressDescriptions(addressType);
			if (descriptions.Length < 1)
				return null;
			return descriptions[0];
		}
		#endregion
		/// <summary>
		/// A session passed to the constructor is left open; only one opened by the Session getter
		/// is disposed, under the object's lock.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && _DisposeSession)
			{
				lock (this)
					TemplateLibrary.Disposable.TryDisposeAndClear(ref _Session);
			}
			base.Dispose(disposing);
		}
	}
}
