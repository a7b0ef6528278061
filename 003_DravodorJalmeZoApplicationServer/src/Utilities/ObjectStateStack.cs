/*
 * Snapshots chosen properties of one object and later undoes changes to them. Properties that
 * existed are written back, and tags that had no value are deleted.
 */
using System;

namespace Dravodor.JalmeZo.ApplicationServer.Utilities
{
    using Converters;

    public class ObjectStateStack : ObjectStateStackBase<ObjectState>
    {
        public ObjectStateStack(ISession session, DS.OID messageOID) : base(session, messageOID) { }

		/// <summary>
		/// Returns null when ObjectDataManager returns null, so PushState pushes nothing.
		/// </summary>
		protected override ObjectState SaveState(params DS.TPropertyTag[] tags)
        {
			DS.ObjectProperty[] props = Session.ObjectDataManager.GetProperties(ObjectOID, tags);

			if (props == null) return null;

            ObjectState state = new ObjectState();
			for (int i = 0; i < props.Length; i++)
			{
				// A result whose type differs from the requested tag's type means the property had
				// no usable value, so restoring deletes the tag. This relies on result i matching
				// tags[i].
				if (props[i].PropertyTag.Type != tags[i].Type)
				{
					state.TagsToDelete[tags[i]] = null;
				}
				else
				{
					state.PropertiesToRestore.Add(props[i]);
				}
			}
            return state;
        }

        /// <summary>
        /// Writes saved values first, then deletes the tags that were absent. Each call is skipped
        /// when its collection is empty.
        /// </summary>
        protected override void RestoreState(ObjectState state)
        {
			if(state.PropertiesToRestore.Count != 0)
				Session.ObjectDataManager.SetProperties(ObjectOID, state.PropertiesToRestore.ToArray());
			if (state.TagsToDelete.Count != 0)
				Session.ObjectDataManager.DeleteProperties(new DS.OID[] { ObjectOID }, 
					new DS.TPropertyTag[][] { Dravodor.TemplateLibrary.Sets.GetKeyArray(state.TagsToDelete) });
        }
    }
}
