/*
 * Extends AddressDescription2 with per-recipient report data: the report text, the time it was
 * set, a responsibility flag and the recipient type. The constructors only pass address values to
 * the base class, so the report fields start at their default values.
 */
using System;
using JalmeZo = Dravodor.JalmeZo;
using Dravodor.JalmeZo.Messaging.MailMessageAdapting;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Transport
{
	[Serializable]
	public class RecipientAddressDescription : AddressDescription2
	{
		private string _ReportText;
		private bool _Responsibility;
		private System.DateTime _ReportTime;
		private RecipientType _RecipientType;

		public RecipientAddressDescription()
		{
		}


		/// <summary>
		/// Builds from only the given description's address, type, name and OID; the argument must
		/// not be null, because its members are read before the base constructor runs.
		/// </summary>
		public RecipientAddressDescription(AddressDescription2 address) : 
				base(address.Address, address.Type, address.Name, address.ObjectOID)
		{
		}


		public RecipientAddressDescription(string address, string addressType, string addressName, 
				DS.OID oid) : base(address, addressType, addressName, oid)
		{
		}


		public RecipientAddressDescription(string address, string addressType, string addressName) : 
				base(address, addressType, addressName)
		{
		}


		public bool Responsibility
		{
			get
			{
				return this._Responsibility;
			}
			set
			{
				this._Responsibility = value;
			}
		}
		public string ReportText
		{
			get
			{
				return _ReportText;
			}
			set
			{
				_ReportText = value;
				// Setting the text stamps ReportTime with the current UTC time, so an explicit
				// ReportTime must be assigned after ReportText or it will be overwritten.
				this.ReportTime = DateTime.UtcNow;
			}
		}
		public DateTime ReportTime
		{
			get
			{
				return this._ReportTime;
			}
			set
			{
				this._ReportTime = value;
			}
		}
		public RecipientType RecipientType
		{
			get
			{
				return this._RecipientType;
			}
			set
			{
				this._RecipientType = value;
			}
		}
	}
}
