/*
 * Reads and writes ProfileConfig object graphs through one shared BinaryFormatter, whose binder is
 * set once in the static constructor. On reading, the binder resolves each type name and throws
 * SerializationException unless the type is a primitive, an enum, a string, or declared in
 * ProfileConfig's assembly and namespace.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

namespace Dravodor.JalmeZo.ObjectModel.Data.Profiles
{
	class ProfileSerializer
	{
        static BinaryFormatter _BinaryFormatter;
        static ProfileSerializer()
        {
            _BinaryFormatter = new BinaryFormatter();
            _BinaryFormatter.Binder = new ProfileSerializationBinder();
        }

        public static ProfileConfig Deserialize(Stream data)
        { return (ProfileConfig)_BinaryFormatter.Deserialize(data); }

        public static void Serialize(ProfileConfig value, Stream data)
        { _BinaryFormatter.Serialize(data, value); }

        /// <summary>
        /// Allows only the profile data types, enums and primitives
        /// </summary>
        private sealed class ProfileSerializationBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // With throwOnError false, a name that cannot be resolved gives null, and the
                // check below then rejects it.
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                Type checkedType = type;
                // Arrays are unwrapped to their element type, so int[][] is checked as int, but
                // the full array type is still returned.
                while (checkedType != null && checkedType.IsArray)
                    checkedType = checkedType.GetElementType();

                if (checkedType == null
                    || !(checkedType.IsPrimitive || checkedType.IsEnum || checkedType == typeof(string)
                        || (checkedType.Assembly == typeof(ProfileConfig).Assembly && checkedType.Namespace == typeof(ProfileConfig).Namespace)))
                    throw new SerializationException("Unexpected type in profile data: " + typeName);

                return type;
            }
        }
    }
}
