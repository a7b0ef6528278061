/*
 * Base Int16 value that ptmvCurrency ORs with ptfMultiValue.
 */
namespace DS
{
   using System;
   using Ch.Elca.Iiop.Idl;

   [RepositoryID("IDL:DS/ptCurrency:1.0")]
   public sealed class ptCurrency: IIdlEntity {
      public const System.Int16 @ConstVal = 6;

      private ptCurrency() {
      }
   }
}
