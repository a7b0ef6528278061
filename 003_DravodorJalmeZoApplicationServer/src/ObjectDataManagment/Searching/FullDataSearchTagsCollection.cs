/*
 * Keeps the property tags a full-data search covers, seeded with four message and attachment tags;
 * callers can add, remove and test tags, read them as an array through Tags, and clone the
 * collection with its own tag set.
 */
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;


namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching
{
    public class FullDataSearchTagsCollection : IFullDataSearchTagsCollection, ICloneable
    {
        private PropertyTagSet _Tags;

        public FullDataSearchTagsCollection()
        {
            PropertyTagSet tags = new PropertyTagSet();
            tags.Add(Messaging.Schema.Message.PR_BODY);
            tags.Add(Messaging.Schema.Message.PR_HTML);
            tags.Add(Messaging.Schema.Message.PR_RTF_COMPRESSED);
            tags.Add(Messaging.Schema.Attachment.PR_ATTACH_DATA_BIN);
            _Tags = tags;
        }


        public DS.TPropertyTag[] Tags
        {
            get
            {
                return _Tags.ToArray();
            }
        }

        public void AddRange(params DS.TPropertyTag[] tags)
        {
            _Tags.AddRange(tags);
        }

        public void Remove(DS.TPropertyTag tag)
        {
            _Tags.Remove(tag);
        }

        public bool Contains(DS.TPropertyTag tag)
        {
            return _Tags.ContainsKey(tag);
        }

        public object Clone()
        {
            FullDataSearchTagsCollection clone = (FullDataSearchTagsCollection)MemberwiseClone();
            // MemberwiseClone leaves the clone pointing at this instance's set, so a fresh set
            // replaces it; AddRange or Remove on the clone then leaves the original unchanged.
            clone._Tags = new PropertyTagSet();
            clone._Tags.AddRange(_Tags.ToArray());
            return clone;
        }

    }
}
