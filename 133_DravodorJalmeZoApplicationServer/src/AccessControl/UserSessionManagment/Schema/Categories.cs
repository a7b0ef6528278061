/*
 * Defines the two object categories of the user-session schema: a single user session and the
 * dictionary that contains sessions. Each category gets a fixed internal name, a display name
 * built from a resource string, the object-hierarchy tag, the generic display-name attribute and a
 * fixed category OID from the access-control schema. The static constructor then makes the generic
 * category object the parent of both categories and attaches their attributes. The session
 * category gets seven attributes, and the dictionary gets one container attribute that points at
 * the session category.
 */
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using AC_Schema = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;

using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

namespace Dravodor.JalmeZo.ApplicationServer.AccessControl.UserSessionManagment.Schema
{
static class Categories
{
   /// <summary>
   /// The internal name is a fixed literal, while the display name adds the same "JalmeZo." prefix
   /// to a localized resource string, so only the display name changes with the language.
   /// </summary>
   public readonly static CategoryDescription UserSession = new CategoryDescription
   
   (
      @"JalmeZo.User session",
      string.Format ("JalmeZo.{0}", Resource.JalmeZoUserSession), 
      null,           // Class definition name
      false,          // Is definition
      PropertyTags.ObjectHierarchy,
      ObjectDataManagment.Categories.Schema.Categories.AttributeDisplayNameOID,
      AC_Schema.Categories.UserSessionOID

   );

   /// <summary>
   /// Has the same shape as the session category, with its own names and the dictionary's category
   /// OID.
   /// </summary>
   public readonly static CategoryDescription UserSessionsDictionary = new CategoryDescription
   
   (
      @"JalmeZo.User session dictionary",
      string.Format ("JalmeZo.{0}", Resource.UserSessionDictionary), 
      null,           // Class definition name
      false,          // Is definition
      PropertyTags.ObjectHierarchy,
      ObjectDataManagment.Categories.Schema.Categories.AttributeDisplayNameOID,
      AC_Schema.Categories.UserSessionsDictionaryOID
   );

   /// <summary>
   /// C# runs static field initializers before the static constructor body, so both descriptions
   /// already exist here and their CategoryOID values can be passed to the attributes.
   /// </summary>
   static Categories ()
   {
      // In the session attributes below, only User is an object reference and names the user
      // category for navigation; the rest are text, date-time or boolean values with
      // UserPropertyTag.DefaultUserOID in that position. Each attribute ends with the CategoryOID
      // of the category that owns it.
      UserSession.ParentCategoryOIDs = new DS.OID [] { ObjectDataManagment.Categories.Schema.Categories.CategoryObjectOID };
      // The dictionary shares the generic parent, and its single container attribute on the
      // object-hierarchy tag points at UserSessionOID, which ties the dictionary to its sessions.
      UserSessionsDictionary.ParentCategoryOIDs = new DS.OID [] { ObjectDataManagment.Categories.Schema.Categories.CategoryObjectOID };


      // User session categories

      UserSession.Attributes = new AttributeDescription [] {
      
        new AttributeDescription ("User",
                                  Resource.User,
                                  Resource.UserDescription,
                                  true,
                                  AC_Schema.PropertyTags.UserSession.UserOID,
                                  (int)AttributeFormat.ObjectReference,
                                  AC_Schema.Categories.CategoryUserOID,   // Navigation category
                                  UserSession.CategoryOID
                                  ),
        

         new AttributeDescription ("USID",
                                  Resource.USID,
                                  Resource.USIDDescription,
                                  true,
                                  AC_Schema.PropertyTags.UserSession.USID,
                                  (int)AttributeFormat.Text,
                                  UserPropertyTag.DefaultUserOID,
                                  UserSession.CategoryOID
                                  ),


         new AttributeDescription ("Origin",
                                  Resource.Origin,
                                  Resource.OriginDescription,
                                  true,                                  
                                  AC_Schema.PropertyTags.UserSession.Origin,
                                  (int)AttributeFormat.Text,
                                  UserPropertyTag.DefaultUserOID,
                                  UserSession.CategoryOID
                                  ),


         new AttributeDescription ("Creation time",
                                  Resource.CreationTime,
                                  Resource.CreationTimeDescription,
                                  true,
                                  AC_Schema.PropertyTags.UserSession.CreationTime,
                                  (int)AttributeFormat.DateTime,
                                  UserPropertyTag.DefaultUserOID,
                                  UserSession.CategoryOID
                                  ),


         new AttributeDescription ("Last access time",
                                  Resource.LastAccessTime,
                                  Resource.LastAccessTimeDescription,
                                  true,
                                  AC_Schema.PropertyTags.UserSession.LastAccessTime,
                                  (int)AttributeFormat.DateTime,
                                  UserPropertyTag.DefaultUserOID,
                                  UserSession.CategoryOID
                                  ),


         new AttributeDescription ("Expiration time",
                                  Resource.ExpirationTime,
                                  Resource.ExpirationTimeDescription,
                                  true,
                                  AC_Schema.PropertyTags.UserSession.ExpirationTime,
                                  (int)AttributeFormat.DateTime,
                                  UserPropertyTag.DefaultUserOID,
                                  UserSession.CategoryOID
                                  ),


         new AttributeDescription ("Active",
                                  Resource.Active,
                                  Resource.ActiveDescription,
                                  true,
                                  AC_Schema.PropertyTags.UserSession.Active,
                                  (int)AttributeFormat.Boolean,
                                  UserPropertyTag.DefaultUserOID,
                                  UserSession.CategoryOID
                                  )
      };


      // User sessions dictionary categories

      UserSessionsDictionary.Attributes = new AttributeDescription [] {
      
        new AttributeDescription ("User sessions",
                                  Resource.UserSessions,
                                  null,          // Help text
                                  true,          // Is multiple
                                  PropertyTags.ObjectHierarchy,
                                  (int)AttributeFormat.ObjectContainer,
                                  AC_Schema.Categories.UserSessionOID,
                                  UserSessionsDictionary.CategoryOID
                                  )
      };
   }
}

}
