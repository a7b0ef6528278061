/*
 * Implements an IDL union switched on a boolean. The value false selects None, a bool, and true
 * selects ValueCategory, an OID. Both members share storage in a nested explicit-layout struct, so
 * only the one that matches the discriminator is meaningful. Each setter fixes the value and the
 * discriminator together, and each getter throws BAD_OPERATION unless the union is initialized and
 * set to that getter's branch.
 */
namespace DS {
using System;
using Ch.Elca.Iiop.Idl;
using Ch.Elca.Iiop.Marshalling.Types;
using Ch.Elca.Iiop.Marshalling;
using Ch.Elca.Iiop.CdrSerialization;
using omg.org.CORBA;
using org.omg.CORBA;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using System.Reflection;
    
    
    /// <summary>A table column categorized structure </summary>
    [Serializable()]
    [StructLayout(LayoutKind.Auto)]
    [RepositoryIDAttribute("IDL:DS/TValueCategory:1.0")]
    [IdlUnionAttribute()]
    public struct TValueCategory : IIdlEntity, System.Runtime.Serialization.ISerializable {
        
        /// <summary>
        /// This flag stays false until a setter or the deserialization constructor sets it. Both
        /// getters check it before anything else.
        /// </summary>
        private bool m_initalized;
        
        private bool m_discriminator;
        
        /// <summary>
        /// Both members sit at offset zero, so writing one overwrites storage used by the other.
        /// Reading the inactive member would return leftover bytes, which is why the getters check
        /// the discriminator first.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        private struct ValueTypes {
            [FieldOffset(0)]
            internal bool m_None;
            [FieldOffset(0)]
            internal OID m_ValueCategory;
            public static System.Type s_type = typeof(TValueCategory.ValueTypes);
        }
        
        private TValueCategory.ValueTypes _ValueTypes;
        
        public bool IsInitalized {
            get {
                return this.m_initalized;
            }
        }
        
        public static System.Type s_type = typeof(TValueCategory);
        
        public bool Discriminator {
            get {
                return this.m_discriminator;
            }
        }
        
        /// <summary>
        /// Both boolean values appear in this list, so every discriminator selects a named member
        /// and the union has no default branch.
        /// </summary>
        private static System.Object[] GetCoveredDiscrValues() {
            System.Object[] result = new System.Object[2];
            result[0] = /* boolean */ false;
            result[1] = /* boolean */ true;
            return result;
        }
        
        /// <summary>
        /// Throws if the union is unset or if the discriminator is true, because None is live only
        /// when the discriminator is false.
        /// </summary>
        public bool GetNone() {
            if ((this.m_initalized != true)) {
                throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
            }
            if (((false == this.m_discriminator) 
                        == false)) {
                throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
            }
            return this._ValueTypes.m_None;
        }
        
        /// <summary>
        /// Assigns the value and the discriminator together so they cannot disagree. The argument
        /// itself is not checked.
        /// </summary>
        public void SetNone(bool val) {
            this.m_initalized = true;
            this._ValueTypes.m_None = val;
            this.m_discriminator = false;
        }
        
        /// <summary>
        /// Valid only once the discriminator is true, either after SetValueCategory or after
        /// deserializing such a state. Otherwise it throws BAD_OPERATION.
        /// </summary>
        public OID GetValueCategory() {
            if ((this.m_initalized != true)) {
                throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
            }
            if ((true 
                        != this.m_discriminator)) {
                throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
            }
            return this._ValueTypes.m_ValueCategory;
        }
        
        public void SetValueCategory(OID val) {
            this.m_initalized = true;
            this._ValueTypes.m_ValueCategory = val;
            this.m_discriminator = true;
        }
        
        /// <summary>
        /// Because false and true are both covered, the condition holds for every argument and
        /// BAD_PARAM is always thrown. The throw comes after the fields are assigned, so
        /// SetDefault(false), for example, leaves the union initialized with discriminator false
        /// before it throws.
        /// </summary>
        public void SetDefault(bool discrVal) {
            this.m_initalized = true;
            this.m_discriminator = discrVal;
            if ((((false == this.m_discriminator) 
                        || (true == this.m_discriminator)) 
                        == true)) {
                throw new omg.org.CORBA.BAD_PARAM(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
            }
        }
        
        /// <summary>
        /// Maps false to m_None and true to m_ValueCategory through a reflection lookup by name.
        /// The null branch cannot be reached with a bool.
        /// </summary>
        private static System.Reflection.FieldInfo GetFieldForDiscriminator(bool discrVal) {
            if ((false == discrVal)) {
                return TValueCategory.ValueTypes.s_type.GetField(("m_" 
                                + "None"), (BindingFlags.NonPublic | BindingFlags.Instance));
            }
            else {
                if ((true 
                            == discrVal)) {
                    return TValueCategory.ValueTypes.s_type.GetField(("m_" 
                                    + "ValueCategory"), (BindingFlags.NonPublic | BindingFlags.Instance));
                }
                else {
                    return null;
                }
            }
        }
        
        /// <summary>
        /// Returns null because the union has no default branch.
        /// </summary>
        private static System.Reflection.FieldInfo GetDefaultField() {
            return null;
        }
        
        /// <summary>
        /// Always writes the flag. It writes the discriminator and the one live member, under
        /// m_None or m_ValueCategory, only when the union is initialized.
        /// </summary>
        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
            info.AddValue("m_initalized", this.m_initalized, typeof(bool));
            if ((this.m_initalized == true)) {
                info.AddValue("m_discriminator", this.m_discriminator, typeof(bool));
                if ((false == this.m_discriminator)) {
                    info.AddValue(("m_" 
                                    + "None"), this._ValueTypes.m_None, typeof(bool));
                }
                else {
                    if ((true 
                                == this.m_discriminator)) {
                        info.AddValue(("m_" 
                                        + "ValueCategory"), this._ValueTypes.m_ValueCategory, typeof(OID));
                    }
                }
            }
        }
        /// <summary>
        /// Reads keys in the order GetObjectData writes them. The this() call zeroes storage first,
        /// so an uninitialized union comes back with default fields.
        /// </summary>
        private TValueCategory(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                this() {
            // start reading common fields
            m_initalized = ((bool)(info.GetValue("m_initalized", typeof(bool))));
            if ((this.m_initalized == true)) {
                this.m_discriminator = ((bool)(info.GetValue("m_discriminator", typeof(bool))));
                if ((false == this.m_discriminator)) {
                    // start reading corresponding field
                    this._ValueTypes.m_None = ((bool)(info.GetValue("m_None", typeof(bool))));
                }
                else {
                    if ((true 
                                == this.m_discriminator)) {
                        // start reading corresponding field
                        this._ValueTypes.m_ValueCategory = ((DS.OID)(info.GetValue("m_ValueCategory", typeof(DS.OID))));
                    }
                }
            }
        }
    }
}
