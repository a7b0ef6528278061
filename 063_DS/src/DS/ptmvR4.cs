/*
 * ptR4 with the ptfMultiValue bit: 4 | 4096 = 4100, narrowed from int by the cast.
 */
namespace DS
{
   using System;
   using Ch.Elca.Iiop.Idl;

   [RepositoryID("IDL:DS/ptmvR4:1.0")]
   public sealed class ptmvR4: IIdlEntity {
      public const System.Int16 @ConstVal = (System.Int16)(ptR4.ConstVal | ptfMultiValue.ConstVal);

      private ptmvR4() {
      }
   }
}
