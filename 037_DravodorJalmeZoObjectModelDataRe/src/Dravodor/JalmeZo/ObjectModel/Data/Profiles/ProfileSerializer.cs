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
        }

        public static ProfileConfig Deserialize(Stream data)
        { return (ProfileConfig)_BinaryFormatter.Deserialize(data); }

        public static void Serialize(ProfileConfig value, Stream data)
        { _BinaryFormatter.Serialize(data, value); }
    }
}
