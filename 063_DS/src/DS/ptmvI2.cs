/*
 * Derived at compile time: 2 | 4096 = 4098, narrowed to Int16 by the cast.
 */
namespace DS
{
   using System;
   using Ch.Elca.Iiop.Idl;

   [RepositoryID("IDL:DS/ptmvI2:1.0")]
   public sealed class ptmvI2: IIdlEntity {
      public const System.Int16 @ConstVal = (System.Int16)(ptI2.ConstVal | ptfMultiValue.ConstVal);

      private ptmvI2() {
      }
   }
}
