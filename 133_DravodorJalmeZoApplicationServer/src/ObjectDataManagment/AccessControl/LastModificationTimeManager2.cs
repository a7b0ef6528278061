/*
 * Stamps modified objects with a shared modification time and emits a matching "properties set"
 * event for each stamped object. StampObjects walks the incoming object-modified events and skips
 * any event that touches a tag in _SKIPPED_TAGS. For every other event it queues the object's OID,
 * the shared time stamp and a new event. It then appends the new events to eventsList and writes
 * all stamps in one WriteObjectProperties call. Any exception is swallowed and logged as a
 * warning.
 */
using System;
using System.Collections.Generic;
using DS;
using DS.Events;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Time;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl
{
	/// <summary>
	///  Менеджмент фиксации в объектах момента последнего изменения.
	/// </summary>
	internal class LastModificationTimeManager2 : ILastModificationTimeManager2
	{
		public void StampObjects(IConnection connection, List<_Event> objModifiedList, List<_Event> eventsList)
		{
			// A null or empty list ends the call before the clock is read, so eventsList and the
			// database are left untouched.
			if (objModifiedList == null || objModifiedList.Count == 0)
				return;

			// Declared outside the try so the catch can list the OIDs gathered up to the failure.
			List<OID> scrambleObjectOIDs = new List<OID>();

			try
			{
				// The time is read once, so every object stamped in one call gets the same value,
				// stored as a UTC Windows file time.
				DateTime crntTime = ContinualTimeSource.GetTime();
				Int64 objModifTime = crntTime.ToFileTimeUtc();

				List<UserProperty[]> objStampUserProps =
					new List<UserProperty[]>(objModifiedList.Count);
				List<_Event> objModifiedEvents = new List<_Event>();
				UserProperty objModifTimeTag = new UserProperty
				{
					UserTag = new UserPropertyTag(ObjectDataManagment.Schema.PropertyTags.ObjectModificationTime)
				};
				objModifTimeTag.Value.SettVal(objModifTime);
				// This one array is added to objStampUserProps for every object, so all rows of
				// the write share the same UserProperty instance.
				UserProperty[] objModfDateStamp = new UserProperty[] { objModifTimeTag };
				for (int i = 0; i < objModifiedList.Count; i++)
				{
					_Event eventNotAccessCon = objModifiedList[i];
					ObjectModified objModified = eventNotAccessCon.Info.GetaObjectModified();
					TPropertyTag[] objectPropertyTags = objModified.ObjectPropertyTags;
					// Events with no property tags are always stamped. Events with any skipped tag
					// are dropped, and ObjectModificationTime is one of those tags. So events
					// built below, which list only that tag, are not stamped again if they are
					// passed back into this method.
					if (objectPropertyTags != null && objectPropertyTags.Length > 0)
					{
						bool skipProps = false;
						foreach (TPropertyTag objectPropertyTag in objectPropertyTags)
							if (_SKIPPED_TAGS.ContainsKey(objectPropertyTag))
							{
								skipProps = true;
								break;
							}
						if (skipProps)
							continue;
					}
					OID objUNID = objModified.ObjectId;
					scrambleObjectOIDs.Add(objUNID);
					objStampUserProps.Add(objModfDateStamp);

					// The new event keeps the source event's author, acting author and session. It
					// reports only ObjectModificationTime as set and copies the object's category.
					_Event newEvent = new _Event();
					newEvent.AuthorInfo.AgentId = eventNotAccessCon.AuthorInfo.AgentId;
					newEvent.ActingAuthorInfo.AgentId = eventNotAccessCon.ActingAuthorInfo.AgentId;
					newEvent.AuthorSessionID = eventNotAccessCon.AuthorSessionID;
					ObjectModified om = new ObjectModified();
					om.ModificationInfo = ObjectModificationInfo.ePropertiesSet;
					om.ObjectId = objUNID;
					om.ObjectPropertyTags = new[] { ObjectDataManagment.Schema.PropertyTags.ObjectModificationTime };

					om.ObjectCategory.SetValueCategory(objModified.ObjectCategory.GetValueCategory());

					newEvent.Info.SetaObjectModified(om);
					objModifiedEvents.Add(newEvent);
				}
				if (objModifiedEvents.Count > 0)
				{
					// The events are appended before the write, so if the write throws they stay
					// in eventsList and the catch only logs.
					eventsList.AddRange(objModifiedEvents);
					connection.WriteObjectProperties(scrambleObjectOIDs.ToArray(), objStampUserProps.ToArray(), 
									false);
				}
			}
			catch (Exception ex)
			{
				string failedUpdateObject = string.Join(";", Converters.OID.ToStrings(scrambleObjectOIDs.ToArray()));
				TraceSource.Instance.TraceWarning(string.Format("LastModificationTimeManager2.StampObjects {0}: {1}", failedUpdateObject, ex));
			}
		}

		/// <summary>
		/// Used as a set, with null values and a tag-aware comparer. Holding any of these tags
		/// exempts an event from stamping.
		/// </summary>
		private static Dictionary<TPropertyTag, object> _SKIPPED_TAGS = new Dictionary<TPropertyTag, object>(Converters.PropertyTag.EqualityComparer.Instance)
		{
			{ ObjectDataManagment.Schema.PropertyTags.ObjectSize, null },
			{ ObjectDataManagment.Schema.PropertyTags.ObjectSizeOwn, null },
			{ ObjectDataManagment.Schema.PropertyTags.ObjectReaded, null },
			{ ObjectDataManagment.Schema.PropertyTags.ObjectModificationTime, null }
		};
	}
}
