/*
 * Stores script context values by string key in a dictionary. Because it derives from
 * MarshalByRefObject, it crosses application domains by reference. Looking up a missing key
 * returns null rather than throwing, so a missing key and a stored null look the same. Enumerating
 * it yields the keys, not the values.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace Dravodor.JalmeZo.ApplicationServer.Scripting
{
	public class MarshalByRefObjectScriptContext
		: MarshalByRefObject
		, IScriptExecutionContext
		, IEnumerator
	{
		private Dictionary<string, object> _Values = new Dictionary<string, object>();

		public object GetContextValue(string key)
		{
			object ret = null;

			_Values.TryGetValue(key, out ret);

			return ret;
		}

		public void SetContextValue(string key, object value)
		{
			_Values[key] = value;
		}

		public object this[string key]
		{
			get
			{
				return GetContextValue(key);
			}
			set
			{
				SetContextValue(key, value);
			}
		}

		public void SetContextValues(string[] keys, object[] values)
		{
			// Values are paired with keys by index, so values must be at least as long as keys.
			// Any extra values are ignored.
			for(int n = 0; n < keys.Length; n++)
			{
				_Values[keys[n]] = values[n];
			}
		}

		#region IEnumerable Members

		private IEnumerator _Enumerator;

		public System.Collections.IEnumerator GetEnumerator()
		{
			_Enumerator = _Values.Keys.GetEnumerator();
			// The object acts as its own enumerator over one shared key enumerator. Each call
			// replaces it, so only one enumeration can be in progress at a time.
			return this;
		}

		#endregion

		#region IEnumerator Members

		public object Current
		{
			get
			{
				return _Enumerator.Current;
			}
		}

		public bool MoveNext()
		{
			return _Enumerator.MoveNext();
		}

		public void Reset()
		{
			_Enumerator.Reset();
		}
		#endregion
	}
}
