/*
 * Int16 constant 0x40, the base of the ptmvTime multi-value form.
 */
namespace DS
{
   using System;
   using Ch.Elca.Iiop.Idl;

   [RepositoryID("IDL:DS/ptTime:1.0")]
   public sealed class ptTime: IIdlEntity {
      public const System.Int16 @ConstVal = 64;

      private ptTime() {
      }
   }
}
