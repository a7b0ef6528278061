/*
 * Records how to undo property changes on one object: properties to write back, and tags to
 * delete. Both collections are created lazily on first access.
 */
using System;
using System.Collections.Generic;

namespace Dravodor.JalmeZo.ApplicationServer.Utilities
{
	using Converters;

    public class ObjectState
    {
		private ObjectPropertyList _PropertiesToRestore;
		private Dictionary<DS.TPropertyTag, Object> _TagsToDelete;

        public ObjectPropertyList PropertiesToRestore 
		{
			get
			{
				if (_PropertiesToRestore == null)
					_PropertiesToRestore = new ObjectPropertyList();
				return _PropertiesToRestore;
			}
		}

        /// <summary>
        /// Only the keys are used. ObjectStateStack stores null as every value.
        /// </summary>
        public Dictionary<DS.TPropertyTag, Object> TagsToDelete 
		{
			get
			{
				if (_TagsToDelete == null)
					_TagsToDelete = new Dictionary<DS.TPropertyTag, object>(PropertyTag.EqualityComparer.Instance);
				return _TagsToDelete;
			}
		}
    }
}
