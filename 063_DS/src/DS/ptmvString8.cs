/*
 * 30 | 4096 = 4126; the cast is required because | on Int16 values yields int.
 */
namespace DS
{
   using System;
   using Ch.Elca.Iiop.Idl;

   [RepositoryID("IDL:DS/ptmvString8:1.0")]
   public sealed class ptmvString8: IIdlEntity {
      public const System.Int16 @ConstVal = (System.Int16)(ptString8.ConstVal | ptfMultiValue.ConstVal);

      private ptmvString8() {
      }
   }
}
