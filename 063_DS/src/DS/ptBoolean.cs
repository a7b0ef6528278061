/*
 * Holds one Int16 constant; its private constructor blocks instances.
 */
namespace DS
{
   using System;
   using Ch.Elca.Iiop.Idl;

   [RepositoryID("IDL:DS/ptBoolean:1.0")]
   public sealed class ptBoolean: IIdlEntity {
      public const System.Int16 @ConstVal = 11;

      private ptBoolean() {
      }
   }
}
