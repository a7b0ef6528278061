/*
 * Converts between System.Guid, its text form and DS.DCEUUID. FromString parses with the Guid
 * constructor and then goes through FromGuid, while ToString goes through ToGuid.
 */
using System;

namespace Dravodor.JalmeZo.ApplicationServer.Converters
{
  public static class DCEUUID
  {
    /// <summary>
    /// The exact copy of object Guid.
    /// </summary>
    /// <returns>The DCEUUID holding the bytes of the Guid</returns>
    public static unsafe DS.DCEUUID FromGuid(Guid guid)
    {
      // Copies the Guid's sixteen bytes as two 64-bit words: the first is written starting at
      // Data1 and the second starting at Data40. The layout of DS.DCEUUID therefore decides which
      // fields receive which bytes.
      DS.DCEUUID result = new DS.DCEUUID();
      long* pg = (long*)&guid;
      *((long*)&result.Data1) = *pg;
      *((long*)&result.Data40) = *++pg;

      return result;
    }

    public static Guid ToGuid(DS.DCEUUID uid)
    {
      return new Guid((uint)uid.Data1, (ushort)uid.Data2, (ushort)uid.Data3, uid.Data40, uid.Data41, uid.Data42, uid.Data43, uid.Data44,
        uid.Data45, uid.Data46, uid.Data47);
    }

    public static string ToString(DS.DCEUUID uid)
    {
      Guid g = ToGuid(uid);
      return g.ToString();
    }

    public static DS.DCEUUID FromString(string s)
    {
      Guid g = new Guid(s);
      return FromGuid(g);
    }
  }
}
