/*
 * Int16 constant 0x0F00; ptmvOID ORs it with ptfMultiValue.
 */
namespace DS
{
   using System;
   using Ch.Elca.Iiop.Idl;

   [RepositoryID("IDL:DS/ptOID:1.0")]
   public sealed class ptOID: IIdlEntity {
      public const System.Int16 @ConstVal = 3840;

      private ptOID() {
      }
   }
}
