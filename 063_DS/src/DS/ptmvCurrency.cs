/*
 * ORs ptCurrency with ptfMultiValue, 6 | 4096 = 4102; Int16 operands of | yield int, hence the
 * cast.
 */
namespace DS
{
   using System;
   using Ch.Elca.Iiop.Idl;

   [RepositoryID("IDL:DS/ptmvCurrency:1.0")]
   public sealed class ptmvCurrency: IIdlEntity {
      public const System.Int16 @ConstVal = (System.Int16)(ptCurrency.ConstVal | ptfMultiValue.ConstVal);

      private ptmvCurrency() {
      }
   }
}
