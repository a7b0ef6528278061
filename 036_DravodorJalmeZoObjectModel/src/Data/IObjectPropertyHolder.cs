/*
 * Describes one property of an object holder: its owning object, attribute, tag, existence and
 * dirty state. Typed getters and setters cover scalar and array forms of each value type,
 * alongside untyped Value, referenced-object and container access, and stream access for binary
 * data. RollbackChanges discards pending edits to the property.
 */
namespace Dravodor.JalmeZo.ObjectModel.Data {
    using System;
    using System.IO;

    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;


    public interface IObjectPropertyHolder {
			IObjectHolder ParentObject { get; }

			IAttributeDescriptionHolder Attribute { get; }

			DS.TPropertyTag Tag { get; }

			bool Exists { get; }

			bool IsBinaryPropertyTooBig { get; }

			bool Dirty { get; }

			void DeleteValue();

			IPropertyValueHolder PropertyValueHolder { get; }

			object Value { set; get; }

			DS.ObjectProperty Property { get; }

			IPropertyValueHolder ObjectDisplayValue { get; }

			IPropertyValueHolder[] ObjectGetProperties(params DS.TPropertyTag[] tags);

			IObjectHolder OpenObject(params IAttributeDescriptionHolder[] fetchedAttributes);
			/// <summary>
			/// Object is write-only; reading a referenced object goes through OpenObject instead.
			/// </summary>
			IObjectHolder Object { set; }

			IObjectContainer OpenParentObjectsContainer();

			IObjectContainer OpenChildrenObjectsContainer();

			DS.OID OID { set; get; }

			DS.OID[] OIDs { set; get; }

			/// <summary>
			/// prereadData is passed together with the access mode when the binary stream is
			/// opened.
			/// </summary>
			Stream OpenStream(BinaryStreamAccessMode streamAccessMode, bool prereadData);

			byte[] BinaryValue { set; get; }

			byte[][] BinaryValues { set; get; }

			string StringValue { set; get; }

			string NormalizedMultiLineStringValue { get; }

			string[] StringValues { set; get; }

			short ShortValue { set; get; }

			short[] ShortValues { set; get; }

			int IntValue { set; get; }

			int[] IntValues { set; get; }

			long LongValue { set; get; }

			long[] LongValues { set; get; }

			DateTime DateValue { set; get; }

			DateTime[] DateValues { set; get; }

			double DoubleValue { set; get; }

			double[] DoubleValues { set; get; }

			float FloatValue { set; get; }

			float[] FloatValues { set; get; }

			bool BoolValue { set; get; }

			int ErrorValue { get; }

			decimal CurrencyValue { set; get; }

			decimal[] CurrencyValues { set; get; }

            TimeSpan TimeSpanValue { set; get; }

            TimeSpan[] TimeSpanValues { set; get; }

			void RollbackChanges();

			string ToString();
    }
}
