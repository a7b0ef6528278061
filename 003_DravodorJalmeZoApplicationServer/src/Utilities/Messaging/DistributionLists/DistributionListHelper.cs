/*
 * Turns distribution lists into the member addresses they contain. Load reads one list object's
 * member properties and fills a member list with address descriptions. Member OIDs come from
 * either wrapped entry IDs or a plain OID list, and names and addresses come from one-off entry
 * IDs or, when there are none, from a contact address lookup. Expand walks a recipient array,
 * replaces every MAPIPDL recipient with its members, and recurses into nested lists. It shares one
 * set of already-expanded list OIDs through the whole walk, so that each list is expanded at most
 * once and cycles end.
 */
namespace Dravodor.JalmeZo.ApplicationServer.Utilities.Messaging.DistributionLists
{
	using System.Collections.Generic;
	using OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
	using OIDEqualityComparer = Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer;
	using PropertyTag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag;
	using Messaging = Dravodor.JalmeZo.ApplicationServer.Messaging;
	using Helpers = Dravodor.JalmeZo.ApplicationServer.Utilities.Messaging.Contacts;
	using EntryIDs = Dravodor.JalmeZo.ApplicationServer.Utilities.Messaging.EntryIDs;

	public class DistributionListHelper
	{
		#region Constructor
		public DistributionListHelper(ISession session)
		{
			_Session = session;
		}

		#endregion


		private readonly ISession       _Session;
		/// <summary>
		/// Named-property tags for the list's members, one-off members and name. They are resolved
		/// lazily by Tags and cached per instance.
		/// </summary>
		private DS.TPropertyTag[]       _Tags;


		#region Public properties and methods
		public ISession Session
		{
			get
			{
				return _Session;
			}
		}


		/// <exception cref="Dravodor.JalmeZo.ApplicationServer.Exceptions.ApplicationServerException"></exception>
		/// <exception cref="System.Reflection.TargetInvocationException"></exception>
		/// <exception cref="System.ObjectDisposedException">Session has been authorized</exception>
		/// <exception cref="System.InvalidOperationException">One of the properties of the current property accessor (<see cref="P:Dravodor.JalmeZo.ApplicationServer.Messaging.Client.PropertyAccessor.DataManager"/> or <see cref="P:Dravodor.JalmeZo.ApplicationServer.Messaging.Client.PropertyAccessor.AddressBookManager"/>) is not set.</exception>
		public void Load(DS.OID distributionList)
		{
			// The result is indexed by request order: 0 is the member entry IDs, 1 is the
			// mailing-address OIDs, 2 is the one-off entry IDs and 3 is the list name.
			var properties = this.Session.ObjectDataManager.GetProperties(
				distributionList, new[] { this.Tags[0], Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.DistributionList.Attributes.MailingAddresses.Tag, this.Tags[1], this.Tags[2] });

			List<DS.OID> oids = null;
			// An error value means the property is absent. The entry-ID member property takes
			// precedence, and the OID list is used only when it is missing.
			if(properties[0].Value.Discriminator != DS.ptError.ConstVal)
			{
				foreach(var item in properties[0].Value.GetMVbinVal())
				{
					// Each value is unwrapped twice. The outer wrapped entry ID is parsed first,
					// and everything after its type byte is parsed as a private entry ID whose
					// ObjectOID is the member.
					var entryID = EntryIDs.EntryIDPrivateEntryID.FromByteArray(EntryIDs.EntryIDWrapped.FromByteArray(item).WrappedValue);
					if(oids == null)
						oids = new List<DS.OID>();
					oids.Add(entryID.ObjectInfo.ObjectOID);
				}
			}
			else if(properties[1].Value.Discriminator != DS.ptError.ConstVal)
			{
				oids = new List<DS.OID>();
				oids.AddRange(properties[1].Value.GetMVoidVal());
			}


			List<EntryIDs.EntryIDOneOff> entries = new List<EntryIDs.EntryIDOneOff>();
			// One-off entries are parsed whether or not any OIDs were found. Each buffer must hold
			// a complete one-off entry ID.
			if(properties[2].Value.Discriminator != DS.ptError.ConstVal)
			{
				var oneOffs = properties[2].Value.GetMVbinVal();
				for(int i = 0; i < oneOffs.Length; ++i)
					entries.Add(EntryIDs.EntryIDOneOff.FromByteArray(oneOffs[i]));
			}


			// Without member OIDs nothing is added, even if one-off entries exist.
			if(oids == null)
				return;

			if(entries.Count > 0)
			{
				// due to MAPIPDL copy and paste operation in outlook, 
				// some entry ID arrays can contain more entries than there are one off entries.
				// so fiels can missing

				bool oidsAreValid = (entries.Count == oids.Count);
				// OIDs are paired by index only when the counts match. For example, 3 one-offs and
				// 5 OIDs give 3 members, all with OID.Unspecified, while 3 and 3 give each member
				// its OID at the same index.
				for(int i = 0; i < entries.Count; ++i)
				{
					if(oidsAreValid)
						this._Members.Add(new Messaging.AddressDescription2(entries[i].Address, entries[i].AddressType, entries[i].DisplayName, oids[i]));
					else
						this._Members.Add(new Messaging.AddressDescription2(entries[i].Address, entries[i].AddressType, entries[i].DisplayName, OID.Unspecified));
				}
			}
			else
			{
				// With no one-offs, the address data is looked up from the member objects
				// themselves, taking the first address for each OID in order.
				Helpers.MailAddressesHelper mah = new Helpers.MailAddressesHelper(this.Session);
				mah.Load(oids.ToArray());
				for(int i = 0; i < oids.Count; ++i)
					this._Members.Add(mah.GetFirstAddress(i));
			}
		}

		/// <summary>
		/// Load only appends, so loading twice on the same instance gives duplicate members.
		/// Members returns a new array on each read.
		/// </summary>
		private readonly List<Messaging.AddressDescription2> _Members = new List<Messaging.AddressDescription2>();
		public Messaging.AddressDescription2[] Members
		{
			get
			{
				return this._Members.ToArray();
			}
		}


		/// <exception cref="System.ObjectDisposedException">Client object has been authorized</exception>
		/// <exception cref="Dravodor.JalmeZo.ApplicationServer.Exceptions.DispatchException"></exception>
		private DS.TPropertyTag[] Tags
		{
			get
			{
				if(this._Tags == null)
				{
					// Resolved with MAPI_CREATE on first access. The types come from the
					// DistributionList schema and are set by position, matching the order of the
					// names.
					this._Tags = this.Session.MessagingManager.MAPIMessaging.GetIDsFromNames(
						Messaging.GetIDsFromNamesFlags.MAPI_CREATE,
						new[] {
							Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.DistributionList.NamedProperties.PidLidDistributionListMembers.MAPIName,
							Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.DistributionList.NamedProperties.PidLidDistributionListOneOffMembers.MAPIName,
							Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.DistributionList.NamedProperties.PidLidDistributionListName.MAPIName,
						});
					this._Tags[0].Type = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.DistributionList.NamedProperties.PidLidDistributionListMembers.Type;
					this._Tags[1].Type = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.DistributionList.NamedProperties.PidLidDistributionListOneOffMembers.Type;
					this._Tags[2].Type = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.DistributionList.NamedProperties.PidLidDistributionListName.Type;
				}

				return this._Tags;
			}
		}


		/// <summary>
		/// Returns the input with every distribution list replaced by its non-list members. Null or
		/// empty input gives an empty array.
		/// </summary>
		public static Messaging.AddressDescription2[] Expand(ISession session, Messaging.AddressDescription2[] address)
		{
			return _ExpandInternal(session, address, new HashSet<DS.OID>(OIDEqualityComparer.Instance));
		}

		private static Messaging.AddressDescription2[] _ExpandInternal(ISession session, Messaging.AddressDescription2[] address, HashSet<DS.OID> ignoredOIDs)
		{
			if(address == null || address.Length == 0)
				return new Messaging.AddressDescription2[0];

			List<Dravodor.JalmeZo.ApplicationServer.Messaging.AddressDescription2> plain = new List<Messaging.AddressDescription2>();
			List<Dravodor.JalmeZo.ApplicationServer.Messaging.AddressDescription2> dl = new List<Messaging.AddressDescription2>();
			foreach(var addr in address)
			{
				// The ignored set holds list OIDs only, but plain recipients are checked against
				// it too, so a plain entry carrying an already-expanded list's OID is dropped.
				if(addr == null || ignoredOIDs.Contains(addr.ObjectOID))
					continue;

				// The type check is ordinal and case-sensitive.
				if(string.CompareOrdinal(addr.Type, "MAPIPDL") == 0)
				{
					// recipient is a distribution list
					// find it's members
					// and add them to the main list (skip plain members)

					Dravodor.JalmeZo.ApplicationServer.Utilities.Messaging.DistributionLists.DistributionListHelper dlh =
						new DistributionListHelper(session);
					dlh.Load(addr.ObjectOID);
					// The list is marked before its members are expanded, so if a list contains
					// itself further down, that copy is skipped.
					ignoredOIDs.Add(addr.ObjectOID);

					var members = dlh.Members;
					if(members.Length != 0)
						dl.AddRange(members);
				}
				else
				{
					plain.Add(addr);
				}
			}

			if(dl.Count != 0)
			{
				// Example: A holds B and x, and B holds A and y. Expanding [A] marks A, recurses
				// with [B, x], marks B, then recurses with [A, y], where A is skipped. The result
				// is [x, y]. Each level's plain recipients come before those of deeper levels, and
				// duplicates are kept.
				var children = _ExpandInternal(session, dl.ToArray(), ignoredOIDs);
				if(children.Length != 0)
					plain.AddRange(children);
			}


			return plain.ToArray();
		}
		#endregion
	}
}
