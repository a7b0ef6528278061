/*
 * Flattens an AttributeDescription into a list of tagged properties in two forms that follow
 * identical steps: one builds UserProperty items through UserPropertyBuilder, the other
 * DS.ObjectProperty items through ObjectPropertyBuilder. Both append to the caller's list without
 * clearing it. They always write the category OID, Inheritable flag, tag id, tag type and format,
 * and write name, display name, description and the three referenced OIDs only when present. A
 * change to one method must be copied to the other to keep both forms alike.
 */
using System;
using System.Collections.Generic;

using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;


namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories
{
   using Objects=Schema.Objects;
   using Convert = Converters;

   internal static class AttributeDescriptionPropertiesSerializer
   {
      /// <summary>
      /// Appends in a fixed order up to eleven entries; when every optional value is missing only
      /// five are added: category OID, Inheritable, property id, property type and format.
      /// </summary>
      public static void AddToUserPropertyList( AttributeDescription ad, IList<UserProperty> properties )
      {
         properties.Add( UserPropertyBuilder.Create( ad.AttributeCategoryOID,
            PropertyTags.ObjectCategoryOID ) );

         // A null text value is left out entirely rather than written as an empty property, while
         // an empty string is still written.
         if( ad.Name != null )
            properties.Add( UserPropertyBuilder.Create( ad.Name,
               Schema.PropertyTags.UniqueName ) );

         if( ad.DisplayName != null )
            properties.Add( UserPropertyBuilder.Create( ad.DisplayName,
               PropertyTags.DisplayName ) );

         if( ad.Description != null )
            properties.Add( UserPropertyBuilder.Create( ad.Description,
               PropertyTags.Description ) );

         // InheritanceInfo is reduced to a bool: only Inherited yields true, every other value
         // yields false.
         properties.Add( UserPropertyBuilder.Create( ad.Inheritable == InheritanceInfo.Inherited,
            Schema.PropertyTags.Inheritable ) );

         properties.Add( UserPropertyBuilder.Create( ad.Tag.Id,
            Schema.PropertyTags.PropertyId ) );

         properties.Add( UserPropertyBuilder.Create( ad.Tag.Type,
            Schema.PropertyTags.PropertyType ) );

         // OIDs that Convert.OID.IsEmptyOrUnspecified rejects are omitted, so a reader must treat
         // a missing ContainedCategory, ViewCategory or Dictionary entry as no reference.
         if( !Convert.OID.IsEmptyOrUnspecified( ad.ContainedCategoryOID ) )
            properties.Add( UserPropertyBuilder.Create( ad.ContainedCategoryOID,
               Schema.PropertyTags.ContainedCategory ) );

         if( !Convert.OID.IsEmptyOrUnspecified( ad.ViewCategoryOID ) )
            properties.Add( UserPropertyBuilder.Create( ad.ViewCategoryOID,
               Schema.PropertyTags.ViewCategory ) );

         if( !Convert.OID.IsEmptyOrUnspecified( ad.DictionaryOID ) )
            properties.Add( UserPropertyBuilder.Create( ad.DictionaryOID,
               Schema.PropertyTags.Dictionary ) );

         properties.Add( UserPropertyBuilder.Create( ad.Format,
            Schema.PropertyTags.Format ) );
      }

      /// <summary>
      /// Same sequence and skip rules as AddToUserPropertyList, producing DS.ObjectProperty entries
      /// instead.
      /// </summary>
      public static void AddToObjectPropertyList( AttributeDescription ad, IList<DS.ObjectProperty> properties )
      {
         properties.Add( ObjectPropertyBuilder.Create( ad.AttributeCategoryOID,
            PropertyTags.ObjectCategoryOID ) );

         if( ad.Name != null )
            properties.Add( ObjectPropertyBuilder.Create( ad.Name,
               Schema.PropertyTags.UniqueName ) );

         if( ad.DisplayName != null )
            properties.Add( ObjectPropertyBuilder.Create( ad.DisplayName,
               PropertyTags.DisplayName ) );

         if( ad.Description != null )
            properties.Add( ObjectPropertyBuilder.Create( ad.Description,
               PropertyTags.Description ) );

         properties.Add( ObjectPropertyBuilder.Create( ad.Inheritable == InheritanceInfo.Inherited,
            Schema.PropertyTags.Inheritable ) );

         properties.Add( ObjectPropertyBuilder.Create( ad.Tag.Id,
            Schema.PropertyTags.PropertyId ) );

         properties.Add( ObjectPropertyBuilder.Create( ad.Tag.Type,
            Schema.PropertyTags.PropertyType ) );

         if( !Convert.OID.IsEmptyOrUnspecified( ad.ContainedCategoryOID ) )
            properties.Add( ObjectPropertyBuilder.Create( ad.ContainedCategoryOID,
               Schema.PropertyTags.ContainedCategory ) );

         if( !Convert.OID.IsEmptyOrUnspecified( ad.ViewCategoryOID ) )
            properties.Add( ObjectPropertyBuilder.Create( ad.ViewCategoryOID,
               Schema.PropertyTags.ViewCategory ) );

         if( !Convert.OID.IsEmptyOrUnspecified( ad.DictionaryOID ) )
            properties.Add( ObjectPropertyBuilder.Create( ad.DictionaryOID,
               Schema.PropertyTags.Dictionary ) );

         properties.Add( ObjectPropertyBuilder.Create( ad.Format,
            Schema.PropertyTags.Format ) );
      }
   }
}
