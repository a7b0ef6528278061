/*
 * ptI8 OR ptfMultiValue: 20 | 4096 = 4116; the cast turns the int result into Int16.
 */
namespace DS
{
   using System;
   using Ch.Elca.Iiop.Idl;

   [RepositoryID("IDL:DS/ptmvI8:1.0")]
   public sealed class ptmvI8: IIdlEntity {
      public const System.Int16 @ConstVal = (System.Int16)(ptI8.ConstVal | ptfMultiValue.ConstVal);

      private ptmvI8() {
      }
   }
}
