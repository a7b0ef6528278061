/*
 * Builds short and full history texts for events on attached-file objects. Each Describe method
 * picks a template from AttachedFileDescriptionEmitterResource, or from the object or group
 * emitter resources in the ref-copied and group cases, and fills it with String.Format. Arguments
 * arrive as IDefferedStringValue, and in this module's implementations reading Value starts a
 * server or batch lookup, so arguments a method never reads are never resolved. A null Value is
 * formatted as empty text. The class holds no state.
 */
namespace Dravodor.JalmeZo.ExternalModules.History.EventAnalysis.DescriptionEmitters
{
    using System;
    using System.Collections.Generic;
    using DS;
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using String = System.String;
    using Dravodor.JalmeZo.ExternalModules.History.EventAnalysis.DescriptionEmitters;

    /// <summary>
    /// Класс формирования описания для данных истории связанных с прикреплёнными файлами
    /// </summary>
    internal class AttachedFileDescriptionEmitter : IDescriptionEmitter
    {
        #region IDescriptionEmitter Members

        /// <summary>
        /// Reads only the first deferred argument; the category, the attribute name and the tag are
        /// ignored, so ChildCopiedDescription gets a single argument.
        /// </summary>
        public void DescribeChildCopied(out string shortDescription, out string description
            , IDefferedStringValue отображаемоеИмяСкопированногоОбъекта
            , IDefferedStringValue отображаемоеИмяКатегорииСкопированногоОбъекта
            , IDefferedStringValue отображаемоеИмяАтрибутаВКоторыйБылСкопированОбъект
            , TPropertyTag tag)
        {
            shortDescription = AttachedFileDescriptionEmitterResource.ChildCopiedShortDescription;
            description = String.Format(AttachedFileDescriptionEmitterResource.ChildCopiedDescription, отображаемоеИмяСкопированногоОбъекта.Value);
        }

        /// <summary>
        /// Uses only the first deferred argument; the attribute name, the tag and
        /// categoryDisplayName are not used.
        /// </summary>
        public void DescribeChildCreated(out string shortDescription, out string description, IDefferedStringValue отображаемоеИмяСозданногоПодобъекта, IDefferedStringValue отображаемоеИмяАтрибутаВКоторомСозданПодобъект, TPropertyTag tag, string categoryDisplayName)
        {
            shortDescription = AttachedFileDescriptionEmitterResource.ChildCreatedShortDescription;
            description = String.Format(AttachedFileDescriptionEmitterResource.ChildCreatedDescription, отображаемоеИмяСозданногоПодобъекта.Value);
        }

        /// <summary>
        /// Same shape as DescribeChildCreated, but uses the parent variants of both templates,
        /// filled with the first deferred argument.
        /// </summary>
        public void DescribeChildCreatedDelegatedFromParent(out string shortDescription, out string description, IDefferedStringValue отображаемоеИмяРодителяСозданногоОбъекта, IDefferedStringValue отображаемоеИмяАтрибутаВКоторомСозданОбъект, TPropertyTag tag, string categoryDisplayName)
        {
            shortDescription = AttachedFileDescriptionEmitterResource.ChildCreatedShortDescriptionParent;
            description = String.Format(AttachedFileDescriptionEmitterResource.ChildCreatedDescriptionParent, отображаемоеИмяРодителяСозданногоОбъекта.Value);
        }

        /// <summary>
        /// Fills {0} with the first deferred argument and {1} and {2} with the fifth and sixth. The
        /// second, third and fourth arguments and the tag are never read.
        /// </summary>
        public void DescribeChildMovedTo(out string shortDescription, out string description
            , IDefferedStringValue отображаемоеИмяПеремещённогоПодобъекта
            , IDefferedStringValue отображаемоеИмяКатегорииПеремещённогоПодобъекта
            , IDefferedStringValue отображаемоеИмяАтрибутаВКоторыйБылПеремещёнПодобъект
            , IDefferedStringValue отображаемоеИмяАтрибутаИзКоторогоБылПеремещёнПодобъект
            , IDefferedStringValue отображаемоеИмяОбъектаИзКоторогоБылПеремещёнПодобъект
            , IDefferedStringValue отображаемоеИмяКатегорииОбъектаИзКоторогоБылПеремещёнПодобъект
            , TPropertyTag tag)
        {
            shortDescription = AttachedFileDescriptionEmitterResource.ChildMovedToShortDescription;
            description = String.Format(AttachedFileDescriptionEmitterResource.ChildMovedToDescription, отображаемоеИмяПеремещённогоПодобъекта.Value, отображаемоеИмяОбъектаИзКоторогоБылПеремещёнПодобъект.Value, отображаемоеИмяКатегорииОбъектаИзКоторогоБылПеремещёнПодобъект.Value);
        }

        /// <summary>
        /// The multivalue flag of containerTag only selects the template. Both branches pass the
        /// same five values, with the fifth argument at {3} before the fourth at {4}, so both
        /// templates must expect that order.
        /// </summary>
        public void DescribeChildMovedFrom(out string shortDescription, out string description
            , IDefferedStringValue отображаемоеИмяПеремещённогоПодобъекта
            , IDefferedStringValue отображаемоеИмяАтрибутаИзКоторогоБылПеремещёнПодобъект
            , IDefferedStringValue отображаемоеИмяАтрибутаВКоторыйБылПеремещёнПодобъект
            , IDefferedStringValue отображаемоеИмяОбъектаВКоторыйБылПеремещёнПодобъект
            , IDefferedStringValue отображаемоеИмяКатегорииОбъектаВКоторыйБылПеремещёнПодобъект
            , TPropertyTag containerTag)
        {
            shortDescription = AttachedFileDescriptionEmitterResource.ChildMovedFromShortDescription;
            if (PropertyTag.IsMultivalue(containerTag))
            {
                description = String.Format(AttachedFileDescriptionEmitterResource.ChildMovedFromDescriptionMultiVal, отображаемоеИмяПеремещённогоПодобъекта.Value, отображаемоеИмяАтрибутаИзКоторогоБылПеремещёнПодобъект.Value, отображаемоеИмяАтрибутаВКоторыйБылПеремещёнПодобъект.Value, отображаемоеИмяКатегорииОбъектаВКоторыйБылПеремещёнПодобъект.Value, отображаемоеИмяОбъектаВКоторыйБылПеремещёнПодобъект.Value);
            }
            else
            {
                description = String.Format(AttachedFileDescriptionEmitterResource.ChildMovedFromDescription, отображаемоеИмяПеремещённогоПодобъекта.Value, отображаемоеИмяАтрибутаИзКоторогоБылПеремещёнПодобъект.Value, отображаемоеИмяАтрибутаВКоторыйБылПеремещёнПодобъект.Value, отображаемоеИмяКатегорииОбъектаВКоторыйБылПеремещёнПодобъект.Value, отображаемоеИмяОбъектаВКоторыйБылПеремещёнПодобъект.Value);
            }
        }

        /// <summary>
        /// The short text comes from ObjectDescriptionEmitterResource and takes the second argument
        /// as {0}. The full text takes the first and third arguments, in a multivalue or
        /// single-value variant chosen by the tag.
        /// </summary>
        public void DescribeChildRefCopied(out string shortDescription, out string description
            , IDefferedStringValue отображаемоеИмяОбъектаСсылкаНаКоторыйБылаДобавлена
            , IDefferedStringValue отображаемоеИмяКатегорииОбъектаСсылкаНаКоторыйБылаДобавлена
            , IDefferedStringValue отображаемоеИмяАтрибутаВКоторыйБылаДобавленаСсылкаНаОбъект
            , TPropertyTag tag)
        {
            shortDescription = String.Format(ObjectDescriptionEmitterResource.ChildRefCopiedShortDescription, отображаемоеИмяКатегорииОбъектаСсылкаНаКоторыйБылаДобавлена.Value);
            if (PropertyTag.IsMultivalue(tag))
            {
                description = String.Format(AttachedFileDescriptionEmitterResource.ChildRefCopiedDescriptionMultiVal, отображаемоеИмяОбъектаСсылкаНаКоторыйБылаДобавлена.Value, отображаемоеИмяАтрибутаВКоторыйБылаДобавленаСсылкаНаОбъект.Value);
            }
            else
            {
                description = String.Format(AttachedFileDescriptionEmitterResource.ChildRefCopiedDescription, отображаемоеИмяОбъектаСсылкаНаКоторыйБылаДобавлена.Value, отображаемоеИмяАтрибутаВКоторыйБылаДобавленаСсылкаНаОбъект.Value);
            }
        }

        /// <summary>
        /// Unlike DescribeChildRefCopied, the short text is filled with the first argument. The
        /// second argument is never read.
        /// </summary>
        public void DescribeChildRefDeleted(out string shortDescription, out string description
            , IDefferedStringValue отображаемоеИмяОбъектаСсылкаНаКоторыйБылаУдалена
            , IDefferedStringValue отображаемоеИмяКатегорииОбъектаСсылкаНаКоторыйБылаУдалена
            , IDefferedStringValue отображаемоеИмяАтрибутаИзКоторогоБылаУдаленаСсылкаНаОбъект
            , TPropertyTag tag)
        {
            shortDescription = String.Format(AttachedFileDescriptionEmitterResource.ChildRefDeletedShortDescription, отображаемоеИмяОбъектаСсылкаНаКоторыйБылаУдалена.Value);
            if (PropertyTag.IsMultivalue(tag))
            {
                description = String.Format(AttachedFileDescriptionEmitterResource.ChildRefDeletedDescriptionMultiVal, отображаемоеИмяОбъектаСсылкаНаКоторыйБылаУдалена.Value, отображаемоеИмяАтрибутаИзКоторогоБылаУдаленаСсылкаНаОбъект.Value);
            }
            else
            {
                description = String.Format(AttachedFileDescriptionEmitterResource.ChildRefDeletedDescription, отображаемоеИмяОбъектаСсылкаНаКоторыйБылаУдалена.Value, отображаемоеИмяАтрибутаИзКоторогоБылаУдаленаСсылкаНаОбъект.Value);
            }
        }

        /// <summary>
        /// Only the first deferred argument is used; the other two and the tag are ignored.
        /// </summary>
        public void DescribeChildRemoved(out string shortDescription, out string description
            , IDefferedStringValue отображаемоеИмяУдалённогоПодобъекта
            , IDefferedStringValue отображаемоеИмяКатегорииУдалённогоПодобъекта
            , IDefferedStringValue отображаемоеИмяАтрибутаИзКоторогоБылУдалёнПодобъект
            , TPropertyTag tag)
        {
            shortDescription = AttachedFileDescriptionEmitterResource.ChildRemovedShortDescription;
            description = String.Format(AttachedFileDescriptionEmitterResource.ChildRemovedDescription, отображаемоеИмяУдалённогоПодобъекта.Value);
        }

        /// <summary>
        /// The flag chooses between the properties-set and properties-deleted templates. Names and
        /// oldValues go to Helper.ConcatenateObjectAttributeNamesAndOldFieldValues, and newValues
        /// and categoryDisplayName are not used, so new values never appear in the text.
        /// </summary>
        public void DescribeObjectModified(out string shortDescription, out string description, bool значенияАтрибутовБылиУстановленыИНеУдалены, IList<IDefferedStringValue> отображаемыеИменаМодифицированныхАтрибутовОбъекта, IList<IDefferedStringValue> newValues, IList<IDefferedStringValue> oldValues, string categoryDisplayName)
        {
            shortDescription = AttachedFileDescriptionEmitterResource.ObjectModifiedShortDescription;
            description = String.Format(значенияАтрибутовБылиУстановленыИНеУдалены ? AttachedFileDescriptionEmitterResource.ObjectModifiedPropertiesSetDescription : AttachedFileDescriptionEmitterResource.ObjectModifiedPropertiesDeleteDescription, Helper.ConcatenateObjectAttributeNamesAndOldFieldValues(отображаемыеИменаМодифицированныхАтрибутовОбъекта, oldValues));
        }

        /// <summary>
        /// Subobject variant: {0} is the modified object's name and {1} the helper's joined names
        /// and old values. The category argument is unused.
        /// </summary>
        public void DescribeObjectModifiedDelegatedFromSubobject(out string shortDescription, out string description, bool значенияАтрибутовБылиУстановленыИНеУдалены, IList<IDefferedStringValue> отображаемыеИменаМодифицированныхАтрибутовОбъекта, IList<IDefferedStringValue> старыеЗначенияСвойствОбъекта, IDefferedStringValue отображаемоеИмяМодифицированногоОбъекта, IDefferedStringValue отображаемоеИмяКатегорииМодифицированногоОбъекта)
        {
            shortDescription = AttachedFileDescriptionEmitterResource.ObjectModifiedShortDescriptionSubobject;
            description = String.Format(значенияАтрибутовБылиУстановленыИНеУдалены ? AttachedFileDescriptionEmitterResource.ObjectModifiedPropertiesSetDescriptionSubobject : AttachedFileDescriptionEmitterResource.ObjectModifiedPropertiesDeleteDescriptionSubobject, отображаемоеИмяМодифицированногоОбъекта.Value, Helper.ConcatenateObjectAttributeNamesAndOldFieldValues(отображаемыеИменаМодифицированныхАтрибутовОбъекта, старыеЗначенияСвойствОбъекта));
        }

        /// <summary>
        /// Both texts use GroupDescriptionEmitterResource. userCategory is read twice and fills {0}
        /// in both texts, while the modified object's name is {1} of the full text.
        /// </summary>
        public void DescribeGroupChildUserRemoved(out string shortDescription, out string description, IDefferedStringValue отображаемоеИмяМодифицированногоОбъекта, IDefferedStringValue userCategory)
        {
            shortDescription = String.Format(GroupDescriptionEmitterResource.GroupChildUserRemoved, userCategory.Value);
            description = String.Format(GroupDescriptionEmitterResource.GroupChildUserRemovedDescription, userCategory.Value, отображаемоеИмяМодифицированногоОбъекта.Value);
        }

        /// <summary>
        /// Mirror of DescribeGroupChildUserRemoved, with the added templates and the same argument
        /// order.
        /// </summary>
        public void DescribeGroupChildUserAdded(out string shortDescription, out string description, IDefferedStringValue отображаемоеИмяМодифицированногоОбъекта, IDefferedStringValue userCategory)
        {
            shortDescription = String.Format(GroupDescriptionEmitterResource.GroupChildUserAdded, userCategory.Value);
            description = String.Format(GroupDescriptionEmitterResource.GroupChildUserAddedDescription, userCategory.Value, отображаемоеИмяМодифицированногоОбъекта.Value);
        }

        /// <summary>
        /// The short text is fixed; only the full text receives the modified object's name.
        /// </summary>
        public void DescribeGroupChildGroupAdded(out string shortDescription, out string description, IDefferedStringValue отображаемоеИмяМодифицированногоОбъекта)
        {
            shortDescription = GroupDescriptionEmitterResource.GroupChildGroupAdded;
            description = String.Format(GroupDescriptionEmitterResource.GroupChildGroupAddedDescription, отображаемоеИмяМодифицированногоОбъекта.Value);
        }

        /// <summary>
        /// Removal counterpart of DescribeGroupChildGroupAdded, with the same single-argument full
        /// text.
        /// </summary>
        public void DescribeGroupChildGroupRemoved(out string shortDescription, out string description, IDefferedStringValue отображаемоеИмяМодифицированногоОбъекта)
        {
            shortDescription = GroupDescriptionEmitterResource.GroupChildGroupRemoved;
            description = String.Format(GroupDescriptionEmitterResource.GroupChildGroupRemovedDescription, отображаемоеИмяМодифицированногоОбъекта.Value);
        }

        #endregion
    }
}
