using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Linq;

namespace Dravodor.JalmeZo.Updater
{
  /// <summary>
  ///   Вспомогательный класс, который предназначен для сериализации данных по отправке их в окно.
  /// </summary>
  /// <see cref="Dravodor.JalmeZo.Client.DataSerialization"/>
  internal static class DataSerialization
  {
    #region Поля [обязательно хранить в локальной памяти потока]

    /// <summary>
    /// There is one formatter per thread. The Formatter getter creates it on first use on each
    /// thread, so threads never share an instance.
    /// </summary>
    [ThreadStatic]
    private static IFormatter _Formatter;

    #endregion Поля

    #region Подклассы

    //
    // http://www.codeproject.com/KB/cs/CrossFrameworkRemoting.aspx
    //

    /// <summary>
    /// A serialization binder that fixes cross-CLR problems.
    /// </summary>
    private sealed class DeserializationBinder : SerializationBinder
    {
      /// <summary>
      /// Removes any version information from the specified string.
      /// </summary>
      /// <param name="s">The string to fix.</param>
      private static void RemoveVersions(ref string s)
      {
        while (true)
        {
          int x = s.IndexOf(" Version=");
          if (x == -1) break;
          int endIndex = s.IndexOf(',', x);
          if (endIndex != -1)
            s = s.Remove(x, endIndex - x + 1);
          else
            s = s.Remove(x).TrimEnd(',');
        }
      }
      /// <summary>
      /// First tries the version-free type name. If that fails, it searches already loaded
      /// assemblies with the same simple name. Returns null when neither finds the type.
      /// </summary>
      public override Type BindToType(string assemblyName, string typeName)
      {
        Type type = null;

        RemoveVersions(ref typeName);
        try
        {
          type = Type.GetType(typeName, false);
        }
        catch
        {
        }

        // Get remote clr compatible type.
        if (type == null)
        {
          // Remove any additional information, if any, from the assembly name.
          // "System.Xml, Version=3.5.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" should
          // become "System.Xml".
          int x = assemblyName.IndexOf(',');
          // Only the simple name before the first comma is compared, so any loaded version of that
          // assembly matches.
          if (x != -1)
            assemblyName = assemblyName.Substring(0, x);

          // Discover type
          foreach (Assembly ass in AppDomain.CurrentDomain.GetAssemblies())
          {
            // Above we striped the assembly name to only the assembly name so it should be safe
            // to only compare the name.
            if (ass.GetName().Name == assemblyName)
            {
              // Testing has shown that we don't need to scan all types in the specified
              // assembly to find the type in any of the cases when this function is called.
              // However, there is a possibility that CLR will incorrectly fail to find it
              // in another case we haven't found yet.
              // It's not possible to strip out indexes and let CLR determine what type to
              // construct,  For more info https://bugzilla.mozilla.org/show_bug.cgi?id=100289
              // and http://support.microsoft.com/kb/836459.
              try
              {
                type = ass.GetType(typeName, false);
              }
              catch
              {
              }
            }
          }
        }
        return type;
      }
    }

    #endregion Подклассы

    #region Свойства

    public static IFormatter Formatter
    {
      get
      {
        if (_Formatter == null)
        {
          _Formatter = new BinaryFormatter();
          _Formatter.Context = new StreamingContext(StreamingContextStates.Persistence);
          // The binder is used on deserialization, so data written with other assembly versions
          // can still resolve to the loaded types.
          _Formatter.Binder = new DeserializationBinder();

        }
        return _Formatter;
      }
    }

    #endregion Свойства 

  } //  class DataSerialization

} //  namespace Dravodor.JalmeZo.Updater
