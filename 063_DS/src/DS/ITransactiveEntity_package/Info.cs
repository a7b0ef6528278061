/*
 * Implements an IDL union switched on TransactionStatusEnum. Four listed statuses select the
 * single member oidUserID, and any other status selects a default branch that holds no value.
 * Callers fill the union with SetoidUserID or SetDefault and read it with GetoidUserID, which
 * first checks the initialized flag and then the discriminator. ISerializable support writes and
 * reads the same three pieces of state, and it includes the member only when the status is
 * covered.
 */
namespace DS.ITransactiveEntity_package {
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
    
    
    [Serializable()]
    [StructLayout(LayoutKind.Auto)]
    [RepositoryIDAttribute("IDL:DS/ITransactiveEntity/Info:1.0")]
    [IdlUnionAttribute()]
    public struct Info : IIdlEntity, ISerializable {
        
        /// <summary>
        /// This flag is false on a default-constructed struct. GetoidUserID throws until one of the
        /// setters has run.
        /// </summary>
        private bool m_initalized;
        
        /// <summary>
        /// Selects the live branch, and it has meaning only once m_initalized is true.
        /// </summary>
        private TransactionStatusEnum m_discriminator;
        
        [StructLayout(LayoutKind.Explicit)]
        private struct ValueTypes {
            [FieldOffset(0)]
            internal OID m_oidUserID;
            public static System.Type s_type = typeof(Info.ValueTypes);
        }
        
        private Info.ValueTypes _ValueTypes;
        
        public bool IsInitalized {
            get {
                return this.m_initalized;
            }
        }
        
        public static System.Type s_type = typeof(Info);
        
        public TransactionStatusEnum Discriminator {
            get {
                return this.m_discriminator;
            }
        }
        
        /// <summary>
        /// Lists the four statuses that select oidUserID. Any status missing from this array falls
        /// to the default branch, which carries no value.
        /// </summary>
        private static System.Object[] GetCoveredDiscrValues() {
            System.Object[] result = new System.Object[4];
            result[0] = TransactionStatusEnum.eTransactionStatusFree;
            result[1] = TransactionStatusEnum.eTransactionStatusNew;
            result[2] = TransactionStatusEnum.eTransactionStatusOnModification;
            result[3] = TransactionStatusEnum.eTransactionStatusOnModificationByAnotherUser;
            return result;
        }
        
        /// <summary>
        /// Throws BAD_OPERATION if the union was never set. It also throws if the status is not one
        /// of the four covered values. For example, after SetDefault with an uncovered status, this
        /// call throws.
        /// </summary>
        public OID GetoidUserID() {
            if ((this.m_initalized != true)) {
                throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
            }
            // The four-way inequality is true exactly when the status is uncovered. Comparing it
            // with false therefore lets covered statuses through the empty branch and sends
            // uncovered ones to the throw.
            if ((((((this.m_discriminator != TransactionStatusEnum.eTransactionStatusFree) 
                        && (this.m_discriminator != TransactionStatusEnum.eTransactionStatusNew)) 
                        && (this.m_discriminator != TransactionStatusEnum.eTransactionStatusOnModification)) 
                        && (this.m_discriminator != TransactionStatusEnum.eTransactionStatusOnModificationByAnotherUser)) 
                        == false)) {
            }
            else {
                throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
            }
            return this._ValueTypes.m_oidUserID;
        }
        
        /// <summary>
        /// Assigns the flag, value and status before the check. A status outside the covered four
        /// then raises BAD_PARAM, and the struct is left initialized and holding that status.
        /// </summary>
        public void SetoidUserID(OID val, TransactionStatusEnum discrVal) {
            this.m_initalized = true;
            this._ValueTypes.m_oidUserID = val;
            this.m_discriminator = discrVal;
            if (((((this.m_discriminator != TransactionStatusEnum.eTransactionStatusFree) 
                        && (this.m_discriminator != TransactionStatusEnum.eTransactionStatusNew)) 
                        && (this.m_discriminator != TransactionStatusEnum.eTransactionStatusOnModification)) 
                        && (this.m_discriminator != TransactionStatusEnum.eTransactionStatusOnModificationByAnotherUser)) 
                        == true) {
                throw new omg.org.CORBA.BAD_PARAM(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
            }
        }
        
        /// <summary>
        /// Selects the memberless branch. A covered status raises BAD_PARAM after the fields are
        /// already assigned. For example, eTransactionStatusNew throws because it belongs to
        /// oidUserID.
        /// </summary>
        public void SetDefault(TransactionStatusEnum discrVal) {
            this.m_initalized = true;
            this.m_discriminator = discrVal;
            if (((((this.m_discriminator != TransactionStatusEnum.eTransactionStatusFree) 
                        && (this.m_discriminator != TransactionStatusEnum.eTransactionStatusNew)) 
                        && (this.m_discriminator != TransactionStatusEnum.eTransactionStatusOnModification)) 
                        && (this.m_discriminator != TransactionStatusEnum.eTransactionStatusOnModificationByAnotherUser)) 
                        == false) {
                throw new omg.org.CORBA.BAD_PARAM(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
            }
        }
        
        /// <summary>
        /// Finds the member by name on ValueTypes through reflection. The four covered statuses
        /// give m_oidUserID, and any other status gives null.
        /// </summary>
        private static System.Reflection.FieldInfo GetFieldForDiscriminator(TransactionStatusEnum discrVal) {
            if ((((((discrVal == TransactionStatusEnum.eTransactionStatusFree) 
                        || (discrVal == TransactionStatusEnum.eTransactionStatusNew)) 
                        || (discrVal == TransactionStatusEnum.eTransactionStatusOnModification)) 
                        || (discrVal == TransactionStatusEnum.eTransactionStatusOnModificationByAnotherUser)) 
                        == true)) {
                return Info.ValueTypes.s_type.GetField(("m_" 
                                + "oidUserID"), (BindingFlags.NonPublic | BindingFlags.Instance));
            }
            else {
                return null;
            }
        }
        
        /// <summary>
        /// Returns null because the default branch has no member.
        /// </summary>
        private static System.Reflection.FieldInfo GetDefaultField() {
            return null;
        }
        
        /// <summary>
        /// Always writes the flag. It writes the status only when the union is initialized, and it
        /// adds m_oidUserID only for a covered status, so an unset union serializes to its flag
        /// alone.
        /// </summary>
        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
            info.AddValue("m_initalized", this.m_initalized, typeof(bool));
            if ((this.m_initalized == true)) {
                info.AddValue("m_discriminator", this.m_discriminator, typeof(TransactionStatusEnum));
                if ((((((this.m_discriminator != TransactionStatusEnum.eTransactionStatusFree) 
                            && (this.m_discriminator != TransactionStatusEnum.eTransactionStatusNew)) 
                            && (this.m_discriminator != TransactionStatusEnum.eTransactionStatusOnModification)) 
                            && (this.m_discriminator != TransactionStatusEnum.eTransactionStatusOnModificationByAnotherUser)) 
                            == false)) {
                    info.AddValue(("m_" 
                                    + "oidUserID"), this._ValueTypes.m_oidUserID, typeof(OID));
                }
            }
        }
        /// <summary>
        /// Reads keys in the order GetObjectData writes them. Chaining to this() zeroes every field
        /// first, so values that are not read keep their defaults.
        /// </summary>
        private Info(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                this() {
            // start reading common fields
            m_initalized = ((bool)(info.GetValue("m_initalized", typeof(bool))));
            if ((this.m_initalized == true)) {
                this.m_discriminator = ((TransactionStatusEnum)(info.GetValue("m_discriminator", typeof(TransactionStatusEnum))));
                if ((((((this.m_discriminator != TransactionStatusEnum.eTransactionStatusFree) 
                            && (this.m_discriminator != TransactionStatusEnum.eTransactionStatusNew)) 
                            && (this.m_discriminator != TransactionStatusEnum.eTransactionStatusOnModification)) 
                            && (this.m_discriminator != TransactionStatusEnum.eTransactionStatusOnModificationByAnotherUser)) 
                            == false)) {
                    // start reading corresponding field
                    this._ValueTypes.m_oidUserID = ((OID)(info.GetValue("m_oidUserID", typeof(OID))));
                }
            }
        }
    }
}
