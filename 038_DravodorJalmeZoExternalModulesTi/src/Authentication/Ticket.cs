/*
 * Represents a ticket object found by email, together with its access records, each holding an
 * access identifier and an expiry date. The constructor searches for the ticket at once, leaving
 * ID unspecified when none or several match, and records the user the ticket acts for.
 * AccessAllowed then checks Password against the access records once and caches the answer. Create
 * makes the ticket object itself, and CreateAccessRecord adds a new identifier with an expiry date
 * and returns it for use as the password.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using String = System.String;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.TicketAuthentication.Schema;

namespace Dravodor.JalmeZo.ExternalModules.TicketAuthentication.Authentication
{
	internal class Ticket
	{
		private ISession _Session;
		private String _Email;
		/// <summary>
		/// Unspecified means no unique ticket was found; Create requires this state and
		/// CreateAccessRecord refuses it.
		/// </summary>
		private DS.OID _ID = ApplicationServer.Converters.OID.Unspecified;
		/// <summary>
		/// Default access record lifetime, used when the dictionary gives no positive value.
		/// </summary>
		const Int32 TICKET_LIFE_TIME = 3;/*days*/		
		/// <summary>
		/// Null until AccessAllowed is first read; after that the computed result is reused even if
		/// Password changes.
		/// </summary>
		private Boolean? _AccessAllowed;
		private DS.OID _UserID;
		public Ticket(ISession session, String email)
		{
			this._Session = session;
			this._Email = email;
			this._ID = this._FindTicket();
		}		
		public String Email 
		{
			get { return this._Email; }
		}		
		public DS.OID ID
		{
			get { return this._ID; }			
		}
		/// <summary>
		/// Searches the Tickets children of the ticket dictionary for an object whose TicketName
		/// matches the email. Zero matches and multiple matches both return Unspecified and leave
		/// _UserID unset.
		/// </summary>
		DS.OID _FindTicket()
		{
			var Result = ApplicationServer.Converters.OID.Unspecified;
			var EmailEqualRestrictionHelper = new ContentRestrictionHelper(Schema.Ticket.Attributes.TicketName.Tag, this._Email, 65536);
			var EmailTableRestriction = new TableRestrictionHelper(DS.resAND.ConstVal, EmailEqualRestrictionHelper);			
			var Tickets = this._Session.ObjectDataManager.GetChildren(new DS.OID[] { TicketDictionary.ObjectID }, new DS.TPropertyTag[] { TicketDictionary.Attributes.Tickets.Tag }, EmailTableRestriction);
			if ((Tickets == null) || (Tickets.Length == 0))
				return Result;
			if (Tickets.Length != 1)
				return Result;
			Result = Tickets[0];
			var UserIDPropertyValues = this._Session.ObjectDataManager.GetProperties(Result, new DS.TPropertyTag[]{Schema.Ticket.Attributes.UserForActing.Tag});
			// A ticket without a UserForActing value acts as the guest user.
			if (UserIDPropertyValues[0].PropertyTag.IsEquals(Schema.Ticket.Attributes.UserForActing.Tag))
				this._UserID = UserIDPropertyValues[0].Value.GetoidVal();
			else
				this._UserID = GuestUser.GuestUserID;
			return Result;
		}
		public string Password
		{
			get;
			set;
		}
		public Boolean AccessAllowed
		{
			get
			{
				if (!this._AccessAllowed.HasValue)
				{
					this._AccessAllowed = false;
					// A missing ticket or a blank password leaves the cached result false.
					if (!this._ID.IsEmptyOrUnspecified() && !String.IsNullOrWhiteSpace(this.Password))
					{
						var Restriction = new ContentRestrictionHelper(TicketAccessRecord.Attributes.AccessIdentifier.Tag, this.Password, 65536);
						var TableRestriction = new TableRestrictionHelper(DS.resAND.ConstVal, Restriction);
						// The password is matched against AccessIdentifier, and only the first
						// matching record is checked.
						var AccessRecords = this._Session.ObjectDataManager.GetChildren(new DS.OID[] { this.ID }, new DS.TPropertyTag[] { Schema.Ticket.Attributes.AccessRecords.Tag }, TableRestriction);
						if ((AccessRecords != null) && (AccessRecords.Length > 0))
						{
							var AccessRecord = AccessRecords[0];
							var ExpireDatePropertyValues = this._Session.ObjectDataManager.GetProperties(AccessRecord, new DS.TPropertyTag[] { TicketAccessRecord.Attributes.ExpireDate.Tag });
							if (ExpireDatePropertyValues[0].PropertyTag.IsEquals(TicketAccessRecord.Attributes.ExpireDate.Tag))
							{
								// The stored value is read as a Windows file time and compared
								// with the session's UTC clock, both in local time; access needs
								// the expiry to be strictly later, so an expiry equal to the
								// current time fails.
								if (DateTime.FromFileTime(ExpireDatePropertyValues[0].Value.GettVal()).ToLocalTime() > this._Session.UTCTime.ToLocalTime())
									this._AccessAllowed = true;
							}
						}
					}
				}
				return this._AccessAllowed.Value;
			}
		}
		public DS.OID UserID
		{
			get { return this._UserID; }
		}
		/// <summary>
		/// Adds a ticket object under the ticket dictionary with the email as its TicketName, which
		/// is the value _FindTicket later searches by.
		/// </summary>
		internal void Create()
		{
			if (!this._ID.IsEmptyOrUnspecified())
				throw new InvalidOperationException("ID is not empty");
			var Properties = new List<DS.ObjectProperty>();
			Properties.Add(ObjectPropertyBuilder.Create(Schema.Ticket.Category.OID, PropertyTags.ObjectCategoryOID));
			Properties.Add(ObjectPropertyBuilder.Create(this._Email, Schema.Ticket.Attributes.TicketName.Tag));			
			this._ID = this._Session.ObjectDataManager.CreateObject(TicketDictionary.ObjectID, TicketDictionary.Attributes.Tickets.Tag, Properties.ToArray());
		}
		internal String CreateAccessRecord()
		{
			if (this._ID.IsEmptyOrUnspecified())
				throw new ArgumentException("ID IsEmptyOrUnspecified");
			// A new GUID string is the identifier the user later supplies as the password.
			String AccessIdentifier = Guid.NewGuid().ToString();	
			var Properties = new List<DS.ObjectProperty>();			
			Properties.Add(ObjectPropertyBuilder.Create(TicketAccessRecord.Category.OID, PropertyTags.ObjectCategoryOID));
			Properties.Add(ObjectPropertyBuilder.Create(AccessIdentifier, TicketAccessRecord.Attributes.AccessIdentifier.Tag));
			Properties.Add(ObjectPropertyBuilder.Create(AccessIdentifier, PropertyTags.DisplayName));
			var TicketLifetimeInDays = TICKET_LIFE_TIME;
			var DictionaryTicketLifetimeInDays = this._Session.ObjectDataManager.GetProperties(Dictionary.ObjectID, new DS.TPropertyTag[] { Dictionary.Attributes.TicketLifetimeInDays.Tag });
			// The dictionary's TicketLifetimeInDays replaces the default only when it is present
			// and positive: 7 gives 7 days, while 0 or -2 falls back to 3.
			if ((DictionaryTicketLifetimeInDays != null) && (DictionaryTicketLifetimeInDays.Length > 0) && (DictionaryTicketLifetimeInDays[0].PropertyTag.IsEquals(Dictionary.Attributes.TicketLifetimeInDays.Tag)))
			{
				TicketLifetimeInDays = DictionaryTicketLifetimeInDays[0].Value.GetlVal();
				if (TicketLifetimeInDays <= 0)
					TicketLifetimeInDays = TICKET_LIFE_TIME;
			}			
			var DateLifeTiket = this._Session.UTCTime.ToLocalTime().AddDays(TicketLifetimeInDays);
			Properties.Add(ObjectPropertyBuilder.Create(DateLifeTiket, TicketAccessRecord.Attributes.ExpireDate.Tag));
			this._Session.ObjectDataManager.CreateObject(this.ID, Schema.Ticket.Attributes.AccessRecords.Tag, Properties.ToArray());
			return AccessIdentifier;
		}
	}
}
