using System;
using System.Linq;

using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;

using Context = Dravodor.JalmeZo.ApplicationServer.Interfaces;
using FD = Dravodor.JalmeZo.ApplicationServer;
using TR = Dravodor.JalmeZo.Messaging.MailMessageAdapting.Tnef;
using Schema = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using TP = Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting.TNEF.DataObjectToTnef
{
    /// <summary>
    /// Performs base tasks and contains common methods for serialization of a JalmeZo object to TNEF.
    /// </summary>
    public abstract class ObjectConverter
    {

        /// <summary>
        /// Object to convert to TNEF.
        /// </summary>
        protected DS.IObject _DataObject;


        /// <summary>
        /// Manager reference.
        /// </summary>
        protected Context.IManager _Manager;

        internal static readonly TP.PropertyTagSet ExcludeTags;


        static ObjectConverter()
        {
            TP.PropertyTagSet tagSet = new TP.PropertyTagSet();
            tagSet.Add(ObjectDataManagment.Schema.PropertyTags.ObjectCreationTime);
            tagSet.Add(ObjectDataManagment.Schema.PropertyTags.ObjectModificationTime);
            tagSet.Add(ObjectDataManagment.Schema.PropertyTags.ObjectOID);
            tagSet.Add(ObjectDataManagment.Schema.PropertyTags.ObjectSize);
            tagSet.Add(ObjectDataManagment.Schema.PropertyTags.LockOwner);
            tagSet.Add(ObjectDataManagment.Schema.PropertyTags.UnlockTime);

            tagSet.Add(ObjectDataManagment.AccessControl.Schema.PropertyTags.ACLInfo);
            tagSet.Add(ObjectDataManagment.AccessControl.Schema.PropertyTags.InheritACLFromParent);
            tagSet.Add(ObjectDataManagment.AccessControl.Schema.PropertyTags.ObjectOwnerOID);
            tagSet.Add(ObjectDataManagment.AccessControl.Schema.PropertyTags.ParentObjectOID);

            ExcludeTags = tagSet;
        }



        public ObjectConverter(Context.IManager manager, DS.IObject dataObject)
        {
            this._Manager = manager;
            this._DataObject = dataObject;
        }

        public static TR.TnefPropertyTag TagToTnef(DS.TPropertyTag tag)
        {
            return new TR.TnefPropertyTag(Converters.PropertyTag.ToInt32(tag));
        }

        /// <summary>
        /// Determines whether a specific TPropertyTag should be included in the message when interpreting the entire document/message.
        /// </summary>
        /// <param name="tag"></param>
        /// <returns></returns>
        public virtual bool IsTagExcluded(DS.TPropertyTag tag)
        {
            return (Converters.PropertyTag.IsMUFlagSet(tag.Type) || tag.Type == 3840 || tag.Type == 7936 || ExcludeTags.ContainsKey(tag));
        }
        /// <summary>
        /// Enumerates all tags for writing. Overridable.
        /// </summary>
        protected virtual void GetAllTags(TP.PropertyTagSet propertyTagSet)
        {
            DS.TPropertyTag[] tags = _DataObject.PropertyTags;
            for (int iLoop = 0; iLoop < tags.Length; iLoop++)
            {
                if (!IsTagExcluded(tags[iLoop]))
                {
                    propertyTagSet.Add(tags[iLoop]);
                }
            }
        }
        /// <summary>
        /// Collect original tag values from the object. Overridable.
        /// </summary>
        /// <param name="tags"></param>
        /// <returns></returns>
        protected virtual DS.ObjectProperty[] GetAllProps(DS.TPropertyTag[] tags, TP.PropertyTagSet<DS.ObjectProperty> resultPropsSet)
        {
            DS.ObjectProperty[] foundProps = _DataObject.GetProperties(tags);
            var newProps = resultPropsSet;

            for (int iLoop = 0; iLoop < tags.Length; iLoop++)
            {
                //If the proptype is different and the value error code is "not found", we don't have the prop.
                if (foundProps[iLoop].PropertyTag.Type != tags[iLoop].Type && foundProps[iLoop].Value.GetlErr() == -2147221233)
                {
                    //Do nothing.
                }
                else
                {
                    newProps[tags[iLoop]] = foundProps[iLoop];
                }
            }
            return foundProps;
        }

        /// <summary>
        /// Applies properties to the tnef document.
        /// </summary>
        /// <param name="tnefWriter"></param>
        /// <param name="props"></param>
        protected virtual void WriteProps(TR.TnefWriter tnefWriter, TP.PropertyTagSet<DS.ObjectProperty> props)
        {
            PropertiesSerializer propertiesSerializer = new PropertiesSerializer(_DataObject);
            NamedPropertiesSerializer namedPropertiesSerializer = new NamedPropertiesSerializer(_Manager, _DataObject);

            DS.TPropertyTag[] keys = props.GetKeyArray();
            DS.ObjectProperty[] values = props.GetValueArray();

            for (int iLoop = 0; iLoop < keys.Length; iLoop++)
            {
                //Compare property types here, and some specific error cases.
                if (values[iLoop].PropertyTag.Type == keys[iLoop].Type ||
                    (keys[iLoop].Type == 258 && values[iLoop].PropertyTag.Type == 10 && values[iLoop].Value.GetlErr() == -2147220731))
                {
                    if (!CustomProcessProperty(tnefWriter, keys[iLoop], values[iLoop]))
                    {
                        //Find out the proper serializer.
                        ushort id = (ushort)keys[iLoop].Id;
                        if (id > 0x7fff) //0x7fff is the cutoff point for named/unnamed.
                        {
                            namedPropertiesSerializer.AddProperty(keys[iLoop], values[iLoop]);

                        }
                        else
                        {
                            propertiesSerializer.AddProperty(keys[iLoop], values[iLoop]);
                        }
                    }
                }
            }

            //Write the properties.
            propertiesSerializer.Write(tnefWriter);
            namedPropertiesSerializer.Write(tnefWriter);
        }


        /// <summary>
        /// Determines whether a specified property id is for binary purposes.
        /// </summary>
        /// <param name="propId"></param>
        /// <returns></returns>
        public static bool IsPropIdForBinary(short propId)
        {

            ushort p = (ushort)propId;//Unchecked is default conversion to behave as wanted. Original propId can be negative.

            if (p == 125)
            {
                return true;
            }
            else if (p == 29849)
            {
                return false;
            }
            else if (p >= 4096 && p <= 12287)
            {
                if (p == (int)Schema.Message.PR_RTF_COMPRESSED.Id)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else if (p >= 26880 && p <= 31743)
            {
                return true;
            }
            else if (p == 26677 || p == 26672)
            {
                return true;
            }
            else if (p >= 65280)
            {
                //Local scope.
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// Serializes the class to the writer object.
        /// </summary>
        /// <param name="tnefWriter"></param>
        public virtual void SaveTo(TR.TnefWriter tnefWriter, TR.TnefAttributeTag tnefAttributeTag, TR.TnefAttributeLevel tnefAttributeLevel)
        {
            TP.PropertyTagSet propertyTagSet = new TP.PropertyTagSet();
            GetAllTags(propertyTagSet);//Lists document tags, filtered for this context.
            DS.TPropertyTag[] propertyTags = propertyTagSet.GetKeyArray();


            TP.PropertyTagSet<DS.ObjectProperty> propertyValues = new TP.PropertyTagSet<DS.ObjectProperty>();

            DS.ObjectProperty[] foundProps = GetAllProps(propertyTags, propertyValues);


            TP.PropertyTagSet<MAPINameID> PidLid2TagMapKeys = new TP.PropertyTagSet<MAPINameID>();


            tnefWriter.StartAttribute(tnefAttributeTag, tnefAttributeLevel);


            WriteProps(tnefWriter, propertyValues);
        }

        /// <summary>
        /// This method is called before serializing the property.
        /// </summary>
        /// <param name="tPropertyTag"></param>
        /// <param name="objectProperty"></param>
        protected virtual bool CustomProcessProperty(TR.TnefWriter tnefWriter, DS.TPropertyTag tPropertyTag, DS.ObjectProperty objectProperty)
        {
            return false;
        }

    }
}
