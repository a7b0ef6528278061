/*
 * Int16 constant; ptmvLong derives from it by OR with ptfMultiValue.
 */
namespace DS
{
   using System;
   using Ch.Elca.Iiop.Idl;

   [RepositoryID("IDL:DS/ptLong:1.0")]
   public sealed class ptLong: IIdlEntity {
      public const System.Int16 @ConstVal = 3;

      private ptLong() {
      }
   }
}
