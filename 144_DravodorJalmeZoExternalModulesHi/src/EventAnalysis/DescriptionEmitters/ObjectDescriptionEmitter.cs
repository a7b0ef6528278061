/*
 * Builds the short and full history texts for actions on an object's children, references,
 * properties and group members. Each method fills two out strings: a short one naming a category,
 * and a full one that usually picks a single-valued or multi-valued template by the property tag.
 * Templates come from ObjectDescriptionEmitterResource and GroupDescriptionEmitterResource, and
 * names arrive as IDefferedStringValue instances whose Value is read while a template is being
 * filled. The class has no fields, so calls may come in any order and share nothing.
 */
using System.Collections.Generic;

namespace Dravodor.JalmeZo.ExternalModules.History.EventAnalysis.DescriptionEmitters
{
    /// <summary>
    /// Формирует описания различного рода действий над объектами.
    /// </summary>
    /// <remarks>
    /// Порядок расположения параметров методов формирующих
    /// описания действий над произвольным объектом соответствует
    /// порядку соответствующих частей наиболее полной распространённой
    /// формы описания действия над произвольным объектом:
    /// [1]Объект[свойство].[2]Событие(..., [n]ОбъектЗначение, [n+1]ОбъектЗначениеКатегория, ...).
    /// </remarks>
    internal class ObjectDescriptionEmitter : IDescriptionEmitter
    {
        #region Члены IDescriptionEmitter

        /// <summary>
        /// The short text names only the copied object's category. The full text takes the copied
        /// object's name, then the name of the attribute it was copied into.
        /// </summary>
        public void DescribeChildCopied(
            out string shortDescription,
            out string description,
            IDefferedStringValue отображаемоеИмяСкопированногоОбъекта,
            IDefferedStringValue отображаемоеИмяКатегорииСкопированногоОбъекта,
            IDefferedStringValue отображаемоеИмяАтрибутаВКоторыйБылСкопированОбъект,
            DS.TPropertyTag tag)
        {
            // For example, category "Invoice" fills the single {0} of the short template. Reading
            // Value on a null argument throws NullReferenceException here.
            shortDescription = string.Format(
                ObjectDescriptionEmitterResource.ChildCopiedShortDescription,
                отображаемоеИмяКатегорииСкопированногоОбъекта.Value);

            // The tag alone selects the template. Both branches pass the same two values in the
            // same order, so only the wording differs between a plain and a multi-valued property.
            if (Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.IsMultivalue(tag))
                description = string.Format(
                    ObjectDescriptionEmitterResource.ChildCopiedDescriptionMultiVal,
                    отображаемоеИмяСкопированногоОбъекта.Value,
                    отображаемоеИмяАтрибутаВКоторыйБылСкопированОбъект.Value);
            else
                description = string.Format(
                    ObjectDescriptionEmitterResource.ChildCopiedDescription,
                    отображаемоеИмяСкопированногоОбъекта.Value,
                    отображаемоеИмяАтрибутаВКоторыйБылСкопированОбъект.Value);
        }

        /// <summary>
        /// Unlike DescribeChildCopied, the category arrives as a plain string, so the short text
        /// needs no deferred read. A null categoryDisplayName is formatted as an empty string.
        /// </summary>
        public void DescribeChildCreated(
            out string shortDescription,
            out string description,
            IDefferedStringValue отображаемоеИмяСозданногоПодобъекта,
            IDefferedStringValue отображаемоеИмяАтрибутаВКоторомСозданПодобъект,
            DS.TPropertyTag tag,
            string categoryDisplayName)
        {
            shortDescription = string.Format(
                ObjectDescriptionEmitterResource.ChildCreatedShortDescription,
                categoryDisplayName);

            // The created subobject's name fills {0} and the attribute name fills {1} in either
            // template.
            if (Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.IsMultivalue(tag))
                description = string.Format(
                    ObjectDescriptionEmitterResource.ChildCreatedDescriptionMultiVal,
                    отображаемоеИмяСозданногоПодобъекта.Value,
                    отображаемоеИмяАтрибутаВКоторомСозданПодобъект.Value);
            else
                description = string.Format(
                    ObjectDescriptionEmitterResource.ChildCreatedDescription,
                    отображаемоеИмяСозданногоПодобъекта.Value,
                    отображаемоеИмяАтрибутаВКоторомСозданПодобъект.Value);
        }

        /// <summary>
        /// This has the same shape as DescribeChildCreated but uses the parent-specific templates.
        /// Here {0} of the full text is the parent's display name rather than the created object's.
        /// </summary>
        public void DescribeChildCreatedDelegatedFromParent(
            out string shortDescription,
            out string description,
            IDefferedStringValue отображаемоеИмяРодителяСозданногоОбъекта,
            IDefferedStringValue отображаемоеИмяАтрибутаВКоторомСозданОбъект,
            DS.TPropertyTag tag,
            string categoryDisplayName)
        {
            shortDescription = string.Format(
                ObjectDescriptionEmitterResource.ChildCreatedShortDescriptionParent,
                categoryDisplayName);

            // ResourceManager returns null for a key it cannot find, and string.Format then throws
            // ArgumentNullException. The same holds for every template lookup in this class.
            if (Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.IsMultivalue(tag))
                description = string.Format(
                    ObjectDescriptionEmitterResource.ChildCreatedDescriptionParentMultiVal,
                    отображаемоеИмяРодителяСозданногоОбъекта.Value,
                    отображаемоеИмяАтрибутаВКоторомСозданОбъект.Value);
            else
                description = string.Format(
                    ObjectDescriptionEmitterResource.ChildCreatedDescriptionParent,
                    отображаемоеИмяРодителяСозданногоОбъекта.Value,
                    отображаемоеИмяАтрибутаВКоторомСозданОбъект.Value);
        }

        /// <summary>
        /// This describes a child moved into this object. The short text names the category of the
        /// object the child came from.
        /// </summary>
        public void DescribeChildMovedTo(
            out string shortDescription,
            out string description,
            IDefferedStringValue отображаемоеИмяПеремещённогоПодобъекта,
            IDefferedStringValue отображаемоеИмяКатегорииПеремещённогоПодобъекта,
            IDefferedStringValue отображаемоеИмяАтрибутаВКоторыйБылПеремещёнПодобъект,
            IDefferedStringValue отображаемоеИмяАтрибутаИзКоторогоБылПеремещёнПодобъект,
            IDefferedStringValue отображаемоеИмяОбъектаИзКоторогоБылПеремещёнПодобъект,
            IDefferedStringValue отображаемоеИмяКатегорииОбъектаИзКоторогоБылПеремещёнПодобъект,
            DS.TPropertyTag tag)
        {
            // The source category's Value is read here and read again for the full text below, so
            // its getter runs twice.
            shortDescription = string.Format(
                ObjectDescriptionEmitterResource.ChildMovedToShortDescription,
                отображаемоеИмяКатегорииОбъектаИзКоторогоБылПеремещёнПодобъект.Value);

            // Five values are passed: moved child, target attribute, source attribute, source
            // object and source category. string.Format fills only the placeholders the template
            // contains, and an index of five or more throws FormatException.
            description = string.Format(
                ObjectDescriptionEmitterResource.ChildMovedToDescription,

                отображаемоеИмяПеремещённогоПодобъекта.Value,
                отображаемоеИмяАтрибутаВКоторыйБылПеремещёнПодобъект.Value,
                отображаемоеИмяАтрибутаИзКоторогоБылПеремещёнПодобъект.Value,
                отображаемоеИмяОбъектаИзКоторогоБылПеремещёнПодобъект.Value,
                отображаемоеИмяКатегорииОбъектаИзКоторогоБылПеремещёнПодобъект.Value);
        }

        /// <summary>
        /// This describes the same move from the receiving side. It names the destination object
        /// and its category, and picks the template by containerTag.
        /// </summary>
        public void DescribeChildMovedFrom(
            out string shortDescription,
            out string description,
            IDefferedStringValue отображаемоеИмяПеремещённогоПодобъекта,
            IDefferedStringValue отображаемоеИмяАтрибутаИзКоторогоБылПеремещёнПодобъект,
            IDefferedStringValue отображаемоеИмяАтрибутаВКоторыйБылПеремещёнПодобъект,
            IDefferedStringValue отображаемоеИмяОбъектаВКоторыйБылПеремещёнПодобъект,
            IDefferedStringValue отображаемоеИмяКатегорииОбъектаВКоторыйБылПеремещёнПодобъект,
            DS.TPropertyTag containerTag)
        {
            // The destination category fills {0} of the short template.
            shortDescription = string.Format(
                ObjectDescriptionEmitterResource.ChildMovedFromShortDescription,
                отображаемоеИмяКатегорииОбъектаВКоторыйБылПеремещёнПодобъект.Value);

            // Both branches pass five values in the same order: child, source attribute, target
            // attribute, target category, target object. Only the template differs.
            if (Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.IsMultivalue(containerTag))
                description = string.Format(
                    ObjectDescriptionEmitterResource.ChildMovedFromDescriptionMultiVal,

                    отображаемоеИмяПеремещённогоПодобъекта.Value,
                    отображаемоеИмяАтрибутаИзКоторогоБылПеремещёнПодобъект.Value,
                    отображаемоеИмяАтрибутаВКоторыйБылПеремещёнПодобъект.Value,
                    отображаемоеИмяКатегорииОбъектаВКоторыйБылПеремещёнПодобъект.Value,
                    отображаемоеИмяОбъектаВКоторыйБылПеремещёнПодобъект.Value);
            else
                description = string.Format(
                    ObjectDescriptionEmitterResource.ChildMovedFromDescription,

                    отображаемоеИмяПеремещённогоПодобъекта.Value,
                    отображаемоеИмяАтрибутаИзКоторогоБылПеремещёнПодобъект.Value,
                    отображаемоеИмяАтрибутаВКоторыйБылПеремещёнПодобъект.Value,
                    отображаемоеИмяКатегорииОбъектаВКоторыйБылПеремещёнПодобъект.Value,
                    отображаемоеИмяОбъектаВКоторыйБылПеремещёнПодобъект.Value);
        }

        /// <summary>
        /// This describes a reference to an object being added to an attribute. The short text
        /// takes the referenced object's category, and the full text takes its name and then the
        /// attribute name.
        /// </summary>
        public void DescribeChildRefCopied(
            out string shortDescription,
            out string description,
            IDefferedStringValue отображаемоеИмяОбъектаСсылкаНаКоторыйБылаДобавлена,
            IDefferedStringValue отображаемоеИмяКатегорииОбъектаСсылкаНаКоторыйБылаДобавлена,
            IDefferedStringValue отображаемоеИмяАтрибутаВКоторыйБылаДобавленаСсылкаНаОбъект,
            DS.TPropertyTag tag)
        {
            shortDescription = string.Format(
                ObjectDescriptionEmitterResource.ChildRefCopiedShortDescription,
                отображаемоеИмяКатегорииОбъектаСсылкаНаКоторыйБылаДобавлена.Value);

            // The multi-valued template is chosen when the tag reports several values. The
            // argument order is unchanged.
            if (Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.IsMultivalue(tag))
                description = string.Format(
                    ObjectDescriptionEmitterResource.ChildRefCopiedDescriptionMultiVal,
                    отображаемоеИмяОбъектаСсылкаНаКоторыйБылаДобавлена.Value,
                    отображаемоеИмяАтрибутаВКоторыйБылаДобавленаСсылкаНаОбъект.Value);
            else
                description = string.Format(
                    ObjectDescriptionEmitterResource.ChildRefCopiedDescription,
                    отображаемоеИмяОбъектаСсылкаНаКоторыйБылаДобавлена.Value,
                    отображаемоеИмяАтрибутаВКоторыйБылаДобавленаСсылкаНаОбъект.Value);
        }

        /// <summary>
        /// This is the deletion counterpart of DescribeChildRefCopied, with the same argument order
        /// and the same choice of template by tag.
        /// </summary>
        public void DescribeChildRefDeleted(
            out string shortDescription,
            out string description,
            IDefferedStringValue отображаемоеИмяОбъектаСсылкаНаКоторыйБылаУдалена,
            IDefferedStringValue отображаемоеИмяКатегорииОбъектаСсылкаНаКоторыйБылаУдалена,
            IDefferedStringValue отображаемоеИмяАтрибутаИзКоторогоБылаУдаленаСсылкаНаОбъект,
            DS.TPropertyTag tag)
        {
            shortDescription = string.Format(
                ObjectDescriptionEmitterResource.ChildRefDeletedShortDescription,
                отображаемоеИмяКатегорииОбъектаСсылкаНаКоторыйБылаУдалена.Value);

            if (Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.IsMultivalue(tag))
                description = string.Format(
                    ObjectDescriptionEmitterResource.ChildRefDeletedDescriptionMultiVal,
                    отображаемоеИмяОбъектаСсылкаНаКоторыйБылаУдалена.Value,
                    отображаемоеИмяАтрибутаИзКоторогоБылаУдаленаСсылкаНаОбъект.Value);
            else
                description = string.Format(
                    ObjectDescriptionEmitterResource.ChildRefDeletedDescription,
                    отображаемоеИмяОбъектаСсылкаНаКоторыйБылаУдалена.Value,
                    отображаемоеИмяАтрибутаИзКоторогоБылаУдаленаСсылкаНаОбъект.Value);
        }

        /// <summary>
        /// Removal of a subobject from an attribute follows the same pattern: category for the
        /// short text, and name then attribute for the full text.
        /// </summary>
        public void DescribeChildRemoved(
            out string shortDescription,
            out string description,
            IDefferedStringValue отображаемоеИмяУдалённогоПодобъекта,
            IDefferedStringValue отображаемоеИмяКатегорииУдалённогоПодобъекта,
            IDefferedStringValue отображаемоеИмяАтрибутаИзКоторогоБылУдалёнПодобъект,
            DS.TPropertyTag tag)
        {
            // For example, category "Invoice" fills the single {0} of
            // ChildRemovedShortDescription.
            shortDescription = string.Format(
                ObjectDescriptionEmitterResource.ChildRemovedShortDescription,
                отображаемоеИмяКатегорииУдалённогоПодобъекта.Value);

            if (Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.IsMultivalue(tag))
                description = string.Format(
                    ObjectDescriptionEmitterResource.ChildRemovedDescriptionMultiVal,
                    отображаемоеИмяУдалённогоПодобъекта.Value,
                    отображаемоеИмяАтрибутаИзКоторогоБылУдалёнПодобъект.Value);
            else
                description = string.Format(
                    ObjectDescriptionEmitterResource.ChildRemovedDescription,
                    отображаемоеИмяУдалённогоПодобъекта.Value,
                    отображаемоеИмяАтрибутаИзКоторогоБылУдалёнПодобъект.Value);
        }

        /// <summary>
        /// The short text uses only categoryDisplayName. The full text is built entirely by Helper
        /// from the three lists, so no template from this class shapes it.
        /// </summary>
        public void DescribeObjectModified(
            out string shortDescription,
            out string description,
            bool значенияАтрибутовБылиУстановленыИНеУдалены,
            IList<IDefferedStringValue> отображаемыеИменаМодифицированныхАтрибутовОбъекта,
            IList<IDefferedStringValue> newValues,
            IList<IDefferedStringValue> oldValues,
            string categoryDisplayName)
        {
            shortDescription = string.Format(
                ObjectDescriptionEmitterResource.ObjectModifiedShortDescription,
                categoryDisplayName);

            // The lists go to the helper as names, old values, new values. This is the reverse of
            // this method's newValues-then-oldValues parameter order, so callers must pass the
            // lists in the parameter order shown.
            description = Helper.ConcatenateObjectAttributeNamesAndOldNewFieldValues(
                    отображаемыеИменаМодифицированныхАтрибутовОбъекта, oldValues, newValues);
        }

        /// <summary>
        /// This describes property changes on a subobject. Unlike DescribeObjectModified, it takes
        /// only old values and wraps the joined text in a template naming the subobject and its
        /// category.
        /// </summary>
        public void DescribeObjectModifiedDelegatedFromSubobject(
            out string shortDescription,
            out string description,
            bool значенияАтрибутовБылиУстановленыИНеУдалены,
            IList<IDefferedStringValue> отображаемыеИменаМодифицированныхАтрибутовОбъекта,
            IList<IDefferedStringValue> старыеЗначенияСвойствОбъекта,
            IDefferedStringValue отображаемоеИмяМодифицированногоОбъекта,
            IDefferedStringValue отображаемоеИмяКатегорииМодифицированногоОбъекта)
        {
            // For example, category "Line" fills the single {0} of the short template.
            shortDescription = string.Format(
                ObjectDescriptionEmitterResource.ObjectModifiedShortDescriptionSubobject,
                отображаемоеИмяКатегорииМодифицированногоОбъекта.Value);

            // True selects the set wording and false the delete wording. Both templates take the
            // same three placeholders, so the arguments below need not change with the choice.
            string формат = значенияАтрибутовБылиУстановленыИНеУдалены
                ? ObjectDescriptionEmitterResource.ObjectModifiedPropertiesSetDescriptionSubobject
                : ObjectDescriptionEmitterResource.ObjectModifiedPropertiesDeleteDescriptionSubobject;

            // Names and old values are joined before formatting, so the whole list fills a single
            // placeholder.
            string объединённыеИменаАтрибутовИСтарыеЗначения = Helper.ConcatenateObjectAttributeNamesAndOldFieldValues(
                    отображаемыеИменаМодифицированныхАтрибутовОбъекта, старыеЗначенияСвойствОбъекта);

            // For example, subobject "Row 2", category "Line" and joined text "Amount: 10" fill
            // {0}, {1} and {2} in that order.
            description = string.Format(формат,
                    отображаемоеИмяМодифицированногоОбъекта.Value,
                    отображаемоеИмяКатегорииМодифицированногоОбъекта.Value,
                    объединённыеИменаАтрибутовИСтарыеЗначения);
        }

        /// <summary>
        /// For users, the short text takes the user category. The full text takes that category
        /// first and then the object name.
        /// </summary>
        public void DescribeGroupChildUserRemoved(
            out string shortDescription,
            out string description,
            IDefferedStringValue отображаемоеИмяМодифицированногоОбъекта,
            IDefferedStringValue userCategory)
        {
            shortDescription = string.Format(
                GroupDescriptionEmitterResource.GroupChildUserRemoved,
                userCategory.Value);

            description = string.Format(
                GroupDescriptionEmitterResource.GroupChildUserRemovedDescription,
                userCategory.Value,
                отображаемоеИмяМодифицированногоОбъекта.Value);
        }

        /// <summary>
        /// This is the added counterpart of DescribeGroupChildUserRemoved, with the same argument
        /// order. userCategory.Value is read once for each text.
        /// </summary>
        public void DescribeGroupChildUserAdded(
            out string shortDescription,
            out string description,
            IDefferedStringValue отображаемоеИмяМодифицированногоОбъекта,
            IDefferedStringValue userCategory)
        {
            shortDescription = string.Format(
                GroupDescriptionEmitterResource.GroupChildUserAdded,
                userCategory.Value);

            description = string.Format(
                GroupDescriptionEmitterResource.GroupChildUserAddedDescription,
                userCategory.Value,
                отображаемоеИмяМодифицированногоОбъекта.Value);
        }

        /// <summary>
        /// A group added to a group carries no category argument, so the short text needs no
        /// formatting.
        /// </summary>
        public void DescribeGroupChildGroupAdded(
            out string shortDescription,
            out string description,
            IDefferedStringValue отображаемоеИмяМодифицированногоОбъекта)
        {
            // The string is assigned without string.Format, so any braces in it stay literal
            // instead of acting as placeholders.
            shortDescription = GroupDescriptionEmitterResource.GroupChildGroupAdded;

            // Only the object's display name fills the full template.
            description = string.Format(
                GroupDescriptionEmitterResource.GroupChildGroupAddedDescription,
                отображаемоеИмяМодифицированногоОбъекта.Value);
        }

        /// <summary>
        /// This is the removal counterpart of DescribeGroupChildGroupAdded and is built the same
        /// way.
        /// </summary>
        public void DescribeGroupChildGroupRemoved(
            out string shortDescription,
            out string description,
            IDefferedStringValue отображаемоеИмяМодифицированногоОбъекта)
        {
            shortDescription = GroupDescriptionEmitterResource.GroupChildGroupRemoved;

            description = string.Format(
                GroupDescriptionEmitterResource.GroupChildGroupRemovedDescription,
                отображаемоеИмяМодифицированногоОбъекта.Value);
        }

        #endregion
    }
}
