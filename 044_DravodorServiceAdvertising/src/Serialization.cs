/*
 * Turns objects into BinaryFormatter bytes compressed with Deflate, and back again, for the
 * Request and Response datagrams. Each thread lazily creates its own formatter with a custom
 * binder. Deserialize stores the caller's allowed types in a thread-static field, and the binder
 * reads that field during the same call. With a list, only listed types bind; without one, type
 * names are resolved after their version parts are removed.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Reflection;


namespace Dravodor.ServiceAdvertising
{
    static class Serialization
    {
        private sealed class DeserializationBinder : SerializationBinder
        {
            /// <summary>
            /// Removes every " Version=..." part: "A.B, Lib, Version=1.0, Culture=neutral" becomes
            /// "A.B, Lib, Culture=neutral", and a trailing "A.B, Lib, Version=1.0" becomes "A.B,
            /// Lib" once the leftover comma is trimmed.
            /// </summary>
            private static void RemoveVersions(ref string s)
            {
                while (true)
                {
                    int start = s.IndexOf(" Version=");
                    if (start == -1)
                    {
                        break;
                    }
                    int end = s.IndexOf(',', start);
                    if (end != -1)
                    {
                        s = s.Remove(start, end - start + 1);
                    }
                    else
                    {
                        s = s.Remove(start).TrimEnd(',');
                    }
                }
            }

            public override Type BindToType(string assemblyName, string typeName)
            {
                // A reader that names its types binds only those, matched by full name and assembly
                // name whatever version the data names; any other type is rejected.
                if (_AllowedTypes != null)
                {
                    // Only the simple assembly name is compared, so the version, culture and key
                    // in the data are ignored.
                    string name = new AssemblyName(assemblyName).Name;
                    foreach (Type allowedType in _AllowedTypes)
                    {
                        if (allowedType.FullName == typeName && allowedType.Assembly.GetName().Name == name)
                        {
                            return allowedType;
                        }
                    }
                    throw new SerializationException("Unexpected type: " + typeName);
                }

                Type type = null;

                RemoveVersions(ref typeName);

                try
                {
                    type = Type.GetType(typeName, false);
                }
                catch
                {
                }

                if (type == null)
                {
                    // remove assembly name version
                    int commaIndex = assemblyName.IndexOf(',');
                    // Cuts the assembly name at its first comma, keeping only the simple name.
                    if (commaIndex != -1)
                    {
                        assemblyName = assemblyName.Substring(0, commaIndex);
                    }
                    if (String.Compare(assemblyName, "system", true) == 0)
                    {
                        // Returning null leaves the formatter to its default binding for this
                        // type.
                        return null;
                    }

                    // Loads the assembly by simple name only and looks the type up there; a failed
                    // lookup yields null.
                    Assembly ass = Assembly.LoadWithPartialName(assemblyName);
                    if (ass != null)
                    {
                        try
                        {
                            type = ass.GetType(typeName, false);
                        }
                        catch
                        {
                        }
                    }
                }

                return type;
            }
        }


        /// <summary>
        /// Thread-static, so each thread gets its own formatter and calls on different threads
        /// never share one; the getter creates it on a thread's first use.
        /// </summary>
        [ThreadStatic]
        private static IFormatter _Formatter;

        /// <summary>Types the current thread's Deserialize call allows; null allows any.</summary>
        [ThreadStatic]
        private static Type[] _AllowedTypes;

        private static IFormatter Formatter
        {
            get
            {
                if (_Formatter == null)
                {
                    _Formatter = new BinaryFormatter();

                    _Formatter.Context = new StreamingContext(StreamingContextStates.Remoting);

                    // The binder instance reads _AllowedTypes for the thread that is
                    // deserializing.
                    _Formatter.Binder = new DeserializationBinder();
                }

                return _Formatter;
            }
        }

        public static byte[] Serialize(object obj)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                // leaveOpen is true, so ms survives the inner using, whose disposal flushes the
                // buffered and deflate streams before ToArray reads the bytes.
                using (Stream stream = new BufferedStream(new DeflateStream(ms, CompressionMode.Compress, true)))
                {
                    Formatter.Serialize(stream, obj);
                }
                return ms.ToArray();
            }
        }

        [System.Diagnostics.DebuggerHidden]
        public static object Deserialize(byte[] data, Type[] allowedTypes = null)
        {
            // Set on every call, so a call without a list clears any list left by an earlier call
            // on this thread.
            _AllowedTypes = allowedTypes;
            // The DeflateStream is created without leaveOpen, so disposing the chain also disposes
            // the MemoryStream.
            using (Stream stream = new BufferedStream(new DeflateStream(new MemoryStream(data), CompressionMode.Decompress)))
            {
                return Formatter.Deserialize(stream);
            }
        }
    }
}
