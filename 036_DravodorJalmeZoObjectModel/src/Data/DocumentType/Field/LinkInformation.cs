using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentTypeField.Attributes;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

namespace Dravodor.JalmeZo.ObjectModel.Data.DocumentType.Field
{
    /// <summary>
    /// Information about links to other document types
    /// </summary>
    [Serializable]
    public class LinkInformation
    {
        /// <summary>
        /// Name of link from, at that point it actual document type.
        /// </summary>
        public string Name;
        /// <summary>
        /// OID of linked document type.
        /// </summary>
        public OID DocumentTypeOID;
        /// <summary>
        /// Tag of a field that holds the link information.
        /// </summary>
        public TPropertyTag Tag;
        /// <summary>
        /// Items that link document type containing a field. (Many to many).
        /// </summary>
        public LinkInformationItem[] LinkedItems;

        /// <summary>
        ///  Qualified object as a string.
        /// </summary>
        /// <returns>A <see cref="System.String" />that represents the current-<see cref="System.Object" />.</returns>
        public override string ToString()
        {
            // Without a name, the localized WithoutName text is shown.
            if (string.IsNullOrEmpty(Name)==false)
            {
                return Name;
            }
            return Data.DocumentType.Field.Resource.WithoutName;
        }
    }

    ///<summary>
    /// Specifies information about link between a field in a form and all field in a some document types.
    /// In BLL is called Bindings.
    ///</summary>
    [Serializable]
    public class LinkInformationItem
    {
        ///<summary>
        /// Name of link from, at that point it actual document type.
        ///</summary>
        public string Name;
        ///<summary>
        /// OID of linked document type.
        ///</summary>
        public OID LinkedDocumentTypeOID;
        ///<summary>
        /// Tag of Attribute in a linked document type. I.e. field that have the same value as field that holds link information,
        /// in another word in binded documents must be field with the same value in "LinkedTag"
        /// attribute as actual document type have in "Tag".
        ///</summary>
        public TPropertyTag LinkedTag;

        ///<summary>Qualified object as a string.</summary>
        ///<returns>A <see cref="System.String"/>that represents the current-<see cref="System.Object"/>.</returns>
#pragma warning disable 659
        public override string ToString()
#pragma warning restore 659
        {
            if (string.IsNullOrEmpty(Name) == false)
            {
                return Name;
            }
            return base.ToString();
        }
    }

    /// <summary>
    /// Class that hold information about links.
    /// </summary>
    [Serializable]
    public class LinkInformations
    {
        /// <summary>
        /// Null or empty makes GetTableRestriction return null.
        /// </summary>
        public LinkInformation[] Links { get; set; }

        #region Load From and Save To Object
        /// <summary>
        /// Saves LinkInformation to object.
        /// </summary>
        /// <param name="objectHolder">Object holder.</param>
        public void SaveToObject(IObjectHolder objectHolder)
        {
            // The flag is written before the data. LoadFromObject decides whether to read the
            // stream only from this flag.
            objectHolder[LinksExist.Tag].BoolValue = true;
            using (Stream stream = objectHolder[LinksData.Tag].OpenStream(BinaryStreamAccessMode.CreateAndReadWrite, false))
            {
                SaveToStream(this, stream);
                // Cuts the stream to exactly the bytes just written, so the stored XML never ends
                // with bytes left from an earlier, longer payload.
                stream.SetLength(stream.Position);
            } 
        }
        /// <summary>
        /// Gets Information about links from object holder.
        /// </summary>
        /// <param name="objectHolder"></param>
        /// <returns></returns>
        public static LinkInformations LoadFromObject(IObjectHolder objectHolder)
        {
            // Returns null when the flag is absent. Only the flag's presence is checked, not its
            // value.
            LinkInformations linkInformations = null;
            if (objectHolder[LinksExist.Tag].Exists)
            {
                using (Stream stream = objectHolder[LinksData.Tag].OpenStream(BinaryStreamAccessMode.Read, true))
                {
                    linkInformations = LoadFromStream(stream);
                }
            }
            return linkInformations;
        }
        #endregion

        #region Load From and Save To Stream
        /// <summary>
        /// One serializer is shared because building an XmlSerializer is costly. The lock below
        /// keeps calls to it one at a time.
        /// </summary>
        private static System.Xml.Serialization.XmlSerializer _XmlSerializer = new System.Xml.Serialization.XmlSerializer(typeof(LinkInformations));
        private static object lockObject = new object();
        ///<summary>
        /// Loads link information from stream as XML.
        ///</summary>
        ///<param name="stream">Stream</param>
        ///<returns>Links informations</returns>
        public static LinkInformations LoadFromStream(Stream stream)
        {
            LinkInformations linkInformations=null;
            lock(lockObject)
            {
                // Malformed XML makes XmlSerializer throw InvalidOperationException, which is
                // passed on to the caller.
                linkInformations = (LinkInformations)_XmlSerializer.Deserialize(stream);
            }
            return linkInformations;
        }

        /// <summary>
        /// Saves link information to stream as XML.
        /// </summary>
        /// <param name="linkInformations">Links informations</param>
        /// <param name="stream">Stream</param>
        public static void SaveToStream(LinkInformations linkInformations, Stream stream)
        {
            lock (lockObject)
            {
                _XmlSerializer.Serialize(stream, linkInformations);
            }
        }
        #endregion
        /// <summary>
        /// Gets TableRestriction that can be applied to other form to retrieve linked objects.
        /// </summary>
        /// <param name="objectHolder">Object holder.</param>
        /// <returns>
        /// TableRestriction or null if object holder do not have data specified.
        /// </returns>
        public TableRestriction? GetTableRestriction(IObjectHolder objectHolder)
        {
            TableRestrictionHelper tableRestriction = new TableRestrictionHelper(1);
            if (Links == null || Links.Length == 0)
            {
                return null;
            }
            // Tags are de-duplicated so each is fetched and looked up only once, even when several
            // links share a field.
            HashSet<TPropertyTag> restrictions = new HashSet<TPropertyTag>();
            for (int i = 0; i < Links.Length; i++)
            {
                restrictions.Add(Links[i].Tag);
            }
            Dictionary<TPropertyTag, ObjectProperty> dictionaryOfRestrictions = new Dictionary<TPropertyTag, ObjectProperty>(Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.EqualityComparer.Instance);
            TPropertyTag[] array = restrictions.ToArray();
            ((IFetchedAttributes)objectHolder).ReSetFetchedAttributes(array);
            for (int i = 0; i < array.Length; i++)
            {
                if (objectHolder[array[i]].Exists)
                {
                    dictionaryOfRestrictions[array[i]] = objectHolder[array[i]].Property;
                }
            }
            // None of the link fields has a value on this object, so there is nothing to filter
            // on.
            if (dictionaryOfRestrictions.Count == 0)
            {
                return null;
            }
            for (int i = 0; i < Links.Length; i++)
            {
                TPropertyTag tag = Links[i].Tag;
                ObjectProperty property;
                if (dictionaryOfRestrictions.TryGetValue(tag, out property) == false)
                {
                    continue;
                }
                // Only links whose tag type is 3840 add restrictions. Other links are skipped even
                // when they have a value.
                if (tag.Type != 3840)
                {
                    continue;
                }
                if (Links[i].LinkedItems == null || Links[i].LinkedItems.Length == 0)
                {
                    // Nothing of interest.
                    continue;
                }
                for (int j = 0; j < Links[i].LinkedItems.Length; j++)
                {
                    // One sub-restriction is made per linked item. It pairs that item's document
                    // type OID with its LinkedTag and this object's value of the link field.
                    TableRestrictionHelper categoryRestriction = new TableRestrictionHelper(0);
                    categoryRestriction.Add(new PropertyRestrictionHelper(PropertyTags.ObjectCategoryOID, Links[i].LinkedItems[j].LinkedDocumentTypeOID, 4));
                    categoryRestriction.Add(new PropertyRestrictionHelper(Links[i].LinkedItems[j].LinkedTag, property, 4));
                    tableRestriction.Add(categoryRestriction);
                }
            }
            // Can still be null when every link was skipped above.
            if (tableRestriction.Count != 0)
            {
                return tableRestriction.GetTableRestriction();
            }
            return null;
        }

    }
}
