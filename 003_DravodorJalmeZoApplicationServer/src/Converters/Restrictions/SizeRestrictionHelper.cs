/*
 * Wraps the DS restriction structures used to filter database selections behind
 * IRestrictionHelper, so callers build each kind from a property tag plus operands and later pull
 * the finished object out through GetRestriction. Each helper fills its public Restriction field
 * in its constructors. Optional user OIDs decide the output: a helper left at
 * UserPropertyTag.DefaultUserOID yields the bare restriction, while any other user wraps it in
 * UserPropertyRestriction, or in UserPropertyRestriction2 for the two-property comparison.
 * SubRestrictionHelper has no user and returns its restriction unwrapped. Typed constructors turn
 * raw values into DS.PropertyValue through Properties.PropertyValueBuilder.
 */
namespace Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions
{
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

    /// <summary>
    /// Класс, используемый при задании ограничения на размер свойства при выборке из БД.
    /// </summary>
    public class SizeRestrictionHelper : IRestrictionHelper
    {
        /// <summary>
        /// The parameterless constructor leaves this at its default, in which case the caller sets
        /// its members directly.
        /// </summary>
        public DS.SizeRestriction Restriction;
        /// <summary>
        /// The default OID means no user; only a different value makes GetRestriction wrap the
        /// result.
        /// </summary>
        public DS.OID UserId = UserPropertyTag.DefaultUserOID;
        public SizeRestrictionHelper() { }
        public SizeRestrictionHelper(DS.TPropertyTag tag, int relop, int size)
        {
            Restriction.PropertyTag = tag;
            Restriction.relop = relop;
            Restriction.Size = size;
        }
        public SizeRestrictionHelper(DS.TPropertyTag tag, int relop, int size, DS.OID userId)
            : this(tag, relop, size)
        {
            this.UserId = userId;
        }
        // IRestrictionHelper
        public object GetRestriction()
        {
            // The comparison goes through OID.Equals against the default user OID, so a
            // caller-supplied OID equal in value to the default also yields the bare restriction.
            return OID.Equals(UserId, UserPropertyTag.DefaultUserOID) ? 
                       (object)Restriction : new UserPropertyRestriction(Restriction, UserId);
        }
    }

    /// <summary>
    /// Класс, используемый при задании ограничения на значения свойства при выборке из БД.
    /// </summary>
    public class PropertyRestrictionHelper : IRestrictionHelper
    {
        public DS.PropertyRestriction Restriction;
        public DS.OID UserId = UserPropertyTag.DefaultUserOID;
        public PropertyRestrictionHelper() { }
        /// <summary>
        /// Fill puts the tag in Restriction.PropertyTag and in the value's tag, then the raw value
        /// replaces only PropertyValue.Value, which keeps that tag.
        /// </summary>
        public PropertyRestrictionHelper(DS.TPropertyTag tag, DS.PropertyValue value, int relop)
        {
            Fill(tag, relop);
            Restriction.PropertyValue.Value = value;
        }
        /// <summary>
        /// Builds an equality restriction on ObjectCategoryOID whose value holds the whole
        /// categoryIDs array as one item set through SetMVoidVal.
        /// </summary>
        public static PropertyRestrictionHelper CreateCategoryByOR(DS.OID[] categoryIDs)
        {
            PropertyRestrictionHelper result = new PropertyRestrictionHelper();
            result.Fill(ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID, DS.relopEQ.ConstVal);
            DS.ObjectProperty objectProperty = new DS.ObjectProperty();
            objectProperty.PropertyTag = ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID;
            // Type 7936 is set on this property's own tag rather than through Fill, so the type
            // that Fill derived through TypeRemoveMVFlag does not reach the stored value.
            objectProperty.PropertyTag.Type = 7936;
            objectProperty.Value.SetMVoidVal(categoryIDs);
            // Replaces the entire PropertyValue that Fill prepared; from Fill, only relop and
            // Restriction.PropertyTag remain.
            result.Restriction.PropertyValue = objectProperty;
            return result;
        }
        /// <summary>
        /// Unlike the PropertyValue overload, the whole ObjectProperty replaces what Fill set, so
        /// the value's tag and type come from the caller's object and not from tag.
        /// </summary>
        public PropertyRestrictionHelper(DS.TPropertyTag tag, DS.ObjectProperty value, int relop)
        {
            Fill(tag, relop);
            Restriction.PropertyValue = value;
        }
        /// <summary>
        /// Chains to the three-argument constructor and then sets Parameters; overloads without a
        /// parameters argument leave Parameters at its default.
        /// </summary>
        public PropertyRestrictionHelper(DS.TPropertyTag tag, DS.PropertyValue value, int relop, DS.RestrictionParameters parameters)
            : this(tag, value, relop)
        {
            Restriction.Parameters = parameters;
        }
        public PropertyRestrictionHelper(DS.TPropertyTag tag, DS.ObjectProperty value, int relop, DS.RestrictionParameters parameters)
            : this(tag, value, relop)
        {
            Restriction.Parameters = parameters;
        }
        public PropertyRestrictionHelper(DS.TPropertyTag tag, DS.PropertyValue value, int relop, DS.RestrictionParameters parameters, DS.OID userId)
            : this(tag, value, relop, parameters)
        {
            this.UserId = userId;
        }
        public PropertyRestrictionHelper(DS.TPropertyTag tag, DS.ObjectProperty value, int relop, DS.RestrictionParameters parameters, DS.OID userId)
            : this(tag, value, relop, parameters)
        {
            this.UserId = userId;
        }
        public PropertyRestrictionHelper(DS.TPropertyTag tag, string value, int relop)
        {
            Fill(tag, relop);
            // The builder's second argument is true only when tag.Type, after
            // PropertyTag.TypeRemoveMUFlag, equals 31, so the choice follows the property's tag
            // type and not the caller.
            Restriction.PropertyValue.Value = Properties.PropertyValueBuilder.Create(value, (31 == PropertyTag.TypeRemoveMUFlag(tag.Type)));
        }
        /// <summary>
        /// Omits relop and passes 0 for it to the three-argument string constructor.
        /// </summary>
        public PropertyRestrictionHelper(DS.TPropertyTag tag, string value, DS.RestrictionParameters parameters)
            : this(tag, value, 0)
        {
            Restriction.Parameters = parameters;
        }
        public PropertyRestrictionHelper(DS.TPropertyTag tag, string value, int relop, DS.RestrictionParameters parameters)
            : this(tag, value, relop)
        {
            Restriction.Parameters = parameters;
        }
        /// <summary>
        /// The int, short, long, bool, DateTime and OID overloads differ only in which
        /// PropertyValueBuilder.Create overload builds the value.
        /// </summary>
        public PropertyRestrictionHelper(DS.TPropertyTag tag, int value, int relop)
        {
            Fill(tag, relop);
            Restriction.PropertyValue.Value = Properties.PropertyValueBuilder.Create(value);
        }
        public PropertyRestrictionHelper(DS.TPropertyTag tag, short value, int relop)
        {
            Fill(tag, relop);
            Restriction.PropertyValue.Value = Properties.PropertyValueBuilder.Create(value);
        }
        public PropertyRestrictionHelper(DS.TPropertyTag tag, long value, int relop)
        {
            Fill(tag, relop);
            Restriction.PropertyValue.Value = Properties.PropertyValueBuilder.Create(value);
        }
        public PropertyRestrictionHelper(DS.TPropertyTag tag, bool value, int relop)
        {
            Fill(tag, relop);
            Restriction.PropertyValue.Value = Properties.PropertyValueBuilder.Create(value);
        }
        public PropertyRestrictionHelper(DS.TPropertyTag tag, System.DateTime value, int relop)
        {
            Fill(tag, relop);
            Restriction.PropertyValue.Value = Properties.PropertyValueBuilder.Create(value);
        }
        /// <summary>
        /// Passes utcTime to the builder; the overload without it uses
        /// PropertyValueBuilder.Create's single-argument form.
        /// </summary>
        public PropertyRestrictionHelper(DS.TPropertyTag tag, System.DateTime value, int relop, bool utcTime)
        {
            Fill(tag, relop);
            Restriction.PropertyValue.Value = Properties.PropertyValueBuilder.Create(value, utcTime);
        }
        public PropertyRestrictionHelper(DS.TPropertyTag tag, System.DateTime value, int relop, DS.RestrictionParameters parameters)
            : this(tag, value, relop)
        {
            Restriction.Parameters = parameters;
        }
        public PropertyRestrictionHelper(DS.TPropertyTag tag, DS.OID value, int relop)
        {
            Fill(tag, relop);
            Restriction.PropertyValue.Value = Properties.PropertyValueBuilder.Create(value);
        }
        /// <summary>
        /// Every constructor except the parameterless one calls this, directly or through chaining,
        /// and so does CreateCategoryByOR; it writes only relop and the tags, never
        /// PropertyValue.Value.
        /// </summary>
        void Fill(DS.TPropertyTag tag, int relop)
        {
            Restriction.relop = relop;
            // The chained assignment first gives the restriction and its value the same tag; the
            // next line then rewrites the type through PropertyValue.PropertyTag using
            // PropertyTag.TypeRemoveMVFlag.
            Restriction.PropertyTag = Restriction.PropertyValue.PropertyTag = tag;
            Restriction.PropertyValue.PropertyTag.Type = PropertyTag.TypeRemoveMVFlag(Restriction.PropertyValue.PropertyTag.Type);
        }
        // IRestrictionHelper
        public object GetRestriction()
        {
            // Follows the same rule as the other helpers: the result is wrapped in
            // UserPropertyRestriction only when UserId differs from the default user OID.
            return OID.Equals(UserId, UserPropertyTag.DefaultUserOID) ? 
                       (object)Restriction : new UserPropertyRestriction(Restriction, UserId);
        }
    }

    /// <summary>
    /// Класс, используемый при задании рекурсивного ограничения.
    /// </summary>
    public class SubRestrictionHelper : IRestrictionHelper
    {
        /// <summary>
        /// Holds a sub-object tag and a nested DS.TableRestriction; TableRestrictionHelper's
        /// implicit conversion can supply that nested argument.
        /// </summary>
        public DS.SubRestriction Restriction;
        public SubRestrictionHelper() { }
        public SubRestrictionHelper(DS.TPropertyTag childObjectTag, DS.TableRestriction restriction)
        {
            Restriction.PropertyTagSubObject = childObjectTag;
            Restriction.Restriction = restriction;
        }
        // IRestrictionHelper
        public object GetRestriction()
        {
            // No user OID exists here, so the result is never wrapped.
            return Restriction;
        }
    }

    /// <summary>
    /// Класс, используемый при задании ограничения на битовое значение свойства при выборке из БД.
    /// </summary>
    public class BitMaskRestrictionHelper : IRestrictionHelper
    {
        public DS.BitMaskRestriction Restriction;
        public DS.OID UserId = UserPropertyTag.DefaultUserOID;
        public BitMaskRestrictionHelper() { }
        public BitMaskRestrictionHelper(DS.TPropertyTag tag, int maskType, int mask)
        {
            Restriction.PropertyTag = tag;
            Restriction.BitMaskType = maskType;
            Restriction.Mask = mask;
        }
        public BitMaskRestrictionHelper(DS.TPropertyTag tag, int maskType, int mask, DS.OID userId)
            : this(tag, maskType, mask)
        {
            this.UserId = userId;
        }
        // IRestrictionHelper
        public object GetRestriction()
        {
            return OID.Equals(UserId, UserPropertyTag.DefaultUserOID) ?
                       (object)Restriction : new UserPropertyRestriction(Restriction, UserId);
        }
    }      

    /// <summary>
    /// Класс, используемый при задании ограничения на существование свойства при выборке из БД.
    /// </summary>
    public class ExistRestrictionHelper : IRestrictionHelper
    {
        /// <summary>
        /// Holds only a property tag; this restriction carries no value or operator.
        /// </summary>
        public DS.ExistRestriction Restriction;
        public DS.OID UserId = UserPropertyTag.DefaultUserOID;
        public ExistRestrictionHelper() { }
        public ExistRestrictionHelper(DS.TPropertyTag tag)
        {
            Restriction.PropertyTag = tag;
        }
        public ExistRestrictionHelper(DS.TPropertyTag tag, DS.OID userId)
            : this(tag)
        {
            this.UserId = userId;
        }
        // IRestrictionHelper
        public object GetRestriction()
        {
            return OID.Equals(UserId, UserPropertyTag.DefaultUserOID) ?
                       (object)Restriction : new UserPropertyRestriction(Restriction, UserId);
        }
    }

    /// <summary>
    /// Класс, используемый при задании ограничения на сравнение не обязательно одинаковых
    /// свойств объекта при выборке из БД.
    /// </summary>
    public class ComparePropertiesRestrictionHelper : IRestrictionHelper
    {
        /// <summary>
        /// UserId1 pairs with tag1 and UserId2 with tag2 by argument position, and both reach
        /// UserPropertyRestriction2 in that order.
        /// </summary>
        public DS.ComparePropertiesRestriction Restriction;
        public DS.OID UserId1 = UserPropertyTag.DefaultUserOID;
        public DS.OID UserId2 = UserPropertyTag.DefaultUserOID;
        public ComparePropertiesRestrictionHelper() { }
        public ComparePropertiesRestrictionHelper(DS.TPropertyTag tag1, DS.TPropertyTag tag2, int relop)
        {
            Restriction.PropertyTag1 = tag1;
            Restriction.PropertyTag2 = tag2;
            Restriction.relop = relop;
        }
        public ComparePropertiesRestrictionHelper(
            DS.TPropertyTag tag1, DS.TPropertyTag tag2, int relop, DS.RestrictionParameters parameters)
            : this(tag1, tag2, relop)
        {
            Restriction.Parameters = parameters;
        }
        /// <summary>
        /// Without a parameters argument, Parameters keeps its default even when users are given.
        /// </summary>
        public ComparePropertiesRestrictionHelper(
            DS.TPropertyTag tag1, DS.TPropertyTag tag2, int relop, DS.OID userId1, DS.OID userId2)
            : this(tag1, tag2, relop)
        {
            this.UserId1 = userId1;
            this.UserId2 = userId2;
        }
        public ComparePropertiesRestrictionHelper(
            DS.TPropertyTag tag1, DS.TPropertyTag tag2, int relop, DS.RestrictionParameters parameters, DS.OID userId1, DS.OID userId2)
            : this(tag1, tag2, relop, parameters)
        {
            this.UserId1 = userId1;
            this.UserId2 = userId2;
        }
        // IRestrictionHelper
        public object GetRestriction()
        {
            // Both users must equal the default for a bare result. For example, UserId1 set to
            // some user with UserId2 left at the default still produces a UserPropertyRestriction2
            // carrying both OIDs.
            return OID.Equals(UserId1, UserPropertyTag.DefaultUserOID) && OID.Equals(UserId2, UserPropertyTag.DefaultUserOID) ?
                       (object)Restriction : new UserPropertyRestriction2(Restriction, UserId1, UserId2);
        }
    }

    /// <summary>
    /// Класс, используемый при задании ограничения на производящее вхождение одинаковых
    /// свойств объекта при выборке из БД.
    /// </summary>
    /// <remarks><para>Значения (строка, OID, HUGE_OPAQUE) с типом MULTIVALUE не считаются одинаковыми.</para></remarks>
    public class ContentRestrictionHelper : IRestrictionHelper
    {
        public DS.ContentRestriction Restriction;
        /// <summary>
        /// No constructor sets this; only assigning the field directly makes GetRestriction wrap
        /// the result.
        /// </summary>
        public DS.OID UserId = UserPropertyTag.DefaultUserOID;
        public ContentRestrictionHelper() { }
        /// <summary>
        /// _Fill runs first to set the value's tag; after that only Value and FuzzyLevel are
        /// written, so that tag stays in place.
        /// </summary>
        public ContentRestrictionHelper(DS.TPropertyTag tag, DS.PropertyValue value, int fuzzyLevel)
        {
            _Fill(tag);
            Restriction.PropertyValue.Value = value;
            Restriction.FuzzyLevel = fuzzyLevel;
        }
        /// <summary>
        /// Only value.Value is used; the ObjectProperty's own tag is dropped in favour of the one
        /// _Fill builds from tag.
        /// </summary>
        public ContentRestrictionHelper(DS.TPropertyTag tag, DS.ObjectProperty value, int fuzzyLevel)
            : this(tag, value.Value, fuzzyLevel)
        {
        }
        /// <summary>
        /// Uses the same type test as the PropertyRestrictionHelper string constructor: the builder
        /// flag is true only when the tag type after TypeRemoveMUFlag equals 31.
        /// </summary>
        public ContentRestrictionHelper(DS.TPropertyTag tag, string value, int fuzzyLevel)
            : this(tag, 
                   Properties.PropertyValueBuilder.Create(
                       value, 
                       (31 == PropertyTag.TypeRemoveMUFlag(tag.Type))), 
                   fuzzyLevel)
        {
        }
        // IRestrictionHelper
        public object GetRestriction()
        {
            return OID.Equals(UserId, UserPropertyTag.DefaultUserOID) ? 
                       (object)Restriction : new UserPropertyRestriction(Restriction, UserId);
        }
        void _Fill(DS.TPropertyTag tag)
        {
            Restriction.PropertyTag = tag;
            // Unlike PropertyRestrictionHelper.Fill, this copies only the Id into the value's tag,
            // and sets the value's type from tag.Type through TypeRemoveMVFlag.
            Restriction.PropertyValue.PropertyTag.Id = tag.Id;
            Restriction.PropertyValue.PropertyTag.Type = PropertyTag.TypeRemoveMVFlag(tag.Type);
        }
    }
}
