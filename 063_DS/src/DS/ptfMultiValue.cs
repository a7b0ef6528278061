/*
 * Single bit 0x1000; the ptmv constants OR it into their pt base values.
 */
namespace DS
{
   using System;
   using Ch.Elca.Iiop.Idl;

   [RepositoryID("IDL:DS/ptfMultiValue:1.0")]
   public sealed class ptfMultiValue: IIdlEntity {
      public const System.Int16 @ConstVal = 4096;

      private ptfMultiValue() {
      }
   }
}
