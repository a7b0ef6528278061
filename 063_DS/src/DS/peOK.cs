/*
 * Class exists only to carry a constant; its constructor is private.
 */
namespace DS
{
   using System;
   using Ch.Elca.Iiop.Idl;

   [RepositoryID("IDL:DS/peOK:1.0")]
   public sealed class peOK: IIdlEntity {
      public const System.Int16 @ConstVal = 0;

      private peOK() {
      }
   }
}
