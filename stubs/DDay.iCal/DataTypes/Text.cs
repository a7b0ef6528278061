// Stand-in for DDay.iCal.DataTypes.Text of the DDay.iCal library, written from its callers (parts 037, 167):
// a text value, assignable from a string.
namespace DDay.iCal.DataTypes
{
    public class Text
    {
        public Text()
        {
        }

        public Text(string value)
        {
            Value = value;
        }

        public string Value { get; set; }

        public static implicit operator Text(string value)
        {
            return new Text(value);
        }

        public override string ToString()
        {
            return Value;
        }

        internal static Text FromString(string value)
        {
            return value == null ? null : new Text(value);
        }
    }
}
