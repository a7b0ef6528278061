/*
 * Int16 constant that ptmvUnicodeString ORs with ptfMultiValue; C# inlines it at each use.
 */
namespace DS
{
   using System;
   using Ch.Elca.Iiop.Idl;

   [RepositoryID("IDL:DS/ptUnicodeString:1.0")]
   public sealed class ptUnicodeString: IIdlEntity {
      public const System.Int16 @ConstVal = 31;

      private ptUnicodeString() {
      }
   }
}
