/*
 * ptDouble plus the multi-value bit: 5 | 4096 = 4101, cast back from int to Int16.
 */
namespace DS
{
   using System;
   using Ch.Elca.Iiop.Idl;

   [RepositoryID("IDL:DS/ptmvDouble:1.0")]
   public sealed class ptmvDouble: IIdlEntity {
      public const System.Int16 @ConstVal = (System.Int16)(ptDouble.ConstVal | ptfMultiValue.ConstVal);

      private ptmvDouble() {
      }
   }
}
