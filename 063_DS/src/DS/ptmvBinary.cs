/*
 * ptBinary with the ptfMultiValue bit set: 258 | 4096 = 4354; the cast narrows the int result.
 */
namespace DS
{
   using System;
   using Ch.Elca.Iiop.Idl;

   [RepositoryID("IDL:DS/ptmvBinary:1.0")]
   public sealed class ptmvBinary: IIdlEntity {
      public const System.Int16 @ConstVal = (System.Int16)(ptBinary.ConstVal | ptfMultiValue.ConstVal);

      private ptmvBinary() {
      }
   }
}
