using System.Collections.Generic;

namespace Dravodor.JalmeZo.ExternalModules.History.EventAnalysis.DescriptionEmitters {
	/// <summary>
	/// Each Describe method returns two texts through out parameters: a short one for the history
	/// list and a full one with the object, attribute and category names filled in. Every
	/// IDefferedStringValue passed in is read through .Value, so a null argument throws before any
	/// text is produced.
	/// </summary>
	internal class DocumentDescriptionEmitter : IDescriptionEmitter {
		/// <summary>
		/// Implements necessary actions for describing ChildCopied event.
		/// </summary>
		/// <param name="отображаемоеИмяСкопированногоОбъекта">Display name of the source object</param>
		/// <param name="отображаемоеИмяКатегорииСкопированногоОбъекта">Display name of the source object's category</param>
		/// <param name="отображаемоеИмяАтрибутаВКоторыйБылСкопированОбъект">Display name of the target object's attribute</param>
		public void DescribeChildCopied(out string shortDescription, out string description, IDefferedStringValue отображаемоеИмяСкопированногоОбъекта, IDefferedStringValue отображаемоеИмяКатегорииСкопированногоОбъекта, IDefferedStringValue отображаемоеИмяАтрибутаВКоторыйБылСкопированОбъект, global::DS.TPropertyTag tag) {
			// The short text here is a fixed resource string with no placeholders, so the object
			// and attribute names appear only in the full description.
			shortDescription = DocumentDescriptionEmitterResource.ChildCopiedShortDescription;
			// Multivalue attributes get their own template, because adding an item to a list and
			// setting a single value need different wording. The same two arguments go to both
			// templates, so the two resource strings must use the same placeholder numbers.
			if (Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.IsMultivalue(tag))
				description = string.Format(DocumentDescriptionEmitterResource.ChildCopiedDescriptionMultiVal, отображаемоеИмяСкопированногоОбъекта.Value, отображаемоеИмяАтрибутаВКоторыйБылСкопированОбъект.Value);
			else
				description = string.Format(DocumentDescriptionEmitterResource.ChildCopiedDescription, отображаемоеИмяСкопированногоОбъекта.Value, отображаемоеИмяАтрибутаВКоторыйБылСкопированОбъект.Value);
		}

		/// <summary>
		/// Implements necessary actions for describing ChildCreated event.
		/// </summary>
		/// <param name="отображаемоеИмяСозданногоПодобъекта">Display name of the created object</param>
		/// <param name="отображаемоеИмяАтрибутаВКоторомСозданПодобъект">Display name of the attribute to which the subobject was created at</param>
		public void DescribeChildCreated(out string shortDescription, out string description, IDefferedStringValue отображаемоеИмяСозданногоПодобъекта, IDefferedStringValue отображаемоеИмяАтрибутаВКоторомСозданПодобъект, global::DS.TPropertyTag tag, string categoryDisplayName) {
			// The categoryDisplayName parameter is accepted but never used by this emitter. Only
			// the subobject name and the attribute name reach the text, as {0} and {1}.
			shortDescription = DocumentDescriptionEmitterResource.ChildCreatedShortDescription;
			if (Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.IsMultivalue(tag))
				description = string.Format(DocumentDescriptionEmitterResource.ChildCreatedDescriptionMultiVal, отображаемоеИмяСозданногоПодобъекта.Value, отображаемоеИмяАтрибутаВКоторомСозданПодобъект.Value);
			else
				description = string.Format(DocumentDescriptionEmitterResource.ChildCreatedDescription, отображаемоеИмяСозданногоПодобъекта.Value, отображаемоеИмяАтрибутаВКоторомСозданПодобъект.Value);
		}

		/// <summary>
		/// Implements necessary actions for describing ChildCreatedDelegatedFromParent event.
		/// </summary>
		public void DescribeChildCreatedDelegatedFromParent(out string shortDescription, out string description, IDefferedStringValue отображаемоеИмяРодителяСозданногоОбъекта, IDefferedStringValue отображаемоеИмяАтрибутаВКоторомСозданОбъект, global::DS.TPropertyTag tag, string categoryDisplayName) {
			// This method has no multivalue branch and ignores tag. The parent's name and the
			// attribute name always fill the Parent templates as {0} and {1}.
			shortDescription = DocumentDescriptionEmitterResource.ChildCreatedShortDescriptionParent;
			description = string.Format(DocumentDescriptionEmitterResource.ChildCreatedDescriptionParent, отображаемоеИмяРодителяСозданногоОбъекта.Value, отображаемоеИмяАтрибутаВКоторомСозданОбъект.Value);
		}

		/// <summary>
		/// Implements necessary actions for describing ChildMovedTo event.
		/// </summary>
		/// <param name="отображаемоеИмяПеремещённогоПодобъекта">Display name of the moved subobject</param>
		/// <param name="отображаемоеИмяКатегорииПеремещённогоПодобъекта">Display name of the subobject's category</param>
		/// <param name="отображаемоеИмяАтрибутаВКоторыйБылПеремещёнПодобъект">Display name of the attribute to which the subrefobject was moved</param>
		/// <param name="отображаемоеИмяАтрибутаИзКоторогоБылПеремещёнПодобъект">Display name of the attribute from which the subrefobject was moved</param>
		/// <param name="отображаемоеИмяОбъектаИзКоторогоБылПеремещёнПодобъект">Display name of the object from which the subobject was moved</param>
		/// <param name="отображаемоеИмяКатегорииОбъектаИзКоторогоБылПеремещёнПодобъект">Display name of the object's category from which the subobject was moved</param>
		public void DescribeChildMovedTo(out string shortDescription, out string description, IDefferedStringValue отображаемоеИмяПеремещённогоПодобъекта, IDefferedStringValue отображаемоеИмяКатегорииПеремещённогоПодобъекта, IDefferedStringValue отображаемоеИмяАтрибутаВКоторыйБылПеремещёнПодобъект, IDefferedStringValue отображаемоеИмяАтрибутаИзКоторогоБылПеремещёнПодобъект, IDefferedStringValue отображаемоеИмяОбъектаИзКоторогоБылПеремещёнПодобъект, IDefferedStringValue отображаемоеИмяКатегорииОбъектаИзКоторогоБылПеремещёнПодобъект, global::DS.TPropertyTag tag) {
			// Only four of the six names are passed, in the order subobject, target attribute,
			// source attribute, source object. Both category names are never used, so the
			// ChildMovedTo templates may refer to placeholders {0} to {3} only; a fifth
			// placeholder makes string.Format throw a FormatException.
			shortDescription = DocumentDescriptionEmitterResource.ChildMovedToShortDescription;
			if (Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.IsMultivalue(tag))
				description = string.Format(DocumentDescriptionEmitterResource.ChildMovedToDescriptionMultiVal, отображаемоеИмяПеремещённогоПодобъекта.Value, отображаемоеИмяАтрибутаВКоторыйБылПеремещёнПодобъект.Value, отображаемоеИмяАтрибутаИзКоторогоБылПеремещёнПодобъект.Value, отображаемоеИмяОбъектаИзКоторогоБылПеремещёнПодобъект.Value);
			else
				description = string.Format(DocumentDescriptionEmitterResource.ChildMovedToDescription, отображаемоеИмяПеремещённогоПодобъекта.Value, отображаемоеИмяАтрибутаВКоторыйБылПеремещёнПодобъект.Value, отображаемоеИмяАтрибутаИзКоторогоБылПеремещёнПодобъект.Value, отображаемоеИмяОбъектаИзКоторогоБылПеремещёнПодобъект.Value);
		}

		/// <summary>
		/// Implements necessary actions for describing ChildMovedFrom event.
		/// </summary>
		/// <param name="отображаемоеИмяПеремещённогоПодобъекта">Display name of the moved subobject</param>
		/// <param name="отображаемоеИмяАтрибутаИзКоторогоБылПеремещёнПодобъект">Display name of the attribute from which the subrefobject was moved</param>
		/// <param name="отображаемоеИмяАтрибутаВКоторыйБылПеремещёнПодобъект">Display name of the attribute to which the subobject was moved</param>
		/// <param name="отображаемоеИмяОбъектаВКоторыйБылПеремещёнПодобъект">Display name of the object to which the subobject was moved</param>
		/// <param name="отображаемоеИмяКатегорииОбъектаВКоторыйБылПеремещёнПодобъект">Display name of the object's category to which the subobject was moved</param>
		public void DescribeChildMovedFrom(out string shortDescription, out string description, IDefferedStringValue отображаемоеИмяПеремещённогоПодобъекта, IDefferedStringValue отображаемоеИмяАтрибутаИзКоторогоБылПеремещёнПодобъект, IDefferedStringValue отображаемоеИмяАтрибутаВКоторыйБылПеремещёнПодобъект, IDefferedStringValue отображаемоеИмяОбъектаВКоторыйБылПеремещёнПодобъект, IDefferedStringValue отображаемоеИмяКатегорииОбъектаВКоторыйБылПеремещёнПодобъект, global::DS.TPropertyTag containerTag) {
			// The multivalue choice is made on containerTag, the attribute that receives the
			// subobject. Five arguments are passed, with the category (index 3) placed before the
			// object name (index 4), so the templates must number their placeholders in that same
			// order.
			shortDescription = DocumentDescriptionEmitterResource.ChildMovedFromShortDescription;
			if (Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.IsMultivalue(containerTag))
				description = string.Format(DocumentDescriptionEmitterResource.ChildMovedFromDescriptionMultiVal, отображаемоеИмяПеремещённогоПодобъекта.Value, отображаемоеИмяАтрибутаИзКоторогоБылПеремещёнПодобъект.Value, отображаемоеИмяАтрибутаВКоторыйБылПеремещёнПодобъект.Value, отображаемоеИмяКатегорииОбъектаВКоторыйБылПеремещёнПодобъект.Value, отображаемоеИмяОбъектаВКоторыйБылПеремещёнПодобъект.Value);
			else
				description = string.Format(DocumentDescriptionEmitterResource.ChildMovedFromDescription, отображаемоеИмяПеремещённогоПодобъекта.Value, отображаемоеИмяАтрибутаИзКоторогоБылПеремещёнПодобъект.Value, отображаемоеИмяАтрибутаВКоторыйБылПеремещёнПодобъект.Value, отображаемоеИмяКатегорииОбъектаВКоторыйБылПеремещёнПодобъект.Value, отображаемоеИмяОбъектаВКоторыйБылПеремещёнПодобъект.Value);
		}

		/// <summary>
		/// Implements necessary actions for describing ChildRefCopied event.
		/// </summary>
		/// <param name="отображаемоеИмяОбъектаСсылкаНаКоторыйБылаДобавлена">Display name of the referenced object that was added</param>
		/// <param name="отображаемоеИмяКатегорииОбъектаСсылкаНаКоторыйБылаДобавлена">Display name of the category of the referenced object that was added</param>
		/// <param name="отображаемоеИмяАтрибутаВКоторыйБылаДобавленаСсылкаНаОбъект">Display name of the attribute, to which the referenced object was added</param>
		public void DescribeChildRefCopied(out string shortDescription, out string description, IDefferedStringValue отображаемоеИмяОбъектаСсылкаНаКоторыйБылаДобавлена, IDefferedStringValue отображаемоеИмяКатегорииОбъектаСсылкаНаКоторыйБылаДобавлена, IDefferedStringValue отображаемоеИмяАтрибутаВКоторыйБылаДобавленаСсылкаНаОбъект, global::DS.TPropertyTag tag) {
			// The short text is formatted with the category of the referenced object as {0}. That
			// lets the history list tell reference changes apart by category without opening the
			// full text.
			shortDescription = string.Format(DocumentDescriptionEmitterResource.ChildRefCopiedShortDescription, отображаемоеИмяКатегорииОбъектаСсылкаНаКоторыйБылаДобавлена.Value);
			if (Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.IsMultivalue(tag))
				description = string.Format(DocumentDescriptionEmitterResource.ChildRefCopiedDescriptionMultiVal, отображаемоеИмяОбъектаСсылкаНаКоторыйБылаДобавлена.Value, отображаемоеИмяАтрибутаВКоторыйБылаДобавленаСсылкаНаОбъект.Value);
			else
				description = string.Format(DocumentDescriptionEmitterResource.ChildRefCopiedDescription, отображаемоеИмяОбъектаСсылкаНаКоторыйБылаДобавлена.Value, отображаемоеИмяАтрибутаВКоторыйБылаДобавленаСсылкаНаОбъект.Value);
		}

		/// <summary>
		/// Implements necessary actions for describing ChildRefDeleted event.
		/// </summary>
		/// <param name="отображаемоеИмяОбъектаСсылкаНаКоторыйБылаУдалена">Display name of the referenced object that was deleted</param>
		/// <param name="отображаемоеИмяКатегорииОбъектаСсылкаНаКоторыйБылаУдалена">Display name of the category of the referenced object that was deleted</param>
		/// <param name="отображаемоеИмяАтрибутаИзКоторогоБылаУдаленаСсылкаНаОбъект">Display name of the attribute, from which the referenced object was deleted</param>
		public void DescribeChildRefDeleted(out string shortDescription, out string description, IDefferedStringValue отображаемоеИмяОбъектаСсылкаНаКоторыйБылаУдалена, IDefferedStringValue отображаемоеИмяКатегорииОбъектаСсылкаНаКоторыйБылаУдалена, IDefferedStringValue отображаемоеИмяАтрибутаИзКоторогоБылаУдаленаСсылкаНаОбъект, global::DS.TPropertyTag tag) {
			// This mirrors DescribeChildRefCopied. The category fills the short text, and the
			// object and attribute names fill {0} and {1} of the full text.
			shortDescription = string.Format(DocumentDescriptionEmitterResource.ChildRefDeletedShortDescription, отображаемоеИмяКатегорииОбъектаСсылкаНаКоторыйБылаУдалена.Value);
			if (Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.IsMultivalue(tag))
				description = string.Format(DocumentDescriptionEmitterResource.ChildRefDeletedDescriptionMultiVal, отображаемоеИмяОбъектаСсылкаНаКоторыйБылаУдалена.Value, отображаемоеИмяАтрибутаИзКоторогоБылаУдаленаСсылкаНаОбъект.Value);
			else
				description = string.Format(DocumentDescriptionEmitterResource.ChildRefDeletedDescription, отображаемоеИмяОбъектаСсылкаНаКоторыйБылаУдалена.Value, отображаемоеИмяАтрибутаИзКоторогоБылаУдаленаСсылкаНаОбъект.Value);
		}

		/// <summary>
		/// Describes removal of a subobject. The category argument is accepted but not passed on,
		/// so only the subobject name {0} and the attribute name {1} appear in either template.
		/// </summary>
		public void DescribeChildRemoved(out string shortDescription, out string description, IDefferedStringValue отображаемоеИмяУдалённогоПодобъекта, IDefferedStringValue отображаемоеИмяКатегорииУдалённогоПодобъекта, IDefferedStringValue отображаемоеИмяАтрибутаИзКоторогоБылУдалёнПодобъект, global::DS.TPropertyTag tag) {
			shortDescription = DocumentDescriptionEmitterResource.ChildRemovedShortDescription;
			if (Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.IsMultivalue(tag))
				description = string.Format(DocumentDescriptionEmitterResource.ChildRemovedDescriptionMultiVal, отображаемоеИмяУдалённогоПодобъекта.Value, отображаемоеИмяАтрибутаИзКоторогоБылУдалёнПодобъект.Value);
			else
				description = string.Format(DocumentDescriptionEmitterResource.ChildRemovedDescription, отображаемоеИмяУдалённогоПодобъекта.Value, отображаемоеИмяАтрибутаИзКоторогоБылУдалёнПодобъект.Value);
		}

		/// <summary>
		/// Emit description for modified object
		/// </summary>
		/// <param name="значенияАтрибутовБылиУстановленыИНеУдалены">If true - attributes values were set and not nullified.</param>
		/// <param name="отображаемыеИменаМодифицированныхАтрибутовОбъекта">Display names of attributes, values of them was modified. (If this parameter contains more than one attribute and "значенияАтрибутовБылиУстановленыИНеУдалены" is false - the event is joined set-delete object modifitcations.</param>
		/// <param name="newValues">New values of specified attributes.</param>
		/// <param name="oldValues">Previous values of specified attributes.</param>
		/// <param name="categoryDisplayName">Display name of object category</param>
		public void DescribeObjectModified(out string shortDescription, out string description, bool значенияАтрибутовБылиУстановленыИНеУдалены, IList<IDefferedStringValue> отображаемыеИменаМодифицированныхАтрибутовОбъекта, IList<IDefferedStringValue> newValues, IList<IDefferedStringValue> oldValues, string categoryDisplayName) {
			// The set/delete flag and categoryDisplayName have no effect here. Names, old values
			// and new values are listed in full, and the three lists are read by the same index.
			shortDescription = DocumentDescriptionEmitterResource.ObjectModifiedShortDescription;
			description = Helper.ConcatenateObjectAttributeNamesAndOldNewFieldValues(отображаемыеИменаМодифицированныхАтрибутовОбъекта, oldValues, newValues);
		}

		/// <summary>
		/// Implements necessary actions for describing ChildObjectModifiedDelegatedFromSubobject event.
		/// </summary>
		public void DescribeObjectModifiedDelegatedFromSubobject(out string shortDescription, out string description, bool значенияАтрибутовБылиУстановленыИНеУдалены, IList<IDefferedStringValue> отображаемыеИменаМодифицированныхАтрибутовОбъекта, IList<IDefferedStringValue> старыеЗначенияСвойствОбъекта, IDefferedStringValue отображаемоеИмяМодифицированногоОбъекта, IDefferedStringValue отображаемоеИмяКатегорииМодифицированногоОбъекта) {
			// The flag selects the "set" or the "cleared" template. Three arguments are supplied,
			// namely the object name, its category and the joined attribute list, so the templates
			// must use only placeholders {0} to {2}. The second argument is the category, not the
			// attribute list.
			shortDescription = DocumentDescriptionEmitterResource.ObjectModifiedShortDescriptionSubobject;
			description = string.Format(значенияАтрибутовБылиУстановленыИНеУдалены ? DocumentDescriptionEmitterResource.ObjectModifiedPropertiesSetDescriptionSubobject : DocumentDescriptionEmitterResource.ObjectModifiedPropertiesDeleteDescriptionSubobject, отображаемоеИмяМодифицированногоОбъекта.Value, отображаемоеИмяКатегорииМодифицированногоОбъекта.Value, Helper.ConcatenateObjectAttributeNamesAndOldFieldValues(отображаемыеИменаМодифицированныхАтрибутовОбъекта, старыеЗначенияСвойствОбъекта));
		}

		/// <summary>
		/// The group texts come from GroupDescriptionEmitterResource, not from the document
		/// resources, so group events read the same whichever emitter produces them. The user
		/// category goes in first and is shared by both templates.
		/// </summary>
		public void DescribeGroupChildUserRemoved(out string shortDescription, out string description, IDefferedStringValue отображаемоеИмяМодифицированногоОбъекта, IDefferedStringValue userCategory) {
			shortDescription = string.Format(GroupDescriptionEmitterResource.GroupChildUserRemoved, userCategory.Value);
			description = string.Format(GroupDescriptionEmitterResource.GroupChildUserRemovedDescription, userCategory.Value, отображаемоеИмяМодифицированногоОбъекта.Value);
		}

		/// <summary>
		/// This mirrors DescribeGroupChildUserRemoved. The category fills the short text, and the
		/// category and the group name fill {0} and {1} of the full text.
		/// </summary>
		public void DescribeGroupChildUserAdded(out string shortDescription, out string description, IDefferedStringValue отображаемоеИмяМодифицированногоОбъекта, IDefferedStringValue userCategory) {
			shortDescription = string.Format(GroupDescriptionEmitterResource.GroupChildUserAdded, userCategory.Value);
			description = string.Format(GroupDescriptionEmitterResource.GroupChildUserAddedDescription, userCategory.Value, отображаемоеИмяМодифицированногоОбъекта.Value);
		}

		/// <summary>
		/// The short text is fixed. Only the name of the modified group is put into the full text,
		/// as {0}.
		/// </summary>
		public void DescribeGroupChildGroupAdded(out string shortDescription, out string description, IDefferedStringValue отображаемоеИмяМодифицированногоОбъекта) {
			shortDescription = GroupDescriptionEmitterResource.GroupChildGroupAdded;
			description = string.Format(GroupDescriptionEmitterResource.GroupChildGroupAddedDescription, отображаемоеИмяМодифицированногоОбъекта.Value);
		}

		/// <summary>
		/// This is the removal counterpart of DescribeGroupChildGroupAdded and uses the same
		/// single-argument layout.
		/// </summary>
		public void DescribeGroupChildGroupRemoved(out string shortDescription, out string description, IDefferedStringValue отображаемоеИмяМодифицированногоОбъекта) {
			shortDescription = GroupDescriptionEmitterResource.GroupChildGroupRemoved;
			description = string.Format(GroupDescriptionEmitterResource.GroupChildGroupRemovedDescription, отображаемоеИмяМодифицированногоОбъекта.Value);
		}


	}
}
