/*
 * Serializes a data object's properties into one TNEF attribute. SaveTo gathers the object's tags,
 * drops those IsTagExcluded rejects, reads their values in one GetProperties call and keeps the
 * usable ones in a set keyed by tag. It then starts the attribute and calls WriteProps. WriteProps
 * offers each property to the CustomProcessProperty hook first, which derived converters override,
 * and otherwise routes it by id to a plain or a named properties serializer. The data object and
 * manager set in the constructor are shared by all of these steps.
 */
using DS;

using Dravodor.JalmeZo.Messaging.MailMessageAdapting.Tnef;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting.TNEF.DataObjectToTnef;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting.TNEF.DataObjectToTnef
{
    public abstract class ObjectConverter
    {
        internal static readonly PropertyTagSet ExcludeTags;

        #region Constructors
        static ObjectConverter()
        {
            ExcludeTags =
                new PropertyTagSet {
                                       Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.
                                           ObjectCreationTime,
                                       Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.
                                           ObjectModificationTime,
                                       Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectOID,
                                       Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectSize,
                                       Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.LockOwner,
                                       Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.
                                           UnlockTime,
                                       PropertyTags.ACLInfo,
                                       PropertyTags.InheritACLFromParent,
                                       PropertyTags.ObjectOwnerOID,
                                       PropertyTags.ParentObjectOID
                                   };
        }
        #endregion

        protected DS.IObject _DataObject;
        protected IManager _Manager;

        #region Constructors
        /// <summary>
        /// Neither argument is checked. The data object is read by GetAllTags and GetAllProps, and
        /// both arguments are handed to the serializers in WriteProps.
        /// </summary>
        public ObjectConverter(IManager manager, DS.IObject dataObject)
        {
            _Manager = manager;
            _DataObject = dataObject;
        }
        #endregion

        #region Static functions
        public static TnefPropertyTag TagToTnef(DS.TPropertyTag tag)
        {
            // PropertyTag.ToInt32 packs the tag into a single integer, which is wrapped as a TNEF
            // tag; no exclusion or type check is applied here.
            return new TnefPropertyTag(PropertyTag.ToInt32(tag));
        }
        #endregion

        #region Virtual functions
        /// <summary>
        /// Determines whether the specified tag is excluded. 
        /// All tags that shouldn't be attached to mail.
        /// </summary>
        /// <param name="tag">The tag.</param>
        /// <returns></returns>
        public virtual bool IsTagExcluded(DS.TPropertyTag tag)
        {
            // A tag is excluded when its type carries the MU flag, when its type is 0x0F00 or
            // 0x1F00, or when it is listed in ExcludeTags. Derived converters can override this to
            // change what is kept.
            return PropertyTag.IsMUFlagSet(tag.Type) || tag.Type == 0x0F00 ||
                        tag.Type == 0x1F00 || ExcludeTags.ContainsKey(tag);
        }

        /// <summary>
        /// Gets all tags.
        /// </summary>
        /// <param name="propertyTagSet">The property tag set.</param>
        protected virtual void GetAllTags(PropertyTagSet propertyTagSet)
        {
            DS.TPropertyTag[] propTags = _DataObject.PropertyTags;

            foreach (TPropertyTag tag in propTags)
            {
                if (!IsTagExcluded(tag))
                    propertyTagSet.Add(tag);
            }
        }

        /// <summary>
        /// Gets all props.
        /// </summary>
        /// <param name="tags">The tags.</param>
        /// <param name="resultPropsSet">The result props set.</param>
        /// <returns></returns>
        protected virtual DS.ObjectProperty[] GetAllProps(DS.TPropertyTag[] tags, PropertyTagSet<ObjectProperty> resultPropsSet)
        {
            // The loop below pairs propValues[i] with tags[i], so GetProperties must return one
            // value per requested tag, in the same order.
            DS.ObjectProperty[] propValues = _DataObject.GetProperties(tags);

            #region Process props and if property type differ from the requested one store it by real type.
            PropertyTagSet<ObjectProperty> managedPropTable = resultPropsSet;
            for (int propNum = 0; propNum < tags.Length; propNum++)
            {
                // A value is kept when its type matches the requested one or when it is not a
                // NOT_FOUND error. Only mismatched values reporting NOT_FOUND are dropped; other
                // errors such as NULL_OBJECT pass on for WriteProps to judge.
                if (propValues[propNum].PropertyTag.Type == tags[propNum].Type ||
                     propValues[propNum].Value.GetlErr() != unchecked((int)MAPI_E.NOT_FOUND))
                {
                    // The entry is keyed by the requested tag, not by the returned value's tag,
                    // which lets WriteProps compare the two types later.
                    managedPropTable[tags[propNum]] = propValues[propNum];
                }
            }
            #endregion

            // The raw array is returned, including entries the loop dropped; the filtered result
            // is in resultPropsSet.
            return propValues;
        }

        /// <summary>
        /// Writes the props.
        /// </summary>
        /// <param name="tnefWriter">The TNEF writer.</param>
        /// <param name="props">The props.</param>
        protected virtual void WriteProps(TnefWriter tnefWriter, PropertyTagSet<ObjectProperty> props)
        {
            // Both serializers only collect properties during the loop and are written after it.
            PropertiesSerializer propsSerializer = new PropertiesSerializer(_DataObject);
            NamedPropertiesSerializer namedPropsSerializer = new NamedPropertiesSerializer(_Manager, _DataObject);
            
            DS.TPropertyTag[] propTags = props.GetKeyArray();
            DS.ObjectProperty[] propValues = props.GetValueArray();
            for (int propNum = 0; propNum < propTags.Length; propNum++)
            {
                // Error values are possible because we wish to have empty values for some fields
                // But in such situation we can know only which field should be empty but have no knowlage about real type
                if (propValues[propNum].PropertyTag.Type == propTags[propNum].Type ||
                    (
                      propTags[propNum].Type == 0x0102 &&
                      propValues[propNum].PropertyTag.Type == 0x000A &&
                      propValues[propNum].Value.GetlErr() == unchecked((int)MAPI_E.NULL_OBJECT)
                    )
                   )
                {
                    //
                    // In case if the tag is not explicitly processed by descendant converter
                    // define how to serialize the current property depending on the ID
                    //
                    if (!CustomProcessProperty(tnefWriter, propTags[propNum], propValues[propNum]))
                    {
                        // The id is cast to ushort because ids above 0x7fff are negative as a
                        // short. For example, 0x8005 is -32763 and would never pass this test
                        // uncast.
                        if (unchecked((ushort)(propTags[propNum].Id)) > 0x7fff)
                        {
                            namedPropsSerializer.AddProperty(propTags[propNum], propValues[propNum]);
                        }
                        else
                        {
                            propsSerializer.AddProperty(propTags[propNum], propValues[propNum]);
                        }
                    }
                }
            }

            // Ordinary properties are written before named ones, each as one block, whatever order
            // they were added in.
            propsSerializer.Write(tnefWriter);
            namedPropsSerializer.Write(tnefWriter);
        }

        /// <summary>
        /// Decides by id alone, with earlier tests winning. 0x7d is true and 0x7499 is false. Ids
        /// from 0x1000 to 0x2fff are true, except the id of PR_RTF_COMPRESSED. Ids from 0x6900 to
        /// 0x7bff, 0x6830, 0x6835 and 0xff00 upward are true, and anything else is false. For
        /// example, -256 casts to 0xff00 and returns true.
        /// </summary>
        public static bool IsPropIdForBinary(short propId)
        {
            if (unchecked((ushort)propId) == 0x7d)
                return true;

            if (unchecked((ushort)propId) == 0x7499)
                return false;

            if (unchecked((ushort)propId) >= 0x1000 && unchecked((ushort)propId) <= 0x2fff)
            {
                if (unchecked((ushort)propId) == Message.PR_RTF_COMPRESSED.Id)
                    return false;

                return true;
            }

            if (unchecked((ushort)propId) >= 0x6900 && unchecked((ushort)propId) <= 0x7bff)
                return true;

            if (unchecked((ushort)propId) == 0x6835 || unchecked((ushort)propId) == 0x6830)
                return true;

            if (unchecked((ushort)propId) >= 0xff00)
                return true;

            return false;
        }
        #endregion

        /// <summary>
        /// Saves to stream.
        /// </summary>
        /// <returns></returns>
        public virtual void SaveTo(TnefWriter tnefWriter, TnefAttributeTag tnefAttributeTag, TnefAttributeLevel tnefAttributeLevel)
        {
            // The order matters: tags are gathered, then values are fetched for exactly those
            // tags, then the attribute is started before any property is written into it.
            PropertyTagSet propertyTags = new PropertyTagSet();
            GetAllTags(propertyTags);
            DS.TPropertyTag[] tags = propertyTags.GetKeyArray();
            PropertyTagSet<ObjectProperty> resultPropsSet = new PropertyTagSet<ObjectProperty>();

            DS.ObjectProperty[] propValues = GetAllProps(tags, resultPropsSet);
            PropertyTagSet<MAPINameID> namedPropsSet = new PropertyTagSet<MAPINameID>();

            tnefWriter.StartAttribute(tnefAttributeTag, tnefAttributeLevel);
            WriteProps(tnefWriter, resultPropsSet);
        }

        /// <summary>
        /// Customs the process property.
        /// </summary>
        /// <param name="tnefWriter">The TNEF writer.</param>
        /// <param name="tPropertyTag">The property tag.</param>
        /// <param name="objectProperty">The object property.</param>
        /// <returns></returns>
        protected virtual bool CustomProcessProperty(TnefWriter tnefWriter, DS.TPropertyTag tPropertyTag, DS.ObjectProperty objectProperty)
        {
            // The default handles nothing, so every property falls through to the serializers. An
            // override should return true only for properties it has written itself, so they are
            // not serialized twice.
            return false;
        }
    }
}
