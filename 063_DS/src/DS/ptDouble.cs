/*
 * Int16 constant reused by ptmvDouble, which sets the ptfMultiValue bit on it.
 */
namespace DS
{
   using System;
   using Ch.Elca.Iiop.Idl;

   [RepositoryID("IDL:DS/ptDouble:1.0")]
   public sealed class ptDouble: IIdlEntity {
      public const System.Int16 @ConstVal = 5;

      private ptDouble() {
      }
   }
}
