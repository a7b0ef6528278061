/*
 * Constant carrier: callers read ConstVal, which C# compiles into their code as a literal.
 */
namespace DS
{
   using System;
   using Ch.Elca.Iiop.Idl;

   [RepositoryID("IDL:DS/peObjectAlreadyExists:1.0")]
   public sealed class peObjectAlreadyExists: IIdlEntity {
      public const System.Int16 @ConstVal = 2;

      private peObjectAlreadyExists() {
      }
   }
}
