/*
 * Provides a per-server identifier stored as a string property on the categories storage object.
 * It is created as an uppercase GUID the first time it is requested and then cached in the
 * instance. AnalyticsReport reads and creates the same property, so both use one ID.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using System;
using System.Collections.Generic;

namespace Dravodor.JalmeZo.Feedback
{
	public class ServerIdentification
	{
		public static readonly TPropertyTag UNIQUE_SERVER_ID = PropertyTag.FromUInt32(0x8939001E);
		
		private ISession _Session;
		private string _ServerUniqueID;
		/// <summary>
		/// Marks _ServerUniqueID as valid, so after one successful load the storage is not read
		/// again by this instance.
		/// </summary>
		private bool _UniqIDLoaded;

		public ServerIdentification(ISession session)
		{
			if (session == null)
			{
				throw new ArgumentNullException("session");
			}
			_Session = session;
		}
		
		public string ServerUniqueID
		{
			get
			{
				// When storage returns nothing, the getter returns null without setting the loaded
				// flag, so the next call tries again.
				if (!_UniqIDLoaded)
				{
					DS.ObjectProperty[] propVals = _Session.ObjectDataManager.GetProperties(ApplicationServer.ObjectDataManagment.Categories.Schema.Objects.CategoriesStorageOID, new DS.TPropertyTag[] { UNIQUE_SERVER_ID });

					if (propVals == null || propVals.Length == 0)
					{
						return null;
					}

					List<DS.ObjectProperty> propertiesToSet = new List<DS.ObjectProperty>();

					string serverUniqID = string.Empty;
					// A newly generated ID is stored at once, so later calls and other components
					// read the same ID.
					if (!propVals[0].PropertyTag.IsEquals(UNIQUE_SERVER_ID))
					{
						serverUniqID = Guid.NewGuid().ToString().ToUpper();
						propertiesToSet.Add(ObjectPropertyBuilder.Create(serverUniqID, UNIQUE_SERVER_ID));
					}
					else
					{
						serverUniqID = propVals[0].Value.GetstrVal();
					}
					if (propertiesToSet.Count > 0)
					{
						_Session.ObjectDataManager.SetProperties(ApplicationServer.ObjectDataManagment.Categories.Schema.Objects.CategoriesStorageOID, propertiesToSet.ToArray());
					}
					_UniqIDLoaded = true;
					_ServerUniqueID = serverUniqID;
				}
				return _ServerUniqueID;
			}
		}
	}
}
