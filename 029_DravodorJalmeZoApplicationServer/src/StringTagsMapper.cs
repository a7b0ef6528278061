using System;
using System.Collections.Generic;

using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider
{
    /// <summary>
    /// Маппит тег свойства на соответствующий PropertyStringOption, так как большинство функций возвращает свойства с тегом для строк - только Unicode, 
    /// а в то время большинство функций принимают теги String8 для задания строки. Таким образом при возвращение свойства по тегу x00000000 выставит строчный тип пронумерованный в 
    /// других функциях как x0000001E, аналогично MV - Unicode -> String8.
    /// </summary>
    public class StringTagsMapper
    {
        /// <summary>
        /// Создаёт экземпляр маппинга для последующего маппинга Юникод строки в String8.
        /// </summary>
        public static StringTagsMapper Create()
        {            
            return new StringTagsMapper();
        }

        /// <summary>
        /// Создаёт экземпляр маппинга для последующего маппинга Юникод строки в String8 и сразу выполняет меппинг.
        /// </summary>
        public static StringTagsMapper Create(UserPropertyTag[] tags)
        {
            StringTagsMapper mapper = new StringTagsMapper();

            // A null array gives a mapper with MapType.None, which the later ObjectProperty Remap
            // leaves untouched.
            if (tags == null)
                return mapper;

            for(int i = 0; i < tags.Length; i++)
            {
                short type = tags[i].Tag.Type;

                if (PropertyTag.TypeRemoveFlags(type) == PropertyTypeRestricted.PT_UNICODE_STRING)
                {
                    // The caller's array is changed in place. Only the original Unicode type, with
                    // its flags, is kept in the mapper so results can be converted back.
                    tags[i].Tag.Type = _UnicodeStringToString8Type(type);

                    mapper.AddIndex(i, type);
                }
            }

            return mapper;
        }

        /// <summary>
        /// Создаёт экземпляр маппинга для последующего маппинга Юникод строки в String8 и сразу выполняет меппинг.
        /// </summary>
        public static StringTagsMapper Create(UserPropertyTag[][] tags)
        {
            StringTagsMapper mapper = new StringTagsMapper();

            if (tags == null)
                return mapper;

            // Per-row index maps are created only for rows that contain a Unicode tag. Rows with
            // none get no entry, and the later Remap skips them.
            for (int i=0; i<tags.Length; i++)
            {
                UserPropertyTag[] tagCollection = tags[i];
                
                if (tagCollection != null)
                {
                    Dictionary<int, short> tagIndexToType = null;

                    for (int j = 0; j < tagCollection.Length; j++)
                    {
                        short type = tagCollection[j].Tag.Type;

                        if (PropertyTag.TypeRemoveFlags(type) == PropertyTypeRestricted.PT_UNICODE_STRING)
                        {
                            tagCollection[j].Tag.Type = _UnicodeStringToString8Type(type);

                            mapper.AddIndex(ref tagIndexToType, i, j, type);
                        }
                    }
                }
            }

            return mapper;
        }

        /// <summary>
        /// Только выполняет маппинг Unicode строки в String8 не создавая экземпляра класса.
        /// </summary>
        public static UserPropertyTag[] Remap(UserPropertyTag[] tags)
        {
            if (tags != null)
            {
                for (int i = 0; i < tags.Length; i++)
                {
                    UnicodeStringTagToString8(ref tags[i].Tag);
                }
            }

            return tags;
        }

        /// <summary>
        /// Только выполняет маппинг Unicode строки в String8 не создавая экземпляра класса.
        /// </summary>
        public static UserPropertyTag[][] Remap(UserPropertyTag[][] tags)
        {
            if (tags != null)
            {
                for (int i = 0; i < tags.Length; i++)
                    Remap(tags[i]);
            }
         
            return tags;
        }

        /// <summary>
        /// Метот выполняет требуемый для свойств маппинг. <b>Соблюдение типизации свойства остаётся на совести пользователя</b>, 
        /// т.е. тег свойства может не соответствовать типу значения. Например тег может сохранить нетипизированное значение (RTime_NONE).
        /// </summary>
        public UserProperty[][] Remap(UserProperty[][] properties)
        {
            // Only the most recent call can be undone; a new call discards the previous undo data.
            _RemapInfo.Clear();

            if (properties == null)
                return properties;

            for (int i = 0; i < properties.Length; i++)
            {
                UserProperty[] propertyCollection = properties[i];

                if (propertyCollection != null)
                {
                    for (int j = 0; j < propertyCollection.Length; j++)
                    {
                        UserProperty property = propertyCollection[j];

                        // UserProperty is copied into a local, changed there, and written back
                        // only on success. The array keeps the unchanged item until then, so the
                        // original is saved first.
                        if (Remap(ref property.Value, ref property.UserTag.Tag))
                        {
                            _RemapInfo.Add(new RemapInfo() { i = i, j = j, property = propertyCollection[j] }); // save to undo.

                            propertyCollection[j] = property;
                        }
                    }
                }
            }

            return properties;
        }

        /// <summary>
        /// Отменяет выполненный ранее <see cref="Remap"/> для указанный коллекции, если таковая была обработана с помощью <see cref="Remap"/>.
        /// </summary>
        public void UndoRemap(UserProperty[][] properties)
        {
            // Expects the same array that was passed to Remap; a different or resized array can
            // get values at the wrong positions or throw IndexOutOfRangeException.
            foreach (RemapInfo i in _RemapInfo)
            {
                properties[i.i][i.j] = i.property;
            }

            _RemapInfo.Clear();
        }

        /// <summary>
        /// Метот выполняет требуемый для свойств маппинг. <b>Соблюдение типизации свойства остаётся на совести пользователя</b>, 
        /// т.е. тег свойства может не соответствовать типу значения. Например тег может сохранить нетипизированное значение (RTime_NONE).
        /// </summary>
        public static bool Remap(ref DS.PropertyValue value, ref DS.TPropertyTag tag)
        {
            // The branch is chosen by the value's discriminator and not by the tag, so a String8
            // value with a Unicode tag keeps its tag and returns false.
            switch (value.Discriminator)
            {
                case PropertyTypeRestricted.PT_UNICODE_STRING:
                    value.SetstrVal(value.GetwstrVal());
                    break;
                case PropertyTypeRestricted.PT_MULTIPLE_UNICODE_STRING:
                    value.SetMVstrVal(value.GetMVwstrVal());
                    break;
                default:
                    return false;
            }

            tag.Type = _UnicodeStringToString8Type(tag.Type);

            return true;
        }

        /// <summary>
        /// Выполнят маппинг не соотвествий свойства связанных с нетипизированнымы тегом.
        /// </summary>
        public static bool RemapUnrelated(ref DS.PropertyValue value, ref DS.TPropertyTag tag)
        {
            bool isChanged = false;

            switch (value.Discriminator)
            {
                case PropertyTypeRestricted.PT_UNICODE_STRING:
                    value.SetstrVal(value.GetwstrVal());
                    isChanged = true;
                    break;
                case PropertyTypeRestricted.PT_MULTIPLE_UNICODE_STRING:
                    value.SetMVstrVal(value.GetMVwstrVal());
                    isChanged = true;
                    break;
            }

            // The tag is converted even when the value is not a Unicode string, which covers tags
            // whose type does not match their value.
            return UnicodeStringTagToString8(ref tag) || isChanged;
        }

        /// <summary>
        /// Выполняет маппинг полученных свойств от БД (требуется для мульттипроцессорного получения свойств - <see cref="IJalmeZoStorageProvider.GetObjectProperties"/>).
        /// </summary>
        public DS.ObjectProperty[][] Remap(DS.ObjectProperty[][] properties)
        {      
            switch (_MapType)
            {
                // In this mode every row uses the one index map, since all rows share the same tag
                // list. Null rows are skipped inside _Remap.
                case MapType.OneDimension: // To avoid making other arrays.
                    foreach(DS.ObjectProperty[] collection in properties)
                        _Remap(_UnicodeStringTagIndices, collection);

                    break;
                case MapType.TwoDimension:
                    // Only rows recorded in the map are touched. A row index beyond the returned
                    // array throws.
                    foreach (KeyValuePair<int, Dictionary<int, short>> kvp in _UnicodeStringTag2DIndices)
                        _Remap(kvp.Value, properties[kvp.Key]);

                    break;                
            }
            
            return properties;
        }

        /// <summary>
        /// Переводит Unicode тип с указанием String8 дискриминатора в тип String8.
        /// </summary>
        private static short _UnicodeStringToString8Type(short type)
        {
            // -32 clears the low five bits of the type, keeping the flag bits, and PT_STRING8 is
            // put in their place. For example, the multi-value flag with the Unicode base type
            // becomes the multi-value flag with the String8 base type.
            return ((short)((type & -32) | PropertyTypeRestricted.PT_STRING8)); // In this case unicode will be translated to string8.
        }

        /// <summary>
        /// Переводит Unicode тег с указанием String8 дискриминатора в тег String8.
        /// </summary>
        public static DS.TPropertyTag UnicodeStringTagToString8(DS.TPropertyTag tag)
        {
            if (PropertyTag.TypeRemoveFlags(tag.Type) == PropertyTypeRestricted.PT_UNICODE_STRING)
                tag.Type = _UnicodeStringToString8Type(tag.Type);

            return tag;
        }

        /// <summary>
        /// Переводит Unicode тег с указанием String8 дискриминатора в тег String8. <b>НЕ ЗАБЫВАЙТЕ!</b>. В таком случае тег писать нужно в эту 
        /// же ссылку по которой он был считан (т.е. по той которая предоставленна для маппинга).
        /// </summary>
        public static bool UnicodeStringTagToString8(ref DS.TPropertyTag tag)
        {
            if (PropertyTag.TypeRemoveFlags(tag.Type) == PropertyTypeRestricted.PT_UNICODE_STRING)
            {
                tag.Type = _UnicodeStringToString8Type(tag.Type);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Производит перемаппинг строк метода <see cref="IJalmeZoStorageProvider.GetObjectProperties"/> с String8 обратно на кодирование в UTF-16
        /// насильно, так как в других методах при холостом прогоне выдаётся информация о строках навсегда зашаблонизированых именно в String8.
        /// </summary>
        private static void _Remap(Dictionary<int, short> indices, DS.ObjectProperty[] properties)
        {
            if (properties == null)
                return;

            foreach (KeyValuePair<int, short> kvp in indices)
            {
                DS.ObjectProperty property = properties[kvp.Key];

                if (property.Value.Discriminator == PropertyTypeRestricted.PT_STRING8 || // Only values that came back as String8.
                    property.Value.Discriminator == PropertyTypeRestricted.PT_MULTIPLE_STRING8)
                {
                    // The assignment puts the original type, with its flags, back on the tag. The
                    // switch then picks the conversion by the value's discriminator.
                    short type = PropertyTag.TypeRemoveMUFlag(property.PropertyTag.Type = kvp.Value); // Remap type according to the collection.

                    switch (property.Value.Discriminator)
                    {
                        case PropertyTypeRestricted.PT_STRING8:
                            property.Value.SetwstrVal(property.Value.GetstrVal());

                            break;
                        case PropertyTypeRestricted.PT_MULTIPLE_STRING8:
                            property.Value.SetMVwstrVal(property.Value.GetMVstrVal());

                            break;
                    }

                    // ObjectProperty is handled as a copy here, so the changed copy must be
                    // written back into the array.
                    properties[kvp.Key] = property;
                }
            }
        }

        private void AddIndex(int tagIndex, short tagType)
        {
            if (_UnicodeStringTagIndices == null)
            {
                _MapType = MapType.OneDimension;
                _UnicodeStringTagIndices = new Dictionary<int, short>(); // Only one line number, because only one batch.
            }

            // If an index is added twice, the later type replaces the earlier one.
            _UnicodeStringTagIndices[tagIndex] = tagType;
        }

        private void AddIndex(ref Dictionary<int, short> tagIndexToType, int objectIndex, int tagIndex, short tagType)
        {
            if (tagIndexToType == null)
            {
                if (_UnicodeStringTag2DIndices == null)
                {
                    _MapType = MapType.TwoDimension;
                    _UnicodeStringTag2DIndices = new Dictionary<int, Dictionary<int, short>>();
                }

                // The new map is returned through ref, so the later tags of the same row reuse it
                // instead of replacing the row's entry.
                _UnicodeStringTag2DIndices[objectIndex] = tagIndexToType = new Dictionary<int, short>();
            }

            tagIndexToType[tagIndex] = tagType;
        }

        private MapType _MapType = MapType.None;

        private Dictionary<int, short> _UnicodeStringTagIndices;
        private Dictionary<int, Dictionary<int, short>> _UnicodeStringTag2DIndices;

        private List<RemapInfo> _RemapInfo = new List<RemapInfo>();

        private StringTagsMapper() { }        

        private enum MapType { None, OneDimension, TwoDimension }

        private class RemapInfo
        {
            public int i;
            public int j;
            public UserProperty property;
        }
    }
}
