/*
 * Hands out a binary formatter per thread, created lazily on that thread's first access, with a
 * persistence streaming context and a binder that ignores assembly versions when resolving types.
 * The binder first strips every Version entry from the type name and asks Type.GetType, then falls
 * back to searching the loaded assemblies by simple name.
 */
using System;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;

namespace Dravodor.JalmeZo.ApplicationServer.Connection
{
public static class DataSerialization
{
    [ThreadStatic] private static IFormatter _Formatter;
    public static IFormatter Formatter
    {
        get
        {
            // ThreadStatic fields are not initialised per thread, so each thread builds its own
            // formatter here on first use.
            if (_Formatter == null)
            {
                _Formatter = new BinaryFormatter();
                _Formatter.Context = new StreamingContext(StreamingContextStates.Persistence);
                _Formatter.Binder = new DeserializationBinder();
            }
            return _Formatter;
        }
    }

    private sealed class DeserializationBinder : SerializationBinder
    {
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance",
             "CA1804:RemoveUnusedLocals", MessageId = "i")]
        private static void RemoveVersions(ref string s)
        {
            while (true)
            {
                int i = s.IndexOf(" Version=");
                if (i == -1)
                {
                    break;
                }
                int j = s.IndexOf(',', i);
                if (j != -1)
                {
                    s = s.Remove(i, j - i + 1);
                }
                else
                {
                    s = s.Remove(i).TrimEnd(',');
                }
            }
        }

        public override Type BindToType(string assemblyName, string typeName)
        {
            Type result = null;

            //First try the current assembly name
            RemoveVersions(ref typeName);
            try
            {
                result = Type.GetType(typeName, false);
            }
            catch
            {
            }

            if (result == null)
            {
                // Then the given assembly name
                int i = assemblyName.IndexOf(',');
                if (i != -1)
                {
                    assemblyName = assemblyName.Substring(0, i);
                }

                // Every loaded assembly with that simple name is tried, and the last one tried
                // decides the result.
                foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    if (a.GetName().Name == assemblyName)
                    {
                        try
                        {
                            result = a.GetType(typeName, false);
                        }
                        catch
                        {
                        }
                    }
                }
            }
            // A null result lets the formatter fall back to its default type resolution.
            return result;
        }
    }
}
}
