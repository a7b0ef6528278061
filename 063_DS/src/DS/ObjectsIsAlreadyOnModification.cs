/*
 * A user exception listing the OIDs it concerns in AffectedObjects, an array that it serializes
 * and restores whole under one key.
 */
namespace DS
{
   using System;
   using Ch.Elca.Iiop.Idl;

   [global::System.Serializable()]
   [RepositoryID("IDL:DS/ObjectsIsAlreadyOnModification:1.0")]
   public class ObjectsIsAlreadyOnModification : Ch.Elca.Iiop.AbstractUserException, IIdlEntity {
      /// <summary>
      /// A bound of 0 marks an unbounded IDL sequence, so the array may have any length, including
      /// zero.
      /// </summary>
      [IdlSequence(0L)]  
      public DS.OID[] AffectedObjects;

      public override void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) {
         base.GetObjectData(info,context);
         info.AddValue("AffectedObjects", AffectedObjects, typeof(DS.OID[]));
      }

      protected ObjectsIsAlreadyOnModification(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) :
         base(info,context) {
         // A null array stays null.
         AffectedObjects = (DS.OID[])info.GetValue("AffectedObjects", typeof(DS.OID[]));
      }
      public ObjectsIsAlreadyOnModification() {
      }
   }
}
