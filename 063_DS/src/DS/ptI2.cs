/*
 * Int16 constant that ptmvI2 ORs with ptfMultiValue.
 */
namespace DS
{
   using System;
   using Ch.Elca.Iiop.Idl;

   [RepositoryID("IDL:DS/ptI2:1.0")]
   public sealed class ptI2: IIdlEntity {
      public const System.Int16 @ConstVal = 2;

      private ptI2() {
      }
   }
}
