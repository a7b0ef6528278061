/*
 * Int16 constant that ptmvBinary combines with the ptfMultiValue bit.
 */
namespace DS
{
   using System;
   using Ch.Elca.Iiop.Idl;

   [RepositoryID("IDL:DS/ptBinary:1.0")]
   public sealed class ptBinary: IIdlEntity {
      public const System.Int16 @ConstVal = 258;

      private ptBinary() {
      }
   }
}
