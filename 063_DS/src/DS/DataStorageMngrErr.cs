/*
 * An IIOP user exception carrying one wide string, ErrorInfo, which survives .NET serialization by
 * being written and read under one key.
 */
namespace DS
{
   using System;
   using Ch.Elca.Iiop.Idl;

   [global::System.Serializable()]
   [RepositoryID("IDL:DS/DataStorageMngrErr:1.0")]
   public class DataStorageMngrErr : Ch.Elca.Iiop.AbstractUserException, IIdlEntity {

      /// <summary>
      /// Marshalled as an IDL wstring.
      /// </summary>
      [StringValue()]  
      [WideChar(true)]  
      public System.String ErrorInfo;

      public override void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) {
         base.GetObjectData(info,context);
         info.AddValue("ErrorInfo", ErrorInfo, typeof(System.String));
      }

      protected DataStorageMngrErr(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) :
         base(info,context) {
         // The key must equal the one in GetObjectData; if it is absent, GetValue throws, while a
         // stored null comes back as null.
         ErrorInfo = (System.String)info.GetValue("ErrorInfo", typeof(System.String));
      }
      public DataStorageMngrErr() {
      }
   }
}
