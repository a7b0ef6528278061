using System;
using System.Collections;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Collections.Generic;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator
{
	/// <summary>
	/// Represents a manager for connection strings.
	/// </summary>
	[SuppressMessage("Microsoft.Design", "CA1053:StaticHolderTypesShouldNotHaveConstructors")]
	public static class ConnectionStringManagement
	{
		/// <summary>
		/// Parses the specified connection string.
		/// </summary>
		/// <param name="connectionString">The connection string to parse.</param>
		public static StringDictionary Parse(string connectionString)
		{
			// Null or empty input is rejected here, so every caller below throws ArgumentException
			// for it too.
			if (string.IsNullOrEmpty(connectionString))
			{
				throw new ArgumentException(Properties.Resources.String2, "connectionString");
			}
			
			// Trailing separators are dropped first so "Server=a;" does not yield an empty last
			// segment. An empty segment in the middle, as in "a=1;;b=2", still fails the check
			// below.
			connectionString = connectionString.TrimEnd(';');
			string[] parameters = connectionString.Split(';');
			
			StringDictionary dictionary = new StringDictionary();
			foreach (string parameter in parameters)
			{
				// A value that itself contains '=' splits into more than two parts and is
				// rejected.
				string[] nameAndValue = parameter.Split('=');
				if (nameAndValue.Length != 2)
				{
					throw new ArgumentException(string.Format(Properties.Resources.String1, parameter));
				}
				
				// For "Server=a; Database=b" the second segment is " Database=b", giving the name
				// "Database" and the value "b".
				string name = nameAndValue[0];
				string value = nameAndValue[1];
				
				// Clean the name.
				name = name.Trim();
				
				// StringDictionary keys are case-insensitive, so a repeated name, in any casing,
				// keeps only its last value.
				dictionary[name] = value;
			}
			
			return dictionary;
		}
		
		/// <summary>
		/// Validates the specified connection string.
		/// </summary>
		/// <param name="connectionString">The connection string to validate.</param>
		public static void Validate(string connectionString)
		{
			// Throws ArgumentException when the string cannot be parsed; there is nothing to
			// return otherwise.
			Parse(connectionString);
		}
		
		/// <summary>
		/// Compiles a connection string from the specified parameters.
		/// </summary>
		/// <param name="dictionary">The parameters.</param>
		/// <returns>Compiled connection string.</returns>
		public static string Compile(StringDictionary dictionary)
		{
			return _Compile(dictionary);
		}
		
		/// <summary>
		/// Takes any sequence of DictionaryEntry, so GetDisplayForm can pass an ordered list. A
		/// StringDictionary enumerates in hash order with lower-cased keys, so output order and
		/// casing can differ from the input.
		/// </summary>
		private static string _Compile(IEnumerable dictionary)
		{
			StringBuilder builder = new StringBuilder();
			foreach (DictionaryEntry entry in dictionary)
			{
				builder.AppendFormat("{0}={1};", entry.Key, entry.Value);
			}
			
			// Removes only the final separator; an empty sequence gives an empty string.
			return builder.ToString().TrimEnd(';');
		}
		
		/// <summary>
		/// Removes the specified parameter from the connection string.
		/// </summary>
		public static string RemoveParameter(string connectionString, string parameterName)
		{
			StringDictionary dictionary = ConnectionStringManagement.Parse(connectionString);
			dictionary.Remove(parameterName);
			
			return ConnectionStringManagement.Compile(dictionary);
		}
		
		/// <summary>
		/// Sets the specified value for the parameter in the connection string.
		/// </summary>
		public static string SetParameterValue(string connectionString, string parameterName, string parameterValue)
		{
			StringDictionary dictionary = ConnectionStringManagement.Parse(connectionString);
			
			// The format has no escaping, so a value holding a separator cannot be stored.
			if (parameterValue != null && parameterValue.IndexOfAny(new char[] { ';', '=' }) >= 0)
			{
				throw new ArgumentException("The parameter value cannot contain ';' or '='.", "parameterValue");
			}
			
			dictionary[parameterName] = parameterValue;
			
			return ConnectionStringManagement.Compile(dictionary);
		}
		
        /// <summary>
        /// Removes parameters from the connection string.
        /// </summary>
        public static string RemoveParameters(string connectionString, params string[] parameterNames)
        {
            StringDictionary dictionary = ConnectionStringManagement.Parse(connectionString);

            for (int i = 0; i < parameterNames.Length; i++)
            {
                dictionary.Remove(parameterNames[i]);
            }

            return ConnectionStringManagement.Compile(dictionary);
        }

		/// <summary>
		/// Gets the value of the parameters with the specified names.
		/// </summary>
		public static string GetParameterValue(string connectionString, string parameterName)
		{
			StringDictionary dictionary = ConnectionStringManagement.Parse(connectionString);
			
			// Returns null when the parameter is absent; the lookup ignores case.
			return dictionary[parameterName];
		}
		
		/// <summary>
		/// Gets the values of the parameters with the specified names.
		/// </summary>
		public static string[] GetParameterValues(string connectionString, params string[] parameterNames)
		{
			StringDictionary dictionary = ConnectionStringManagement.Parse(connectionString);
			string[] values = new string[parameterNames.Length];
			for (int i = 0; i < parameterNames.Length; i++)
			{
				// Each slot is null for a name that is absent.
				values[i] = dictionary[parameterNames[i]];
			}
			
			return values;
		}
		
		/// <summary>
		/// Gets the display form of the specified <paramref name="connectionString"/>.
		/// </summary>
		public static string GetDisplayForm(string connectionString, bool leaveNotCoveredParameters, params string[] parameterNames)
		{
			StringDictionary dictionary = ConnectionStringManagement.Parse(connectionString);
			List<DictionaryEntry> list = new List<DictionaryEntry>(dictionary.Count);
			foreach (string name in parameterNames)
			{
				// Named parameters come first, in the order given and with the caller's casing;
				// absent names are skipped.
				object value = dictionary[name];
				if (value != null)
				{
					list.Add(new DictionaryEntry(name, value));
					if (leaveNotCoveredParameters)
					{
						// Taken out so the pass below does not list it a second time.
						dictionary.Remove(name);
					}
				}
			}
			// When false, only the named parameters appear in the result.
			if (leaveNotCoveredParameters)
			{
				foreach (DictionaryEntry entry in dictionary)
				{
					list.Add(entry);
				}
			}
			
			return ConnectionStringManagement._Compile(list);
		}
	}
}
