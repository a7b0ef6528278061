/*
 * Turns text into C# source for a UTF-8 byte-array literal, and decodes such bytes back into text,
 * so Load reverses Create's encoding.
 */
using System.Linq;
using System.Text;

namespace BrimeTro.Express.Plugin
{
    class Resources
    {
        public string Create(string text)
        {
            byte[] data = Encoding.UTF8.GetBytes(text);
            var sb = new StringBuilder();
            sb.Append("byte[] _DATA = new byte[] {");
            for (var i = 0; i < data.Length; i++)
            {
                // Hex is not zero-padded, so byte 5 prints as 0x5, and "Hi" gives {0x48, 0x69}.
                var s = string.Format("0x{0:X}", data[i]);
                sb.Append(s);
                // Separators go only between bytes, so empty text gives "{}".
                if (i < data.Length - 1)
                {
                    sb.Append(", ");
                }
            }
            sb.Append("}");
            return sb.ToString();
        }

        public string Load(byte[] block)
        {
            return Encoding.UTF8.GetString(block);
        }
    }
}
