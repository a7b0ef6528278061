/*
 * Static holder for one Int16 constant, under its own IDL repository ID.
 */
namespace DS
{
   using System;
   using Ch.Elca.Iiop.Idl;

   [RepositoryID("IDL:DS/peObjectNotExists:1.0")]
   public sealed class peObjectNotExists: IIdlEntity {
      public const System.Int16 @ConstVal = 1;

      private peObjectNotExists() {
      }
   }
}
