/*
 * Presents an IObjectHolder through the DS.IObject interface. Code that expects DS.IObject can
 * then read and write the holder's properties, open property streams, create, open and delete
 * child objects, and save. Single-property access goes through the holder's indexer by tag, while
 * reads across several objects go through the holder's session. Reference counting, pings and
 * disposal are forwarded unchanged. Every child wrapper created or opened here carries the
 * parent's encryption mode, which matters only in SaveChanges: in Decryption mode the holder is
 * told not to save to the server before its own SaveChanges runs.
 */
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin
{
    /// <summary>
    /// Обертка над IObjectHolder для преобразования к IObject.
    /// </summary>
    public class ObjectHolderWrapperIObject : DS.IObject
    {
        /// <summary>
        /// Chooses how SaveChanges behaves. Decryption switches off saving to the server on holders
        /// that support it, while Encryption saves as usual.
        /// </summary>
        public enum EncryptionModeEnum
        {
            Encryption,
            Decryption
        }

        #region Members

        /// <summary>
        /// Fixed at construction and passed on to every child wrapper made by CreateObject and
        /// OpenObject.
        /// </summary>
        private EncryptionModeEnum _EncryptionMode;
        /// <summary>
        /// The wrapper keeps no copy of property values; each read and write goes straight to this
        /// holder.
        /// </summary>
        private IObjectHolder _ObjectHolder;

        #endregion

        #region Constructors
        /// <summary>
        /// Neither argument is checked, so a null holder only surfaces later, when a member
        /// dereferences it.
        /// </summary>
        public ObjectHolderWrapperIObject(IObjectHolder objectHolder, EncryptionModeEnum encryptionMode)
        {
            _ObjectHolder = objectHolder;
            _EncryptionMode = encryptionMode;
        }

        #endregion

        /// <summary>
        /// Reads and writes go straight to the holder's CategoryId.
        /// </summary>
        public DS.OID CategoryId
        {
            get
            {
                return _ObjectHolder.CategoryId;
            }
            set
            {
                _ObjectHolder.CategoryId = value;
            }
        }

        public DS.OID CopyObject(DS.OID ObjectToCopy, DS.TPropertyTag SourceContainerPropertyTag, DS.OID oidDestinationObject, DS.TPropertyTag DestinationContainerPropertyTag, DS.TPropertyTag[] PropertyTagsToExclude)
        {
            throw new NotImplementedException();
        }

        public void CopyObjectRef(DS.OID ObjectToCopy, DS.TPropertyTag SourceContainerPropertyTag, DS.OID oidDestinationObject, DS.TPropertyTag DestinationContainerPropertyTag)
        {
            throw new NotImplementedException();
        }

        public void CopyObjectRefs(DS.OID[] ObjectsToCopy, DS.TPropertyTag SourceContainerPropertyTag, DS.OID oidDestinationObject, DS.TPropertyTag DestinationContainerPropertyTag, DS.IProgressCallback progress)
        {
            throw new NotImplementedException();
        }

        public DS.OID[] CopyObjects(DS.OID[] ObjectsToCopy, DS.TPropertyTag SourceContainerPropertyTag, DS.OID oidDestinationObject, DS.TPropertyTag DestinationContainerPropertyTag, DS.TPropertyTag[] PropertyTagsToExclude, DS.IProgressCallback progress)
        {
            throw new NotImplementedException();
        }

        public void CopyProperties(DS.TPropertyTag[] PropertyTagsToCopy, DS.OID[] ObjectsToCopyPropertiesIn, DS.IProgressCallback ProgressCallback)
        {
            throw new NotImplementedException();
        }

        public DS.OID CopyTo(DS.OID oidDestinationObject, DS.TPropertyTag DestContainerPropertyTag, DS.TPropertyTag[] PropertyTagsToExclude, DS.IProgressCallback ProgressCallback)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Looks up the container attribute by tag in the holder's category. The child is then
        /// created through the holder under that attribute, using the attribute's contained
        /// category, and wrapped with the same mode.
        /// </summary>
        public DS.IObject CreateObject(DS.TPropertyTag ContainerPropertyTag)
        {
            IAttributeDescriptionHolder attrHolder = _ObjectHolder.Category[ContainerPropertyTag];
            // When the category has no attribute for this tag, a CustomWrapperAttributeHolder is
            // built from the tag's string form, the tag and the category and used instead.
            // Creation therefore works even for tags the category does not declare.
            if (attrHolder == null)
            {
                attrHolder = new CustomWrapperAttributeHolder(
                    DS.TPropertyTagExtensions.ToStringRepresentation(ContainerPropertyTag), ContainerPropertyTag, _ObjectHolder.Category);
            }

            return new ObjectHolderWrapperIObject(_ObjectHolder.CreateObject(attrHolder, attrHolder.ContainedCategory), _EncryptionMode);
        }

        /// <summary>
        /// Single and bulk deletes both map to RemoveObjects on the holder with an array of OIDs
        /// for the given container tag.
        /// </summary>
        public void DeleteObject(DS.OID oidObject, DS.TPropertyTag ContainerPropertyTag)
        {
            _ObjectHolder.RemoveObjects(ContainerPropertyTag, new DS.OID[] { oidObject });
        }

        public void DeleteObjects(DS.OID[] Objects, DS.TPropertyTag ContainerPropertyTag, DS.IProgressCallback progress)
        {
            _ObjectHolder.RemoveObjects(ContainerPropertyTag, Objects);
        }

        /// <summary>
        /// Tags are deleted one at a time in array order, so an exception on one tag leaves the
        /// earlier ones already deleted.
        /// </summary>
        public void DeleteProperties(DS.TPropertyTag[] PropertyTags)
        {
            foreach (DS.TPropertyTag propTag in PropertyTags)
            {
                _ObjectHolder[propTag].DeleteValue();
            }
        }

        public DS.ObjectProperty[] DeletePropertiesWithInfo(DS.TPropertyTag[] PropertyTags)
        {
            foreach (DS.TPropertyTag propTag in PropertyTags)
            {
                _ObjectHolder[propTag].DeleteValue();
            }

            return new DS.ObjectProperty[PropertyTags.Length];
        }

        public void DeleteProperty(DS.TPropertyTag PropertyTag)
        {
            _ObjectHolder[PropertyTag].DeleteValue();
        }

        public DS.IContainerTable GetContainerTable(DS.TPropertyTag ContainerPropertyTag)
        {
            throw new NotImplementedException();
        }

        public string[] GetObjectLocationStringsByPropertyTag(DS.TPropertyTag PropertyTag)
        {
            throw new NotImplementedException();
        }

        public DS.OID[] GetObjectOIDsByPropertyTag(DS.TPropertyTag PropertyTag)
        {
            throw new NotImplementedException();
        }

        public DS.IContainerTable GetObjects(DS.TPropertyTag[] ContainerPropertyTags, DS.IObject_package.NestingLevel Destination)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Passes the full tag list to ReSetFetchedAttributes before reading, then reads each tag
        /// through the indexer. Element i of the result therefore belongs to PropertyTags[i], and
        /// an empty tag array gives an empty result.
        /// </summary>
        public DS.ObjectProperty[] GetProperties(DS.TPropertyTag[] PropertyTags)
        {
            _ObjectHolder.ReSetFetchedAttributes(PropertyTags);
            List<DS.ObjectProperty> returnList = new List<DS.ObjectProperty>();
            for (int i = 0; i < PropertyTags.Length; ++i)
            {
                returnList.Add(_ObjectHolder[PropertyTags[i]].Property);
            }

            return returnList.ToArray();
        }

        /// <summary>
        /// A value whose discriminator is ptError counts as absent and raises PropertyNotExist.
        /// GetPropertyNoThrow returns the same value as is.
        /// </summary>
        public DS.ObjectProperty GetProperty(DS.TPropertyTag PropertyTag)
        {
            DS.ObjectProperty prop = _ObjectHolder[PropertyTag].Property;
            if (prop.Value.Discriminator == DS.ptError.ConstVal)
                throw new DS.PropertyNotExist();
            return prop;
        }

        public DS.ObjectProperty GetPropertyNoThrow(DS.TPropertyTag PropertyTag)
        {
            return _ObjectHolder[PropertyTag].Property;
        }

        /// <summary>
        /// Reads the given tags for many objects in one call to the holder's session rather than
        /// opening each object. The result has one row per object and one column per tag. For
        /// Objects of length 2 and PropertyTags of length 3 it returns two arrays of three
        /// ObjectProperty each, with row i belonging to Objects[i].
        /// </summary>
        public DS.ObjectProperty[][] GetChildObjectProperties(DS.OID[] Objects, DS.TPropertyTag[] PropertyTags)
        {
            IPropertyValueHolder[][] properties = _ObjectHolder.Session.GetObjectsProperties(Objects, PropertyTags);
            List<DS.ObjectProperty[]> returnList = new List<DS.ObjectProperty[]>();
            for (int i = 0; i < properties.Length; ++i)
            {
                List<DS.ObjectProperty> propList = new List<DS.ObjectProperty>();
                for (int j = 0; j < properties[i].Length; ++j)
                {
                    DS.TPropertyTag tag = PropertyTags[j];
                    DS.PropertyValue val;
                    // When the ObjectOID tag comes back as ptError, the OID is not reported as an
                    // error. Instead a new value is built from Objects[i], the OID that was asked
                    // for.
                    if (DS.TPropertyTagExtensions.IsEquals(tag, ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectOID) && properties[i][j].Property.Discriminator == DS.ptError.ConstVal)
                    {
                        val = new DS.PropertyValue();
                        val.SetoidVal(Objects[i]);
                    }
                    else
                    {
                        // For every other tag, the tag's Type is set to the discriminator of the
                        // returned value. The tag and value in each ObjectProperty then agree on
                        // type, including ptError for values that could not be read.
                        tag.Type = properties[i][j].Property.Discriminator;
                        val = properties[i][j].Property;
                    }

                    propList.Add(new DS.ObjectProperty(tag, val));
                }
                returnList.Add(propList.ToArray());
            }

            return returnList.ToArray();
        }

        public DS.TPropertyTag GetPropertyTagByName(string PropertyName)
        {
            throw new NotImplementedException();
        }

        public bool IsA(DS.OID CategoryId)
        {
            throw new NotImplementedException();
        }

        public void MoveObject(DS.OID ObjectToMove, DS.TPropertyTag SourceContainerPropertyTag, DS.OID oidDestinationObject, DS.TPropertyTag DestinationContainerPropertyTag)
        {
            throw new NotImplementedException();
        }

        public void MoveObjects(DS.OID[] ObjectsToMove, DS.TPropertyTag SourceContainerPropertyTag, DS.OID oidDestinationObject, DS.TPropertyTag DestinationContainerPropertyTag, DS.IProgressCallback progress)
        {
            throw new NotImplementedException();
        }

        public DS.IObject OpenObject(DS.TPropertyTag ContainerPropertyTag, DS.OID oidObject)
        {
            // Unlike CreateObject, there is no fallback here: the attribute is taken from the
            // category exactly as the category returns it for the tag.
            return new ObjectHolderWrapperIObject(_ObjectHolder.OpenObject(_ObjectHolder.Category[ContainerPropertyTag], oidObject), _EncryptionMode);
        }

        public DS.IObject OpenParentObject()
        {
            throw new NotImplementedException();
        }

        public DS.IStreamIterator OpenProperty(DS.TPropertyTag PropertyTag, DS.IObject_package.PropertyAccessMode AccessMode)
        {
            // Starts at 0, so an access mode other than the three handled below reaches OpenStream
            // with that zero value.
            ApplicationServer.ObjectDataManagment.BinaryStreamAccessMode accessMode = 0;

            // eWrite maps to ReadAndWrite and eCreate to CreateAndReadWrite, so a stream opened
            // for writing can also be read back.
            switch (AccessMode)
            {
                case DS.IObject_package.PropertyAccessMode.eWrite:
                    accessMode = ApplicationServer.ObjectDataManagment.BinaryStreamAccessMode.ReadAndWrite;
                    break;

                case DS.IObject_package.PropertyAccessMode.eRead:
                    accessMode = ApplicationServer.ObjectDataManagment.BinaryStreamAccessMode.Read;
                    break;

                case DS.IObject_package.PropertyAccessMode.eCreate:
                    accessMode = ApplicationServer.ObjectDataManagment.BinaryStreamAccessMode.CreateAndReadWrite;
                    break;
            }

            // The holder's stream is wrapped in StreamExWrapper so it can be returned as
            // DS.IStreamIterator.
            return new ApplicationServer.IO.StreamExWrapper(_ObjectHolder[PropertyTag].OpenStream(accessMode, true));
        }

        public DS.TPropertyTag ParentObjectContainerTag
        {
            // Comes from the holder's ParentContainerAttribute rather than from anything stored in
            // the wrapper.
            get { return _ObjectHolder.ParentContainerAttribute.Tag; }
        }

        public DS.TPropertyTag[] PropertyTags
        {
            get { throw new NotImplementedException(); }
        }

        public void SetProperties(DS.ObjectProperty[] Properties)
        {
            // Values are assigned in array order through the holder's indexer, so when two entries
            // share a tag the later value is the one kept.
            for (int i = 0; i < Properties.Length; ++i)
            {
                _ObjectHolder[Properties[i].PropertyTag].Value = Properties[i].Value;
            }
        }

        public void SetProperty(DS.ObjectProperty _Property)
        {
            _ObjectHolder[_Property.PropertyTag].Value = _Property.Value;
        }

        public void BeginModification()
        {
            throw new NotImplementedException();
        }

        public void CommitChanges()
        {
            throw new NotImplementedException();
        }

        public void EndModification()
        {
            throw new NotImplementedException();
        }

        public void RollbackChanges()
        {
            throw new NotImplementedException();
        }

        public void SaveChanges()
        {
            // In Decryption mode, a holder that implements IObjectHolderExtender is barred from
            // saving to the server before its SaveChanges runs; other holders save normally in
            // either mode. The flag is not set back here, so it stays off on that holder
            // afterwards.
            if (_EncryptionMode == EncryptionModeEnum.Decryption)
            {
                // запрещаем базовым сервисам аппсервера сохранять проперти
                if (_ObjectHolder is IObjectHolderExtender)
                {
                    ((IObjectHolderExtender)_ObjectHolder).AllowSavingToServer = false;
                }
            }
            _ObjectHolder.SaveChanges();
        }

        public DS.ITransactiveEntity_package.Info TransactionStatus()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// AddRef, RemoveRef, Destroy, the pings and Dispose all go straight to the holder. The
        /// wrapper has no lifetime of its own, and disposing it disposes the holder.
        /// </summary>
        public void AddRef()
        {
            _ObjectHolder.AddRef();
        }

        public void Destroy()
        {
            _ObjectHolder.Destroy();
        }

        public int LifeTime
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public void RemoveRef()
        {
            _ObjectHolder.RemoveRef();
        }

        public void OnewayPing()
        {
            _ObjectHolder.OnewayPing();
        }

        public void Ping()
        {
            _ObjectHolder.Ping();
        }

        public void Dispose()
        {
            _ObjectHolder.Dispose();
        }

        public bool ACLInherited
        {
            get { throw new NotImplementedException(); }
        }

        public void ACLInheritedReset(DS.IACLObject_package.ACLInheritedResetEnum ResetFlag)
        {
            throw new NotImplementedException();
        }

        public DS.OID[] DelegateesGroups
        {
            get { throw new NotImplementedException(); }
        }

        public DS.OID[] DelegateesUsers
        {
            get { throw new NotImplementedException(); }
        }

        public DS.OID[] Delegators
        {
            get { throw new NotImplementedException(); }
        }

        public void GetACL(DS.OID oidAgent, bool RetrieveOnlyInherited, out DS.ACLAccessInfo[] AllowedRights, out DS.ACLAccessInfo[] DeniedRights)
        {
            throw new NotImplementedException();
        }

        public void GetDelegatedACL(DS.OID oidDelegator, DS.OID oidDelegatee, bool RetrieveOnlyInherited, out DS.ACLAccessInfo[] DelegatedRights)
        {
            throw new NotImplementedException();
        }

        public DS.OID OwnerOID
        {
            get
            {
                // услуга не поддерживается - нет доступа к объекту проперти
                throw new NotImplementedException();
            }
            set
            {
                // услуга не поддерживается - нет доступа к объекту проперти
                throw new NotImplementedException();
            }
        }

        public DS.OID ParentObjectOID
        {
            // Both getter and setter go through _ObjectHolder.Parent, so the holder needs a parent
            // object. Setting changes the Id on that parent object itself.
            get
            {
                return _ObjectHolder.Parent.Id;
            }
            set
            {
                _ObjectHolder.Parent.Id = value;
            }
        }

        public DS.OID[] ParticipatingGroups
        {
            get { throw new NotImplementedException(); }
        }

        public DS.OID[] ParticipatingUsers
        {
            get { throw new NotImplementedException(); }
        }

        public void RemoveDelegatee(DS.OID oidDelegatee, DS.OID oidDelegator)
        {
            throw new NotImplementedException();
        }

        public void RemoveParticipatingGroup(DS.OID oidGroup)
        {
            throw new NotImplementedException();
        }

        public void RemoveParticipatingUser(DS.OID oidUser)
        {
            throw new NotImplementedException();
        }

        public void SetACL(DS.OID oidAgent, DS.ACLAccessInfo[] AllowedRights, DS.ACLAccessInfo[] DeniedRights)
        {
            throw new NotImplementedException();
        }

        public void SetDelegatedACL(DS.OID oidDelegator, DS.OID oidDelegatee, DS.ACLAccessInfo[] DelegatedRights)
        {
            throw new NotImplementedException();
        }

        public DS.IStreamIterator Serialize(DS.ISerializable_package.SerializeEnum SerializationDirection)
        {
            throw new NotImplementedException();
        }

        public DS.OID Id
        {
            // The wrapper reports the holder's Id unchanged.
            get { return _ObjectHolder.Id; }
        }

        public string LocationString
        {
            // Asks the holder for its location string using the DetectByAllContainers option.
            get { return _ObjectHolder.GetLocationString(ApplicationServer.ObjectDataManagment.LocationStringDetection.DetectByAllContainers); }
        }

        public void AddFilterSource(DS.OID SourceObjectOID, bool ProcessSubObjects)
        {
            throw new NotImplementedException();
        }

        public DS.TPropertyTag FilterRestrictedContainerTag
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public DS.TableRestriction FilterRestriction
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public DS.TFilterSource[] FilterSources
        {
            get { throw new NotImplementedException(); }
        }

        public void RemoveFilterSource(DS.OID SourceObjectOID)
        {
            throw new NotImplementedException();
        }

        public void AddFilter(DS.OID FilterOID)
        {
            throw new NotImplementedException();
        }

        public DS.OID[] FilterOIDs
        {
            get { throw new NotImplementedException(); }
        }

        public void RemoveFilter(DS.OID FilterOID)
        {
            throw new NotImplementedException();
        }
    }
}
