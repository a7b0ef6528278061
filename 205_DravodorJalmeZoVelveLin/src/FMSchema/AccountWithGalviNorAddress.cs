/*
 * Declares an abstract base type whose nested static class holds a category name and an object
 * identifier, suppressing missing XML documentation warnings while doing so.
 */
#pragma warning disable 1591


namespace Dravodor.JalmeZo.VelveLin.FMSchema
{


   //----------------------------------------------------------------------
   // 
   //  Account with GalviNor address
   // 
   //----------------------------------------------------------------------
                                              

   public abstract class AccountWithGalviNorAddress 
   {
         /// <summary>
         /// Protected, so only derived types can construct an instance.
         /// </summary>
         protected AccountWithGalviNorAddress() {}
      
      public static class Category
      {
         public const  string Name = @"JalmeZo.Messaging.Transports.GalviNor.Account with GalviNor address";
         /// <summary>
         /// Parsed once, when Category is first touched; an exception from FromString would surface
         /// as a TypeInitializationException.
         /// </summary>
         public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString(@"00000004FC3F24AC72364FA795B8552942F9B5E7");
      }


   }
}
#pragma warning restore 1591
