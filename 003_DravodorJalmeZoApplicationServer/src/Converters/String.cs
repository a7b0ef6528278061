/*
 * Converts strings between the system default code page and strings that hold one char per byte.
 * It applies that conversion in place to PT_STRING8 values inside arrays of object properties.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ApplicationServer.Converters
{
  public abstract class String
  {
    public static string ANSIFromUnicode(string s)
    {
      // Encoding.Default bytes are decoded with Latin-1, so each byte becomes one char in the
      // range U+0000-U+00FF.
      Encoding enc = Encoding.GetEncoding("iso-8859-1");
      byte[] bytes;

      bytes = Encoding.Default.GetBytes(s);
      return enc.GetString(bytes);
    }

    public static string ANSIToUnicode(string s)
    {
      Encoding enc1 = Encoding.Default;
      Encoding enc2 = Encoding.Unicode;
      byte[] bytes = new byte[s.Length];
      // Each char is cut to its low byte, so only strings whose chars are all at most U+00FF, such
      // as ANSIFromUnicode's output, come back unchanged in meaning.
      for (int i = 0; i < s.Length; i++) bytes[i] = (byte)s[i];

      bytes = Encoding.Convert(enc1, enc2, bytes);

      return enc2.GetString(bytes);
    }

    public static void ANSIFromUnicode(DS.ObjectProperty[][] val)
    {
      if (val != null)
      for (int i = 0; i < val.Length; i++)
        ANSIFromUnicode(val[i]);
    }

    public static void ANSIFromUnicode(DS.ObjectProperty[] val)
    {
      if (val != null)
      for (int i = 0; i < val.Length; i++)
        ANSIFromUnicode(ref val[i]);
    }

    public static void ANSIFromUnicode(ref DS.ObjectProperty val)
    {
       // Only PT_STRING8 values are rewritten. Other property types, and null arrays at either
       // level, are left as they are.
       if (val.PropertyTag.Type == PropertyTag.PT_STRING8)
         val.Value.SetstrVal(ANSIFromUnicode(val.Value.GetstrVal()));
    }
  }
}
