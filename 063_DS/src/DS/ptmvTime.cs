/*
 * 0x40 | 0x1000 = 0x1040, that is 4160, cast back to Int16.
 */
namespace DS
{
   using System;
   using Ch.Elca.Iiop.Idl;

   [RepositoryID("IDL:DS/ptmvTime:1.0")]
   public sealed class ptmvTime: IIdlEntity {
      public const System.Int16 @ConstVal = (System.Int16)(ptTime.ConstVal | ptfMultiValue.ConstVal);

      private ptmvTime() {
      }
   }
}
