/*
 * Wraps a single Int16 constant; changing it needs dependent assemblies recompiled, as consts are
 * inlined.
 */
namespace DS
{
   using System;
   using Ch.Elca.Iiop.Idl;

   [RepositoryID("IDL:DS/pePropertyNotExists:1.0")]
   public sealed class pePropertyNotExists: IIdlEntity {
      public const System.Int16 @ConstVal = 3;

      private pePropertyNotExists() {
      }
   }
}
