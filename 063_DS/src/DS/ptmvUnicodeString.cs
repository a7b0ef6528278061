/*
 * ptUnicodeString OR ptfMultiValue: 31 | 4096 = 4127; a constant outside the Int16 range here
 * would fail to compile.
 */
namespace DS
{
   using System;
   using Ch.Elca.Iiop.Idl;

   [RepositoryID("IDL:DS/ptmvUnicodeString:1.0")]
   public sealed class ptmvUnicodeString: IIdlEntity {
      public const System.Int16 @ConstVal = (System.Int16)(ptUnicodeString.ConstVal | ptfMultiValue.ConstVal);

      private ptmvUnicodeString() {
      }
   }
}
