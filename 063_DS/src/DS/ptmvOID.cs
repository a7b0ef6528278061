/*
 * 0x0F00 | 0x1000 = 0x1F00, that is 3840 | 4096 = 7936, cast to Int16.
 */
namespace DS
{
   using System;
   using Ch.Elca.Iiop.Idl;

   [RepositoryID("IDL:DS/ptmvOID:1.0")]
   public sealed class ptmvOID: IIdlEntity {
      public const System.Int16 @ConstVal = (System.Int16)(ptOID.ConstVal | ptfMultiValue.ConstVal);

      private ptmvOID() {
      }
   }
}
