/*
 * Base Int16 value that ptmvR4 combines with ptfMultiValue.
 */
namespace DS
{
   using System;
   using Ch.Elca.Iiop.Idl;

   [RepositoryID("IDL:DS/ptR4:1.0")]
   public sealed class ptR4: IIdlEntity {
      public const System.Int16 @ConstVal = 4;

      private ptR4() {
      }
   }
}
