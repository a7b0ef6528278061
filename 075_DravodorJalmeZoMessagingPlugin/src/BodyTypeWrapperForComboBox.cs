/*
 * Wraps a BodyType value so a combo box shows a localized caption, with implicit conversions in
 * both directions.
 */
using Dravodor.JalmeZo.ApplicationServer.UserSettings.Mail;

namespace Dravodor.JalmeZo.Messaging.Plugin
{
    //Для комбобокса
    internal struct BodyTypeWrapperForComboBox
    {
        BodyType _BodyType;

        public BodyTypeWrapperForComboBox(BodyType bodyType)
        {
            _BodyType = bodyType;
        }

        public override string ToString()
        {
            // For a member named X, the key is "BodyType_X". If the resource is missing or empty,
            // the plain enum name is shown instead.
            string resStr = Resource.ResourceManager.GetString("BodyType_" + _BodyType);
            if (string.IsNullOrEmpty(resStr))
                resStr = _BodyType.ToString();
            return resStr;
        }

        public static implicit operator BodyType(BodyTypeWrapperForComboBox wrapper)
        {
             return wrapper._BodyType;
        }

        public static implicit operator BodyTypeWrapperForComboBox(BodyType value)
        {
            return new BodyTypeWrapperForComboBox(value);
        }
    }
}
