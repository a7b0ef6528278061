/*
 * Defers creating a text group dictionary entry until a record is actually saved to the server.
 * Activate stores the dictionary name in a hidden property on the holder and subscribes to
 * BeforeSave. On a server save whose hidden value still matches, the handler first deactivates
 * itself and then creates the group object. It then links the new group's OID into the record's
 * Group attribute. Calling Deactivate without a save simply drops the hidden property and the
 * subscription.
 */
using System.Collections.Generic;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.TypicalText.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using OID = DS.OID;
using Objects = Dravodor.JalmeZo.ExternalModules.BusinessLogic.TypicalText.Schema.Objects;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.TypicalTexts
{
    internal class RecordDeferredSaver
    {
        /// <summary>
        /// This is a static field shared by all instances, and it marks the pending dictionary name
        /// on the holder.
        /// </summary>
        public static TPropertyTag HiddenPropertyTag = PropertyTag.FromString("0x6666001E");
        public RecordDeferredSaver(IObjectHolder objectHolder)
        {
            _ObjectHolder = objectHolder;
        }

        public void Activate(string dictionaryName)
        {
            this._DictionaryName = dictionaryName;
            _ObjectHolder[HiddenPropertyTag].StringValue = dictionaryName;            
          
            _ObjectHolder.BeforeSave += new BeforeSaveObjectHolderEventHandler(_ObjectHolder_BeforeSave);
        }
        
        public void Deactivate()
        {
            RemoveHiddenTag();
            _ObjectHolder.BeforeSave -= new BeforeSaveObjectHolderEventHandler(_ObjectHolder_BeforeSave);
        }
        public void RemoveHiddenTag()
        {            
            _ObjectHolder[HiddenPropertyTag].DeleteValue();            
        }
        void _ObjectHolder_BeforeSave(object sender, BeforeSaveObjectHolderEventArgs e)
        {
            if (e.SavingToServer == false)
                return;
            if (string.IsNullOrEmpty(this._DictionaryName) == true)
                return;
            // A hidden value that has been changed or removed cancels creation; GetHiddenValue
            // returns empty in that case, so it never matches a non-empty name.
            if (GetHiddenValue(_ObjectHolder).CompareTo(this._DictionaryName) != 0)
                return;

            // Deactivating first removes the hidden property before it is saved, and it
            // unsubscribes the handler so later saves cannot create a second group.
            this.Deactivate();
             
            List<DS.ObjectProperty> properties = new List<ObjectProperty>();
           
            // The new group gets the Group category OID and a display name equal to the dictionary
            // name.
            properties.Add(ObjectPropertyBuilder.Create(Group.Category.OID, PropertyTags.ObjectCategoryOID));
            properties.Add(ObjectPropertyBuilder.Create(this._DictionaryName, Group.Attributes.DisplayName.Tag));

            this.DictionaryGroupOID = _ObjectHolder.Session.ObjectDataManager.CreateObject(Objects.TextGroupsDictionary, TextDictionary.Attributes.TextRecordsHierarchy.Tag, properties.ToArray());

            // DictionaryGroupOID is stored either way, but only a non-empty OID is written into
            // the record's Group attribute.
            if(this.DictionaryGroupOID.IsEmptyOrUnspecified() == false)
                _ObjectHolder[Text.Attributes.Group.Tag].OID = this.DictionaryGroupOID;
        }

        public OID DictionaryGroupOID { get; set; }
        /// <summary>
        /// Returns an empty string for a null holder or a missing hidden property.
        /// </summary>
        public string GetHiddenValue(IObjectHolder objectHolder)
        {
            if (HiddenValueExist(objectHolder) == false)
                return string.Empty;

            return objectHolder[HiddenPropertyTag].StringValue;
        }
        public bool HiddenValueExist(IObjectHolder objectHolder)
        {
            if (objectHolder == null)
                return false;
            return objectHolder[HiddenPropertyTag].Exists;
        }
        private readonly IObjectHolder _ObjectHolder;
        private string _DictionaryName;
    }
}
