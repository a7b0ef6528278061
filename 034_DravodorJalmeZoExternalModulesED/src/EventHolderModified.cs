/*
 * Describes one modified object with the tags that changed and the agent OID, and answers whether
 * any of a set of tags was modified. GetModifiedByTags applies that test to each holder and keeps
 * the matching ones in their original order.
 */
using System.Linq;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Components
{
	public class EventHolderModified : EventHolderBase
	{
		private DS.TPropertyTag[] _ModifiedTags;
		private DS.OID _AgentId;
		private Dictionary<DS.TPropertyTag, object> _ModifiedTagsDict;

		public EventHolderModified(
			DS.OID objectID,
			DS.OID objectCategoryID,
			DS.TPropertyTag[] modifiedTags,
			DS.Events._Event serverEvent,
			DS.OID agentId
		) : base(objectID, objectCategoryID, serverEvent)
		{
			_ModifiedTags = modifiedTags;
			_AgentId = agentId;
		}

		public DS.TPropertyTag[] ModifiedTags { get { return _ModifiedTags; } }
		public DS.OID AgentId { get { return _AgentId; } }

		public static EventHolderModified[] GetModifiedByTags(EventHolderModified[] eventHolders, params DS.TPropertyTag[] searchTags)
		{
			List<EventHolderModified> resultItems = new List<EventHolderModified>();
			for (int i = 0; i < eventHolders.Length; i++)
			{
				EventHolderModified eventHolder = eventHolders[i];
				if (eventHolder.IsOneOfTagsModified(searchTags))
					resultItems.Add(eventHolder);
			}
			return resultItems.ToArray();
		}

		public bool IsOneOfTagsModified(params DS.TPropertyTag[] searchTags)
		{
			// The lookup is built on the first call and reused, keyed with the PropertyTag
			// equality comparer. A null or empty tag list leaves it empty, so every search then
			// returns false.
			if (_ModifiedTagsDict == null)
			{
				_ModifiedTagsDict = new Dictionary<DS.TPropertyTag, object>(ApplicationServer.Converters.PropertyTag.EqualityComparer.Instance);
				if (_ModifiedTags != null && _ModifiedTags.Length > 0)
					Dravodor.TemplateLibrary.Sets.FillDictionary(_ModifiedTagsDict, _ModifiedTags);
			}

			bool ok = false;
			// The loop stops at the first search tag found, and an empty search list returns
			// false.
			for (int i = 0; i < searchTags.Length; i++)
				if (_ModifiedTagsDict.ContainsKey(searchTags[i]))
				{
					ok = true;
					break;
				}

			return ok;
		}
	}
}
