/*
 * Orders byte arrays lexicographically: elements are compared in turn and the first difference
 * returns -1 or 1; if no element differs, the lengths decide.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Convert = System.Convert;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment
{
internal class ByteArrayComparer : IComparer<byte[]>
{

public static readonly ByteArrayComparer Instance = new ByteArrayComparer();


public int Compare(byte[] x, byte[] y)
{
    return _Compare(x, y);
}


private static int _Compare<T>(T[] array1, T[] array2)
    where T : IComparable<T>
{
    int count = Math.Min(array1.Length, array2.Length);

    for (int i = 0; i < count; i++)
    {
        int r = array1[i].CompareTo(array2[i]);

        if (r == 0) continue;
        if (r < 0) return -1;

        return 1;
    }

    // A shorter array that is a prefix of the longer sorts first, e.g. {1,2} against {1,2,0} gives
    // -1.
    int n = array1.Length;
    return n.CompareTo(array2.Length);
}
}
}
