/*
 * Query node for a constant value. In memory, the object lives in Value. For XML it travels as two
 * strings, ValueString taken from ToString and ValueType taken from the runtime type name.
 * _ParseStringValue turns the two back into a typed Value, whichever of the two setters runs last.
 */
using System;
using System.Globalization;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using System.Xml.Serialization;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching.Dom
{
	/// <summary>
	/// This expression class contains the primitive constant value; like string, number, date or the OID (categories)
	/// </summary>
	[Serializable]
	public class PrimitiveValueExpression : Expression
	{
		#region Constructor
		
		public PrimitiveValueExpression()
		{
		}

        public PrimitiveValueExpression(object value)
        {
        	Value = value;
        }
        
		#endregion
		
		
		#region Свойства
		
		/// <summary>
		/// Left out of XML because it is typed object; ValueString and ValueType carry it instead.
		/// </summary>
		[XmlIgnore]
        public object Value
        {
        	get;
        	set;
        }

        public string ValueString
        {
            get
            {
                return ToString();
            }
            set
            {
                // Stores the raw string first. If ValueType was already set, the string is parsed
                // at once; otherwise it stays a string until the ValueType setter runs.
                Value = value;

                if (_ValueType != null)
                {
                    _ParseStringValue(value);
                }
            }
        }
        
        
        public string ValueType
        {
        	get
        	{
        		// The "null" name matches the branch in _ParseStringValue that resets Value, so a
        		// null value round-trips as ValueString "null" with ValueType "null".
        		if (Value == null)
        		{
        			return "null";
        		}

                // Gives the short runtime name, such as Int32 or DateTime, or OID for DS.OID;
                // these are the names _ParseStringValue checks for.
                return Value.GetType().Name;
            }

            set
            {
            	_ValueType	=	value;

                // Re-parses a string stored earlier through ValueString. For example, ValueString
                // "42" followed by ValueType "Int32" first leaves Value as "42", then clears it
                // and parses 42 as an int. A name _ParseStringValue doesn't recognise leaves Value
                // null here, because it was cleared first.
                if (Value != null)
                {
                    var strValue        = Value as string;
            	    Value = null;
                    _ParseStringValue(strValue);
                }
            }
        }


        /// <summary>
        /// This converts the string to the type named by _ValueType. Unknown type names leave Value
        /// unchanged, and malformed input throws from Parse. Numbers are parsed with the
        /// invariant culture, as ToString writes them.
        /// </summary>
        private void _ParseStringValue(string value)
        {
            if (_ValueType == null)
                    return;

            if (_ValueType == "null")
            {
                Value       = null;
            }
            else if (_ValueType == "String")
            {
                Value       = value;
            }
            else if (_ValueType == "Boolean")
            {
                Value       = bool.Parse(value);
            }
            else if (_ValueType == "DateTime")
            {
                Value       = DateTime.Parse(value, DateTimeFormatInfo.InvariantInfo);
            }
            else if (_ValueType == "OID")
            {
                Value       = OID.FromFormattedString(value);
            }
            else if (_ValueType == "Int32")
            {
                Value       = int.Parse(value, CultureInfo.InvariantCulture);
            }
            else if (_ValueType == "Int16")
            {
                Value       = short.Parse(value, CultureInfo.InvariantCulture);
            }
            else if (_ValueType == "float" || _ValueType == "Single")
            {
                Value       = float.Parse(value, CultureInfo.InvariantCulture);
            }
            else if (_ValueType == "Double")
            {
                Value       = double.Parse(value, CultureInfo.InvariantCulture);
            }
            else if (_ValueType == "Decimal")
            {
                Value       = decimal.Parse(value, CultureInfo.InvariantCulture);
            }
            else if (_ValueType == "Int64")
            {
                Value       = long.Parse(value, CultureInfo.InvariantCulture);
            }
        }
        
		#endregion
		
		
        /// <summary>
        /// DateTime and OID have dedicated formats, and other values use the invariant culture, so
        /// that ValueString round-trips through _ParseStringValue.
        /// </summary>
        public override string ToString()
        {
            if (Value == null)
            {
                return "null";
            }
            else
            {
                if (Value is DateTime)
                {
                    return ((DateTime)Value).ToString(DateTimeFormatInfo.InvariantInfo);
                }
                else if (Value is DS.OID)
                {
                    return OID.ToString((DS.OID)Value);
                }
                else
                {
                    return Convert.ToString(Value, CultureInfo.InvariantCulture);
                }
            }
        }

		private string _ValueType;
	}
}
