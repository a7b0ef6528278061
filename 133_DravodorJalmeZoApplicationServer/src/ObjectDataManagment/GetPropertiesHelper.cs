using System;
using System.Collections.Generic;

using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment {
  /// <summary>
  /// Fills in missing or unreadable values so that every requested property slot holds either a
  /// value or a not-found error.
  /// </summary>
  internal static class ObjectPropsNormalizer {
    private const int _NotFoundErrorCode = unchecked((int)0x8004010F);
    public static void NormalizeObjectProperties(DS.OID[] objectOIDs, DS.TPropertyTag[] propertyTags,
      DS.TPropertyTag[][] jaggedPropertyTags, DS.ObjectProperty[][] properties, List<ObjectSizeInformation> objectSizeInformation, bool nonAdministrativeSession) {
      // properties[i] pairs with objectOIDs[i]. When jaggedPropertyTags is non-null it gives the
      // tags for each object; otherwise every object uses propertyTags.
      for (int i = 0; i < properties.Length; i++) {
        var ptags = jaggedPropertyTags == null ? propertyTags : jaggedPropertyTags[i];
        if (properties[i] == null) properties[i] = new DS.ObjectProperty[ptags.Length];
        var props = properties[i];
        for (int j = 0; j < props.Length; j++) {
          var ptag = ptags[j];
          // For non-administrative sessions, tags that Validator marks unreadable are returned as
          // not-found whatever value was read.
          if (!Validator.CanReadPropertyTag(ptag) && nonAdministrativeSession) { //всем, кроме администраторов, нечего делать со спец. объектами.
            props[j].PropertyTag.Type = DS.ptError.ConstVal;
            props[j].Value.SetlErr(_NotFoundErrorCode);
            continue;
          }
          // The object OID property is always synthesised from the request rather than read from
          // storage.
          if (PropertyTag.Equals(ptag, PropertyTags.ObjectOID)) {
            props[j].PropertyTag = PropertyTags.ObjectOID;
            props[j].Value.SetoidVal(objectOIDs[i]);
            continue;
          }
          // Тэг не найден, или найден больше, чем 1 тэг, в том числе: при возращении нескольких тэгов, если есть тэг PidTagCannotReadTag
          // Сначала проверим свойство на существование.
          if (props[j].PropertyTag.Type == 0 /*PT_UNSPECIFIED: a slot the provider left unfilled*/ /*Это статус, возвращаемый, если свойство данного типа не существует*/
            || props[j].PropertyTag.Type == DS.ptError.ConstVal) {
            // Records the position of a missing size property so that the caller can compute it
            // later.
            if (objectSizeInformation != null && _IsPropTagEqualsToSizePropTag(ref ptag))
              objectSizeInformation.Add(new ObjectSizeInformation(i, j));
            // записать значение PropertyTag
            if (props[j].PropertyTag.Id != ptag.Id) props[j].PropertyTag.Id = ptag.Id;
            if (props[j].PropertyTag.Type != DS.ptError.ConstVal) {
              props[j].PropertyTag.Type = DS.ptError.ConstVal;
              props[j].Value.SetlErr(_NotFoundErrorCode);
            }
            if (props[j].Value.Discriminator != DS.ptError.ConstVal)
              props[j].Value.SetlErr(_NotFoundErrorCode);
          }
        }
      }
    }
    /// <summary>
    /// Matches the public or the hidden size tag, but only with a 32- or 64-bit integer type.
    /// </summary>
    private static bool _IsPropTagEqualsToSizePropTag(ref DS.TPropertyTag propertyTag) {
      return (propertyTag.Id == PropertyTags.ObjectSize.Id
        || propertyTag.Id == Validator.HiddenObjectSizeTag.Id
        )
        && (propertyTag.Type == DS.ptLong.ConstVal || propertyTag.Type == DS.ptI8.ConstVal);
    }
  }
  /// <summary>
  /// Класс предназначенный для динамического изменения, свойства размера объекта.
  /// </summary>
  internal class ObjectSizeInformation {
    /// <summary>
    /// Indices into the properties arrays: the object row and the column of its size property.
    /// </summary>
    public int ObjectIndex;
    public int SizePropertyIndex;
    public ObjectSizeInformation(int objectIndex, int sizePropertyIndex) {
      ObjectIndex = objectIndex;
      SizePropertyIndex = sizePropertyIndex;
    }
  }
}
