/*
 * Resolves and caches MAPI property tags for a fixed list of twelve user-address named properties
 * through the session's messaging manager. The first read of NamedTags calls GetIDsFromNames with
 * the MAPI_CREATE flag. It then sets each returned tag's Type from the schema definition at the
 * same position. Later reads return the cached array without another lookup.
 */
using System;
using System.Xml.XPath;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Address
{
	using Dravodor.JalmeZo.ApplicationServer.Messaging;


	public class AddressNamedPropertiesHelper
	{
		#region constructors, fields

		/// <summary>
		/// Used only for the lazy lookup in NamedTags.
		/// </summary>
		private Dravodor.JalmeZo.ApplicationServer.ISession _Session;
		/// <summary>
		/// Cache; null until NamedTags is first read.
		/// </summary>
		private DS.TPropertyTag[] _NamedTags;

		public AddressNamedPropertiesHelper(Dravodor.JalmeZo.ApplicationServer.ISession session)
		{
			this._Session = session;
		}

		#endregion

		#region public

		public DS.TPropertyTag[] NamedTags
		{
			get
			{
				if (this._NamedTags == null)
				{
					// If the lookup returns null or an empty array, this eight-element array of
					// default tags stays cached, and later reads return it without retrying.
					this._NamedTags = new DS.TPropertyTag[8];

					DS.TPropertyTag[] tags = this._Session.MessagingManager.MAPIMessaging.GetIDsFromNames(
						GetIDsFromNamesFlags.MAPI_CREATE,
						new MAPINameID[]
						{
							Dravodor.JalmeZo.ApplicationServer.Messaging
								.Schema.UserAddress.NamedProperties.PidLidPostalAddressId.MAPIName,

							Dravodor.JalmeZo.ApplicationServer.Messaging
								.Schema.UserAddress.NamedProperties.PidLidWorkAddressCity.MAPIName,

							Dravodor.JalmeZo.ApplicationServer.Messaging
								.Schema.UserAddress.NamedProperties.PidLidWorkAddressPostalCode.MAPIName,

							Dravodor.JalmeZo.ApplicationServer.Messaging
								.Schema.UserAddress.NamedProperties.PidLidWorkAddressState.MAPIName,

							Dravodor.JalmeZo.ApplicationServer.Messaging
								.Schema.UserAddress.NamedProperties.PidLidWorkAddressStreet.MAPIName,

							Dravodor.JalmeZo.ApplicationServer.Messaging
								.Schema.UserAddress.NamedProperties.PidLidHomeAddressCountryCode.MAPIName,

							 Dravodor.JalmeZo.ApplicationServer.Messaging
								.Schema.UserAddress.NamedProperties.PidLidWorkAddressCountryCode.MAPIName,

							 Dravodor.JalmeZo.ApplicationServer.Messaging
								.Schema.UserAddress.NamedProperties.PidLidOtherAddressCountryCode.MAPIName,

							Dravodor.JalmeZo.ApplicationServer.Messaging
								.Schema.UserAddress.NamedProperties.PidLidWorkAddressCountry.MAPIName,

							Dravodor.JalmeZo.ApplicationServer.Messaging
								.Schema.UserAddress.NamedProperties.PidLidHomeAddress.MAPIName,

							Dravodor.JalmeZo.ApplicationServer.Messaging
								.Schema.UserAddress.NamedProperties.PidLidWorkAddress.MAPIName,

							Dravodor.JalmeZo.ApplicationServer.Messaging
								.Schema.UserAddress.NamedProperties.PidLidOtherAddress.MAPIName
						});

					// The Type assignments assume one returned tag per requested name, in request
					// order; indexes 0 to 11 are written, so a shorter array throws
					// IndexOutOfRangeException here.
					if (tags != null && tags.Length != 0)
					{
						//postal id
						this._NamedTags = tags;
						this._NamedTags[0].Type = ApplicationServer.Messaging.Schema.UserAddress.NamedProperties.PidLidPostalAddressId.Type;

						this._NamedTags[1].Type = ApplicationServer.Messaging.Schema.UserAddress.NamedProperties.PidLidWorkAddressCity.Type;
						this._NamedTags[2].Type = ApplicationServer.Messaging.Schema.UserAddress.NamedProperties.PidLidWorkAddressPostalCode.Type;
						this._NamedTags[3].Type = ApplicationServer.Messaging.Schema.UserAddress.NamedProperties.PidLidWorkAddressState.Type;
						this._NamedTags[4].Type = ApplicationServer.Messaging.Schema.UserAddress.NamedProperties.PidLidWorkAddressStreet.Type;

						this._NamedTags[5].Type = ApplicationServer.Messaging.Schema.UserAddress.NamedProperties.PidLidHomeAddressCountryCode.Type;
						this._NamedTags[6].Type = ApplicationServer.Messaging.Schema.UserAddress.NamedProperties.PidLidWorkAddressCountryCode.Type;
						this._NamedTags[7].Type = ApplicationServer.Messaging.Schema.UserAddress.NamedProperties.PidLidOtherAddressCountryCode.Type;
						this._NamedTags[8].Type = ApplicationServer.Messaging.Schema.UserAddress.NamedProperties.PidLidWorkAddressCountry.Type;
						
						this._NamedTags[9].Type = ApplicationServer.Messaging.Schema.UserAddress.NamedProperties.PidLidHomeAddress.Type;
						this._NamedTags[10].Type = ApplicationServer.Messaging.Schema.UserAddress.NamedProperties.PidLidWorkAddress.Type;
						this._NamedTags[11].Type = ApplicationServer.Messaging.Schema.UserAddress.NamedProperties.PidLidOtherAddress.Type;
					}
				}

				// The same array instance is returned on every read, so a caller that changes it
				// changes the cache.
				return this._NamedTags;
			}
		}

			#endregion
	}
}
