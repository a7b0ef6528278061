using System;
using System.ComponentModel;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectProperties.OIDProperty;
using AttributeFormat = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectProperties
{
	/// <summary>
	/// Represents the JalmeZo property of object
	/// </summary>
	public class ObjectPropertyDescriptor : PropertyDescriptor
	{
		/// <summary>
		/// Represents the JalmeZo object which the property belongs to 
		/// </summary>
		public ObjectDescriptor ObjectDescriptor;
		private delegate void DirtyReliableAction();

		string _Category;
		IObjectPropertyHolder _ObjectPropertyHolder;

		/// <summary>
		/// Reads Dirty before and after the action and raises ShouldSerializeValueChanged only when
		/// it flipped. An edit that leaves Dirty unchanged raises nothing, and if the action
		/// throws, no event is raised.
		/// </summary>
		void _SendDirtyChanged(DirtyReliableAction action)
		{
			bool dirty = _ObjectPropertyHolder.Dirty;
			action();
			if(dirty != _ObjectPropertyHolder.Dirty)
				OnShouldSerializeValueChanged(EventArgs.Empty);
		}
	
		/// <summary>
		///		Deletes the property value
		/// </summary>
		public void Delete()
		{
			_SendDirtyChanged(() => _ObjectPropertyHolder.DeleteValue());
		}

		/// <summary>
		///		Returns whether a value of property can be deleted
		/// </summary>
		public bool CanBeDeleted { get { return !IsReadOnly && Exists; } }

		/// <summary>
		///		Returns whether a value of property was changed
		/// </summary>
		public bool Dirty { get { return _ObjectPropertyHolder.Dirty; } }

		/// <summary>
		///		Returns whether a value of property exists
		/// </summary>
		public bool Exists { get { return _ObjectPropertyHolder.Exists; } }

		/// <summary>
		/// Represents the holder instance associated with the property
		/// </summary>
		public IObjectPropertyHolder ObjectPropertyHolder { get { return _ObjectPropertyHolder; } }

		AttributeFormat _AttributeFormat;

		/// <summary>
		/// Represents the format of the attribute of the property (for example: AttributeFormat.Currency, AttributeFormat.DateTimeUTC)
		/// </summary>
		public AttributeFormat AttributeFormat { get { return _AttributeFormat; } }

		/// <summary>
		/// DisplayName is used when set, otherwise Name. For example, with DisplayName "Title" and
		/// Name "title" and both flags set, the result is "Title (title)[tag]". With no flags,
		/// TrimEnd drops the trailing space.
		/// </summary>
		static string _FormatPropertyName(AttributeDescription attribute, AdvancedFeaturesEnum advancedFeatures)
		{
			var res = (attribute.DisplayName == null) ? attribute.Name : attribute.DisplayName;

			res += " ";

			if((advancedFeatures & AdvancedFeaturesEnum.ShowUniqueNames) != 0)
				res += string.Format("({0})", attribute.Name); 

			if((advancedFeatures & AdvancedFeaturesEnum.ShowTags) != 0)
				res += string.Format("[{0}]", PropertyTag.ToString(attribute.Tag));	

			return res.TrimEnd();
		} 

		/// <summary>
		/// Creates a new instance of the Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectProperties.ObjectPropertyDescriptor class
		/// </summary>
		/// <param name="attribute">The descriptor of the attribute associated with the property</param>
		/// <param name="objectDescriptor">The descriptor of the Jalmezo object</param>
		/// <param name="categoryName">The category name of the attribute associated with the property</param>
		/// <param name="advancedFeatures">The descriptor advanced process features</param>
		public ObjectPropertyDescriptor(AttributeDescription attribute, ObjectDescriptor objectDescriptor, string categoryName, AdvancedFeaturesEnum advancedFeatures)
			: base(_FormatPropertyName(attribute, advancedFeatures), new System.Attribute[] { new DescriptionAttribute(attribute.Description) })
		{
			_AttributeFormat = (AttributeFormat)attribute.Format;
			// The holder is looked up once by tag and kept for the descriptor's lifetime.
			_ObjectPropertyHolder = objectDescriptor.Object[attribute.Tag];
			ObjectDescriptor = objectDescriptor;
			_Category = categoryName;
		}

		/// <summary>
		/// Represents the name of the category to which this property belongs.
		/// </summary>
		public override string Category
		{
			// A null category name falls back to the base category.
			get { return _Category ?? base.Category; }
		}

		/// <summary>
		/// Always true, so the grid always offers reset. ResetValue rolls back the holder's
		/// changes.
		/// </summary>
		public override bool CanResetValue(object component)
		{
			return true;
		}

		/// <summary>
		/// Rolls back the changes of the property value
		/// </summary>
		/// <param name="component">The component with the property to be reset </param>
		public override void ResetValue(object component)
		{
			_SendDirtyChanged(() => _ObjectPropertyHolder.RollbackChanges());
		}

		/// <summary>
		///		Represents the type class of the ObjectDescriptor class
		/// </summary>
		public override Type ComponentType
		{
			get { return typeof(ObjectDescriptor); }
		}

		/// <summary>
		///		Returns the current value of the property on a component
		/// </summary>
		public override object GetValue(object component)
		{
			// The type is masked with 0x7FFF before matching. Binary and OID tags return wrapper
			// objects before the Exists check, so they get a value even when nothing is stored.
			switch(_ObjectPropertyHolder.Tag.Type & 0x7FFF)
			{
				case DS.ptBinary.ConstVal:
					return new BinaryProperty(this);
				case DS.ptOID.ConstVal:
					return new OIDProperty.OIDProperty(this);
			}

			if(!Exists) return null;
		
			DS.ObjectProperty prop = _ObjectPropertyHolder.Property;

			// This switch uses the stored value's discriminator, not the tag type. Any
			// discriminator not listed returns the holder itself.
			switch(prop.Value.Discriminator)
			{
				case DS.ptBoolean.ConstVal:
					return prop.Value.GetbVal();
				case DS.ptString8.ConstVal:
					return prop.Value.GetstrVal();
                case DS.ptUnicodeString.ConstVal:
					return prop.Value.GetwstrVal();
				case DS.ptmvString8.ConstVal:
					return prop.Value.GetMVstrVal();
				case DS.ptmvUnicodeString.ConstVal:
					return prop.Value.GetMVwstrVal();
				case DS.ptmvBinary.ConstVal:
					return prop.Value.GetMVbinVal();
				case DS.ptTime.ConstVal:
					return _ConvertToDateTime(prop.Value.GettVal());
				case DS.ptmvTime.ConstVal:
				{
					var vals = prop.Value.GetMVtVal();
					
					// The result has the same length as the stored array, so an empty array gives
					// an empty result.
					var res = new DateTime[vals.Length];
					for(int i=0; i < vals.Length; i++)
						res[i] = _ConvertToDateTime(vals[i]);	

					return res;
				}
				case DS.ptmvI2.ConstVal:
					return prop.Value.GetMViVal();
				case DS.ptmvI8.ConstVal:
					return prop.Value.GetMVliVal();
				case DS.ptmvLong.ConstVal:
					return prop.Value.GetMVlVal();
				case DS.ptmvCurrency.ConstVal:
				{
					// Currency is a 64-bit integer scaled by 10,000. For example, 123456 becomes
					// 12.3456m.
					var values = prop.Value.GetMVcurVal();
					var res= new decimal[values.Length];
					
					for(int i=0; i < values.Length; i++)
                        res[i] = decimal.FromOACurrency(values[i]);
						
					return res;
				}
				case DS.ptmvDouble.ConstVal:
					return prop.Value.GetMVdblVal();
				case DS.ptmvR4.ConstVal:
					return prop.Value.GetMVfVal();
				default:			
					return _ObjectPropertyHolder;
			}
		}

		/// <summary>
		/// The stored long is a Windows file time. The three listed formats yield a UTC DateTime.
		/// Every other format yields local time, and ToLocalTime leaves an already local value
		/// unchanged.
		/// </summary>
		DateTime _ConvertToDateTime(long time)
		{
			switch(_AttributeFormat)
			{
				case AttributeFormat.DateUTC:
				case AttributeFormat.TimeUTC:
				case AttributeFormat.DateTimeUTC: return DateTime.FromFileTimeUtc(time);
			}

			return DateTime.FromFileTime(time).ToLocalTime();
		}

		/// <summary>
		/// Always false, so CanBeDeleted depends only on Exists.
		/// </summary>
		public override System.Boolean IsReadOnly
		{
			get { return false; }
		}

		/// <summary>
		/// Returns the type of the property
		/// </summary>
		public override Type PropertyType
		{
			get
			{
				switch(_ObjectPropertyHolder.Tag.Type & 0x7FFF)
				{
					case DS.ptTime.ConstVal:				return typeof(DateTime);
					case DS.ptBoolean.ConstVal:			return typeof(bool);
					case DS.ptString8.ConstVal:
					case DS.ptUnicodeString.ConstVal:		return typeof(string);
					case DS.ptI2.ConstVal:				return typeof(short);
					case DS.ptI8.ConstVal:
					{
						// A 64-bit integer in TimeInterval format is presented as a TimeSpan.
						if(AttributeFormat == AttributeFormat.TimeSpan)
							return typeof(TimeSpan);
						else
							return typeof(long);
					}
					case DS.ptLong.ConstVal:				return typeof(int);
					case DS.ptCurrency.ConstVal:			return typeof(decimal);
					case DS.ptDouble.ConstVal:			return typeof(double);
					case DS.ptR4.ConstVal:				return typeof(float);
				
					case DS.ptmvString8.ConstVal:
					case DS.ptmvUnicodeString.ConstVal:	return typeof(string[]);
					case DS.ptmvBinary.ConstVal:		return typeof(byte[][]);
					case DS.ptmvI2.ConstVal:		return typeof(short[]);
					case DS.ptmvI8.ConstVal:
					{
						if(AttributeFormat == AttributeFormat.TimeSpan)
							return typeof(TimeSpan[]);
						else
							return typeof(long[]);
					}
					case DS.ptmvLong.ConstVal:		return typeof(int[]);
					case DS.ptmvCurrency.ConstVal:	return typeof(decimal[]);
					case DS.ptmvDouble.ConstVal:		return typeof(double[]);
					case DS.ptmvR4.ConstVal:		return typeof(float[]);
					case DS.ptBinary.ConstVal:				return typeof(BinaryProperty);
					// Any tag type not listed is presented as a string.
					default:									return typeof(string);
				}
			}
		}

		/// <summary>
		/// Sets a value of the property on a component
		/// </summary>
		/// <param name="component">The component with the property </param>
		/// <param name="value">The new value of the property</param>
		public override void SetValue(object component, object value)
		{
			_SendDirtyChanged(() => _ObjectPropertyHolder.Value = value);
		}

		public event EventHandler ShouldSerializeValueChanged;

		protected void OnShouldSerializeValueChanged(EventArgs e)
		{
			if(ShouldSerializeValueChanged != null)
				ShouldSerializeValueChanged(this, e);
		}

		/// <summary>
		/// Raises the event unconditionally, for changes made to the holder outside Delete,
		/// ResetValue and SetValue.
		/// </summary>
		public void SendValueChanged()
		{
			OnShouldSerializeValueChanged(EventArgs.Empty);
		}

		/// <summary>
		/// Returns Dirty, so the property grid treats modified values as non-default and shows them
		/// bold.
		/// </summary>
		public override bool ShouldSerializeValue(object component)
		{
			return _ObjectPropertyHolder.Dirty;
		}                                                                                      
	
		/// <summary>
		/// These converters are created on first use and shared by all descriptors.
		/// </summary>
		static BinaryProperty.Convertor _BinaryPropertyConvertor;
		static OIDProperty.OIDProperty.Convertor _ObjectPropertyConvertor;
		static ArrayConverter _ArrayConverter;
		static BoolConverter _BoolConverter;

		static TypeConverter TypeConverterFromPropertyTagType(short propertyTagType)
		{
			propertyTagType &= 0x7FFF;

			// The multi-value bit is tested before the switch, so every multi-value type gets the
			// shared ArrayConverter whatever its element type.
			if((propertyTagType & DS.ptfMultiValue.ConstVal) != 0)
			{
				if(_ArrayConverter == null)
					_ArrayConverter = new ArrayConverter();

				return _ArrayConverter;
			}
			
			switch(propertyTagType)
			{
				case DS.ptBinary.ConstVal:
				{
					if(_BinaryPropertyConvertor == null)
						_BinaryPropertyConvertor = new BinaryProperty.Convertor();

					return _BinaryPropertyConvertor;
				}
				case DS.ptOID.ConstVal:
				{
					if(_ObjectPropertyConvertor == null)
						_ObjectPropertyConvertor = new OIDProperty.OIDProperty.Convertor();

					return _ObjectPropertyConvertor;
				}
				case DS.ptBoolean.ConstVal:
				{
					if(_BoolConverter == null)
						_BoolConverter = new BoolConverter();

					return _BoolConverter;
				}
			}

			return null;
		}

		public override TypeConverter Converter
		{
			get
			{
				TypeConverter converter = TypeConverterFromPropertyTagType(_ObjectPropertyHolder.Tag.Type);

				if(converter != null)
					return converter;
				
				return base.Converter;
			}
		}	
    	
		/// <summary>
		/// The editors are created once when the type is initialised and shared by all descriptors.
		/// </summary>
		static BinaryProperty.Editor _BinaryPropertyEditor = new BinaryProperty.Editor();
		static OIDProperty.OIDProperty.Editor _ObjectPropertyEditor = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectProperties.OIDProperty.OIDProperty.Editor();

		public override object GetEditor(Type editorBaseType)
		{
			// This compares the unmasked tag type, unlike GetValue and Converter. A tag with bit
			// 15 set therefore gets the base editor.
			switch(_ObjectPropertyHolder.Tag.Type)
			{
				case DS.ptBinary.ConstVal:	return _BinaryPropertyEditor;
				case DS.ptOID.ConstVal:	return _ObjectPropertyEditor;
			}
			
			return base.GetEditor(editorBaseType);
		} 
	}
}
