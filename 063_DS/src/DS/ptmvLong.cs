/*
 * Computed as 3 | 4096 = 4099; editing ptLong or ptfMultiValue changes it.
 */
namespace DS
{
   using System;
   using Ch.Elca.Iiop.Idl;

   [RepositoryID("IDL:DS/ptmvLong:1.0")]
   public sealed class ptmvLong: IIdlEntity {
      public const System.Int16 @ConstVal = (System.Int16)(ptLong.ConstVal | ptfMultiValue.ConstVal);

      private ptmvLong() {
      }
   }
}
