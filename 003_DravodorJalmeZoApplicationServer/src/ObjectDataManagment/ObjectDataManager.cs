/*
 * Declares the exceptions raised when an object is locked, already exists or does not exist, plus
 * small serializable value types for passing object OIDs with property tags, parent objects with
 * their children, per-user property values and restrictions. UserPropertyTag pairs a property tag
 * with a user OID and reports that OID only when the tag type has the 0x8000 multi-user bit;
 * otherwise it reports DefaultUserOID. UserProperty joins such a tag to a value and checks that
 * the value's discriminator agrees with the tag type, accepting either string type code for the
 * other. Every hash in the file is built with XOR.
 */
using System;

using System.Runtime.Remoting.Messaging;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Dravodor.JalmeZo.ApplicationServer.Converters;


namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment {
    /// <summary>
    /// Carries the display name and OID of a user together with the usual exception message and
    /// inner exception.
    /// </summary>
    [global::System.Serializable]
    public class ObjectLockedException : JalmeZoException
    {

        public string UserDisplayName;
        public DS.OID UserOID;

        public ObjectLockedException(string userDisplayName, DS.OID userOID) : base()
        {
            UserDisplayName = userDisplayName;
            UserOID = userOID;
        }

        public ObjectLockedException(string userDisplayName, DS.OID userOID, string message)
            : base(message)
        {
            UserDisplayName = userDisplayName;
            UserOID = userOID;
        }

        public ObjectLockedException(string userDisplayName, DS.OID userOID, string message, Exception inner)
            : base(message, inner)
        {
            UserDisplayName = userDisplayName;
            UserOID = userOID;
        }

        /// <summary>
        /// The user name and OID are restored from serialization info, so they survive remoting.
        /// </summary>
        protected ObjectLockedException(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            // The keys read here must match the ones written in GetObjectData below, or
            // deserialization fails to find them.
            UserDisplayName = info.GetString("UserDisplayName");
            UserOID = (DS.OID)info.GetValue("UserOID", typeof(DS.OID));
        }

        public override void GetObjectData(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
        {
            // The base data is written first so the message and inner exception travel with the
            // two extra values.
            base.GetObjectData(info, context);
            info.AddValue("UserDisplayName", UserDisplayName);
            info.AddValue("UserOID", UserOID, typeof(DS.OID));
        }
    }


    [global::System.Serializable]
    public class ObjectAlreadyExists : JalmeZoException
    {
        /// <summary>
        /// This constructor is public, unlike the protected one in ObjectLockedException, but it
        /// only passes the data on to the base class.
        /// </summary>
        public ObjectAlreadyExists(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }

        public ObjectAlreadyExists() { }
        public ObjectAlreadyExists(string message) : base(message) { }


    }


    [global::System.Serializable]
    public class ObjectNotExists : JalmeZoException
    {
        public ObjectNotExists(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }

        public ObjectNotExists() { }
        public ObjectNotExists(string message) : base(message) { }


    }




    /// <summary>
    /// Информация о свойстве объекта
    /// </summary>
    [Serializable]
    public struct OIDAndPropertyTags
    {

        /// <summary/>
        public readonly DS.OID OID;

        /// <summary/>
        public readonly DS.TPropertyTag[] PropertyTags;


        /// <summary/>
        public OIDAndPropertyTags(DS.OID OID,
            DS.TPropertyTag[] propertyTags)
        {
            // The parameter has the same name as the field, so the field has to be written through
            // this.
            this.OID = OID;
            PropertyTags = propertyTags;
        }


        /// <summary>
        /// The tag array is hashed by reference, so two instances holding equal tags in different
        /// arrays usually hash differently; a null array adds nothing.
        /// </summary>
        public override int GetHashCode()
        {
            int result = Dravodor.JalmeZo.ApplicationServer.Converters.OID.GetHashCode(OID);

            if (this.PropertyTags != null)
            {
                result ^= this.PropertyTags.GetHashCode();
            }

            return result;
        }




    }

    [Serializable]
    public struct ParentAndChildren
    {
        public DS.OID ParentOID;
        /// <summary>
        /// Each entry groups child OIDs under the container tag they belong to; null is allowed and
        /// is skipped when hashing.
        /// </summary>
        public ContainerTagsAndChildren[] Children;

        [Serializable]
        public struct ContainerTagsAndChildren
        {
            public DS.TPropertyTag ContainerTag;
            public DS.OID[] OIDs;


            /// <summary>
            /// The XOR makes the hash independent of OID order, and a repeated OID cancels itself:
            /// OIDs [A, A] hash the same as an empty list, leaving only the tag hash.
            /// </summary>
            public override int GetHashCode()
            {
                int result = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.GetHashCode(ContainerTag);

                if (OIDs != null)
                {

                    foreach (DS.OID oid in OIDs)
                    {
                        result ^= OID.GetHashCode(oid);
                    }
                }

                return result;
            }

        }


        /// <summary>
        /// Each child group's hash is XOR-ed in, so reordering the groups does not change the
        /// result.
        /// </summary>
        public override int GetHashCode()
        {
            int result = OID.GetHashCode(ParentOID);

            if (Children != null)
            {
                foreach (ContainerTagsAndChildren children in Children)
                {
                    result ^= children.GetHashCode();
                }
            }

            return result;
        }
    }




    /// <summary>
    /// Пользовательское свойство (свойство вместе с информацией об идентификаторе пользователя)
    /// </summary>
    [Serializable]
    public struct UserProperty
    {
        /// <summary>
        /// Тег свойства пользователя
        /// </summary>
        public UserPropertyTag UserTag;
        /// <summary>
        /// Значение свойства
        /// </summary>
        public DS.PropertyValue Value;


        /// <summary>
        /// Masking with 0x7FFF clears only the 0x8000 multi-user bit: a tag type of 0x801F becomes
        /// 0x001F.
        /// </summary>
        const short NoMultiUserFlag = 0x7FFF;


        public UserProperty(DS.PropertyValue Value, UserPropertyTag UserTag)
        {
            this.UserTag = UserTag;
            this.Value = Value;
        }

        public UserProperty(DS.PropertyValue Value, DS.TPropertyTag Tag)
            : this(Value, new UserPropertyTag(Tag))
        {
        }

        public UserProperty(DS.ObjectProperty Property)
            : this(Property.Value, new UserPropertyTag(Property.PropertyTag))
        {
        }


        /// <summary>
        /// The user OID is stored only when the tag type has the 0x8000 bit; otherwise _UserOID
        /// stays null, and the UserOID getter then returns DefaultUserOID anyway.
        /// </summary>
        public UserProperty(DS.ObjectProperty Property, DS.OID userOID)
        {
            Value = Property.Value;
            UserTag = new UserPropertyTag();
            UserTag.Tag = Property.PropertyTag;

            if ((Property.PropertyTag.Type & 0x8000) != 0)
            {
                UserTag.UserOID = userOID;
            }
        }

        /// <summary>
        /// Returns true only when both codes, after their flags are stripped, are 0x001E or 0x001F,
        /// so either code is accepted for the other. The value loses only its multi-value flag,
        /// while the tag loses every flag.
        /// </summary>
        private static bool _StringDuality(short valueDiscriminator, short tagType)
        {
            valueDiscriminator = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.TypeRemoveMVFlag(valueDiscriminator); // отбрасываем признак мульти-свойства, остаётся только тип свойства (дуальность присуща строкам)
            tagType = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.TypeRemoveFlags(tagType);

            return ((valueDiscriminator == 0x001E || valueDiscriminator == 0x001F)
                && (tagType == 0x001E || tagType == 0x001F));
        }

        public void Validate()
        {
            Validate(false);
        }

        /// <summary>
        /// With skipEmpty, a tag whose Id and Type are both 0 or 1 is taken as an unfilled slot and
        /// is not checked at all.
        /// </summary>
        public void Validate(bool skipEmpty)
        {
            if (skipEmpty)
            {
                if (UserTag.Tag.Id == 0
                    || UserTag.Tag.Id == 1)
                {
                    if (UserTag.Tag.Type == 0
                        || UserTag.Tag.Type == 1)
                    {
                        return;
                    }
                }
            }


            // Example: a tag type of 0x801F masks to 0x001F and passes with a discriminator of
            // 0x001F; a tag of 0x001E with a discriminator of 0x001F fails the first test but
            // passes through _StringDuality; a tag of 0x0003 with a discriminator of 0x001F
            // throws.
            if ((UserTag.Tag.Type & NoMultiUserFlag) != Value.Discriminator
                && !_StringDuality(Value.Discriminator, UserTag.Tag.Type))
            {
                throw new System.ApplicationException("(UserProperty.UserTag.Tag.Type & NoMultiUserFlag) != UserProperty.Value.Discriminator.");
            }
        }


        /// <summary>
        /// Stops at the first invalid element with its ApplicationException; a null array throws
        /// NullReferenceException when its Length is read.
        /// </summary>
        public static void Validate(UserProperty[] UserProperties)
        {
            for (int i = 0; i < UserProperties.Length; i++)
            {
                UserProperties[i].Validate();
            }
        }

        public static void Validate(UserProperty[] UserProperties, bool skipEmpty)
        {
            for (int i = 0; i < UserProperties.Length; i++)
            {
                UserProperties[i].Validate(skipEmpty);
            }
        }

        public static void Validate(DS.ObjectProperty objectProperty)
        {

            // This overload strips the flag with PropertyTag.TypeRemoveMUFlag instead of the
            // 0x7FFF mask, while the message prints the masked value for comparison.
            if (objectProperty.Value.Discriminator != PropertyTag.TypeRemoveMUFlag(objectProperty.PropertyTag.Type)
                && !_StringDuality(objectProperty.Value.Discriminator, objectProperty.PropertyTag.Type))
            {
                throw new System.ApplicationException(
                    string.Format(
                    "objectProperty.Value.Discriminator (0x{0:X4})!= (objectProperty.PropertyTag.Type & NoMultiUserFlag) (0x{1:X4})",
                        objectProperty.Value.Discriminator,
                        (objectProperty.PropertyTag.Type & NoMultiUserFlag)));
            }

        }

        /// <summary>
        /// Checks each inner array in turn, with the same rules as the single-array overloads.
        /// </summary>
        public static void Validate(UserProperty[][] UserPropertiesArray)
        {
            for (int i = 0; i < UserPropertiesArray.Length; i++)
            {
                Validate(UserPropertiesArray[i]);
            }
        }

        public static void Validate(UserProperty[][] UserPropertiesArray, bool skipEmpty)
        {
            for (int i = 0; i < UserPropertiesArray.Length; i++)
            {
                Validate(UserPropertiesArray[i], skipEmpty);
            }
        }

    }


    /// <summary>
    /// Pairs an untyped restriction object with the OID of one user; the two-user form below holds
    /// two OIDs.
    /// </summary>
    [Serializable]
    public struct UserPropertyRestriction
    {
        public object Restriction;
        public DS.OID UserOID;

        public UserPropertyRestriction(object restriction, DS.OID userId)
        {
            Restriction = restriction;
            UserOID = userId;
        }
    }


    [Serializable]
    public struct UserPropertyRestriction2
    {
        public object Restriction;
        public DS.OID UserOID1;
        public DS.OID UserOID2;

        public UserPropertyRestriction2(object restriction, DS.OID userId1, DS.OID userId2)
        {
            Restriction = restriction;
            UserOID1 = userId1;
            UserOID2 = userId2;
        }
    }




    /// <summary>
    /// Универсальный тэг свойства пользователя
    /// </summary>
    [Serializable]
    public struct UserPropertyTag : IComparable<UserPropertyTag>, IEquatable<UserPropertyTag>
    {
        /// <summary>
        /// Тэг свойства. В случае если свойство является пользовательским (указан ненулевой userOID), тэг свойства не должен иметь установленного бита мульти-пользовательской собственности (0x8000)  
        /// </summary>
        public DS.TPropertyTag Tag;

        /// <summary>
        /// Идентификатор пользователя который "владеет" свойством. Если идентификатор пользователя нулевой - свойство уже не является пользовательским. 
        /// Если свойство не является пользовательским (пользовательский идентификатор нулевой) - бит мульти-пользовательской собственности (0x8000) должен быть обнулён 
        /// </summary>
        DS.OID? _UserOID;

        /// <summary>
        /// Stands for "no particular user" and is what the UserOID getter returns for tags without
        /// the multi-user bit.
        /// </summary>
        public static readonly DS.OID DefaultUserOID = JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;
        /// <summary>
        /// Cached so GetHashCode gives a null _UserOID the same hash as DefaultUserOID, matching
        /// Equals, which treats the two as the same.
        /// </summary>
        static int _DefaultUserOIDHashCode = OID.GetHashCode(DefaultUserOID);


        public static bool IsMultivalue(UserPropertyTag userTag)
        {
            return PropertyTag.IsMultivalue(userTag.Tag.Type);
        }


        public UserPropertyTag(DS.TPropertyTag tag, DS.OID userOID)
        {
            Tag = tag;
            _UserOID = userOID;
        }

        public UserPropertyTag(DS.TPropertyTag Tag)
        {
            this.Tag = Tag;
            this._UserOID = DefaultUserOID;
        }



        /// <summary>
        /// The getter ignores the stored OID unless the tag type has bit 0x8000. With the bit set
        /// it reads _UserOID.Value, which throws InvalidOperationException if no OID was ever
        /// given.
        /// </summary>
        public DS.OID UserOID
        {
            get
            {
                if ((Tag.Type & 0x8000) == 0)
                {
                    return DefaultUserOID;
                }
                /* Идентификатор получаем только в том случае когда тег свойства является пользовательским (возможно это неэффективно) */

                return _UserOID.Value;

            }

            // The value is stored whatever the tag's bit is, but the getter shows it only once the
            // tag has bit 0x8000.
            set
            {
                _UserOID = value;
            }
        }



        /// <summary>
        /// Null and DefaultUserOID count as the same "no user" value on either side. Two tags are
        /// equal only if their property tags match and both have no user or both have the same
        /// user. Unlike the getter, this reads the stored OID without checking bit 0x8000.
        /// </summary>
        public bool Equals(UserPropertyTag tag)
        {
            if (Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.Equals(Tag, tag.Tag) == false)
            {
                return false;
            }

            if (_UserOID == null || OID.Equals(_UserOID.Value, DefaultUserOID))
            {
                if (tag._UserOID == null || OID.Equals(tag._UserOID.Value, DefaultUserOID))
                {
                    return true;// OID-ы равны
                }

                return false; // OID-ы не равны
            }

            if (tag._UserOID == null || OID.Equals(tag._UserOID.Value, DefaultUserOID))
            {
                return false;
            }

            return OID.Equals(_UserOID.Value, tag._UserOID.Value);
        }

        #region IComparable<UserPropertyTag> Members

        /// <summary>
        /// Orders by tag Id, then by tag Type, then by the UserOID property's string form, compared
        /// case-insensitively. Because the property is used, tags without bit 0x8000 all compare
        /// with DefaultUserOID whatever OID is stored.
        /// </summary>
        int IComparable<UserPropertyTag>.CompareTo(UserPropertyTag other)
        {
            if (Tag.Id < other.Tag.Id)
            {
                return -1;
            }
            if (Tag.Id > other.Tag.Id)
            {
                return 1;
            }

            if (Tag.Type < other.Tag.Type)
            {
                return -1;
            }
            if (Tag.Type > other.Tag.Type)
            {
                return 1;
            }

            return string.Compare(
                Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString(this.UserOID),
                Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString(other.UserOID), true);

        }


        #endregion

        /// <summary>
        /// XORs the tag hash with the stored OID's hash, or with the cached default hash when none
        /// is stored.
        /// </summary>
        public override int GetHashCode()
        {
            int result = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.GetHashCode(this.Tag);

            if (_UserOID != null)
            {
                result ^= OID.GetHashCode(_UserOID.Value);
            }
            else
            {
                result ^= _DefaultUserOIDHashCode;
            }

            return result;
        }
    }
}
