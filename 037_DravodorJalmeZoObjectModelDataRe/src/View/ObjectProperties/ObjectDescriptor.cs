using System;
using System.Collections.Generic;
using System.ComponentModel;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectProperties
{
	/// <summary>
	/// Presents an object to a property grid: one <see cref="ObjectPropertyDescriptor"/> per attribute
	/// of its category, grouped by the category that declares the attribute. Hidden attributes are
	/// left out unless <see cref="AdvancedFeaturesEnum.ShowHiddenProperties"/> is set.
	/// </summary>
	public class ObjectDescriptor : ICustomTypeDescriptor
	{
		private readonly IObjectHolder _Object;
		private readonly AdvancedFeaturesEnum _AdvancedFeatures;
		private PropertyDescriptorCollection _Properties;

		public ObjectDescriptor(IObjectHolder objectHolder, AdvancedFeaturesEnum advancedFeatures)
		{
			if (objectHolder == null)
				throw new ArgumentNullException("objectHolder");
			_Object = objectHolder;
			_AdvancedFeatures = advancedFeatures;
		}

		public IObjectHolder Object
		{
			get { return _Object; }
		}

		public PropertyDescriptorCollection GetProperties()
		{
			if (_Properties == null)
			{
				IAttributeDescriptionHolder[] attributes = _Object.Category.Attributes ?? new IAttributeDescriptionHolder[0];
				AttributeDescription2[] descriptions = (_AdvancedFeatures & AdvancedFeaturesEnum.ShowHiddenProperties) != 0 || attributes.Length == 0
					? null
					: _Object.Session.CategoriesManager.GetAttributesDescription2(attributes);

				List<PropertyDescriptor> properties = new List<PropertyDescriptor>(attributes.Length);
				for (int i = 0; i < attributes.Length; i++)
				{
					if (descriptions != null && descriptions[i] != null && descriptions[i].Hidden)
						continue;
					ICategoryDescriptionHolder category = attributes[i].ParentCategory;
					properties.Add(new ObjectPropertyDescriptor(attributes[i].AttributeDescription, this,
						category == null ? null : category.DisplayName, _AdvancedFeatures));
				}
				_Properties = new PropertyDescriptorCollection(properties.ToArray(), true);
			}
			return _Properties;
		}

		public PropertyDescriptorCollection GetProperties(System.Attribute[] attributes)
		{
			return GetProperties();
		}

		public AttributeCollection GetAttributes()
		{
			return AttributeCollection.Empty;
		}

		public string GetClassName()
		{
			return _Object.Category.DisplayName;
		}

		public string GetComponentName()
		{
			return _Object.DisplayName;
		}

		public TypeConverter GetConverter()
		{
			return null;
		}

		public EventDescriptor GetDefaultEvent()
		{
			return null;
		}

		public PropertyDescriptor GetDefaultProperty()
		{
			return null;
		}

		public object GetEditor(Type editorBaseType)
		{
			return null;
		}

		public EventDescriptorCollection GetEvents()
		{
			return EventDescriptorCollection.Empty;
		}

		public EventDescriptorCollection GetEvents(System.Attribute[] attributes)
		{
			return EventDescriptorCollection.Empty;
		}

		public object GetPropertyOwner(PropertyDescriptor pd)
		{
			return this;
		}
	}
}
