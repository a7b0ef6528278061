/*
 * Single Int16 constant exposed through ConstVal; the class cannot be instantiated from outside.
 */
namespace DS
{
   using System;
   using Ch.Elca.Iiop.Idl;

   [RepositoryID("IDL:DS/ptError:1.0")]
   public sealed class ptError: IIdlEntity {
      public const System.Int16 @ConstVal = 10;

      private ptError() {
      }
   }
}
