/*
 * Holds one Int16 constant; the private constructor prevents instantiation.
 */
namespace DS
{
   using System;
   using Ch.Elca.Iiop.Idl;

   [RepositoryID("IDL:DS/peNoAccess:1.0")]
   public sealed class peNoAccess: IIdlEntity {
      public const System.Int16 @ConstVal = 4;

      private peNoAccess() {
      }
   }
}
